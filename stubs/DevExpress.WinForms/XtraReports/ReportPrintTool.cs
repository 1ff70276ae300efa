// Stand-in for DevExpress.XtraReports.UI.ReportPrintTool (commercial DevExpress library): shows a report in the print
// preview form. The stand-in's preview has no parameters panel.
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    public partial class ReportPrintTool
    {
        readonly IReport report;

        public ReportPrintTool(IReport report, bool parametersPanel)
        {
            this.report = report;
        }

        public PrintPreviewForm PreviewForm { get; } = new PrintPreviewForm();
        public bool AutoShowParametersPanel { get; set; } = true;

        /// <summary>Creates the report's document and shows it in the preview, modal.</summary>
        public void ShowPreviewDialog()
        {
            report.CreateDocument();
            if (report is XtraReport xtraReport) PreviewForm.ShowPage(xtraReport.PageSize, xtraReport.DrawPage);
            BeforeShowPreview(PreviewForm, null, UserLookAndFeel.Default);
            PreviewForm.ShowDialog();
        }

        /// <summary>Called with the preview form before it is shown.</summary>
        protected virtual void BeforeShowPreview(XtraForm form, IWin32Window owner, UserLookAndFeel lookAndFeel)
        {
        }
    }
}
