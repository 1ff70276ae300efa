/*
 * A modal PIN prompt whose OK button follows the length of the PIN typed; the caller reads PIN
 * after the dialog returns OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PrilaDex.EDK.Crypto.UI
{
    /// <summary>
    /// Asks for the PIN of a token, showing its reader, label and serial number; OK is enabled
    /// once the PIN has the token's minimum length.
    /// </summary>
    public class EnterPinDlg : Form
    {
        private Label labelToken;
        private Label labelPin;
        private TextBox textPin;
        private Button buttonOK;
        private Button buttonCancel;
        private uint minPinLen;

        public string PIN
        {
            get { return textPin.Text; }
        }

        public EnterPinDlg(string title, string slotDescription, string label, string serialNumber, uint minPinLen, uint maxPinLen)
        {
            InitializeComponent();
            this.minPinLen = minPinLen;
            Text = title;
            labelToken.Text = string.Format("{0}\n{1}: {2}\n{3}: {4}", slotDescription, CryptokiRes.TokenAttrLabel, label, CryptokiRes.TokenAttrSerialNumber, serialNumber);
            // A maximum of 0, or one that does not fit in an int, leaves the text box at its
            // default length limit.
            if (maxPinLen > 0 && maxPinLen < int.MaxValue)
                textPin.MaxLength = (int)maxPinLen;
            // Runs the length check once so that OK starts disabled while the box is empty.
            textPin_TextChanged(this, EventArgs.Empty);
        }

        private void InitializeComponent()
        {
            labelToken = new Label { Location = new Point(12, 12), Size = new Size(300, 48) };
            labelPin = new Label { Text = "&PIN:", Location = new Point(12, 71), AutoSize = true };
            textPin = new TextBox { Location = new Point(60, 68), Size = new Size(252, 20), UseSystemPasswordChar = true };
            textPin.TextChanged += new EventHandler(textPin_TextChanged);
            buttonOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(156, 100), Size = new Size(75, 23) };
            buttonCancel = new Button { Text = "Anuluj", DialogResult = DialogResult.Cancel, Location = new Point(237, 100), Size = new Size(75, 23) };
            Controls.AddRange(new Control[] { labelToken, labelPin, textPin, buttonOK, buttonCancel });
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            ClientSize = new Size(324, 135);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        private void textPin_TextChanged(object sender, EventArgs e)
        {
            // Needs at least one character and at least minPinLen. With minPinLen 4, three
            // characters keep OK disabled and four enable it; minPinLen 0 still needs one
            // character.
            buttonOK.Enabled = textPin.Text.Length > 0 && textPin.Text.Length >= minPinLen;
        }
    }
}
