// Stand-in for the DevExpress.XtraPrinting export engine (commercial DevExpress library): writes the pages of a
// document as CSV, HTML or RTF (each page a table), and hands XLSX on to MiniExcel (one sheet) and PDF on to PDFsharp
// (each page a table over as many A4 sheets as it needs, the captions repeated on each).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using MiniExcelLibs;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace DevExpress.XtraPrinting
{
    /// <summary>
    /// Writes a document's pages to a stream, one format per method, with each page's rows as a
    /// table. CSV quotes a cell that holds the separator, a quote or a line break, and doubles its
    /// quotes. HTML writes the first text row of a page that has captions as header cells, and RTF
    /// writes it in bold; RTF also splits a fixed width evenly among a row's cells. XLSX puts all
    /// pages on one sheet, pads shorter rows with null to the widest row, and writes a single empty
    /// cell when there are no rows. PDF sizes the columns once per page from all its texts and
    /// shrinks them together to fit the sheet. It starts a new sheet when a row would cross the
    /// bottom margin, and adds one blank sheet for an empty document.
    /// </summary>
    static class DocumentExport
    {
        const double PdfMargin = 40, PdfPadding = 3;

        internal static void Csv(IList<Page> pages, Stream stream, CsvExportOptions options)
        {
            var quoted = new[] { options.Separator, "\"", "\r", "\n" };
            using (var writer = new StreamWriter(stream, options.Encoding))
                foreach (var row in pages.SelectMany(p => p.TextRows))
                    writer.WriteLine(string.Join(options.Separator,
                        row.Select(t => quoted.Any(t.Contains) ? "\"" + t.Replace("\"", "\"\"") + "\"" : t)));
        }

        internal static void Html(IList<Page> pages, Stream stream)
        {
            using (var writer = new StreamWriter(stream, new UTF8Encoding(false)))
            {
                writer.WriteLine("<!DOCTYPE html>\n<html>\n<head><meta charset=\"utf-8\"></head>\n<body>");
                foreach (var page in pages)
                {
                    writer.WriteLine("<table border=\"1\" cellspacing=\"0\" cellpadding=\"3\">");
                    bool captions = page.Captions != null;
                    foreach (var row in page.TextRows)
                    {
                        string cell = captions ? "th" : "td";
                        writer.WriteLine("<tr>" + string.Concat(row.Select(t => "<" + cell + ">" + SecurityElement.Escape(t) + "</" + cell + ">")) + "</tr>");
                        captions = false;
                    }
                    writer.WriteLine("</table>");
                }
                writer.WriteLine("</body>\n</html>");
            }
        }

        internal static void Rtf(IList<Page> pages, Stream stream)
        {
            const int Width = 9600; // twips across the page's text
            var rtf = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}\fs20" + "\n");
            for (int p = 0; p < pages.Count; p++)
            {
                if (p > 0) rtf.Append(@"\page" + "\n");
                bool captions = pages[p].Captions != null;
                foreach (var row in pages[p].TextRows)
                {
                    rtf.Append(@"\trowd\trgaph60");
                    for (int i = 1; i <= row.Length; i++)
                        rtf.Append(@"\clbrdrt\brdrs\clbrdrl\brdrs\clbrdrb\brdrs\clbrdrr\brdrs\cellx").Append(Width * i / row.Length);
                    rtf.Append(@"\pard\intbl");
                    foreach (var text in row)
                        rtf.Append(captions ? @"{\b " : "{").Append(RtfText(text)).Append(@"}\cell");
                    rtf.Append(@"\row" + "\n");
                    captions = false;
                }
            }
            rtf.Append("}");
            var bytes = Encoding.ASCII.GetBytes(rtf.ToString());
            stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>The text in RTF: control characters escaped, other than ASCII as \uN.</summary>
        static string RtfText(string text)
        {
            var rtf = new StringBuilder();
            foreach (char c in text.Replace("\r\n", "\n"))
                if (c == '\\' || c == '{' || c == '}') rtf.Append('\\').Append(c);
                else if (c == '\n') rtf.Append(@"\line ");
                else if (c > 127) rtf.Append(@"\u").Append((short)c).Append('?');
                else rtf.Append(c);
            return rtf.ToString();
        }

        /// <summary>One sheet: each page's captions (as texts), then its rows with their values.</summary>
        internal static void Xlsx(IList<Page> pages, Stream stream, XlsxExportOptions options)
        {
            var rows = new List<object[]>();
            foreach (var page in pages)
            {
                if (page.Captions != null) rows.Add(page.Captions.ToArray<object>());
                rows.AddRange(page.Rows.Select(r => r.Select(v => v is DBNull ? null : v).ToArray()));
            }
            int columns = rows.Select(r => r.Length).DefaultIfEmpty(1).Max();
            var sheet = rows.Select(r => Enumerable.Range(0, columns).ToDictionary(i => "C" + i, i => i < r.Length ? r[i] : null)).ToList();
            if (sheet.Count == 0) sheet.Add(new Dictionary<string, object> { ["C0"] = null });
            MiniExcel.SaveAs(stream, sheet, printHeader: false, sheetName: options.SheetName, excelType: ExcelType.XLSX);
        }

        /// <summary>Each page a table from the top of a new A4 sheet, its columns as wide as their texts (narrowed
        /// together to fit), the captions in bold at the top of each sheet.</summary>
        internal static void Pdf(IList<Page> pages, Stream stream)
        {
            if (GlobalFontSettings.FontResolver == null) GlobalFontSettings.FontResolver = new PackageFonts();
            var font = new XFont("Segoe WP", 9);
            var bold = new XFont("Segoe WP", 9, XFontStyleEx.Bold);
            using (var document = new PdfDocument())
            {
                foreach (var page in pages)
                {
                    var rows = page.Rows.Select(r => r.Select(Page.Text).ToArray()).ToList();
                    string[] captions = page.Captions?.ToArray();
                    XGraphics g = null;
                    double y = 0, height = font.GetHeight() + 2 * PdfPadding, scale = 1;
                    double[] widths = null;
                    for (int r = 0; r < Math.Max(rows.Count, 1); r++)
                    {
                        if (g == null || y + height > g.PageSize.Height - PdfMargin)
                        {
                            g?.Dispose();
                            g = XGraphics.FromPdfPage(document.AddPage());
                            if (widths == null)
                            {
                                var all = captions == null ? rows : rows.Prepend(captions).ToList();
                                widths = new double[all.Select(t => t.Length).DefaultIfEmpty(0).Max()];
                                foreach (var row in all)
                                    for (int i = 0; i < row.Length; i++)
                                        widths[i] = Math.Max(widths[i], g.MeasureString(row[i], row == captions ? bold : font).Width + 2 * PdfPadding);
                                scale = Math.Min(1, (g.PageSize.Width - 2 * PdfMargin) / Math.Max(1, widths.Sum()));
                            }
                            y = PdfMargin;
                            if (captions != null) y = PdfRow(g, captions, bold, widths, scale, y, height);
                        }
                        if (r < rows.Count) y = PdfRow(g, rows[r], font, widths, scale, y, height);
                    }
                    g.Dispose();
                }
                if (document.PageCount == 0) document.AddPage();
                document.Save(stream, false);
            }
        }

        static double PdfRow(XGraphics g, string[] row, XFont font, double[] widths, double scale, double y, double height)
        {
            double x = PdfMargin;
            for (int i = 0; i < row.Length; i++)
            {
                g.DrawRectangle(XPens.Gray, x, y, widths[i] * scale, height);
                g.DrawString(row[i], font, XBrushes.Black, new XRect(x + PdfPadding, y + PdfPadding, widths[i] * scale - 2 * PdfPadding, height - 2 * PdfPadding), XStringFormats.TopLeft);
                x += widths[i] * scale;
            }
            return y + height;
        }

        /// <summary>The fonts that PDFsharp ships (Segoe WP) for every family: this host has no Windows fonts folder.</summary>
        sealed class PackageFonts : IFontResolver
        {
            public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
            {
                return new FontResolverInfo(bold ? "SegoeWPBold" : "SegoeWP", false, italic);
            }

            public byte[] GetFont(string faceName)
            {
                return faceName == "SegoeWPBold" ? PdfSharp.WPFonts.FontDataHelper.SegoeWPBold : PdfSharp.WPFonts.FontDataHelper.SegoeWP;
            }
        }
    }
}
