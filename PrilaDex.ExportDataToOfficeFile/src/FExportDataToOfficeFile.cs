/*
 * Exports tabular data to a file in one of several office formats, or shows it in a print preview,
 * starting from DevExpress printable links, a DataTable or a report. Callers pass an
 * IExportDataToOfficeFileParams, and CExportDataToOfficeFile is a plain holder for those settings
 * that keeps its own option objects. The links overload copies each link's pages into a new report
 * and hands it to the report overload, which exports existing pages or builds them first. The
 * DataTable overload exports from a grid built over the table and falls back to its own default
 * path. Only PDF, CSV, RTF, HTML and XLSX are written; other values raise NotSupportedException,
 * which the report path logs instead of throwing.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using System.IO;
using System.Data;
using System.Diagnostics;

namespace PrilaDex.ExportDataToOfficeFile
{
    /// <summary>
    /// Declares eight formats, but every export method below handles only PDF, CSV, RTF, HTML and
    /// XLSX; MHT, Text and XLS reach their default branches.
    /// </summary>
    public enum OfficeFileType
    {
        CSV,
        HTML,
        MHT,
        PDF,
        RTF,
        Text,
        XLS,
        XLSX
    }

    public interface IExportDataToOfficeFileParams
    {
        /// <summary>
        /// File name for export destination. If blank, a default name will be used, together with a default path.
        /// </summary>
        string FilePath { get; set; }
        OfficeFileType FileType { get; set; }
        bool ShowPrintPreview { get; set; }
        /// <summary>
        /// One option set per supported format; the exports read only the set that matches
        /// FileType. The RTF exports are called without options, so RtfExportOptions only affects
        /// the preview settings built by AddExportOptions.
        /// </summary>
        XlsxExportOptions XlsxExportOptions { get; set; }
        PdfExportOptions PdfExportOptions { get; set; }
        RtfExportOptions RtfExportOptions { get; set; }
        HtmlExportOptions HtmlExportOptions { get; set; }
        CsvExportOptions CsvExportOptions { get; set; }
    }

    /// <summary>
    /// Keeps the path, type and preview flag in fields, and each format's options inside a single
    /// ExportOptions instance.
    /// </summary>
    public class CExportDataToOfficeFile : IExportDataToOfficeFileParams
    {
        private string filePath;
        private OfficeFileType fileType;
        private bool showPrintPreview;
        /// <summary>
        /// Backs all five option properties, so it must exist before any of them is read or set;
        /// both constructors create it first.
        /// </summary>
        private ExportOptions eo;

        public CExportDataToOfficeFile()
        {
            eo = new ExportOptions();
        }

        /// <summary>
        /// Copies the scalar settings, then assigns each of the source's option sets into this
        /// instance's own ExportOptions instead of keeping the source's objects.
        /// </summary>
        public CExportDataToOfficeFile(IExportDataToOfficeFileParams exportParams)
        {
            FilePath = exportParams.FilePath;
            FileType = exportParams.FileType;
            ShowPrintPreview = exportParams.ShowPrintPreview;
            eo = new ExportOptions();
            eo.Pdf.Assign(exportParams.PdfExportOptions);
            eo.Csv.Assign(exportParams.CsvExportOptions);
            eo.Rtf.Assign(exportParams.RtfExportOptions);
            eo.Xlsx.Assign(exportParams.XlsxExportOptions);
            eo.Html.Assign(exportParams.HtmlExportOptions);
        }

        public string FilePath
        {
            get { return filePath; }
            set { filePath = value; }
        }

        public OfficeFileType FileType
        {
            get { return fileType; }
            set { fileType = value; }
        }

        public XlsxExportOptions XlsxExportOptions
        {
            get { return eo.Xlsx; }
            // Assigns into the held object rather than replacing it, so the getter keeps returning
            // the same instance owned by eo; the other option setters work the same way.
            set { eo.Xlsx.Assign(value); }
        }

        public PdfExportOptions PdfExportOptions
        {
            get { return eo.Pdf; }
            set { eo.Pdf.Assign(value); }
        }

        public RtfExportOptions RtfExportOptions
        {
            get { return eo.Rtf; }
            set { eo.Rtf.Assign(value); }
        }

        public HtmlExportOptions HtmlExportOptions
        {
            get { return eo.Html; }
            set { eo.Html.Assign(value); }
        }

        public CsvExportOptions CsvExportOptions
        {
            get { return eo.Csv; }
            set { eo.Csv.Assign(value); }
        }

        public bool ShowPrintPreview
        {
            get { return showPrintPreview; }
            set { showPrintPreview = value; }
        }
    }


    /// <summary>
    /// Enable the export of data to an Office-compatible file, using a DevExpress data table, grid or report.
    /// </summary>
    public static class FExportDataToOfficeFile
    {
        /// <summary>
        /// The Personal folder with a trailing separator, so a file name can be appended to it
        /// directly.
        /// </summary>
        private static string defaultExportFilePath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + Path.DirectorySeparatorChar;
        /// <summary>
        /// The timestamp is taken once, when the class is initialized, not at each export. Its .csv
        /// extension is stripped before use, because the grid export appends the extension of the
        /// chosen format.
        /// </summary>
        private static string defaultExportFileName = string.Format("export-{0:yyyy-MM-dd_HH-mm-ss}.csv", DateTime.Now);
        public static OfficeFileType defaultExportOfficeFileType = OfficeFileType.CSV;


        public static void ExportDataToOfficeFile(PrintableComponentLink[] links, IExportDataToOfficeFileParams exportParams)
        {
            XtraReport report = new XtraReport();
            PrintingSystem printingSystem = new PrintingSystem();
            // All links are attached to one printing system before any of them creates its
            // document.
            printingSystem.Links.AddRange(links);
            // Each link prints its component into the shared printing system anew, so its pages
            // are copied into the new report's printing system before the next link prints. This
            // overload then ends up in the report export path with its file path and preview
            // handling, which keeps a report that already has pages as it is.
            foreach (PrintableComponentLink pc in links)
            {
                pc.CreateDocument();
                report.PrintingSystem.Pages.AddRange(pc.PrintingSystem.Pages);
            }
            ExportDataToOfficeFile(report, exportParams);
        }


        /// <summary>
        /// Builds a grid that is never placed on a form, binds it to the table and exports through
        /// its view.
        /// </summary>
        public static void ExportDataToOfficeFile(System.Data.DataTable exportDataTable, IExportDataToOfficeFileParams exportParams)
        {
            GridControl GridControl = new GridControl();
            GridControl.DataSource = exportDataTable;
            // Gives the grid a binding context of its own, since no parent form supplies one for
            // the DataSource binding.
            GridControl.BindingContext = new System.Windows.Forms.BindingContext();

            GridView GridView = new GridView(GridControl);
            // Creates one column for each field of the table, so every field takes part in the
            // export.
            GridView.PopulateColumns();
            GridView.OptionsPrint.PrintPreview = true;

            GridControl.MainView = GridView;

            string exportFilePath;

            // The given path is used only when it has both a directory and a file name, and its
            // extension is dropped: "C:\out\data.txt" becomes "C:\out\data", then
            // "C:\out\data.pdf" for PDF. A bare "data.csv" has an empty directory, so the default
            // folder and name are used instead.
            if ((exportParams.FilePath != null)
                    && !Path.GetFileName(exportParams.FilePath).Equals(String.Empty)
                    && !Path.GetDirectoryName(exportParams.FilePath).Equals(String.Empty))
                exportFilePath = Path.GetDirectoryName(exportParams.FilePath) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(exportParams.FilePath);
            else
                exportFilePath = defaultExportFilePath + Path.GetFileNameWithoutExtension(defaultExportFileName);

            // When printing is unavailable, nothing is written or shown and no error is raised.
            // With ShowPrintPreview set, the grid's preview opens instead, and neither FileType
            // nor any option set is applied.
            if (GridControl.IsPrintingAvailable)
                if (!exportParams.ShowPrintPreview)
                    switch (exportParams.FileType)
                    {
                        case OfficeFileType.PDF:
                            GridView.ExportToPdf(String.Format("{0}.pdf", exportFilePath), exportParams.PdfExportOptions);
                            break;

                        case OfficeFileType.CSV:
                            GridView.ExportToCsv(String.Format("{0}.csv", exportFilePath), exportParams.CsvExportOptions);
                            break;

                        case OfficeFileType.RTF:
                            GridView.ExportToRtf(String.Format("{0}.rtf", exportFilePath));
                            break;

                        case OfficeFileType.HTML:
                            GridView.ExportToHtml(String.Format("{0}.html", exportFilePath), exportParams.HtmlExportOptions);
                            break;

                        case OfficeFileType.XLSX:
                            GridView.ExportToXlsx(String.Format("{0}.xlsx", exportFilePath), exportParams.XlsxExportOptions);
                            break;

                        default:
                            // The parameters carry options for the five formats above only; another
                            // type is refused rather than writing nothing.
                            throw new NotSupportedException(String.Format("Export to {0} is not supported.", exportParams.FileType));
                    }
                else
                    GridControl.ShowPrintPreview();
        }


        /// <summary>
        /// Unlike the DataTable overload, this one uses FilePath as given, with no default path and
        /// no extension stripping. Any failure, including an unsupported type, is logged and
        /// swallowed, so the caller cannot tell whether a file was written.
        /// </summary>
        public static void ExportDataToOfficeFile(XtraReport exportReport, IExportDataToOfficeFileParams exportParams)
        {
            try
            {
                // A report whose pages were already made (or copied in from links) is exported as
                // it is; CreateDocument would rebuild it from its bands.
                if (exportReport.PrintingSystem.Pages.Count == 0)
                    exportReport.CreateDocument();
                if (!exportParams.ShowPrintPreview)
                {
                    switch (exportParams.FileType)
                    {
                        case OfficeFileType.PDF:
                            // The extension is appended to the path as given: "C:\out\data" yields
                            // "C:\out\data.pdf", while "C:\out\data.pdf" yields
                            // "C:\out\data.pdf.pdf".
                            exportReport.ExportToPdf(String.Format("{0}.pdf", exportParams.FilePath), exportParams.PdfExportOptions);
                            break;
                        case OfficeFileType.CSV:
                            exportReport.ExportToCsv(String.Format("{0}.csv", exportParams.FilePath), exportParams.CsvExportOptions);
                            break;
                        case OfficeFileType.RTF:
                            exportReport.ExportToRtf(String.Format("{0}.rtf", exportParams.FilePath));
                            break;
                        case OfficeFileType.HTML:
                            exportReport.ExportToHtml(String.Format("{0}.html", exportParams.FilePath), exportParams.HtmlExportOptions);
                            break;
                        case OfficeFileType.XLSX:
                            exportReport.ExportToXlsx(String.Format("{0}.xlsx", exportParams.FilePath), exportParams.XlsxExportOptions);
                            break;
                        default:
                            // The parameters carry options for the five formats above only; another
                            // type is refused rather than writing nothing.
                            throw new NotSupportedException(String.Format("Export to {0} is not supported.", exportParams.FileType));
                    }
                }
                else
                {
                    // Add the printing configuration, so that it is shown as it is to be exported
                    exportReport.ExportOptions.Assign(AddExportOptions(exportParams));
                    exportReport.ShowPreviewDialog();
                }
            }
            catch (Exception e)
            {
                // Writes the exception message to the Windows event log under this source name and
                // does not rethrow, so execution continues after the call.
                EventLog.WriteEntry("FExportDataToOfficeFileData", e.Message);
            }            
        }

        /// <summary>
        /// Builds a fresh ExportOptions for the preview dialog, so the report's preview exports
        /// with the caller's settings for the chosen format.
        /// </summary>
        private static ExportOptions AddExportOptions(IExportDataToOfficeFileParams exportParams)
        {
            ExportOptions eo = new ExportOptions();
            // Only the set for FileType is copied; the other sets keep their default values, and
            // for MHT, Text or XLS every set stays at its defaults.
            switch (exportParams.FileType)
            {
                case OfficeFileType.PDF:
                    eo.Pdf.Assign(exportParams.PdfExportOptions);
                    break;
                case OfficeFileType.CSV:
                    eo.Csv.Assign(exportParams.CsvExportOptions);
                    break;
                case OfficeFileType.RTF:
                    eo.Rtf.Assign(exportParams.RtfExportOptions);
                    break;
                case OfficeFileType.HTML:
                    eo.Html.Assign(exportParams.HtmlExportOptions);
                    break;
                case OfficeFileType.XLSX:
                    eo.Xlsx.Assign(exportParams.XlsxExportOptions);
                    break;
                default:
                    break;
            }

            return eo;
        }
    }
}
