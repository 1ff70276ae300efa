/*
 * Lists the given certificates, each row tagged with its certificate, and rebuilds the selected
 * collection on every selection change. OK is enabled only while something is selected, and a
 * double-click on a selected row clicks OK. The caller reads SelectedCertificates after the dialog
 * closes.
 */
using System;
using System.Drawing;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

namespace PrilaDex.EDK.Crypto.UI
{
    /// <summary>
    /// Lists certificates (issued to, issued by, valid to) for the user to choose one, or several
    /// when multiSelect is set.
    /// </summary>
    public class SelectCertificateDlg : Form
    {
        private Label labelMessage;
        private ListView listCertificates;
        private Button buttonOK;
        private Button buttonCancel;
        /// <summary>
        /// Replaced rather than cleared on each selection change, so a reference taken earlier
        /// keeps the old selection.
        /// </summary>
        private X509Certificate2Collection selectedCertificates = new X509Certificate2Collection();

        /// <summary>
        /// Gets the certificates selected when the dialog closed.
        /// </summary>
        public X509Certificate2Collection SelectedCertificates
        {
            get { return selectedCertificates; }
        }

        public SelectCertificateDlg(X509Certificate2Collection certificates, string title, string message, bool multiSelect)
        {
            InitializeComponent();
            Text = title;
            labelMessage.Text = message;
            listCertificates.MultiSelect = multiSelect;
            // A null collection gives an empty list with OK disabled.
            if (certificates != null)
            {
                foreach (X509Certificate2 certificate in certificates)
                {
                    // The columns are the subject's simple name, the issuer's simple name (the
                    // true argument) and the expiry date in the current culture's short format.
                    ListViewItem item = new ListViewItem(new string[] {
                        certificate.GetNameInfo(X509NameType.SimpleName, false),
                        certificate.GetNameInfo(X509NameType.SimpleName, true),
                        certificate.NotAfter.ToShortDateString() });
                    item.Tag = certificate;
                    listCertificates.Items.Add(item);
                }
            }
            // Runs once so that OK starts disabled before any row is chosen.
            listCertificates_SelectedIndexChanged(this, EventArgs.Empty);
        }

        private void InitializeComponent()
        {
            labelMessage = new Label { Location = new Point(12, 9), Size = new Size(460, 30) };
            listCertificates = new ListView { Location = new Point(12, 42), Size = new Size(460, 180), View = View.Details, FullRowSelect = true, HideSelection = false };
            listCertificates.Columns.Add("Wystawiony dla", 180);
            listCertificates.Columns.Add("Wystawiony przez", 180);
            listCertificates.Columns.Add("Ważny do", 90);
            listCertificates.SelectedIndexChanged += new EventHandler(listCertificates_SelectedIndexChanged);
            listCertificates.DoubleClick += new EventHandler(listCertificates_DoubleClick);
            buttonOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(316, 230), Size = new Size(75, 23) };
            buttonCancel = new Button { Text = "Anuluj", DialogResult = DialogResult.Cancel, Location = new Point(397, 230), Size = new Size(75, 23) };
            Controls.AddRange(new Control[] { labelMessage, listCertificates, buttonOK, buttonCancel });
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            ClientSize = new Size(484, 265);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        private void listCertificates_SelectedIndexChanged(object sender, EventArgs e)
        {
            selectedCertificates = new X509Certificate2Collection();
            foreach (ListViewItem item in listCertificates.SelectedItems)
                selectedCertificates.Add(item.Tag as X509Certificate2);
            buttonOK.Enabled = selectedCertificates.Count > 0;
        }

        private void listCertificates_DoubleClick(object sender, EventArgs e)
        {
            // PerformClick on OK closes a modal dialog with DialogResult.OK; a double-click that
            // leaves nothing selected is ignored.
            if (listCertificates.SelectedItems.Count > 0)
                buttonOK.PerformClick();
        }
    }
}
