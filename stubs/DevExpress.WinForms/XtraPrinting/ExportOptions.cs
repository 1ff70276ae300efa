// Stand-in for the DevExpress.XtraPrinting export options (commercial DevExpress library): the options of each file
// format a document is exported to, copied from one set to another with Assign. Each kind of options writes its format.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace DevExpress.XtraPrinting
{
    /// <summary>The options of every format, as a printing system keeps them.</summary>
    public partial class ExportOptions
    {
        public PdfExportOptions Pdf { get; } = new PdfExportOptions();
        public CsvExportOptions Csv { get; } = new CsvExportOptions();
        public RtfExportOptions Rtf { get; } = new RtfExportOptions();
        public XlsxExportOptions Xlsx { get; } = new XlsxExportOptions();
        public HtmlExportOptions Html { get; } = new HtmlExportOptions();

        public void Assign(ExportOptions source)
        {
            Pdf.Assign(source.Pdf);
            Csv.Assign(source.Csv);
            Rtf.Assign(source.Rtf);
            Xlsx.Assign(source.Xlsx);
            Html.Assign(source.Html);
        }
    }

    public abstract partial class ExportOptionsBase
    {
        /// <summary>Takes the values of options of the same kind; anything else (null too) leaves them as they are.</summary>
        public virtual void Assign(ExportOptionsBase source)
        {
        }

        /// <summary>Writes the pages in this format.</summary>
        internal abstract void Export(IList<Page> pages, Stream stream);
    }

    public partial class CsvExportOptions : ExportOptionsBase
    {
        public string Separator { get; set; } = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
        public Encoding Encoding { get; set; } = Encoding.UTF8;

        public override void Assign(ExportOptionsBase source)
        {
            if (!(source is CsvExportOptions csv)) return;
            Separator = csv.Separator;
            Encoding = csv.Encoding;
        }

        internal override void Export(IList<Page> pages, Stream stream) { DocumentExport.Csv(pages, stream, this); }
    }

    public partial class HtmlExportOptions : ExportOptionsBase
    {
        internal override void Export(IList<Page> pages, Stream stream) { DocumentExport.Html(pages, stream); }
    }

    public partial class RtfExportOptions : ExportOptionsBase
    {
        internal override void Export(IList<Page> pages, Stream stream) { DocumentExport.Rtf(pages, stream); }
    }

    public partial class XlsxExportOptions : ExportOptionsBase
    {
        public string SheetName { get; set; } = "Sheet";

        public override void Assign(ExportOptionsBase source)
        {
            if (source is XlsxExportOptions xlsx) SheetName = xlsx.SheetName;
        }

        internal override void Export(IList<Page> pages, Stream stream) { DocumentExport.Xlsx(pages, stream, this); }
    }

    public partial class PdfExportOptions : ExportOptionsBase
    {
        internal override void Export(IList<Page> pages, Stream stream) { DocumentExport.Pdf(pages, stream); }
    }
}
