// Stand-in for DevExpress.XtraReports.UI.ReportPrintTool (commercial DevExpress library): shows a report in the print
// preview form. The stand-in's preview has no parameters panel.
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    public partial class ReportPrintTool : PrintTool
    {
        readonly IReport report;

        public ReportPrintTool(IReport report, bool parametersPanel) : base(report.PrintingSystemBase)
        {
            this.report = report;
        }

        public bool AutoShowParametersPanel { get; set; } = true;

        /// <summary>The report's document is created when the preview opens, unless the report already has pages.</summary>
        internal override void CreateDocument()
        {
            if (report.PrintingSystemBase.Pages.Count == 0) report.CreateDocument();
        }

        internal override void OnBeforeShowPreview()
        {
            BeforeShowPreview(PreviewForm, null, UserLookAndFeel.Default);
        }

        /// <summary>Called with the preview form before it is shown.</summary>
        protected virtual void BeforeShowPreview(XtraForm form, IWin32Window owner, UserLookAndFeel lookAndFeel)
        {
        }
    }
}
