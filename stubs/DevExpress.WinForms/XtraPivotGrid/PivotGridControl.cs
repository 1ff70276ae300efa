// Stand-in for DevExpress.XtraPivotGrid.PivotGridControl (commercial DevExpress library). The grid pivots the rows of its
// data source that its filters let through: the values of the row fields (in area order, sorted, with CustomFieldSort;
// the first cut to its first N values, TopValueCount) make the lines, those of the column fields the columns, each
// with a total line or column after each value of an outer field and a grand total line or column where the options
// show them (the grand total always where the area holds no field). A data cell is
// the Sum of its data field over the rows of its line and column (its drill-down source), which CustomSummary may
// replace. The events a pivot raises for its values are raised: CustomGroupInterval and FieldValueDisplayText for field
// values, CustomSummary, CustomCellDisplayText and CustomDrawCell for data cells, whose format conditions colour them.
// A cell of the data area is (x, y) = (column, line), the data fields innermost in the columns; a column's header
// holds its column-field values, then its data field. Its layout (fields, groups, options and what a derived grid
// marks as serializable) is written to XML and read back (Utils.Serializing.Helpers.LayoutXml); a change of it raises
// GridLayout. A chart bound to the grid shows the selected data cells (all when none is selected).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.Utils.Serializing;
using DevExpress.Utils.Serializing.Helpers;
using DevExpress.XtraGrid;
using DevExpress.XtraPivotGrid.Customization;
using DevExpress.XtraPivotGrid.Data;

namespace DevExpress.XtraPivotGrid
{
    public partial class PivotGridControl : UserControl, ISupportInitialize, DevExpress.XtraPrinting.IPrintable
    {
        readonly PivotGridViewInfoData data;
        readonly DataGridView view = new DataGridView
        {
            Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false, AllowUserToOrderColumns = false,
            RowHeadersVisible = false, BackgroundColor = SystemColors.Window, SelectionMode = DataGridViewSelectionMode.CellSelect
        };
        object dataSource;
        int updates;
        bool dirty, restoring, rebuilding;
        Point clickedCellCoord = new Point(-1000, -1000);
        List<PivotLine> lines = new List<PivotLine>(), columns = new List<PivotLine>();
        List<PivotGridField> rowFields = new List<PivotGridField>(), columnFields = new List<PivotGridField>(), dataFields = new List<PivotGridField>();
        int dataStart;
        object[,] values = new object[0, 0];
        string[,] texts = new string[0, 0];
        CustomizationForm customizationForm;

        public PivotGridControl()
        {
            data = CreateData();
            Initialize();
        }

        public PivotGridControl(PivotGridViewInfoData viewInfoData)
        {
            data = viewInfoData;
            Initialize();
        }

        void Initialize()
        {
            Cells = new PivotGridCells(this, view);
            OptionsView.Changed = OptionsChanged;
            OptionsChartDataSource.Changed = () => ChartDataChanged?.Invoke(this, EventArgs.Empty);
            Controls.Add(view);
            view.CellFormatting += FormatCell;
            view.SelectionChanged += (s, e) => OnSelectionChanged();
            view.MouseDown += ViewMouseDown;
            view.MouseClick += (s, e) => OnMouseClick(new MouseEventArgs(e.Button, e.Clicks, e.X + view.Left, e.Y + view.Top, e.Delta));
            view.ColumnWidthChanged += (s, e) =>
            {
                if (e.Column.Tag is PivotGridField field && field.Width != e.Column.Width)
                {
                    field.Width = e.Column.Width;
                    GridLayout?.Invoke(this, EventArgs.Empty);
                }
            };
        }

        internal void OnSelectionChanged()
        {
            if (rebuilding) return;
            CellSelectionChanged?.Invoke(this, EventArgs.Empty);
            ChartDataChanged?.Invoke(this, EventArgs.Empty);
        }

        protected virtual PivotGridViewInfoData CreateData()
        {
            return new PivotGridViewInfoData(this);
        }

        [XtraSerializableProperty(XtraSerializationVisibility.Collection, true, true, false, 0, XtraSerializationFlags.DefaultValue)]
        public PivotGridFieldCollection Fields { get { return data.Fields; } }

        [XtraSerializableProperty(XtraSerializationVisibility.Collection, true, false, true, 0, XtraSerializationFlags.DefaultValue)]
        public PivotGridGroupCollection Groups { get { return data.Groups; } }

        [XtraSerializableProperty(XtraSerializationVisibility.Content)]
        public PivotGridOptionsView OptionsView { get; } = new PivotGridOptionsView();

        [XtraSerializableProperty(XtraSerializationVisibility.Content)]
        public PivotGridOptionsChartDataSource OptionsChartDataSource { get; } = new PivotGridOptionsChartDataSource();

        [XtraSerializableProperty(XtraSerializationVisibility.Content)]
        public PivotGridOptionsPrint OptionsPrint { get; } = new PivotGridOptionsPrint();

        [XtraSerializableProperty(XtraSerializationVisibility.Content)]
        public PivotGridOptionsBehavior OptionsBehavior { get; } = new PivotGridOptionsBehavior();

        public PivotGridOptionsLayout OptionsLayout { get; } = new PivotGridOptionsLayout();
        public PivotGridOptionsCustomization OptionsCustomization { get; } = new PivotGridOptionsCustomization();
        public PivotGridAppearances Appearance { get; } = new PivotGridAppearances();
        public PivotGridFormatConditionCollection FormatConditions { get; } = new PivotGridFormatConditionCollection();
        public PivotGridCells Cells { get; private set; }
        public object MenuManager { get; set; }

        /// <summary>A DataTable, a DataView, or a DataSet (with DataMember naming its table, else its first).</summary>
        public object DataSource
        {
            get { return dataSource; }
            set { dataSource = value; LayoutChanged(); }
        }

        public string DataMember { get; set; } = "";

        /// <summary>Where the last right click was: a data cell (x, y), -2000 outside the data cells, -1000 on nothing.</summary>
        protected Point ClickedCellCoord { get { return clickedCellCoord; } }

        internal DataTable Table
        {
            get
            {
                if (dataSource is DataTable table) return table;
                if (dataSource is DataView dataView) return dataView.Table;
                if (dataSource is DataSet set && set.Tables.Count > 0) return set.Tables.Contains(DataMember) ? set.Tables[DataMember] : set.Tables[0];
                return null;
            }
        }

        public event EventHandler CellSelectionChanged;
        public event EventHandler GridLayout;
        public event PivotFieldEventHandler FieldAreaChanged;
        public event PivotFieldEventHandler FieldAreaIndexChanged;
        public event PivotGridCustomFieldSortEventHandler CustomFieldSort;
        public event PivotGridCustomSummaryEventHandler CustomSummary;
        public event CustomizationFormShowingEventHandler ShowingCustomizationForm;
        public event PivotGroupEventHandler GroupFilterChanged;
        public event PivotFieldDisplayTextEventHandler FieldValueDisplayText;
        public event PivotCustomGroupIntervalEventHandler CustomGroupInterval;
        public event PivotCellDisplayTextEventHandler CustomCellDisplayText;
        public event PopupMenuShowingEventHandler PopupMenuShowing;
        public event PivotCustomDrawCellEventHandler CustomDrawCell;

        /// <summary>The lines or data a bound chart shows changed.</summary>
        internal event EventHandler ChartDataChanged;

        /// <summary>The visible fields of an area, in their order.</summary>
        public List<PivotGridField> GetFieldsByArea(PivotArea area)
        {
            return Fields.Where(f => f.Visible && f.Area == area).OrderBy(f => f.AreaIndex).ToList();
        }

        public void BeginUpdate()
        {
            updates++;
        }

        public void EndUpdate()
        {
            if (updates > 0 && --updates == 0 && dirty) LayoutChanged();
        }

        public void BeginInit()
        {
            BeginUpdate();
        }

        public void EndInit()
        {
            EndUpdate();
        }

        /// <summary>Reads the data source again.</summary>
        public void RefreshData()
        {
            Rebuild();
            ChartDataChanged?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnLoaded()
        {
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            OnLoaded();
        }

        internal void OnFieldChanged(PivotGridFieldBase field, int change)
        {
            if (updates > 0 || restoring)
            {
                dirty = true;
                return;
            }
            if (change == 1 && field is PivotGridField moved) FieldAreaChanged?.Invoke(this, new PivotFieldEventArgs(moved));
            if (change == 2 && field is PivotGridField placed) FieldAreaIndexChanged?.Invoke(this, new PivotFieldEventArgs(placed));
            LayoutChanged();
        }

        internal void OnGroupChanged(PivotGridGroup group, bool filter)
        {
            if (updates > 0 || restoring)
            {
                dirty = true;
                return;
            }
            if (filter && group != null) GroupFilterChanged?.Invoke(this, new PivotGroupEventArgs(group));
            LayoutChanged();
        }

        void OptionsChanged()
        {
            OnFieldChanged(null, 0);
        }

        void LayoutChanged()
        {
            if (updates > 0 || restoring)
            {
                dirty = true;
                return;
            }
            dirty = false;
            Rebuild();
            customizationForm?.Fill();
            GridLayout?.Invoke(this, EventArgs.Empty);
            ChartDataChanged?.Invoke(this, EventArgs.Empty);
        }

        #region The pivot shown

        const string GrandTotalText = "Suma końcowa", TotalText = "Suma";

        internal static readonly IComparer<object> ValueComparer = Comparer<object>.Create((a, b) =>
        {
            bool emptyA = a == null || a is DBNull, emptyB = b == null || b is DBNull;
            if (emptyA || emptyB) return emptyA.CompareTo(emptyB) * -1;
            if (a.GetType() == b.GetType() && a is IComparable comparable) return comparable.CompareTo(b);
            return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture);
        });

        static object Value(DataRow row, PivotGridFieldBase field)
        {
            return row.Table.Columns.Contains(field.FieldName) ? row[field.FieldName] : null;
        }

        object GroupValue(DataRow row, PivotGridField field)
        {
            object value = Value(row, field);
            if (field.GroupInterval != PivotGroupInterval.Custom || CustomGroupInterval == null) return value;
            var e = new PivotCustomGroupIntervalEventArgs(field, value);
            CustomGroupInterval(this, e);
            return e.GroupValue;
        }

        string FieldText(object value, PivotGridField field)
        {
            var e = new PivotFieldDisplayTextEventArgs(field, value, Format(value));
            FieldValueDisplayText?.Invoke(this, e);
            return e.DisplayText;
        }

        internal static string Format(object value)
        {
            if (value == null || value is DBNull) return "";
            // Here every number is formatted with #,0.## and every date in the short date form.
            // DevExpress formats by each field's own format settings.
            if (value is double || value is float || value is decimal) return Convert.ToDecimal(value).ToString("#,0.##");
            return value is DateTime date ? date.ToShortDateString() : value.ToString();
        }

        bool Shows(DataRow row)
        {
            foreach (var field in Fields)
                if (field.Visible && field.FilterValues.HasFilter && !field.FilterValues.Shows(Value(row, field))) return false;
            return Groups.All(g => g.Shows(row));
        }

        /// <summary>The sum of a field's numbers in the rows (a double of doubles, else a decimal); null when there are none.</summary>
        static object Sum(IEnumerable<DataRow> rows, PivotGridFieldBase field)
        {
            var numbers = rows.Select(r => Value(r, field)).Where(v => v != null && Type.GetTypeCode(v.GetType()) >= TypeCode.SByte && Type.GetTypeCode(v.GetType()) <= TypeCode.Decimal).ToList();
            if (numbers.Count == 0) return null;
            return numbers.All(v => v is double || v is float) ? (object)numbers.Sum(v => Convert.ToDouble(v)) : numbers.Sum(v => Convert.ToDecimal(v));
        }

        /// <summary>The lines (or columns) that the values of the fields make of the rows, sorted, the first field cut to its
        /// first TopValueCount values, with the totals of the outer fields' values when asked; then the grand total over
        /// them, when asked or when there is no field.</summary>
        List<PivotLine> Group(List<PivotGridField> fields, List<DataRow> rows, Dictionary<DataRow, int> index, bool totals, bool grandTotal)
        {
            var keyed = rows.Select(r => Tuple.Create(r, fields.Select(f => GroupValue(r, f)).ToArray())).OrderBy(k => k, Comparer<Tuple<DataRow, object[]>>.Create((a, b) =>
            {
                for (int i = 0; i < fields.Count; i++)
                {
                    if (CustomFieldSort != null)
                    {
                        var e = new PivotGridCustomFieldSortEventArgs(fields[i], index[a.Item1], index[b.Item1], a.Item2[i], b.Item2[i]);
                        CustomFieldSort(this, e);
                        if (e.Handled && e.Result != 0) return e.Result;
                        if (e.Handled) continue;
                    }
                    int order = ValueComparer.Compare(a.Item2[i], b.Item2[i]);
                    if (order != 0) return order;
                }
                return 0;
            })).ToList();
            if (fields.Count > 0 && fields[0].TopValueCount > 0)
            {
                var kept = keyed.Select(k => k.Item2[0]).Distinct().Take(fields[0].TopValueCount).ToList();
                keyed = keyed.Where(k => kept.Contains(k.Item2[0])).ToList();
            }
            var made = fields.Count == 0 ? new List<PivotLine>() : keyed.GroupBy(k => string.Join("\u0001", k.Item2.Select(v => Convert.ToString(v))))
                .Select(g => new PivotLine(g.First().Item2, g.First().Item2.Select((v, i) => FieldText(v, fields[i])).ToArray(), g.Select(k => k.Item1), PivotGridValueType.Value)).ToList();
            if (totals) made = WithTotals(made, 0, fields.Count).ToList();
            if (grandTotal || fields.Count == 0) made.Add(new PivotLine(new object[0], new[] { GrandTotalText }, keyed.Select(k => k.Item1), PivotGridValueType.GrandTotal));
            return made;
        }

        /// <summary>The lines of a group, from the field at level on: after the lines of each value of an outer field, its total
        /// line (the value's text and "Suma", the Sum over its rows); for a value holding a single inner value, only when asked.</summary>
        IEnumerable<PivotLine> WithTotals(List<PivotLine> group, int level, int count)
        {
            if (level >= count - 1) return group;
            return group.GroupBy(l => Convert.ToString(l.Values[level])).SelectMany(g =>
            {
                var inner = WithTotals(g.ToList(), level + 1, count);
                if (!OptionsView.ShowTotalsForSingleValues && g.Select(l => Convert.ToString(l.Values[level + 1])).Distinct().Count() == 1) return inner;
                var first = g.First();
                return inner.Concat(new[] { new PivotLine(first.Values.Take(level + 1).ToArray(), first.Texts.Take(level).Concat(new[] { first.Texts[level] + " " + TotalText }).ToArray(),
                    g.SelectMany(l => l.Rows), PivotGridValueType.Total) });
            });
        }

        /// <summary>Pivots the data again; the data cells selected stay selected.</summary>
        void Rebuild()
        {
            var selected = Cells.MultiSelection.SelectedCells;
            var table = Table;
            rowFields = GetFieldsByArea(PivotArea.RowArea);
            columnFields = GetFieldsByArea(PivotArea.ColumnArea);
            dataFields = GetFieldsByArea(PivotArea.DataArea);
            dataStart = Math.Max(1, rowFields.Count);
            var all = table == null ? new List<DataRow>() : table.Rows.Cast<DataRow>().ToList();
            var index = all.Select((r, i) => new { r, i }).ToDictionary(p => p.r, p => p.i);
            var rows = all.Where(Shows).ToList();
            lines = Group(rowFields, rows, index, OptionsView.ShowRowTotals, OptionsView.ShowRowGrandTotals);
            columns = Group(columnFields, rows, index, OptionsView.ShowColumnTotals, OptionsView.ShowColumnGrandTotals);
            int n = dataFields.Count, width = columns.Count * n;
            values = new object[lines.Count, width];
            texts = new string[lines.Count, dataStart + width];
            for (int y = 0; y < lines.Count; y++)
            {
                for (int i = 0; i < dataStart; i++) texts[y, i] = i < lines[y].Texts.Length ? lines[y].Texts[i] : "";
                for (int x = 0; x < width; x++)
                {
                    var cellRows = lines[y].Rows.Where(columns[x / n].Set.Contains).ToList();
                    texts[y, dataStart + x] = "";
                    if (cellRows.Count == 0) continue;
                    var drillDown = new PivotDrillDownDataSource(cellRows, index);
                    // This stub always sums, so each data cell is the Sum of its field's numbers.
                    // DevExpress uses each data field's summary type, which is Sum by default but
                    // can be a count, average and the like.
                    object value = Sum(cellRows, dataFields[x % n]);
                    if (CustomSummary != null)
                    {
                        var summary = new PivotGridCustomSummaryEventArgs(dataFields[x % n], value, drillDown);
                        CustomSummary(this, summary);
                        value = summary.CustomValue;
                    }
                    values[y, x] = value;
                    var e = new PivotCellDisplayTextEventArgs(dataFields[x % n], value, Format(value), x, y, drillDown) { ColumnValueType = columns[x / n].Type, RowValueType = lines[y].Type };
                    CustomCellDisplayText?.Invoke(this, e);
                    texts[y, dataStart + x] = e.DisplayText;
                }
            }

            rebuilding = true;
            view.SuspendLayout();
            view.Rows.Clear();
            view.Columns.Clear();
            for (int i = 0; i < dataStart; i++)
                AddColumn(i < rowFields.Count ? rowFields[i] : null, i < rowFields.Count ? rowFields[i].ToString() : "");
            for (int x = 0; x < width; x++)
                AddColumn(dataFields[x % n], string.Join("\n", (columnFields.Count > 0 ? columns[x / n].Texts : new string[0]).Concat(new[] { dataFields[x % n].ToString() })));
            view.ColumnHeadersHeight = (columnFields.Count + 1) * (view.ColumnHeadersDefaultCellStyle.Font ?? Font).Height + 8;
            for (int y = 0; y < lines.Count; y++)
                view.Rows.Add(Enumerable.Range(0, dataStart + width).Select(i => (object)texts[y, i]).ToArray());
            view.ResumeLayout();
            Cells.Select(selected, false);
            rebuilding = false;
        }

        void AddColumn(PivotGridField field, string header)
        {
            view.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = header, Width = field?.Width ?? 100, Tag = field, SortMode = DataGridViewColumnSortMode.NotSortable });
        }

        void FormatCell(object sender, DataGridViewCellFormattingEventArgs e)
        {
            int x = e.ColumnIndex - dataStart, y = e.RowIndex;
            if (x < 0 || y < 0 || y >= lines.Count) return;
            var info = CellInfo(x, y);
            bool total = info.RowValueType != PivotGridValueType.Value || info.ColumnValueType != PivotGridValueType.Value;
            foreach (PivotGridStyleFormatCondition condition in FormatConditions)
            {
                bool forField = condition.Field == null && string.IsNullOrEmpty(condition.FieldName) || condition.Field == info.DataField || condition.FieldName == info.DataField.FieldName;
                // Every total cell, whether a subtotal or a grand total, is checked only against
                // ApplyToGrandTotalCell here. ApplyToTotalCell and ApplyToCustomTotalCell are not
                // read, while DevExpress checks each kind of cell against its own flag.
                if (!(total ? condition.ApplyToGrandTotalCell : condition.ApplyToCell) || !forField || !condition.Holds(info.Value)) continue;
                // Only the condition's fore and back colours are applied here; none of its other
                // appearance settings reach the cell.
                if (condition.Appearance.Options.UseForeColor) e.CellStyle.ForeColor = condition.Appearance.ForeColor;
                if (condition.Appearance.Options.UseBackColor) e.CellStyle.BackColor = condition.Appearance.BackColor;
            }
            if (CustomDrawCell == null) return;
            var cell = view.Rows[y].Cells[e.ColumnIndex];
            var draw = new PivotCustomDrawCellEventArgs(info.DataField, info.Value, info.DisplayText, x, y, view.CurrentCell == cell, cell.Selected, e.CellStyle)
                { ColumnValueType = info.ColumnValueType, RowValueType = info.RowValueType };
            CustomDrawCell(this, draw);
            e.CellStyle.BackColor = draw.Appearance.BackColor;
            e.CellStyle.Font = draw.Appearance.Font;
        }

        /// <summary>The cell's value and text; a cell outside the data area is empty.</summary>
        internal PivotCellEventArgs CellInfo(int x, int y)
        {
            if (y < 0 || y >= lines.Count || x < 0 || x >= values.GetLength(1)) return new PivotCellEventArgs(null, null, "", x, y);
            return new PivotCellEventArgs(dataFields[x % dataFields.Count], values[y, x], texts[y, dataStart + x], x, y)
                { ColumnValueType = columns[x / dataFields.Count].Type, RowValueType = lines[y].Type };
        }

        internal int DataStart { get { return dataStart; } }

        /// <summary>The display texts of a line's row-field values.</summary>
        internal IEnumerable<string> FieldTexts(int y, int from, int count)
        {
            return Enumerable.Range(from, count).Select(i => texts[y, i]);
        }

        /// <summary>The data cells of the columns (isColumn) or lines whose field values begin with the given values; of
        /// the grand total where its area holds no field.</summary>
        internal IEnumerable<Point> CellsOfValues(bool isColumn, object[] fieldValues)
        {
            Func<PivotLine, bool> matches = line => line.Type == PivotGridValueType.Value
                ? fieldValues.Select((v, i) => i >= line.Values.Length || Equals(line.Values[i], v)).All(b => b) : (isColumn ? columnFields : rowFields).Count == 0;
            return from y in Enumerable.Range(0, lines.Count) from x in Enumerable.Range(0, values.GetLength(1))
                   where matches(isColumn ? columns[x / dataFields.Count] : lines[y]) select new Point(x, y);
        }

        /// <summary>The points of a bound chart, column by column: per data cell with a value (the selected ones, all when
        /// none is), leaving out totals and grand totals unless the chart options provide them (or their area holds no field), the
        /// series of its column-field values (and data field), the argument of its row-field values.</summary>
        internal List<PivotChartPoint> ChartPoints()
        {
            var selected = new HashSet<Point>(Cells.MultiSelection.SelectedCells);
            var options = OptionsChartDataSource;
            bool custom = options.DataProvideMode == PivotChartDataProvideMode.UseCustomSettings;
            Func<PivotLine, int, bool, bool, bool> provided = (line, fields, totals, grandTotals) =>
                line.Type == PivotGridValueType.Value || fields == 0 || custom && (line.Type == PivotGridValueType.Total ? totals : grandTotals);
            var points = new List<PivotChartPoint>();
            for (int x = 0; x < values.GetLength(1); x++)
                for (int y = 0; y < lines.Count; y++)
                {
                    PivotLine line = lines[y], column = columns[x / dataFields.Count];
                    if (selected.Count > 0 && !selected.Contains(new Point(x, y)) || values[y, x] == null) continue;
                    if (!provided(line, rowFields.Count, options.ProvideRowTotals, options.ProvideRowGrandTotals)
                        || !provided(column, columnFields.Count, options.ProvideColumnTotals, options.ProvideColumnGrandTotals)) continue;
                    double number;
                    try { number = Convert.ToDouble(values[y, x]); }
                    catch (Exception) { continue; }
                    var series = string.Join(" | ", (columnFields.Count > 0 ? column.Texts : new string[0])
                        .Concat(dataFields.Count > 1 || columnFields.Count == 0 ? new[] { dataFields[x % dataFields.Count].ToString() } : new string[0]));
                    string argument = string.Join(" | ", line.Texts);
                    object argumentValue = options.FieldValuesProvideMode != PivotChartFieldValuesProvideMode.DisplayText && rowFields.Count == 1 && line.Type == PivotGridValueType.Value
                        ? line.Values[0] : argument;
                    points.Add(new PivotChartPoint(series, argument, argumentValue, number, x, y));
                }
            return points;
        }

        #endregion

        #region Menus, field list, filter

        void ViewMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right) return;
            var hit = view.HitTest(e.X, e.Y);
            clickedCellCoord = new Point(-1000, -1000);
            if (hit.Type == DataGridViewHitTestType.ColumnHeader && hit.ColumnIndex >= 0 && HeaderField(hit.ColumnIndex, e.Y) is PivotGridField field)
            {
                var menu = new DXPopupMenu();
                menu.Items.Add(new DXMenuItem("Odśwież dane", (s, a) => RefreshData()));
                menu.Items.Add(new DXMenuItem("Ukryj", (s, a) => field.Visible = false));
                menu.Items.Add(new DXMenuItem("Filtruj...", (s, a) => ShowFilter(field)));
                menu.Items.Add(new DXMenuItem("Pokaż listę pól", (s, a) => FieldsCustomization()) { BeginGroup = true });
                var args = new PopupMenuShowingEventArgs(PivotGridMenuType.Header, menu, field);
                PopupMenuShowing?.Invoke(this, args);
                menu.ShowPopup(view, e.Location);
            }
            else if (hit.Type == DataGridViewHitTestType.Cell)
            {
                view.CurrentCell = view.Rows[hit.RowIndex].Cells[hit.ColumnIndex];
                clickedCellCoord = hit.ColumnIndex >= dataStart ? new Point(hit.ColumnIndex - dataStart, hit.RowIndex) : new Point(-2000, -2000);
            }
        }

        /// <summary>The field of a column header: a row field's; over a data column, by the header's line at y, a column
        /// field's or the data field's.</summary>
        PivotGridField HeaderField(int column, int y)
        {
            int x = column - dataStart, levels = columnFields.Count + 1;
            if (x < 0) return column < rowFields.Count ? rowFields[column] : null;
            int level = Math.Min(levels - 1, y * levels / Math.Max(1, view.ColumnHeadersHeight));
            return level < columnFields.Count && columns[x / dataFields.Count].Type == PivotGridValueType.Value ? columnFields[level] : dataFields[x % dataFields.Count];
        }

        /// <summary>Shows the field list; a ShowingCustomizationForm handler may place it in a control of its own.</summary>
        public void FieldsCustomization()
        {
            bool created = customizationForm == null;
            if (created) customizationForm = new CustomizationForm(this);
            customizationForm.Fill();
            if (!created && customizationForm.Parent != null)
            {
                customizationForm.Parent.Show();
                return;
            }
            var e = new CustomizationFormShowingEventArgs(customizationForm);
            ShowingCustomizationForm?.Invoke(this, e);
            if (e.ParentControl != null)
                e.ParentControl.Controls.Add(customizationForm);
            else
            {
                var form = new Form { Text = "Lista pól", Size = new Size(260, 500), FormBorderStyle = FormBorderStyle.SizableToolWindow, Owner = FindForm() };
                customizationForm.Dock = DockStyle.Fill;
                form.Controls.Add(customizationForm);
                form.FormClosing += (s, a) => { a.Cancel = true; form.Hide(); };
                form.Show();
            }
        }

        /// <summary>Lets the user tick the values of a field that are shown; for the first field of a group, the group's filter.</summary>
        void ShowFilter(PivotGridField field)
        {
            var available = field.GetAvailableValues();
            var group = field.Group;
            bool ofGroup = group != null && group.Fields[0] == field;
            using (var form = new Form { Text = field.ToString(), Size = new Size(280, 360), StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false })
            {
                var list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
                foreach (var value in available)
                {
                    var table = Table;
                    bool shownNow = ofGroup ? table.Rows.Cast<DataRow>().Where(r => Equals(Value(r, field), value)).Any(group.Shows)
                        : !field.FilterValues.HasFilter || field.FilterValues.Shows(value);
                    list.Items.Add(Format(value) == "" ? "(puste)" : Format(value), shownNow);
                }
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                form.Controls.Add(list);
                form.Controls.Add(ok);
                form.AcceptButton = ok;
                if (form.ShowDialog(FindForm()) != DialogResult.OK) return;
                var ticked = available.Where((v, i) => list.GetItemChecked(i)).ToArray();
                if (ofGroup)
                {
                    group.FilterValues.BeginUpdate();
                    group.FilterValues.Reset();
                    group.FilterValues.FilterType = PivotFilterType.Included;
                    if (ticked.Length < available.Length) foreach (var value in ticked) group.FilterValues.Values.Add(value);
                    group.FilterValues.EndUpdate();
                }
                else
                    field.FilterValues.SetValues(available.Except(ticked).ToArray(), PivotFilterType.Excluded);
            }
        }

        #endregion

        #region Layout, collapsed state, export

        XElement WriteLayout()
        {
            var layout = LayoutXml.Write("XtraSerializer", this);
            layout.SetAttributeValue("version", OptionsLayout.LayoutVersion);
            layout.SetAttributeValue("application", "PivotGrid");
            return layout;
        }

        void ReadLayout(XElement layout)
        {
            BeginUpdate();
            restoring = true;
            try
            {
                LayoutXml.Read(layout, this);
                Groups.Join(Fields);
            }
            finally
            {
                restoring = false;
                dirty = true;
                EndUpdate();
            }
        }

        public void SaveLayoutToStream(Stream stream)
        {
            SaveLayoutToStream(stream, OptionsLayoutBase.FullLayout);
        }

        /// <summary>
        /// The options argument is ignored, so the whole layout is always written. DevExpress
        /// writes only the parts that the options select.
        /// </summary>
        public void SaveLayoutToStream(Stream stream, OptionsLayoutBase options)
        {
            WriteLayout().Save(stream);
        }

        public void RestoreLayoutFromStream(Stream stream)
        {
            RestoreLayoutFromStream(stream, OptionsLayoutBase.FullLayout);
        }

        /// <summary>
        /// The options argument is ignored here too, so everything found in the layout is read
        /// back, not only the parts the options select.
        /// </summary>
        public void RestoreLayoutFromStream(Stream stream, OptionsLayoutBase options)
        {
            ReadLayout(XElement.Load(stream));
        }

        public void SaveLayoutToXml(string xmlFile)
        {
            SaveLayoutToXml(xmlFile, OptionsLayoutBase.FullLayout);
        }

        public void SaveLayoutToXml(string xmlFile, OptionsLayoutBase options)
        {
            WriteLayout().Save(xmlFile);
        }

        public void RestoreLayoutFromXml(string xmlFile)
        {
            RestoreLayoutFromXml(xmlFile, OptionsLayoutBase.FullLayout);
        }

        public void RestoreLayoutFromXml(string xmlFile, OptionsLayoutBase options)
        {
            ReadLayout(XElement.Load(xmlFile));
        }

        public void SaveLayoutToRegistry(string path)
        {
            SaveLayoutToRegistry(path, OptionsLayoutBase.FullLayout);
        }

        /// <summary>The layout as the value "Layout" of the key at path under HKEY_CURRENT_USER.</summary>
        public void SaveLayoutToRegistry(string path, OptionsLayoutBase options)
        {
            using (var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(path))
                key.SetValue("Layout", WriteLayout().ToString());
        }

        public void RestoreLayoutFromRegistry(string path)
        {
            RestoreLayoutFromRegistry(path, OptionsLayoutBase.FullLayout);
        }

        public void RestoreLayoutFromRegistry(string path, OptionsLayoutBase options)
        {
            using (var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(path))
                if (key?.GetValue("Layout") is string layout) ReadLayout(XElement.Parse(layout));
        }

        /// <summary>The stand-in shows no collapsed values, so the state written is an empty one.</summary>
        public void SaveCollapsedStateToStream(Stream stream)
        {
            new XElement("CollapsedState").Save(stream);
        }

        public void LoadCollapsedStateFromStream(Stream stream)
        {
            // The state is read and then dropped, so no field value is collapsed afterwards.
            // DevExpress collapses the field values that were saved.
            XElement.Load(stream);
        }

        public void BestFit()
        {
            view.AutoResizeColumns();
        }

        /// <summary>Printed: the column headers, then the lines (field values as shown, data as values).</summary>
        DevExpress.XtraPrinting.Page DevExpress.XtraPrinting.IPrintable.CreatePage()
        {
            var printed = Enumerable.Range(0, lines.Count).Select(y => Enumerable.Range(0, texts.GetLength(1))
                .Select(i => i < dataStart ? texts[y, i] : values[y, i - dataStart]).ToArray()).ToList();
            return new DevExpress.XtraPrinting.Page(view.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText.Replace("\n", " | ")).ToList(), printed);
        }

        /// <summary>A PNG picture of the grid as it prints (a grid hidden from view still gives its picture).</summary>
        public void ExportToImage(Stream stream)
        {
            var page = ((DevExpress.XtraPrinting.IPrintable)this).CreatePage();
            using (var picture = new Bitmap(Math.Max(1, page.Size.Width), Math.Max(1, page.Size.Height)))
            {
                using (var g = Graphics.FromImage(picture)) page.Draw(g);
                picture.Save(stream, ImageFormat.Png);
            }
            stream.Position = 0;
        }

        #endregion
    }

    /// <summary>A point a bound chart shows.</summary>
    internal class PivotChartPoint
    {
        public PivotChartPoint(string series, string argument, object argumentValue, double value, int cellX, int cellY)
        {
            Series = series;
            Argument = argument;
            ArgumentValue = argumentValue;
            Value = value;
            CellX = cellX;
            CellY = cellY;
        }

        public string Series { get; }
        public string Argument { get; }
        public object ArgumentValue { get; }
        public double Value { get; }
        public int CellX { get; }
        public int CellY { get; }
    }

    /// <summary>A line or column of the pivot: its fields' values and their texts, and the data rows behind it.</summary>
    internal class PivotLine
    {
        public PivotLine(object[] values, string[] texts, IEnumerable<DataRow> rows, PivotGridValueType type)
        {
            Values = values;
            Texts = texts;
            Rows = rows.ToList();
            Set = new HashSet<DataRow>(Rows);
            Type = type;
        }

        public object[] Values { get; }
        public string[] Texts { get; }
        public List<DataRow> Rows { get; }
        public HashSet<DataRow> Set { get; }
        public PivotGridValueType Type { get; }
    }

    public class PivotGridCells
    {
        readonly PivotGridControl grid;
        readonly DataGridView view;

        internal PivotGridCells(PivotGridControl grid, DataGridView view)
        {
            this.grid = grid;
            this.view = view;
            MultiSelection = new PivotGridMultiSelection(this);
        }

        /// <summary>The focused data cell.</summary>
        public Rectangle Selection
        {
            get
            {
                var cell = view.CurrentCell;
                return cell == null || cell.ColumnIndex < grid.DataStart ? Rectangle.Empty : new Rectangle(cell.ColumnIndex - grid.DataStart, cell.RowIndex, 1, 1);
            }
        }

        public PivotGridMultiSelection MultiSelection { get; }

        public PivotCellEventArgs GetCellInfo(int x, int y)
        {
            return grid.CellInfo(x, y);
        }

        internal List<Point> Selected()
        {
            return view.SelectedCells.Cast<DataGridViewCell>().Where(c => c.ColumnIndex >= grid.DataStart)
                .Select(c => new Point(c.ColumnIndex - grid.DataStart, c.RowIndex)).OrderBy(p => p.Y).ThenBy(p => p.X).ToList();
        }

        internal void Select(IEnumerable<Point> cells, bool add)
        {
            if (!add) view.ClearSelection();
            foreach (var p in cells)
                if (p.Y >= 0 && p.Y < view.RowCount && grid.DataStart + p.X < view.ColumnCount)
                    view.Rows[p.Y].Cells[grid.DataStart + p.X].Selected = true;
            grid.OnSelectionChanged(); // Mono's grid does not tell of a selection made in code
        }

        /// <summary>Adds to the selection the data cells of the columns with these column-field values (isColumn), or of the
        /// lines with these row-field values.</summary>
        public void SetSelectionByFieldValues(bool isColumn, object[] values)
        {
            Select(grid.CellsOfValues(isColumn, values), true);
        }

        /// <summary>Copies the selected data cells, a line of text per grid line, tab between cells (after the line's field values when asked).</summary>
        public void CopySelectionToClipboard()
        {
            var lines = Selected().GroupBy(p => p.Y).Select(g =>
                string.Join("\t", (grid.OptionsBehavior.CopyToClipboardWithFieldValues ? grid.FieldTexts(g.Key, 0, grid.DataStart) : new string[0])
                    .Concat(g.Select(p => grid.CellInfo(p.X, p.Y).DisplayText))));
            var text = string.Join(Environment.NewLine, lines);
            if (text.Length > 0) Clipboard.SetText(text);
        }
    }

    public class PivotGridMultiSelection
    {
        readonly PivotGridCells cells;

        internal PivotGridMultiSelection(PivotGridCells cells)
        {
            this.cells = cells;
        }

        public List<Point> SelectedCells { get { return cells.Selected(); } }

        public void SetSelection(Point[] selection)
        {
            cells.Select(selection, false);
        }
    }

    public class PivotGridFormatConditionCollection : FormatConditionCollectionBase
    {
        public new PivotGridStyleFormatCondition this[int index] { get { return (PivotGridStyleFormatCondition)base[index]; } }

        public void AddRange(PivotGridStyleFormatCondition[] conditions)
        {
            base.AddRange(conditions);
        }
    }

    public class PivotGridStyleFormatCondition : StyleFormatConditionBase
    {
        [XtraSerializableProperty]
        public bool ApplyToCell { get; set; } = true;

        [XtraSerializableProperty]
        public bool ApplyToCustomTotalCell { get; set; } = true;

        [XtraSerializableProperty]
        public bool ApplyToGrandTotalCell { get; set; } = true;

        [XtraSerializableProperty]
        public bool ApplyToTotalCell { get; set; } = true;

        [XtraSerializableProperty]
        public string FieldName { get; set; } = "";

        public PivotGridFieldBase Field { get; set; }
    }

    public enum CustomizationFormStyle
    {
        Excel2007,
        Simple
    }

    public enum PivotGridMenuType
    {
        Header,
        HeaderArea,
        FieldValue,
        Cell
    }

    public enum PivotChartDataProvideMode
    {
        ProvideLastLevelData,
        UseCustomSettings
    }

    public enum PivotChartFieldValuesProvideMode
    {
        Default,
        Value,
        DisplayText
    }

    /// <summary>Options of what the grid shows; a change lays the grid out again.</summary>
    public class PivotGridOptionsView
    {
        bool showRowTotals = true, showColumnTotals = true, showRowGrandTotals = true, showColumnGrandTotals = true, showTotalsForSingleValues, showFilterSeparatorBar = true;
        internal Action Changed;

        public bool ShowRowTotals { get { return showRowTotals; } set { Set(ref showRowTotals, value); } }
        public bool ShowColumnTotals { get { return showColumnTotals; } set { Set(ref showColumnTotals, value); } }
        public bool ShowRowGrandTotals { get { return showRowGrandTotals; } set { Set(ref showRowGrandTotals, value); } }
        public bool ShowColumnGrandTotals { get { return showColumnGrandTotals; } set { Set(ref showColumnGrandTotals, value); } }
        public bool ShowTotalsForSingleValues { get { return showTotalsForSingleValues; } set { Set(ref showTotalsForSingleValues, value); } }
        public bool ShowFilterSeparatorBar { get { return showFilterSeparatorBar; } set { Set(ref showFilterSeparatorBar, value); } }

        void Set(ref bool option, bool value)
        {
            if (option == value) return;
            option = value;
            Changed?.Invoke();
        }
    }

    /// <summary>What the grid hands a bound chart; a change (one per BeginUpdate/EndUpdate) tells the chart.</summary>
    public class PivotGridOptionsChartDataSource
    {
        PivotChartDataProvideMode dataProvideMode;
        PivotChartFieldValuesProvideMode fieldValuesProvideMode;
        bool[] provide = { true, true, false, true, true, false };
        int updates;
        bool changed;
        internal Action Changed;

        public PivotChartDataProvideMode DataProvideMode { get { return dataProvideMode; } set { dataProvideMode = value; OnChanged(); } }
        public PivotChartFieldValuesProvideMode FieldValuesProvideMode { get { return fieldValuesProvideMode; } set { fieldValuesProvideMode = value; OnChanged(); } }
        public bool ProvideColumnTotals { get { return provide[0]; } set { Set(0, value); } }
        public bool ProvideColumnGrandTotals { get { return provide[1]; } set { Set(1, value); } }
        public bool ProvideColumnCustomTotals { get { return provide[2]; } set { Set(2, value); } }
        public bool ProvideRowTotals { get { return provide[3]; } set { Set(3, value); } }
        public bool ProvideRowGrandTotals { get { return provide[4]; } set { Set(4, value); } }
        public bool ProvideRowCustomTotals { get { return provide[5]; } set { Set(5, value); } }

        public void BeginUpdate()
        {
            updates++;
        }

        public void EndUpdate()
        {
            if (updates > 0 && --updates == 0 && changed) OnChanged();
        }

        void Set(int index, bool value)
        {
            provide[index] = value;
            OnChanged();
        }

        void OnChanged()
        {
            changed = true;
            if (updates > 0) return;
            changed = false;
            Changed?.Invoke();
        }
    }

    public class PivotGridOptionsPrint
    {
        public DefaultBoolean PrintHorzLines { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean PrintVertLines { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean PrintFilterHeaders { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean PrintDataHeaders { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean PrintColumnHeaders { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean PrintRowHeaders { get; set; } = DefaultBoolean.Default;
        public bool PrintHeadersOnEveryPage { get; set; }
        public bool PrintUnusedFilterFields { get; set; } = true;
        public bool UsePrintAppearance { get; set; }
        public bool MergeColumnFieldValues { get; set; } = true;
        public bool MergeRowFieldValues { get; set; } = true;

        public void Assign(PivotGridOptionsPrint options)
        {
            foreach (var property in typeof(PivotGridOptionsPrint).GetProperties()) property.SetValue(this, property.GetValue(options, null), null);
        }

        public void BeginUpdate()
        {
        }

        public void EndUpdate()
        {
        }
    }

    public class PivotGridOptionsBehavior
    {
        public bool CopyToClipboardWithFieldValues { get; set; }
    }

    public class PivotGridOptionsCustomization
    {
        public CustomizationFormStyle CustomizationFormStyle { get; set; }
    }

    public class PivotGridOptionsLayout : OptionsLayoutBase
    {
        public bool AddNewGroups { get; set; }
        public bool StoreAllOptions { get; set; }
        public PivotGridOptionsLayoutColumns Columns { get; } = new PivotGridOptionsLayoutColumns();
    }

    public class PivotGridOptionsLayoutColumns
    {
        public bool StoreAllOptions { get; set; }
        public bool StoreAppearance { get; set; }
    }

    public class PivotGridAppearances
    {
        public AppearanceObject Cell { get; } = new AppearanceObject();
        public AppearanceObject GrandTotalCell { get; } = new AppearanceObject();
        public AppearanceObject SelectedCell { get; } = new AppearanceObject();
    }
}

namespace DevExpress.XtraPivotGrid.Data
{
    /// <summary>What a pivot grid holds: its fields and groups. A derived class may make the field collection.</summary>
    public class PivotGridViewInfoData
    {
        public PivotGridViewInfoData(PivotGridControl control)
        {
            Control = control;
            Fields = CreateFieldCollection();
            Groups = new PivotGridGroupCollection(this);
        }

        protected virtual PivotGridFieldCollection CreateFieldCollection()
        {
            return new PivotGridFieldCollection(this);
        }

        public PivotGridFieldCollection Fields { get; }
        public PivotGridGroupCollection Groups { get; }
        internal PivotGridControl Control { get; }

        /// <summary>change: 0 a field's setting, 1 its area, 2 its place in the area.</summary>
        internal void OnFieldChanged(PivotGridFieldBase field, int change)
        {
            Control?.OnFieldChanged(field, change);
        }

        internal void OnGroupChanged(PivotGridGroup group, bool layout, bool filter = false)
        {
            Control?.OnGroupChanged(group, filter);
        }
    }
}

namespace DevExpress.XtraPivotGrid.Frames
{
    /// <summary>The print settings frame of the library; its assembly holds the print-options image strip.</summary>
    public class PivotGridPrinting
    {
    }
}
