// Stand-in for DevExpress.Xpf.Grid.LookUp (commercial DevExpress library): the lookup editor with a grid in its popup.
using DevExpress.Xpf.Editors;

namespace DevExpress.Xpf.Grid.LookUp
{
    /// <summary>A lookup editor whose popup lists ItemsSource in a grid.</summary>
    public class LookUpEdit : LookUpEditBase
    {
        GridControl grid;

        /// <summary>Shows ItemsSource again in the popup's grid.</summary>
        public void RefreshData() => GetGridControl().ItemsSource = ItemsSource;

        public GridControl GetGridControl() => grid ?? (grid = new GridControl { View = new TableView(), ItemsSource = ItemsSource });
    }
}
