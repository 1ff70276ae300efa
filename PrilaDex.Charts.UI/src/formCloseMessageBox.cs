/*
 * Shows a fixed-size modal dialog, titled with the chart's name, that asks whether to save changes
 * and returns which of its three buttons was pressed. The constructor is private, so the static
 * Show is the only way to open it.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace PrilaDex.Charts.UI
{
    /// <summary>
    /// Pytanie przy zamykaniu okna wykresu ze zmianami: Tak (zapisz), Nie (zamknij bez zapisu), Anuluj (nie zamykaj).
    /// </summary>
    public class formCloseMessageBox : XtraForm
    {
        private formCloseMessageBox(string chartName)
        {
            Text = chartName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(300, 90);

            LabelControl label = new LabelControl { Text = Properties.Resources.SaveChangesQuestion, Location = new Point(12, 15) };
            // Each button's DialogResult closes the modal form with that value, so no click
            // handlers are needed.
            SimpleButton buttonYes = new SimpleButton { Text = "Tak", DialogResult = DialogResult.Yes, Location = new Point(50, 52), Size = new Size(75, 24) };
            SimpleButton buttonNo = new SimpleButton { Text = "Nie", DialogResult = DialogResult.No, Location = new Point(131, 52), Size = new Size(75, 24) };
            SimpleButton buttonCancel = new SimpleButton { Text = "Anuluj", DialogResult = DialogResult.Cancel, Location = new Point(212, 52), Size = new Size(75, 24) };
            Controls.AddRange(new Control[] { label, buttonYes, buttonNo, buttonCancel });
            // Enter answers Yes and Esc answers Cancel.
            AcceptButton = buttonYes;
            CancelButton = buttonCancel;
        }

        /// <summary>
        /// Pyta o zapis zmian wykresu o podanej nazwie
        /// </summary>
        public static DialogResult Show(string chartName)
        {
            // ShowDialog leaves the form undisposed, hence the using. Closing the dialog with the
            // title-bar button returns Cancel.
            using (formCloseMessageBox form = new formCloseMessageBox(chartName))
            {
                return form.ShowDialog();
            }
        }
    }
}
