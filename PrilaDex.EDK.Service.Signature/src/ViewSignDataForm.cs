/*
 * A resizable window that shows a declaration through the ViewSignData control above a bottom
 * strip of OK and cancel buttons. The caller sets FilePath or DataToView before showing it and
 * takes OK as confirmation.
 */
using System.IO;
using System.Windows.Forms;

namespace PrilaDex.EDK.Service.Signature
{
    /// <summary>
    /// Shows a declaration before it is signed (the ViewSignData control: the stylesheet's view
    /// and the canonical text); OK confirms that the user has seen it.
    /// </summary>
    public class ViewSignDataForm : Form
    {
        private ViewSignData viewSignData;
        private Button buttonOK;
        private Button buttonAnuluj;

        public ViewSignDataForm()
        {
            viewSignData = new ViewSignData { Dock = DockStyle.Fill };
            // Anchored to the bottom right of the panel so the buttons stay at its right edge when
            // the window is resized.
            buttonOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new System.Drawing.Point(456, 8) };
            buttonAnuluj = new Button { Text = "&Anuluj", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new System.Drawing.Point(537, 8) };
            Panel panelButtons = new Panel { Dock = DockStyle.Bottom, Size = new System.Drawing.Size(620, 39) };
            panelButtons.Controls.Add(buttonOK);
            panelButtons.Controls.Add(buttonAnuluj);
            // The order matters: added first, the fill control sits at the front and docks last,
            // taking only the space left above the bottom panel.
            Controls.Add(viewSignData);
            Controls.Add(panelButtons);
            AcceptButton = buttonOK;
            CancelButton = buttonAnuluj;
            ClientSize = new System.Drawing.Size(620, 420);
            StartPosition = FormStartPosition.CenterParent;
            Text = Resource.MessageTitle;
        }

        public string FilePath
        {
            // Write-only; the value goes straight to the control's Path.
            set { viewSignData.Path = value; }
        }

        public Stream DataToView
        {
            // Write-only; the stream is handed to the control as it is.
            set { viewSignData.DataToView = value; }
        }
    }
}
