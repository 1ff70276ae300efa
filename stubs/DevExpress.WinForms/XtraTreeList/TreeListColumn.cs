// Stand-in for DevExpress.XtraTreeList.Columns (commercial DevExpress library): the columns of a tree list. A column
// shows the data field of its FieldName (or, unbound, the node's value at its AbsoluteIndex); the visible ones are
// shown in VisibleIndex order and share the tree's width by their Width (FixedWidth ones keep it).
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Data;

namespace DevExpress.XtraTreeList.Columns
{
    public partial class TreeListColumn
    {
        internal TreeList TreeList { get; set; }

        public string Name { get; set; }
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public string ToolTip { get; set; }
        public int AbsoluteIndex { get { return TreeList == null ? -1 : TreeList.Columns.IndexOf(this); } }
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; } = -1;
        public int Width { get; set; } = 75;
        public int MinWidth { get; set; } = 20;
        public SortOrder SortOrder { get; set; }
        public RepositoryItem ColumnEdit { get; set; }
        public StringAlignment ImageAlignment { get; set; }
        public UnboundColumnType UnboundType { get; set; }
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        public XtraGrid.ColumnFilterMode FilterMode { get; set; }
        public SummaryItemType RowFooterSummary { get; set; }
        public bool AllNodesSummary { get; set; }
        public bool AllowIncrementalSearch { get; set; } = true;
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public TreeListOptionsColumn OptionsColumn { get; } = new TreeListOptionsColumn();
        public TreeListOptionsColumnFilter OptionsFilter { get; } = new TreeListOptionsColumnFilter();

        internal string DisplayCaption { get { return Caption ?? FieldName; } }
    }

    public partial class TreeListColumnCollection : Collection<TreeListColumn>
    {
        readonly TreeList treeList;

        internal TreeListColumnCollection(TreeList treeList)
        {
            this.treeList = treeList;
        }

        /// <summary>The column of that data field, null when none.</summary>
        public TreeListColumn this[string fieldName]
        {
            get { return this.FirstOrDefault(c => c.FieldName == fieldName); }
        }

        public void AddRange(TreeListColumn[] columns)
        {
            foreach (var column in columns) Add(column);
        }

        protected override void InsertItem(int index, TreeListColumn item)
        {
            item.TreeList = treeList;
            base.InsertItem(index, item);
            treeList.Invalidate();
        }
    }

    public partial class TreeListOptionsColumn
    {
        /// <summary>Whether the cells of the column may be edited.</summary>
        public bool AllowEdit { get; set; } = true;
        public bool AllowFocus { get; set; } = true;
        public bool AllowMove { get; set; } = true;
        public bool AllowMoveToCustomizationForm { get; set; } = true;
        public bool AllowSize { get; set; } = true;
        public bool AllowSort { get; set; } = true;
        public bool FixedWidth { get; set; }
        public bool ShowInCustomizationForm { get; set; } = true;
    }

    public partial class TreeListOptionsColumnFilter
    {
        public bool AllowAutoFilter { get; set; } = true;
        public bool AllowFilter { get; set; } = true;
        public bool ImmediateUpdateAutoFilter { get; set; } = true;
    }
}
