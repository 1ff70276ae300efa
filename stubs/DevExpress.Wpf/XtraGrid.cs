// Stand-in for DevExpress.XtraGrid (commercial DevExpress library): how a grid column sorts (GridColumn.SortMode).
namespace DevExpress.XtraGrid
{
    public enum ColumnSortMode
    {
        Default,
        Custom
    }
}
