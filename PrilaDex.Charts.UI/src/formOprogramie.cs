/*
 * Shows a fixed dialog with the application name, the version of the assembly holding this form,
 * and the row count and data size passed in by the caller.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace PrilaDex.Charts.UI
{
    /// <summary>
    /// "Wykresy - Informacje": wersja modułu wykresów i wielkość danych bieżącego wykresu.
    /// </summary>
    public class formOprogramie : Form
    {
        public formOprogramie(int rowsCount, long dataSize)
        {
            Text = "Wykresy - Informacje";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(320, 130);

            // (dataSize + 1023) / 1024 rounds bytes up to whole KB: 1 gives 1, 1024 gives 1, 1025
            // gives 2, and 0 gives 0.
            Label label = new Label
            {
                Location = new Point(12, 12),
                Size = new Size(296, 70),
                Text = string.Format("{0}\nWersja: {1}\n\nLiczba wierszy danych: {2}\nSzacowany rozmiar danych: {3:N0} KB",
                    Properties.Resources.ApplicationName, Assembly.GetExecutingAssembly().GetName().Version, rowsCount, (dataSize + 1023) / 1024)
            };
            Button buttonOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(233, 94), Size = new Size(75, 24) };
            Controls.Add(label);
            Controls.Add(buttonOK);
            // OK serves both Enter and Esc.
            AcceptButton = buttonOK;
            CancelButton = buttonOK;
        }
    }
}
