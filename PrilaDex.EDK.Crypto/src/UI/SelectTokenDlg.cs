/*
 * Wraps a TokensControl that shows the token dictionary, together with a details list filled from
 * the chosen token's info. Each selection change stores the token, enables OK only when there is
 * one and refills the details. The refresh event passes straight through to the inner control.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PrilaDex.EDK.Crypto.UI
{
    /// <summary>
    /// Lets the user choose a token from the readers in a TokensControl, showing the chosen
    /// token's details; the control's refresh button raises RefreshTokens.
    /// </summary>
    public class SelectTokenDlg : Form
    {
        private Label labelMessage;
        private TokensControl tokensControl;
        private ListView listTokenInfo;
        private Button buttonOK;
        private Button buttonCancel;
        private Token selectedToken;

        /// <summary>
        /// Handlers are attached to the inner control, not stored here, so they depend on
        /// InitializeComponent having created it, which the constructor does first.
        /// </summary>
        public event RefreshTokensHandler RefreshTokens
        {
            add { tokensControl.RefreshTokens += value; }
            remove { tokensControl.RefreshTokens -= value; }
        }

        /// <summary>
        /// Gets the token selected when the dialog closed.
        /// </summary>
        public Token SelectedToken
        {
            get { return selectedToken; }
        }

        public SelectTokenDlg(Dictionary<string, Token[]> tokens, string title, string message)
        {
            InitializeComponent();
            Text = title;
            labelMessage.Text = message;
            tokensControl.Tokens = tokens;
            // Runs once to set OK and the details for whatever the control has selected at the
            // start.
            tokensControl_NodeSelectionChanged(this, EventArgs.Empty);
        }

        private void InitializeComponent()
        {
            labelMessage = new Label { Location = new Point(12, 9), Size = new Size(390, 30) };
            tokensControl = new TokensControl { Location = new Point(12, 42), Size = new Size(390, 178) };
            tokensControl.NodeSelectionChanged += new EventHandler(tokensControl_NodeSelectionChanged);
            listTokenInfo = new ListView { Location = new Point(12, 226), Size = new Size(390, 130), View = View.Details, HeaderStyle = ColumnHeaderStyle.None };
            listTokenInfo.Columns.Add("", 180);
            listTokenInfo.Columns.Add("", 190);
            buttonOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(246, 364), Size = new Size(75, 23) };
            buttonCancel = new Button { Text = "Anuluj", DialogResult = DialogResult.Cancel, Location = new Point(327, 364), Size = new Size(75, 23) };
            Controls.AddRange(new Control[] { labelMessage, tokensControl, listTokenInfo, buttonOK, buttonCancel });
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            ClientSize = new Size(414, 399);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        private void tokensControl_NodeSelectionChanged(object sender, EventArgs e)
        {
            // Stored on every change, so SelectedToken holds the last choice, null included.
            Token token = selectedToken = tokensControl.SelectedToken;
            buttonOK.Enabled = token != null;
            listTokenInfo.Items.Clear();
            // A token without info still enables OK but shows no details.
            if (token == null || token.Info == null)
                return;
            TokenInfo info = token.Info;
            AddInfo(CryptokiRes.TokenAttrLabel, info.Label);
            AddInfo(CryptokiRes.TokenAttrManufacturerID, info.ManufacturerID);
            AddInfo(CryptokiRes.TokenAttrSerialNumber, info.SerialNumber);
            AddInfo(CryptokiRes.TokenAttrTotalPublicMemory, Memory(info.TotalPublicMemory));
            AddInfo(CryptokiRes.TokenAttrFreePublicMemory, Memory(info.FreePublicMemory));
            AddInfo(CryptokiRes.TokenAttrTotalPrivateMemory, Memory(info.TotalPrivateMemory));
            AddInfo(CryptokiRes.TokenAttrFreePrivateMemory, Memory(info.FreePrivateMemory));
        }

        private void AddInfo(string name, string value)
        {
            listTokenInfo.Items.Add(new ListViewItem(new string[] { name, value }));
        }

        /// <summary>
        /// A counter of all ones is PKCS#11's "information unavailable".
        /// </summary>
        private static string Memory(uint value)
        {
            // For example, 32768 is shown as 32768 and uint.MaxValue as a dash.
            return value == uint.MaxValue ? "-" : value.ToString();
        }
    }
}
