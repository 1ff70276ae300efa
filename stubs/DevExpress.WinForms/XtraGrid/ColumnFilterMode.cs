// Stand-in for DevExpress.XtraGrid.ColumnFilterMode (commercial DevExpress library): whether a column filters by its
// values or by their display text. The chart list's tree columns store it.
namespace DevExpress.XtraGrid
{
    public enum ColumnFilterMode
    {
        Value,
        DisplayText
    }
}
