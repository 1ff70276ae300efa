// Stand-in for DevExpress.Data (commercial DevExpress library): the sort order that grids take.
namespace DevExpress.Data
{
    public enum ColumnSortOrder
    {
        /// <summary>Not sorted, the default.</summary>
        None,
        Descending
    }
}
