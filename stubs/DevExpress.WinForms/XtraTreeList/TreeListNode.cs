// Stand-in for DevExpress.XtraTreeList.Nodes (commercial DevExpress library): a node of a tree list. A bound node
// reads and writes its row of the data source (by the columns' FieldNames); an unbound node holds the values it was
// appended with, one per column index.
using System.Collections;
using System.Collections.Generic;

namespace DevExpress.XtraTreeList.Nodes
{
    public partial class TreeListNode
    {
        object[] values;

        internal TreeListNode(TreeList treeList, int id, int listIndex, object[] values)
        {
            TreeList = treeList;
            Id = id;
            ListIndex = listIndex;
            this.values = values ?? new object[0];
            Nodes = new TreeListNodes();
        }

        public TreeList TreeList { get; }

        /// <summary>The node's number: its row's index in the data source, or the order of appending.</summary>
        public int Id { get; }

        public TreeListNodes Nodes { get; }
        public TreeListNode ParentNode { get; internal set; }

        /// <summary>The index of the node's row in the bound list; -1 for an unbound node.</summary>
        internal int ListIndex { get; }

        public bool Selected
        {
            get { return TreeList.Selection.Contains(this); }
            set
            {
                if (value) TreeList.Selection.Add(this);
                else TreeList.Selection.Remove(this);
            }
        }

        /// <summary>Whether this is the tree's focused node.</summary>
        public bool Focused
        {
            get { return TreeList.FocusedNode == this; }
            set { if (value) TreeList.FocusedNode = this; }
        }

        public object GetValue(int columnIndex)
        {
            var column = columnIndex >= 0 && columnIndex < TreeList.Columns.Count ? TreeList.Columns[columnIndex] : null;
            var row = TreeList.RowOf(this);
            var field = column == null ? null : TreeList.FieldOf(column);
            if (row != null && field != null) return field.GetValue(row);
            return columnIndex >= 0 && columnIndex < values.Length ? values[columnIndex] : null;
        }

        internal void SetValue(int columnIndex, object value)
        {
            var row = TreeList.RowOf(this);
            var field = TreeList.FieldOf(TreeList.Columns[columnIndex]);
            if (row != null && field != null)
            {
                field.SetValue(row, value);
                return;
            }
            if (columnIndex >= values.Length) System.Array.Resize(ref values, columnIndex + 1);
            values[columnIndex] = value;
        }
    }

    public partial class TreeListNodes : IEnumerable<TreeListNode>
    {
        readonly List<TreeListNode> nodes = new List<TreeListNode>();

        public TreeListNode this[int index] { get { return nodes[index]; } }
        public int Count { get { return nodes.Count; } }

        internal void Add(TreeListNode node) { nodes.Add(node); }
        internal void Remove(TreeListNode node) { nodes.Remove(node); }
        internal void Clear() { nodes.Clear(); }

        public IEnumerator<TreeListNode> GetEnumerator() { return nodes.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return nodes.GetEnumerator(); }
    }
}
