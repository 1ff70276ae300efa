// Stand-in for DevExpress.XtraGrid.Views.Grid.GridView printing and export (commercial DevExpress library): columns
// made from the data source's fields, and the shown columns and rows written to a file (their captions first).
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridView
    {
        public GridView()
        {
        }

        public GridView(GridControl gridControl)
        {
            GridControl = gridControl;
        }

        public GridOptionsPrint OptionsPrint { get; } = new GridOptionsPrint();

        /// <summary>Replaces the columns with one per field of the data source's records, shown in that order.</summary>
        public void PopulateColumns()
        {
            Columns.Clear();
            foreach (PropertyDescriptor field in ListBindingHelper.GetListItemProperties(gridControl.DataSource))
                Columns.Add(new GridColumn { Name = "col" + field.Name, FieldName = field.Name, Caption = field.DisplayName, Visible = true, VisibleIndex = Columns.Count });
            RefreshData();
        }

        public void ExportToPdf(string path, PdfExportOptions options) { Export(path, options); }
        public void ExportToCsv(string path, CsvExportOptions options) { Export(path, options); }
        public void ExportToHtml(string path, HtmlExportOptions options) { Export(path, options); }
        public void ExportToXlsx(string path, XlsxExportOptions options) { Export(path, options); }
        public void ExportToRtf(string path) { Export(path, new RtfExportOptions()); }

        void Export(string path, ExportOptionsBase options)
        {
            var printingSystem = new PrintingSystem();
            printingSystem.Pages.Add(CreatePage());
            printingSystem.Export(path, options);
        }

        /// <summary>A page of the shown columns' captions and the values of the shown rows.</summary>
        internal Page CreatePage()
        {
            var shown = Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();
            return new Page(shown.Select(c => c.Caption ?? c.FieldName).ToList(),
                rows.Select(record => shown.Select(c => TypeDescriptor.GetProperties(record)[c.FieldName ?? ""]?.GetValue(record)).ToArray()).ToList());
        }
    }

    public partial class GridOptionsPrint
    {
        /// <summary>Whether the rows' preview sections print (the stand-in's rows have none).</summary>
        public bool PrintPreview { get; set; }
    }
}
