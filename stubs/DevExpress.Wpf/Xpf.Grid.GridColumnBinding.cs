// Stand-in for DevExpress.Xpf.Grid (commercial DevExpress library): a column whose cells show what a binding reads
// from the row, when FieldName names no property of the row (the task grids of the document flow).
using System.Windows.Data;

namespace DevExpress.Xpf.Grid
{
    public partial class GridColumn
    {
        /// <summary>The binding of the column's cells, its path read from the row's record.</summary>
        public BindingBase Binding { get; set; }
    }
}
