// Stand-in for DevExpress.XtraReports.UI.XtraReport (commercial DevExpress library): the report's printing system, the
// export of its document to files, and its preview. The data of the created page are the texts of the controls, a
// row for each line of a band (controls at one height), left to right.
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    public partial class XtraReport
    {
        public PrintingSystemBase PrintingSystem { get; } = new PrintingSystem();
        PrintingSystemBase IReport.PrintingSystemBase { get { return PrintingSystem; } }
        public ExportOptions ExportOptions { get { return PrintingSystem.ExportOptions; } }

        /// <summary>Exports the created document.</summary>
        public void ExportToPdf(string path, PdfExportOptions options) { PrintingSystem.Export(path, options); }
        public void ExportToCsv(string path, CsvExportOptions options) { PrintingSystem.Export(path, options); }
        public void ExportToHtml(string path, HtmlExportOptions options) { PrintingSystem.Export(path, options); }
        public void ExportToXlsx(string path, XlsxExportOptions options) { PrintingSystem.Export(path, options); }
        public void ExportToRtf(string path) { PrintingSystem.Export(path, ExportOptions.Rtf); }

        /// <summary>Creates the document and shows it in the print preview, modal.</summary>
        public void ShowPreviewDialog()
        {
            using (var tool = new ReportPrintTool(this, true)) tool.ShowPreviewDialog();
        }

        IList<object[]> PrintedRows()
        {
            return Bands.OrderBy(b => b.PrintOrder)
                .SelectMany(b => b.Controls.Where(c => !string.IsNullOrEmpty(c.Text)).GroupBy(c => c.LocationFloat.Y).OrderBy(line => line.Key))
                .Select(line => line.OrderBy(c => c.LocationFloat.X).Select(c => (object)c.Text).ToArray())
                .ToList();
        }
    }
}
