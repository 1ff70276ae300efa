// Stand-in for DevExpress.XtraGrid.Views (commercial DevExpress library): the grid view shows the records of its grid
// control's DataSource (a list, or a list source such as a DataTable), one row each, in the control's DataGridView.
// A row handle is the index of a shown row. The find text (from a search control, applied once the typing pauses for
// OptionsFind.FindDelay ms) keeps the rows of which a shown cell holds it, ignoring case. The focused row follows the
// DataGridView's current row; when the rows are filled anew it stays on its record if that is still shown, else it
// goes to the first row.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Base
{
    public abstract partial class BaseView : Component, ISupportInitialize
    {
        public string Name { get; set; }

        public virtual void BeginInit()
        {
        }

        public virtual void EndInit()
        {
        }
    }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public partial class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int focusedRowHandle)
        {
            FocusedRowHandle = focusedRowHandle;
        }

        public int FocusedRowHandle { get; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridView : BaseView
    {
        GridControl gridControl;
        readonly List<object> rows = new List<object>();
        string findText = "";
        Timer findTimer;
        int focusedRowHandle = GridControl.InvalidRowHandle;
        object focusedRecord;

        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public GridColumnCollection Columns { get; } = new GridColumnCollection();
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
        public GridOptionsFind OptionsFind { get; } = new GridOptionsFind();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        /// <summary>The height of a row in pixels; the grid's own when not above 0.</summary>
        public int RowHeight { get; set; } = -1;

        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event RowCellStyleEventHandler RowCellStyle;
        public event MouseEventHandler MouseMove;
        public event EventHandler MouseLeave;

        public GridControl GridControl
        {
            get { return gridControl; }
            set
            {
                if (gridControl == value) return;
                gridControl = value;
                var grid = value.Grid;
                // The DataGridView drops its current cell for a moment when it binds anew (its handle is created): that
                // is no change of the focused row. The row is lost only when the rows are filled anew.
                grid.CurrentCellChanged += (s, e) => { if (grid.CurrentCell != null) FocusRow(grid.CurrentCell.RowIndex); };
                grid.CellFormatting += Grid_CellFormatting;
                grid.MouseMove += (s, e) => MouseMove?.Invoke(this, e);
                grid.MouseLeave += (s, e) => MouseLeave?.Invoke(this, e);
                if (value.MainView != this) value.MainView = this;
            }
        }

        public bool IsDataRow(int rowHandle)
        {
            return rowHandle >= 0 && rowHandle < rows.Count;
        }

        /// <summary>The record shown in the row; null for a handle of no row.</summary>
        public object GetRow(int rowHandle)
        {
            return IsDataRow(rowHandle) ? rows[rowHandle] : null;
        }

        /// <summary>What lies at a point of the grid control.</summary>
        public GridHitInfo CalcHitInfo(Point pt)
        {
            var hit = gridControl.Grid.HitTest(pt.X, pt.Y);
            bool inCell = hit.Type == DataGridViewHitTestType.Cell;
            return new GridHitInfo
            {
                InRowCell = inCell,
                RowHandle = inCell ? hit.RowIndex : GridControl.InvalidRowHandle,
                Column = inCell ? (GridColumn)gridControl.Grid.Columns[hit.ColumnIndex].Tag : null
            };
        }

        /// <summary>Repaints the row (its cells are styled anew).</summary>
        public void InvalidateRow(int rowHandle)
        {
            if (IsDataRow(rowHandle)) gridControl.Grid.InvalidateRow(rowHandle);
        }

        public override void EndInit()
        {
            RefreshData();
        }

        internal void ApplyFindFilter(string text)
        {
            findText = text ?? "";
            if (OptionsFind.FindDelay <= 0)
            {
                RefreshData();
                return;
            }
            findTimer?.Dispose();
            findTimer = new Timer { Interval = OptionsFind.FindDelay };
            findTimer.Tick += (s, e) =>
            {
                findTimer.Dispose();
                findTimer = null;
                RefreshData();
            };
            findTimer.Start();
        }

        /// <summary>Lays the grid out by the options and fills it anew with the records that pass the find text.</summary>
        internal void RefreshData()
        {
            var grid = gridControl?.Grid;
            if (grid == null) return;
            grid.ReadOnly = !OptionsBehavior.Editable;
            grid.AllowUserToOrderColumns = OptionsCustomization.AllowColumnMoving;
            grid.AllowUserToResizeColumns = OptionsCustomization.AllowColumnResizing;
            grid.ColumnHeadersVisible = OptionsView.ShowColumnHeaders;
            grid.RowHeadersVisible = OptionsView.ShowIndicator;
            bool horizontal = OptionsView.ShowHorizontalLines != DefaultBoolean.False, vertical = OptionsView.ShowVerticalLines != DefaultBoolean.False;
            grid.CellBorderStyle = horizontal && vertical ? DataGridViewCellBorderStyle.Single
                : horizontal ? DataGridViewCellBorderStyle.SingleHorizontal
                : vertical ? DataGridViewCellBorderStyle.SingleVertical : DataGridViewCellBorderStyle.None;
            if (RowHeight > 0) grid.RowTemplate.Height = RowHeight;
            if (OptionsView.EnableAppearanceOddRow && Appearance.OddRow.Options.UseBackColor)
                grid.AlternatingRowsDefaultCellStyle.BackColor = Appearance.OddRow.BackColor;
            if (Appearance.FocusedRow.Options.UseBackColor)
            {
                grid.DefaultCellStyle.SelectionBackColor = Appearance.FocusedRow.BackColor;
                grid.DefaultCellStyle.SelectionForeColor = Appearance.FocusedRow.GetForeColor(SystemColors.ControlText);
            }

            var shown = Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();
            object focused = focusedRecord;
            grid.Rows.Clear();
            rows.Clear();
            grid.Columns.Clear();
            foreach (var column in shown)
                grid.Columns.Add(new DataGridViewTextBoxColumn
                {
                    Name = column.Name,
                    HeaderText = column.Caption,
                    Tag = column,
                    MinimumWidth = Math.Max(2, column.MinWidth),
                    Width = Math.Max(2, column.MaxWidth > 0 ? Math.Min(column.Width, column.MaxWidth) : column.Width),
                    AutoSizeMode = column.MaxWidth > 0 ? DataGridViewAutoSizeColumnMode.None : DataGridViewAutoSizeColumnMode.Fill,
                    FillWeight = Math.Max(1, column.Width)
                });
            if (ListBindingHelper.GetList(gridControl.DataSource) is IEnumerable records)
                foreach (var record in records)
                {
                    var texts = shown.Select(c => DisplayText(record, c)).ToArray();
                    if (findText.Length > 0 && !texts.Any(t => t.IndexOf(findText, StringComparison.CurrentCultureIgnoreCase) >= 0)) continue;
                    rows.Add(record);
                    grid.Rows.Add(texts);
                }
            if (rows.Count > 0 && shown.Count > 0)
                grid.CurrentCell = grid.Rows[Math.Max(0, rows.IndexOf(focused))].Cells[0];
            else
                FocusRow(GridControl.InvalidRowHandle);
        }

        /// <summary>The text of a record's field as a cell shows it (dates without the time).</summary>
        static string DisplayText(object record, GridColumn column)
        {
            return XtraPrinting.Page.Text(TypeDescriptor.GetProperties(record)[column.FieldName ?? ""]?.GetValue(record));
        }

        void FocusRow(int rowHandle)
        {
            if (rowHandle == focusedRowHandle && GetRow(rowHandle) == focusedRecord) return;
            focusedRowHandle = rowHandle;
            focusedRecord = GetRow(rowHandle);
            FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(rowHandle));
        }

        void Grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (RowCellStyle == null || e.RowIndex < 0 || e.ColumnIndex < 0) return;
            var args = new RowCellStyleEventArgs(e.RowIndex, (GridColumn)gridControl.Grid.Columns[e.ColumnIndex].Tag, new AppearanceObject());
            RowCellStyle(this, args);
            if (!args.Appearance.BackColor.IsEmpty) e.CellStyle.BackColor = args.Appearance.BackColor;
        }
    }

    public partial class GridViewAppearances
    {
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject OddRow { get; } = new AppearanceObject();
    }

    public partial class GridOptionsBehavior
    {
        public bool Editable { get; set; } = true;
    }

    public partial class GridOptionsCustomization
    {
        public bool AllowColumnMoving { get; set; } = true;
        public bool AllowColumnResizing { get; set; } = true;
        public bool AllowFilter { get; set; } = true;
        public bool AllowGroup { get; set; } = true;
        public bool AllowQuickHideColumns { get; set; } = true;
    }

    public partial class GridOptionsFind
    {
        public int FindDelay { get; set; }
        public string FindNullPrompt { get; set; }
        public bool ShowClearButton { get; set; } = true;
        public bool ShowCloseButton { get; set; } = true;
        public bool ShowFindButton { get; set; } = true;
    }

    public partial class GridOptionsSelection
    {
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceHideSelection { get; set; } = true;
    }

    public partial class GridOptionsView
    {
        public bool EnableAppearanceOddRow { get; set; }
        public bool ShowColumnHeaders { get; set; } = true;
        public bool ShowDetailButtons { get; set; } = true;
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
        public DefaultBoolean ShowHorizontalLines { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean ShowVerticalLines { get; set; } = DefaultBoolean.Default;
    }

    public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);

    /// <summary>The look of one cell, which a handler may change before the cell is painted.</summary>
    public partial class RowCellStyleEventArgs : EventArgs
    {
        public RowCellStyleEventArgs(int rowHandle, GridColumn column, AppearanceObject appearance)
        {
            RowHandle = rowHandle;
            Column = column;
            Appearance = appearance;
        }

        public int RowHandle { get; }
        public GridColumn Column { get; }
        public AppearanceObject Appearance { get; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public partial class GridHitInfo
    {
        public bool InRowCell { get; set; }
        public int RowHandle { get; set; }
        public GridColumn Column { get; set; }
    }
}
