using System;
using System.IO;
using System.Windows.Forms;
using PrilaDex.Sys.Forms.UI;

namespace PrilaDexHost
{
    /// <summary>
    /// The data-migration wizard as the accounting program shows it: the control in a dialog of its own, filled
    /// from the XML of the company's data, its choices read back as XML when the user finishes.
    /// </summary>
    static class SysFormsVerbs
    {
        [Verb("migration-wizard", "[XMLFILE]")]
        static int MigrationWizard(string[] args)
        {
            // Without a file the wizard starts as for a company that is moved to MySQL without a conversion.
            string xml = args.Length > 0 ? File.ReadAllText(args[0]) : "<MyMigrationWizardData/>";
            using (var wizard = new MyMigrationWizardUserControl { Dock = DockStyle.Fill })
            using (var form = new Form())
            {
                form.Text = wizard.wizardControl1.Text;
                form.ClientSize = wizard.Size;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.MaximizeBox = form.MinimizeBox = false;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.Controls.Add(wizard);
                wizard.Initialize(xml);
                wizard.wizardControl1.FinishClick += (s, e) => form.DialogResult = DialogResult.OK;
                wizard.wizardControl1.CancelClick += (s, e) => form.DialogResult = DialogResult.Cancel;
                wizard.backupPathButton.Click += (s, e) =>
                {
                    using (var dialog = new SaveFileDialog { FileName = wizard.GetCurBckpPath() })
                        if (dialog.ShowDialog(form) == DialogResult.OK) wizard.SetCurBckpPath(dialog.FileName);
                };
                if (form.ShowDialog() != DialogResult.OK)
                {
                    Console.WriteLine("migration-wizard: cancelled");
                    return 1;
                }
                Console.WriteLine(wizard.GetFinishXml());
                return 0;
            }
        }
    }
}
