/*
 * Opens a report preview with the parameters panel kept shut and the toolbars locked in place.
 * Before the preview form appears, it turns off quick customization, bar moving and the toolbars
 * popup, and removes the drag border from each bar. It then hands control to the base class.
 */
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;
using System.Windows.Forms;

namespace PrilaDex.Sys.Forms.UI
{
	public class DxReportPrintTool : ReportPrintTool
	{
        public DxReportPrintTool(IReport report) : base(report, false)
        {
            this.AutoShowParametersPanel = false; // W GUI jest już panel parametrów
        }

        protected override void BeforeShowPreview(XtraForm form, IWin32Window owner, UserLookAndFeel lookAndFeel)
        {
            this.PreviewForm.PrintBarManager.AllowQuickCustomization = false;
            this.PreviewForm.PrintBarManager.AllowMoveBarOnToolbar = false;
            this.PreviewForm.PrintBarManager.AllowShowToolbarsPopup = false;
            // Loops over every bar, so toolbars added by the preview form also lose their drag
            // handle.
            foreach (DevExpress.XtraBars.Bar item in this.PreviewForm.PrintBarManager.Bars)
            {
                item.OptionsBar.DrawDragBorder = false;
            }

            base.BeforeShowPreview(form, owner, lookAndFeel);
        }
    }
}
