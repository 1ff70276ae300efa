// Stand-in for DevExpress.XtraTreeList.TreeList (commercial DevExpress library): a list of nodes in columns, drawn
// by the control itself. Nodes come from DataSource (one node a row; the tree follows the list's changes) or from
// AppendNode. A click focuses a node; an editable cell is edited on the click's release: a check box column
// (ColumnEdit a RepositoryItemCheckEdit) toggles, another opens a text editor whose text is posted by Enter or
// PostEditor. A posted value goes to the node's row at once, inside the row's edit: EndCurrentEdit keeps it,
// CancelCurrentEdit takes it back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.StyleFormatConditions;

namespace DevExpress.XtraTreeList
{
    public partial class TreeList : Control, ISupportInitialize
    {
        object dataSource;
        IList list;
        PropertyDescriptorCollection fields;
        TreeListNode focusedNode;
        TreeListHitInfo downHit;
        TextBox editor;
        TreeListNode editorNode;
        TreeListColumn editorColumn;
        object editRow, editOldValue;
        TreeListNode editNode;
        TreeListColumn editColumn;
        int nextId, updating;
        bool initializing;

        public TreeList()
        {
            Columns = new TreeListColumnCollection(this);
            FilterConditions.Changed += (s, e) => OnFilterChanged();
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            BackColor = SystemColors.Window;
        }

        public TreeListColumnCollection Columns { get; }
        public TreeListNodes Nodes { get; } = new TreeListNodes();
        public TreeListMultiSelection Selection { get; } = new TreeListMultiSelection();
        public FilterConditionCollection FilterConditions { get; } = new FilterConditionCollection();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public TreeListAppearanceCollection Appearance { get; } = new TreeListAppearanceCollection();
        public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
        public TreeListOptionsLayout OptionsLayout { get; } = new TreeListOptionsLayout();
        public TreeListOptionsMenu OptionsMenu { get; } = new TreeListOptionsMenu();
        public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();
        public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();
        public BorderStyles BorderStyle { get; set; }
        public Rectangle CustomizationFormBounds { get; set; }
        public TreeListDragNodesMode DragNodesMode { get; set; }
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        public LineStyle TreeLineStyle { get; set; }
        public ToolTipController ToolTipController { get; set; }

        /// <summary>The images drawn before the nodes (an ImageCollection), chosen by GetSelectImage.</summary>
        public object SelectImageList { get; set; }

        public event GetSelectImageEventHandler GetSelectImage;
        public event BeforeFocusNodeEventHandler BeforeFocusNode;
        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        public event CellValueChangedEventHandler CellValueChanging;
        public event CellValueChangedEventHandler CellValueChanged;

        /// <summary>The data: a list, or a list source (a DataTable, a BindingSource ...); one node a row.</summary>
        public object DataSource
        {
            get { return dataSource; }
            set
            {
                if (list is IBindingList old) old.ListChanged -= OnListChanged;
                dataSource = value;
                list = value == null ? null : ListBindingHelper.GetList(value) as IList;
                if (list is IBindingList bindingList) bindingList.ListChanged += OnListChanged;
                LoadData();
            }
        }

        public TreeListNode FocusedNode
        {
            get { return focusedNode; }
            set { SetFocusedNode(value); }
        }

        #region Nodes

        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode)
        {
            var node = new TreeListNode(this, nextId++, -1, nodeData as object[]) { ParentNode = parentNode };
            (parentNode == null ? Nodes : parentNode.Nodes).Add(node);
            Invalidate();
            return node;
        }

        public void ClearNodes()
        {
            CloseEditor(false);
            SetFocusedNode(null);
            Selection.Clear();
            Nodes.Clear();
            nextId = 0;
            Invalidate();
        }

        /// <summary>Removes the node; a bound node's row is removed from the data source.</summary>
        public void DeleteNode(TreeListNode node)
        {
            if (node == null) return;
            if (node == focusedNode) SetFocusedNode(null);
            Selection.Remove(node);
            if (node.ListIndex >= 0)
            {
                list.RemoveAt(node.ListIndex);
                return;
            }
            (node.ParentNode == null ? Nodes : node.ParentNode.Nodes).Remove(node);
            Invalidate();
        }

        /// <summary>The stand-in always shows child nodes under their parents.</summary>
        public void ExpandAll()
        {
            Invalidate();
        }

        public void BeginUnboundLoad() { BeginUpdate(); }
        public void EndUnboundLoad() { EndUpdate(); }
        public void BeginUpdate() { updating++; }

        public void EndUpdate()
        {
            if (updating > 0) updating--;
            Invalidate();
        }

        public void BeginInit()
        {
            initializing = true;
        }

        public void EndInit()
        {
            initializing = false;
            LoadData();
        }

        void LoadData()
        {
            if (initializing || list == null) return;
            CloseEditor(false);
            editRow = null;
            fields = ListBindingHelper.GetListItemProperties(list);
            SetFocusedNode(null);
            Selection.Clear();
            Nodes.Clear();
            // Each row of the list becomes a root node here. The DevExpress TreeList nests bound
            // rows under one another by KeyFieldName and ParentFieldName.
            for (int i = 0; i < list.Count; i++) Nodes.Add(new TreeListNode(this, i, i, null));
            Invalidate();
        }

        void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemChanged) Invalidate();
            else LoadData();
        }

        internal object RowOf(TreeListNode node)
        {
            return node.ListIndex >= 0 && list != null && node.ListIndex < list.Count ? list[node.ListIndex] : null;
        }

        internal PropertyDescriptor FieldOf(TreeListColumn column)
        {
            return fields == null || string.IsNullOrEmpty(column.FieldName) ? null : fields.Find(column.FieldName, true);
        }

        /// <summary>The shown nodes, top to bottom: not hidden by a filter condition, sorted by the sorted columns.</summary>
        List<TreeListNode> ShownNodes()
        {
            var shown = new List<TreeListNode>();
            AddShown(Nodes, shown);
            return shown;
        }

        void AddShown(TreeListNodes nodes, List<TreeListNode> shown)
        {
            IEnumerable<TreeListNode> ordered = nodes;
            foreach (var column in Columns.Where(c => c.SortOrder != SortOrder.None).Reverse())
            {
                Func<TreeListNode, object> key = n => { var v = n.GetValue(column.AbsoluteIndex); return v is DBNull ? null : v; };
                ordered = column.SortOrder == SortOrder.Ascending ? ordered.OrderBy(key, Comparer<object>.Default) : ordered.OrderByDescending(key, Comparer<object>.Default);
            }
            foreach (var node in ordered)
            {
                if (OptionsBehavior.EnableFiltering && FilterConditions.Any(c => c.Matches(node))) continue;
                shown.Add(node);
                AddShown(node.Nodes, shown);
            }
        }

        void OnFilterChanged()
        {
            if (focusedNode != null && !ShownNodes().Contains(focusedNode)) SetFocusedNode(null);
            Invalidate();
        }

        #endregion

        #region Focus and editing

        public void SetFocusedNode(TreeListNode node)
        {
            if (node == focusedNode) return;
            var before = new BeforeFocusNodeEventArgs(focusedNode, node);
            if (node != null) BeforeFocusNode?.Invoke(this, before);
            if (!before.CanFocus) return;
            PostEditor();
            var old = focusedNode;
            focusedNode = node;
            Selection.Clear();
            if (node != null) Selection.Add(node);
            FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(old, node));
            Invalidate();
        }

        /// <summary>Posts the open editor's text to its cell, when it differs from the cell's value.</summary>
        public void PostEditor()
        {
            CloseEditor(true);
        }

        /// <summary>Closes the editor and takes back the value posted since the last EndCurrentEdit.</summary>
        public void CancelCurrentEdit()
        {
            CloseEditor(false);
            if (editNode == null) return;
            if (editRow is IEditableObject row) row.CancelEdit();
            else editNode.SetValue(editColumn.AbsoluteIndex, editOldValue);
            editNode = null;
            editRow = null;
            Invalidate();
        }

        /// <summary>Keeps the value posted since the last EndCurrentEdit.</summary>
        public void EndCurrentEdit()
        {
            if (editRow is IEditableObject row) row.EndEdit();
            editNode = null;
            editRow = null;
        }

        bool IsCheck(TreeListColumn column)
        {
            return column.ColumnEdit is RepositoryItemCheckEdit;
        }

        void StartEdit(TreeListNode node, TreeListColumn column)
        {
            var value = node.GetValue(column.AbsoluteIndex);
            if (IsCheck(column))
            {
                object toggled = !(value is bool && (bool)value);
                CellValueChanging?.Invoke(this, new CellValueChangedEventArgs(node, column, toggled));
                Post(node, column, toggled);
                return;
            }
            editorNode = node;
            editorColumn = column;
            editor = new TextBox { Text = Convert.ToString(value), Bounds = CellBounds(node, column), MaxLength = (column.ColumnEdit as RepositoryItemTextEdit)?.MaxLength ?? 0 };
            if (editor.MaxLength == 0) editor.MaxLength = 32767;
            editor.TextChanged += (s, e) => CellValueChanging?.Invoke(this, new CellValueChangedEventArgs(node, column, editor.Text));
            editor.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter) PostEditor();
                else if (e.KeyCode == Keys.Escape) CancelCurrentEdit();
            };
            Controls.Add(editor);
            editor.Focus();
            editor.SelectAll();
        }

        void CloseEditor(bool post)
        {
            if (editor == null) return;
            var text = editor.Text;
            var node = editorNode;
            var column = editorColumn;
            Controls.Remove(editor);
            editor.Dispose();
            editor = null;
            if (post && !Equals(Convert.ToString(node.GetValue(column.AbsoluteIndex)), text)) Post(node, column, text);
        }

        /// <summary>Writes the value to the node (its row, inside the row's edit) and raises CellValueChanged.</summary>
        void Post(TreeListNode node, TreeListColumn column, object value)
        {
            if (editNode != null && editNode != node) EndCurrentEdit();
            if (editNode == null)
            {
                editNode = node;
                editColumn = column;
                editOldValue = node.GetValue(column.AbsoluteIndex);
                editRow = RowOf(node);
                (editRow as IEditableObject)?.BeginEdit();
            }
            node.SetValue(column.AbsoluteIndex, value);
            Invalidate();
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(node, column, value));
        }

        #endregion

        #region Layout, drawing and the mouse

        int RowHeight { get { return Math.Max(Font.Height + 6, 20); } }

        List<TreeListColumn> ShownColumns()
        {
            return Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();
        }

        /// <summary>The columns' widths: the fixed ones keep theirs, the others share the rest by their Width.</summary>
        int[] ColumnWidths(List<TreeListColumn> columns)
        {
            int fixedWidth = columns.Where(c => c.OptionsColumn.FixedWidth).Sum(c => c.Width);
            int free = Math.Max(0, ClientSize.Width - fixedWidth), weights = columns.Where(c => !c.OptionsColumn.FixedWidth).Sum(c => c.Width);
            return columns.Select(c => c.OptionsColumn.FixedWidth || weights == 0 ? c.Width : Math.Max(c.MinWidth, free * c.Width / weights)).ToArray();
        }

        Rectangle CellBounds(TreeListNode node, TreeListColumn column)
        {
            var columns = ShownColumns();
            var widths = ColumnWidths(columns);
            int row = ShownNodes().IndexOf(node), x = 0;
            for (int i = 0; i < columns.Count && columns[i] != column; i++) x += widths[i];
            return new Rectangle(x, (row + 1) * RowHeight, widths[Math.Max(0, columns.IndexOf(column))], RowHeight);
        }

        public TreeListHitInfo CalcHitInfo(Point point)
        {
            var columns = ShownColumns();
            var widths = ColumnWidths(columns);
            TreeListColumn column = null;
            for (int i = 0, x = 0; i < columns.Count; x += widths[i], i++)
                if (point.X >= x && point.X < x + widths[i]) column = columns[i];
            var shown = ShownNodes();
            int row = point.Y / RowHeight - 1;
            return new TreeListHitInfo(point.Y >= 0 && row >= 0 && row < shown.Count ? shown[row] : null, column);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (updating > 0) return;
            var g = e.Graphics;
            var columns = ShownColumns();
            var widths = ColumnWidths(columns);
            int h = RowHeight, x = 0;
            for (int i = 0; i < columns.Count; x += widths[i], i++)
            {
                var header = new Rectangle(x, 0, widths[i], h);
                g.FillRectangle(SystemBrushes.Control, header);
                ControlPaint.DrawBorder3D(g, header, Border3DStyle.Etched);
                TextRenderer.DrawText(g, columns[i].DisplayCaption, Font, header, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
            var images = (SelectImageList as ImageCollection)?.Images;
            int y = h;
            foreach (var node in ShownNodes())
            {
                bool focused = node == focusedNode, appearance = OptionsSelection.EnableAppearanceFocusedCell && Appearance.FocusedCell.Options.UseBackColor;
                var rowBounds = new Rectangle(0, y, ClientSize.Width, h);
                if (focused)
                    using (var brush = new SolidBrush(appearance ? Appearance.FocusedCell.BackColor : SystemColors.Highlight))
                        g.FillRectangle(brush, rowBounds);
                var textColor = focused && !appearance ? SystemColors.HighlightText : ForeColor;
                x = 0;
                for (int i = 0; i < columns.Count; x += widths[i], i++)
                {
                    var cell = new Rectangle(x, y, widths[i], h);
                    if (i == 0 && images != null)
                    {
                        var args = new GetSelectImageEventArgs(node, -1);
                        GetSelectImage?.Invoke(this, args);
                        if (args.NodeImageIndex >= 0 && args.NodeImageIndex < images.Count)
                        {
                            g.DrawImage(images[args.NodeImageIndex], cell.X + 2, cell.Y + (h - 16) / 2, 16, 16);
                            cell = new Rectangle(cell.X + 20, cell.Y, Math.Max(0, cell.Width - 20), h);
                        }
                    }
                    var value = node.GetValue(columns[i].AbsoluteIndex);
                    if (IsCheck(columns[i]))
                        ControlPaint.DrawCheckBox(g, new Rectangle(cell.X + (cell.Width - 13) / 2, cell.Y + (h - 13) / 2, 13, 13),
                            (value is bool && (bool)value ? ButtonState.Checked : ButtonState.Normal) | ButtonState.Flat);
                    else
                        TextRenderer.DrawText(g, Convert.ToString(value), Font, cell, textColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                    if (OptionsView.ShowVertLines) g.DrawLine(SystemPens.ControlLight, x + widths[i] - 1, y, x + widths[i] - 1, y + h - 1);
                }
                if (OptionsView.ShowHorzLines) g.DrawLine(SystemPens.ControlLight, 0, y + h - 1, ClientSize.Width, y + h - 1);
                y += h;
            }
            if (BorderStyle != BorderStyles.NoBorder) ControlPaint.DrawBorder(g, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            downHit = CalcHitInfo(e.Location);
            // A click on a column header hits no node, so it does nothing here. In DevExpress
            // TreeList, clicking a header sorts by that column when sorting is allowed.
            if (downHit.Node != null) SetFocusedNode(downHit.Node);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            var hit = CalcHitInfo(e.Location);
            if (e.Button == MouseButtons.Left && editor == null && hit.Node != null && hit.Node == focusedNode && downHit != null
                && hit.Column != null && hit.Column == downHit.Column && OptionsBehavior.Editable && hit.Column.OptionsColumn.AllowEdit)
                StartEdit(hit.Node, hit.Column);
        }

        /// <summary>Shows the tool tip of the column header under the mouse.</summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (ToolTipController != null)
                ToolTipController.SetHint(this, e.Y < RowHeight ? CalcHitInfo(e.Location).Column?.ToolTip : null);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            return keyData == Keys.Up || keyData == Keys.Down || base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Only Up and Down move the focus in this stub. DevExpress TreeList also navigates
            // with keys such as Home, End, Page Up and Page Down.
            if (e.KeyCode != Keys.Up && e.KeyCode != Keys.Down) return;
            var shown = ShownNodes();
            int index = shown.IndexOf(focusedNode) + (e.KeyCode == Keys.Down ? 1 : -1);
            if (index >= 0 && index < shown.Count) SetFocusedNode(shown[index]);
        }

        #endregion
    }
}
