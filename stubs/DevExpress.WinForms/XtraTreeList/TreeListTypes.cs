// Stand-in for DevExpress.XtraTreeList (commercial DevExpress library): the tree list's options, events and their
// arguments, hit information, selection and filter conditions.
using System;
using System.Collections.ObjectModel;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public partial class TreeListOptionsBehavior
    {
        /// <summary>Whether cells may be edited at all (a column's AllowEdit decides for its cells).</summary>
        public bool Editable { get; set; } = true;

        /// <summary>Whether the filter conditions hide the nodes that they match.</summary>
        public bool EnableFiltering { get; set; }
        public bool AutoChangeParent { get; set; } = true;
        public bool AutoNodeHeight { get; set; } = true;
        public bool AutoSelectAllInEditor { get; set; } = true;
        public bool CloseEditorOnLostFocus { get; set; } = true;
        public bool KeepSelectedOnClick { get; set; } = true;
        public bool PopulateServiceColumns { get; set; }
        public bool ShowEditorOnMouseUp { get; set; }
        public bool SmartMouseHover { get; set; } = true;
    }

    public partial class TreeListOptionsLayout
    {
        public bool AddNewColumns { get; set; } = true;
        public string LayoutVersion { get; set; } = "";
    }

    public partial class TreeListOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
        public bool EnableFooterMenu { get; set; } = true;
        public bool ShowAutoFilterRowItem { get; set; } = true;
    }

    public partial class TreeListOptionsSelection
    {
        /// <summary>Whether the focused row is drawn with Appearance.FocusedCell.</summary>
        public bool EnableAppearanceFocusedCell { get; set; } = true;
    }

    public partial class TreeListOptionsView
    {
        public bool ShowHorzLines { get; set; } = true;
        public bool ShowVertLines { get; set; } = true;
        public bool ShowButtons { get; set; } = true;
        public bool ShowFocusedFrame { get; set; } = true;
        public bool ShowIndentAsRowStyle { get; set; }
        public bool ShowIndicator { get; set; } = true;
        public bool ShowRoot { get; set; } = true;
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
    }

    public partial class TreeListAppearanceCollection
    {
        public AppearanceObject FocusedCell { get; } = new AppearanceObject();
    }

    /// <summary>The selected nodes; a node is in it once.</summary>
    public partial class TreeListMultiSelection : Collection<TreeListNode>
    {
        protected override void InsertItem(int index, TreeListNode item)
        {
            if (!Contains(item)) base.InsertItem(index, item);
        }
    }

    /// <summary>What lies under a point of the tree: the node of its row and the column, each null when none.</summary>
    public partial class TreeListHitInfo
    {
        internal TreeListHitInfo(TreeListNode node, TreeListColumn column)
        {
            Node = node;
            Column = column;
        }

        public TreeListNode Node { get; }
        public TreeListColumn Column { get; }
    }

    public class FocusedNodeChangedEventArgs : EventArgs
    {
        public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node)
        {
            OldNode = oldNode;
            Node = node;
        }

        public TreeListNode OldNode { get; }
        public TreeListNode Node { get; }
    }

    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

    public class BeforeFocusNodeEventArgs : EventArgs
    {
        public BeforeFocusNodeEventArgs(TreeListNode oldNode, TreeListNode node)
        {
            OldNode = oldNode;
            Node = node;
        }

        public TreeListNode OldNode { get; }
        public TreeListNode Node { get; }

        /// <summary>Set to false to keep the focus where it is.</summary>
        public bool CanFocus { get; set; } = true;
    }

    public delegate void BeforeFocusNodeEventHandler(object sender, BeforeFocusNodeEventArgs e);

    /// <summary>A cell's value is changing (each edit in the editor) or has changed (posted to the node).</summary>
    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(TreeListNode node, TreeListColumn column, object value)
        {
            Node = node;
            Column = column;
            Value = value;
        }

        public TreeListNode Node { get; }
        public TreeListColumn Column { get; }
        public object Value { get; }
    }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    /// <summary>Asks for the index, in SelectImageList, of the image drawn before a node (-1: none).</summary>
    public class GetSelectImageEventArgs : EventArgs
    {
        public GetSelectImageEventArgs(TreeListNode node, int nodeImageIndex)
        {
            Node = node;
            NodeImageIndex = nodeImageIndex;
        }

        public TreeListNode Node { get; }
        public int NodeImageIndex { get; set; }
    }

    public delegate void GetSelectImageEventHandler(object sender, GetSelectImageEventArgs e);

    public enum TreeListDragNodesMode
    {
        Single,
        Advanced
    }

    public enum ShowFilterPanelMode
    {
        Default,
        Never
    }

    public enum ShowButtonModeEnum
    {
        Default,
        ShowForFocusedRow,
        ShowForFocusedCell
    }

    public enum LineStyle
    {
        Percent50,
        None
    }

    public enum SummaryItemType
    {
        None
    }
}

namespace DevExpress.XtraTreeList.Data
{
    /// <summary>The type of a column's values when no data field gives them (Bound: the field's own type).</summary>
    public enum UnboundColumnType
    {
        Bound,
        Integer,
        String,
        Boolean
    }
}

namespace DevExpress.XtraTreeList.StyleFormatConditions
{
    /// <summary>A condition on a column's value; with filtering on, the nodes that match it are hidden.</summary>
    public partial class FilterCondition
    {
        public FilterCondition(FilterConditionEnum condition, TreeListColumn column, object value1)
        {
            Condition = condition;
            Column = column;
            Value1 = value1;
        }

        public FilterConditionEnum Condition { get; }
        public TreeListColumn Column { get; }
        public object Value1 { get; }

        internal bool Matches(TreeListNode node)
        {
            bool equal = Equals(node.GetValue(Column.AbsoluteIndex), Value1);
            return Condition == FilterConditionEnum.Equal ? equal : !equal;
        }
    }

    public enum FilterConditionEnum
    {
        Equal,
        NotEquals
    }

    public partial class FilterConditionCollection : Collection<FilterCondition>
    {
        internal event EventHandler Changed;

        protected override void InsertItem(int index, FilterCondition item)
        {
            base.InsertItem(index, item);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}
