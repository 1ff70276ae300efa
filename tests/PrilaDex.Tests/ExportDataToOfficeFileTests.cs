/*
 * Tests of FExportDataToOfficeFile.ExportDataToOfficeFile, which writes a table, a grid's
 * printable link or a report to CSV, HTML, RTF, XLSX or PDF, or shows it in a preview. Each test
 * checks the file contents, reading XLSX back with MiniExcel and PDF through pdftotext. Every test
 * runs in a fresh temporary folder, which the constructor creates and Dispose deletes. The helper
 * Export writes the two invoices and returns the path the test expects the file to have.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MiniExcelLibs;
using PrilaDex.ExportDataToOfficeFile;
using Xunit;

namespace PrilaDex.Tests
{
    /// <summary>
    /// The preview and grid tests make WinForms forms and controls, so these tests share the
    /// collection that keeps screen tests one at a time.
    /// </summary>
    [Collection("WinForms")]
    public class ExportDataToOfficeFileTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own folder; the "N"
        /// format is the Guid's 32 hex digits without hyphens.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "ExportDataToOfficeFileTests-" + Guid.NewGuid().ToString("N"));

        public ExportDataToOfficeFileTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            // The delete is recursive, so it also removes whatever files the test wrote.
            Directory.Delete(dir, true);
        }

        /// <summary>The host's data: invoices with a text that needs quoting, a date and an amount.</summary>
        private static DataTable Invoices()
        {
            var table = new DataTable("Faktury");
            table.Columns.Add("Numer", typeof(string));
            table.Columns.Add("Kontrahent", typeof(string));
            table.Columns.Add("Data", typeof(DateTime));
            table.Columns.Add("Kwota", typeof(decimal));
            // The customer name holds both quotes and the separator ';', so the CSV must quote it;
            // the second row's '&' has to be escaped in HTML.
            table.Rows.Add("FV 1/2024", "Zakład \"Łąka\"; Gdańsk", new DateTime(2024, 1, 15), 1230.5m);
            table.Rows.Add("FV 2/2024", "Żabka & Syn", new DateTime(2024, 2, 1), 99.99m);
            return table;
        }

        /// <summary>
        /// The type's name, lowercased, takes the place of the given extension: "faktury.txt" with
        /// RTF gives "faktury.rtf".
        /// </summary>
        private string Export(OfficeFileType type, string name = "faktury.txt")
        {
            FExportDataToOfficeFile.ExportDataToOfficeFile(Invoices(), new CExportDataToOfficeFile { FilePath = Path.Combine(dir, name), FileType = type });
            return Path.Combine(dir, Path.GetFileNameWithoutExtension(name) + "." + type.ToString().ToLowerInvariant());
        }

        [Fact]
        public void TextFormats_HoldTheHeadersAndRows_UnderTheTypesExtension()
        {
            var parameters = new CExportDataToOfficeFile { FilePath = Path.Combine(dir, "faktury.txt"), FileType = OfficeFileType.CSV };
            parameters.CsvExportOptions.Separator = ";";
            // The export gets a copy made from the parameters, so the ';' separator must carry
            // through that constructor.
            FExportDataToOfficeFile.ExportDataToOfficeFile(Invoices(), new CExportDataToOfficeFile(parameters));
            // Expected dates and amounts use the current culture, so the assertions hold in any
            // culture.
            string date = new DateTime(2024, 1, 15).ToShortDateString(), amount = 1230.5m.ToString();
            // Trace of the quoting: Zakład "Łąka"; Gdańsk is wrapped in quotes with its inner
            // quotes doubled, giving "Zakład ""Łąka""; Gdańsk". The second row needs no quoting.
            Assert.Equal(new[] { "Numer;Kontrahent;Data;Kwota", $"FV 1/2024;\"Zakład \"\"Łąka\"\"; Gdańsk\";{date};{amount}",
                $"FV 2/2024;Żabka & Syn;{new DateTime(2024, 2, 1).ToShortDateString()};{99.99m}" }, File.ReadAllLines(Path.Combine(dir, "faktury.csv")));

            string html = File.ReadAllText(Export(OfficeFileType.HTML));
            Assert.Contains("<tr><th>Numer</th><th>Kontrahent</th><th>Data</th><th>Kwota</th></tr>", html);
            Assert.Contains($"<tr><td>FV 1/2024</td><td>Zakład &quot;Łąka&quot;; Gdańsk</td><td>{date}</td><td>{amount}</td></tr>", html);
            Assert.Contains("<td>Żabka &amp; Syn</td>", html);

            string rtf = File.ReadAllText(Export(OfficeFileType.RTF));
            Assert.StartsWith(@"{\rtf1", rtf);
            Assert.Contains(@"{\b Kontrahent}\cell", rtf);
            Assert.Contains(@"{\u379?abka & Syn}\cell", rtf);
            // Splitting on \row and subtracting one counts three rows: the header and the two
            // invoices.
            Assert.Equal(3, rtf.Split(new[] { @"\row" }, StringSplitOptions.None).Length - 1);
        }

        [Fact]
        public void Xlsx_ReadBack_HoldsTheValues()
        {
            // With useHeaderRow the first sheet row becomes the keys, so only the two data rows
            // are left.
            var rows = MiniExcel.Query(Export(OfficeFileType.XLSX), useHeaderRow: true).Cast<IDictionary<string, object>>().ToList();
            Assert.Equal(2, rows.Count);
            Assert.Equal(new[] { "Numer", "Kontrahent", "Data", "Kwota" }, rows[0].Keys);
            Assert.Equal("Zakład \"Łąka\"; Gdańsk", rows[0]["Kontrahent"]);
            Assert.Equal(new DateTime(2024, 2, 1), rows[1]["Data"]);
            // The amount is compared as a double to six places, because the numeric type of the
            // cell can vary.
            Assert.Equal(99.99, Convert.ToDouble(rows[1]["Kwota"]), 6);
        }

        [Fact]
        public void Pdf_IsAPdf_HoldingTheText()
        {
            string pdf = Export(OfficeFileType.PDF);
            Assert.Equal("%PDF", Encoding.ASCII.GetString(File.ReadAllBytes(pdf), 0, 4));
            // pdftotext must be on the PATH. The argument "-" sends the text to standard output,
            // which is read to the end before waiting, so a full pipe cannot block the process.
            var pdftotext = Process.Start(new ProcessStartInfo("pdftotext", $"\"{pdf}\" -") { UseShellExecute = false, RedirectStandardOutput = true, StandardOutputEncoding = Encoding.UTF8 });
            string text = pdftotext.StandardOutput.ReadToEnd();
            pdftotext.WaitForExit();
            foreach (var expected in new[] { "Kontrahent", "Zakład \"Łąka\"; Gdańsk", "Żabka & Syn", 99.99m.ToString() })
                Assert.Contains(expected, text);
        }

        [Fact]
        public void FormatsNoSwitchHandles_AreRefused_AndWriteNothing()
        {
            foreach (var type in new[] { OfficeFileType.MHT, OfficeFileType.Text, OfficeFileType.XLS })
                Assert.Throws<NotSupportedException>(() => Export(type));
            // A refused format must leave no partly written file behind.
            Assert.Empty(Directory.GetFiles(dir));
        }

        [Fact]
        public void PrintableLinks_AreExported_WithTheirGridsRows()
        {
            // The grid is on no form, so it gets its own BindingContext to bind the table.
            var grid = new GridControl { DataSource = Invoices(), BindingContext = new BindingContext() };
            var view = new GridView(grid);
            view.PopulateColumns();
            grid.MainView = view;
            // The path has no extension, so ".csv" is appended. The three lines are the header and
            // two rows, in the table's order.
            FExportDataToOfficeFile.ExportDataToOfficeFile(new[] { new PrintableComponentLink { Component = grid } },
                new CExportDataToOfficeFile { FilePath = Path.Combine(dir, "faktury"), FileType = OfficeFileType.CSV });
            string[] lines = File.ReadAllLines(Path.Combine(dir, "faktury.csv"));
            Assert.Equal(3, lines.Length);
            Assert.StartsWith("FV 2/2024", lines[2]);
        }

        [Fact]
        public void FilePathWithoutFolder_GoesToDocuments_UnderTheDefaultName()
        {
            // The start is moved back one second to allow for the coarse resolution of file times.
            DateTime start = DateTime.Now.AddSeconds(-1);
            FExportDataToOfficeFile.ExportDataToOfficeFile(Invoices(), new CExportDataToOfficeFile { FilePath = "faktury.csv", FileType = OfficeFileType.CSV });
            // Only exports written since the test started are counted, so older ones in Documents
            // are ignored.
            var written = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.Personal)).GetFiles("export-*.csv")
                .Where(f => f.LastWriteTime >= start).ToList();
            try
            {
                Assert.Single(written);
                Assert.Matches(@"^export-\d{4}-\d\d-\d\d_\d\d-\d\d-\d\d\.csv$", written[0].Name);
                Assert.Equal(3, File.ReadAllLines(written[0].FullName).Length);
                Assert.False(File.Exists("faktury.csv"));
            }
            finally
            {
                written.ForEach(f => f.Delete());
            }
        }

        [Fact]
        public void Preview_ShowsTheTable_AndWritesNothing()
        {
            FExportDataToOfficeFile.ExportDataToOfficeFile(Invoices(), new CExportDataToOfficeFile { FilePath = Path.Combine(dir, "faktury"), FileType = OfficeFileType.PDF, ShowPrintPreview = true });
            // The preview opens as a form. Single fails if no preview, or more than one, is open.
            var preview = Application.OpenForms.OfType<PrintPreviewForm>().Single();
            try
            {
                Assert.True(preview.Visible);
                Assert.Single(preview.PrintingSystem.Pages);
                Assert.Empty(Directory.GetFiles(dir));
            }
            finally
            {
                // The preview is closed even when an assertion fails, so it does not stay open for
                // later tests.
                preview.Close();
            }
        }

        [Fact]
        public void Report_IsExported_ToFilePathWithTheExtensionAppended()
        {
            using (var report = new XtraReport())
            {
                var detail = new DetailBand { HeightF = 30 };
                detail.Controls.AddRange(new XRControl[]
                {
                    new XRLabel { Text = "Razem", LocationFloat = new PointFloat(0, 0) },
                    new XRLabel { Text = "1330,49", LocationFloat = new PointFloat(300, 0) },
                    new XRLabel { Text = "Podpis", LocationFloat = new PointFloat(0, 20) }
                });
                report.Bands.Add(detail);
                var parameters = new CExportDataToOfficeFile { FilePath = Path.Combine(dir, "raport.csv"), FileType = OfficeFileType.CSV };
                parameters.CsvExportOptions.Separator = "\t";
                FExportDataToOfficeFile.ExportDataToOfficeFile(report, parameters);
                // "raport.csv" keeps its extension and gets ".csv" appended. The label at height
                // 20 lands on its own line.
                Assert.Equal(new[] { "Razem\t1330,49", "Podpis" }, File.ReadAllLines(Path.Combine(dir, "raport.csv.csv")));
            }
        }
    }
}
