// Stand-in for DevExpress.XtraPivotGrid event arguments (commercial DevExpress library): what the grid's events hand
// their handlers, the rows behind a cell (drill-down), and the chart's link back to a grid cell.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraPivotGrid.Customization;

namespace DevExpress.XtraPivotGrid
{
    /// <summary>
    /// Event argument classes hand a handler the field, group, cell, menu or customization control
    /// concerned, and settable members such as Result, Handled, CustomValue, DisplayText and
    /// GroupValue carry its answer back. Drill-down sources wrap the DataRows behind a cell, each
    /// paired with its source index looked up in the given map. The customization control keeps one
    /// list per area plus a hidden list; a drag-drop or context-menu choice calls Move, which hides
    /// the field or sets its area and position, and the lists change only when Fill is called
    /// again.
    /// </summary>
    public delegate void PivotFieldEventHandler(object sender, PivotFieldEventArgs e);
    public delegate void PivotGroupEventHandler(object sender, PivotGroupEventArgs e);
    public delegate void PivotGridCustomFieldSortEventHandler(object sender, PivotGridCustomFieldSortEventArgs e);
    public delegate void PivotGridCustomSummaryEventHandler(object sender, PivotGridCustomSummaryEventArgs e);
    public delegate void CustomizationFormShowingEventHandler(object sender, CustomizationFormShowingEventArgs e);
    public delegate void PivotFieldDisplayTextEventHandler(object sender, PivotFieldDisplayTextEventArgs e);
    public delegate void PivotCustomGroupIntervalEventHandler(object sender, PivotCustomGroupIntervalEventArgs e);
    public delegate void PivotCellDisplayTextEventHandler(object sender, PivotCellDisplayTextEventArgs e);
    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);
    public delegate void PivotCustomDrawCellEventHandler(object sender, PivotCustomDrawCellEventArgs e);

    public class PivotFieldEventArgs : EventArgs
    {
        public PivotFieldEventArgs(PivotGridField field)
        {
            Field = field;
        }

        public PivotGridField Field { get; }
    }

    public class PivotGroupEventArgs : EventArgs
    {
        public PivotGroupEventArgs(PivotGridGroup group)
        {
            Group = group;
        }

        public PivotGridGroup Group { get; }
    }

    public class PivotGridCustomFieldSortEventArgs : EventArgs
    {
        internal PivotGridCustomFieldSortEventArgs(PivotGridField field, int row1, int row2, object value1, object value2)
        {
            Field = field;
            ListSourceRowIndex1 = row1;
            ListSourceRowIndex2 = row2;
            Value1 = value1;
            Value2 = value2;
        }

        public PivotGridField Field { get; }
        public int ListSourceRowIndex1 { get; }
        public int ListSourceRowIndex2 { get; }
        public object Value1 { get; }
        public object Value2 { get; }
        public int Result { get; set; }
        public bool Handled { get; set; }
    }

    public class PivotGridCustomSummaryEventArgs : EventArgs
    {
        readonly PivotDrillDownDataSource drillDown;

        internal PivotGridCustomSummaryEventArgs(PivotGridField dataField, object value, PivotDrillDownDataSource drillDown)
        {
            DataField = dataField;
            CustomValue = value;
            this.drillDown = drillDown;
        }

        public PivotGridField DataField { get; }
        public object CustomValue { get; set; }

        public PivotDrillDownDataSource CreateDrillDownDataSource()
        {
            return drillDown;
        }
    }

    public class PivotCellEventArgs : EventArgs
    {
        internal PivotCellEventArgs(PivotGridField dataField, object value, string displayText, int columnIndex, int rowIndex)
        {
            DataField = dataField;
            Value = value;
            DisplayText = displayText;
            ColumnIndex = columnIndex;
            RowIndex = rowIndex;
        }

        public PivotGridField DataField { get; }
        public object Value { get; }
        public string DisplayText { get; protected set; }
        public int ColumnIndex { get; }
        public int RowIndex { get; }
        public PivotGridValueType ColumnValueType { get; internal set; }
        public PivotGridValueType RowValueType { get; internal set; }
    }

    public class PivotCellDisplayTextEventArgs : PivotCellEventArgs
    {
        readonly PivotDrillDownDataSource drillDown;

        internal PivotCellDisplayTextEventArgs(PivotGridField dataField, object value, string displayText, int columnIndex, int rowIndex, PivotDrillDownDataSource drillDown)
            : base(dataField, value, displayText, columnIndex, rowIndex)
        {
            this.drillDown = drillDown;
        }

        public new string DisplayText
        {
            get { return base.DisplayText; }
            set { base.DisplayText = value; }
        }

        public PivotDrillDownDataSource CreateDrillDownDataSource()
        {
            return drillDown;
        }
    }

    public class PivotFieldDisplayTextEventArgs : EventArgs
    {
        internal PivotFieldDisplayTextEventArgs(PivotGridField field, object value, string displayText)
        {
            Field = field;
            Value = value;
            DisplayText = displayText;
        }

        public PivotGridField Field { get; }
        public object Value { get; }
        /// <summary>
        /// Always Value in this stub, whereas in DevExpress this tells whether the text is for an
        /// ordinary value, a total or a grand total.
        /// </summary>
        public PivotGridValueType ValueType { get { return PivotGridValueType.Value; } }
        public string DisplayText { get; set; }
    }

    public class PivotCustomGroupIntervalEventArgs : EventArgs
    {
        internal PivotCustomGroupIntervalEventArgs(PivotGridField field, object value)
        {
            Field = field;
            Value = value;
            GroupValue = value;
        }

        public PivotGridField Field { get; }
        public object Value { get; }
        public object GroupValue { get; set; }
    }

    public class PivotCustomDrawCellEventArgs : PivotCellEventArgs
    {
        internal PivotCustomDrawCellEventArgs(PivotGridField dataField, object value, string displayText, int columnIndex, int rowIndex,
            bool focused, bool selected, DataGridViewCellStyle style) : base(dataField, value, displayText, columnIndex, rowIndex)
        {
            Focused = focused;
            Selected = selected;
            Appearance.BackColor = style.BackColor;
            Appearance.Font = style.Font;
        }

        public bool Focused { get; }
        public bool Selected { get; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public class PopupMenuShowingEventArgs : EventArgs
    {
        internal PopupMenuShowingEventArgs(PivotGridMenuType menuType, DXPopupMenu menu, PivotGridField field)
        {
            MenuType = menuType;
            Menu = menu;
            Field = field;
        }

        public PivotGridMenuType MenuType { get; }
        public DXPopupMenu Menu { get; }
        public PivotGridField Field { get; }
    }

    public class CustomizationFormShowingEventArgs : EventArgs
    {
        internal CustomizationFormShowingEventArgs(CustomizationForm form)
        {
            CustomizationForm = form;
        }

        public CustomizationForm CustomizationForm { get; }

        /// <summary>Set to show the field list inside this control rather than in a window of its own.</summary>
        public Control ParentControl { get; set; }
    }

    /// <summary>The data rows behind a cell.</summary>
    public class PivotDrillDownDataSource : IEnumerable<PivotDrillDownDataRow>
    {
        readonly List<PivotDrillDownDataRow> rows = new List<PivotDrillDownDataRow>();

        internal PivotDrillDownDataSource(IEnumerable<DataRow> rows, IDictionary<DataRow, int> index)
        {
            foreach (var row in rows) this.rows.Add(new PivotDrillDownDataRow(row, index[row]));
        }

        public int RowCount { get { return rows.Count; } }
        public PivotDrillDownDataRow this[int index] { get { return rows[index]; } }

        public IEnumerator<PivotDrillDownDataRow> GetEnumerator()
        {
            return rows.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class PivotDrillDownDataRow
    {
        readonly DataRow row;

        internal PivotDrillDownDataRow(DataRow row, int index)
        {
            this.row = row;
            ListSourceRowIndex = index;
        }

        /// <summary>The row's index in the data source.</summary>
        public int ListSourceRowIndex { get; }

        public object this[string fieldName] { get { return row[fieldName]; } }
    }

    /// <summary>What a chart point bound to a grid knows of its cell.</summary>
    public class PivotChartDataSourceRowItem
    {
        internal PivotChartDataSourceRowItem(int cellX, int cellY, object argument, string series)
        {
            CellX = cellX;
            CellY = cellY;
            Argument = argument;
            Series = series;
        }

        public int CellX { get; }
        public int CellY { get; }
        public object Argument { get; }
        public object Series { get; }
    }
}

namespace DevExpress.XtraPivotGrid.Customization
{
    /// <summary>The field list: the hidden fields and the fields of each area, in order; a field dragged from one list
    /// to another (or to another place in its list) moves there, and to the hidden list it is hidden; a list's context
    /// menu moves its chosen field to the end of an area, or hides it.</summary>
    public class CustomizationForm : UserControl
    {
        const string Format = "PivotGridField";
        readonly PivotGridControl grid;
        readonly List<Tuple<ListBox, PivotArea?>> lists = new List<Tuple<ListBox, PivotArea?>>();

        internal CustomizationForm(PivotGridControl grid)
        {
            this.grid = grid;
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1 };
            foreach (var area in new[] { Tuple.Create("Ukryte pola", (PivotArea?)null), Tuple.Create("Obszar filtra", (PivotArea?)PivotArea.FilterArea),
                Tuple.Create("Obszar kolumn", (PivotArea?)PivotArea.ColumnArea), Tuple.Create("Obszar wierszy", (PivotArea?)PivotArea.RowArea), Tuple.Create("Obszar danych", (PivotArea?)PivotArea.DataArea) })
            {
                var list = new ListBox { Dock = DockStyle.Fill, AllowDrop = true, IntegralHeight = false };
                var pressed = Point.Empty;
                list.MouseDown += (s, e) =>
                {
                    pressed = e.Location;
                    int index = list.IndexFromPoint(e.Location);
                    if (index >= 0) list.SelectedIndex = index;
                };
                list.MouseMove += (s, e) =>
                {
                    int index = list.IndexFromPoint(pressed);
                    if (index >= 0 && e.Button == MouseButtons.Left && Math.Abs(e.Y - pressed.Y) + Math.Abs(e.X - pressed.X) > 4)
                        list.DoDragDrop(new DataObject(Format, list.Items[index]), DragDropEffects.Move);
                };
                list.DragOver += (s, e) => e.Effect = e.Data.GetDataPresent(Format) ? DragDropEffects.Move : DragDropEffects.None;
                var target = area.Item2;
                list.DragDrop += (s, e) =>
                {
                    var field = e.Data.GetData(Format) as PivotGridField;
                    if (field == null) return;
                    int index = list.IndexFromPoint(list.PointToClient(new Point(e.X, e.Y)));
                    Move(field, target, index < 0 ? list.Items.Count : index);
                };
                list.ContextMenuStrip = new ContextMenuStrip();
                foreach (var to in Targets)
                    list.ContextMenuStrip.Items.Add(to.Item1, null, (s, e) =>
                    {
                        if (list.SelectedItem is PivotGridField field) Move(field, to.Item2, int.MaxValue);
                    });
                table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                table.RowStyles.Add(new RowStyle(SizeType.Percent, 20));
                table.Controls.Add(new Label { Text = area.Item1, AutoSize = true });
                table.Controls.Add(list);
                lists.Add(Tuple.Create(list, target));
            }
            Controls.Add(table);
        }

        static readonly Tuple<string, PivotArea?>[] Targets =
        {
            Tuple.Create("Do wierszy", (PivotArea?)PivotArea.RowArea), Tuple.Create("Do kolumn", (PivotArea?)PivotArea.ColumnArea),
            Tuple.Create("Do danych", (PivotArea?)PivotArea.DataArea), Tuple.Create("Do filtra", (PivotArea?)PivotArea.FilterArea), Tuple.Create("Ukryj", (PivotArea?)null)
        };

        /// <summary>Hides the field (no area) or puts it at a place in an area.</summary>
        internal void Move(PivotGridField field, PivotArea? area, int index)
        {
            if (area == null)
            {
                field.Visible = false;
                return;
            }
            field.Visible = true;
            field.SetAreaPosition(area.Value, index);
        }

        internal void Fill()
        {
            foreach (var list in lists)
            {
                list.Item1.BeginUpdate();
                list.Item1.Items.Clear();
                list.Item1.Items.AddRange(grid.Fields.Where(f => list.Item2 == null ? !f.Visible : f.Visible && f.Area == list.Item2).OrderBy(f => f.AreaIndex).ToArray());
                list.Item1.EndUpdate();
            }
        }
    }
}
