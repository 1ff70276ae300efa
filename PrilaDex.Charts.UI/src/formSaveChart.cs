/*
 * Asks for the chart name for one of three save options. It closes with OK only when the trimmed
 * name is non-empty and, for the predefined option, the user is a super user. The caller reads
 * ChartName afterwards.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace PrilaDex.Charts.UI
{
    /// <summary>
    /// Okno zapisu wykresu: nazwa definicji dla zapisu, zapisu jako i zapisu jako predefiniowany
    /// (ten ostatni tylko dla super użytkownika).
    /// </summary>
    public class formSaveChart : XtraForm
    {
        private readonly SaveOption saveOption;
        private readonly bool isSuperUser;
        private readonly TextEdit textEditName = new TextEdit();

        public formSaveChart(SaveOption saveOption, string name, bool isSuperUser)
        {
            this.saveOption = saveOption;
            this.isSuperUser = isSuperUser;

            // The title is Save, Save As, or Save As with a suffix; the suffixed form covers every
            // SaveOption other than the first two.
            Text = saveOption == SaveOption.Save ? Properties.Resources.Save
                : saveOption == SaveOption.SaveAsNew ? Properties.Resources.SaveAs : Properties.Resources.SaveAs + " (predefiniowane)";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(360, 96);

            LabelControl label = new LabelControl { Text = "Nazwa wykresu:", Location = new Point(12, 15) };
            textEditName.Text = name;
            textEditName.SetBounds(110, 12, 238, 20);
            // No DialogResult here, so the Click handler decides whether the form closes.
            SimpleButton buttonOK = new SimpleButton { Text = "OK", Location = new Point(192, 58), Size = new Size(75, 24) };
            SimpleButton buttonCancel = new SimpleButton { Text = "Anuluj", DialogResult = DialogResult.Cancel, Location = new Point(273, 58), Size = new Size(75, 24) };
            buttonOK.Click += buttonOK_Click;
            textEditName.TextChanged += (s, e) => buttonOK.Enabled = ChartName.Length > 0;
            // The name was set before the TextChanged handler was attached, so the initial enabled
            // state is computed once by hand.
            buttonOK.Enabled = ChartName.Length > 0;

            Controls.AddRange(new Control[] { label, textEditName, buttonOK, buttonCancel });
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
        }

        /// <summary>
        /// Nazwa wykresu podana w oknie (na początku nazwa przekazana)
        /// </summary>
        public string ChartName
        {
            // Trimmed, so a name of only spaces counts as empty.
            get { return textEditName.Text.Trim(); }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Zapis predefiniowany jest dostępny tylko dla super użytkownika.
            if (saveOption == SaveOption.SavePredefinied && !isSuperUser)
            {
                MessageBox.Show(Properties.Resources.SavePredefinied, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Reached only when the check passes, closing the modal form with OK.
            DialogResult = DialogResult.OK;
        }
    }
}
