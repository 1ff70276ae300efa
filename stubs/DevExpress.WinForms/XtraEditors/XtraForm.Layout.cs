// Stand-in for DevExpress.XtraEditors.XtraForm (commercial DevExpress library), two places where Mono's forms differ
// from WinForms: Mono lays out no docked child of a form that sizes itself (AutoSize), so the stand-in gives a filling
// child the form's client area; and Mono centres a form after its Load handlers, so the stand-in centres it before
// them, as WinForms does, and a place that a Load handler gives the form stays.
using System;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public partial class XtraForm
    {
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (!AutoSize) return;
            foreach (Control control in Controls)
                if (control.Dock == DockStyle.Fill) control.Bounds = DisplayRectangle;
        }

        protected override void OnLoad(EventArgs e)
        {
            if (StartPosition == FormStartPosition.CenterScreen)
            {
                CenterToScreen();
                StartPosition = FormStartPosition.Manual;
            }
            base.OnLoad(e);
        }
    }
}
