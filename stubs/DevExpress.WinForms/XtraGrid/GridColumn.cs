// Stand-in for DevExpress.XtraGrid.Columns (commercial DevExpress library): a grid view's column, showing the field
// FieldName of each record. Only the visible columns are shown, by VisibleIndex; a column with a MaxWidth keeps its
// width, the others share the rest of the grid's width by their Width.
using System.Collections.ObjectModel;
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Columns
{
    public partial class GridColumn
    {
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public string Caption { get; set; }
        public string FieldName { get; set; }
        public string Name { get; set; }
        public int MaxWidth { get; set; }
        public int MinWidth { get; set; }
        public int Width { get; set; } = 75;
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; } = -1;
    }

    public partial class OptionsColumn
    {
        public bool AllowFocus { get; set; } = true;
    }

    public partial class GridColumnCollection : Collection<GridColumn>
    {
        public void AddRange(GridColumn[] columns)
        {
            foreach (var column in columns) Add(column);
        }
    }
}
