// Stand-in for DevExpress.Xpf.Grid (commercial DevExpress library): the grid as a WPF control holding its rows
// (ItemsSource), columns, view, current and selected rows, and raising the events of those changes. It draws no
// cells, so the members that answer about cell and row elements find none, and editing in cells does nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Editors;
using DevExpress.XtraGrid;

namespace DevExpress.Xpf.Grid
{
    public enum MultiSelectMode
    {
        None,
        Row
    }

    public enum GridViewNavigationStyle
    {
        Row
    }

    public enum ColumnFilterPopupMode
    {
        List
    }

    public enum RowPosition
    {
        Top,
        Middle,
        Bottom
    }

    public class RowHandle
    {
        public RowHandle(int value) => Value = value;

        public int Value { get; }
    }

    public class RowData : DependencyObject
    {
        public RowHandle RowHandle { get; internal set; }
        public object Row { get; internal set; }
        public RowPosition RowPosition { get; internal set; }
    }

    public class RowControl : Control
    {
    }

    public class CellEditorBase : Control
    {
    }

    public class CellEditor : CellEditorBase
    {
        public GridColumn Column { get; set; }

        // Read by reflection, as the grid's own members.
        internal int RowHandle { get; set; } = DataControlBase.InvalidRowHandle;
        internal DataViewBase View => Column?.View;
        internal bool IsReadOnly => Column == null || Column.ReadOnly;
    }

    public abstract class ColumnBase : FrameworkContentElement
    {
        public static readonly DependencyProperty ReadOnlyProperty =
            DependencyProperty.Register(nameof(ReadOnly), typeof(bool), typeof(ColumnBase));

        public static readonly DependencyProperty AllowEditingProperty =
            DependencyProperty.Register(nameof(AllowEditing), typeof(bool), typeof(ColumnBase), new PropertyMetadata(true));

        public static readonly DependencyProperty VisibleProperty =
            DependencyProperty.Register(nameof(Visible), typeof(bool), typeof(ColumnBase), new PropertyMetadata(true));

        internal DataControlBase Owner;

        public string FieldName { get; set; }
        public object Header { get; set; }
        public ColumnSortOrder SortOrder { get; internal set; }

        public bool ReadOnly
        {
            get => (bool)GetValue(ReadOnlyProperty);
            set => SetValue(ReadOnlyProperty, value);
        }

        public bool AllowEditing
        {
            get => (bool)GetValue(AllowEditingProperty);
            set => SetValue(AllowEditingProperty, value);
        }

        public bool Visible
        {
            get => (bool)GetValue(VisibleProperty);
            set => SetValue(VisibleProperty, value);
        }

        public DataViewBase View => Owner?.View;
        /// <summary>
        /// This stub counts hidden columns too, so a column whose Visible is false still gets an
        /// index of zero or more; in DevExpress a hidden column's VisibleIndex is -1.
        /// </summary>
        public int VisibleIndex => Owner == null ? -1 : Owner.Columns.IndexOf((GridColumn)this);
        public bool IsFirst => VisibleIndex == 0;
        public bool IsLast => Owner != null && VisibleIndex == Owner.Columns.Count - 1;
    }

    public partial class GridColumn : ColumnBase
    {
        public ColumnSortMode SortMode { get; set; }
    }

    public class GridColumnCollection : ObservableCollection<GridColumn>
    {
        readonly DataControlBase owner;

        public GridColumnCollection(DataControlBase owner) => this.owner = owner;

        public GridColumn this[string fieldName] => GetColumnByFieldName(fieldName);

        public GridColumn GetColumnByFieldName(string fieldName) => this.FirstOrDefault(c => c.FieldName == fieldName);

        protected override void InsertItem(int index, GridColumn item)
        {
            item.Owner = owner;
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            this[index].Owner = null;
            base.RemoveItem(index);
        }
    }

    public class CurrentItemChangedEventArgs : RoutedEventArgs
    {
        public object NewItem { get; internal set; }
    }

    public delegate void CurrentItemChangedEventHandler(object sender, CurrentItemChangedEventArgs e);

    public class CurrentColumnChangedEventArgs : RoutedEventArgs
    {
        public GridColumn NewColumn { get; internal set; }
    }

    public delegate void CurrentColumnChangedEventHandler(object sender, CurrentColumnChangedEventArgs e);

    public class GridSelectionChangedEventArgs : RoutedEventArgs
    {
        public GridSelectionChangedEventArgs(CollectionChangeAction action) => Action = action;

        public CollectionChangeAction Action { get; }
    }

    public delegate void GridSelectionChangedEventHandler(object sender, GridSelectionChangedEventArgs e);

    public class CustomColumnDisplayTextEventArgs : EventArgs
    {
        public GridColumn Column { get; set; }
        public object Row { get; set; }
        public object Value { get; set; }
        public string DisplayText { get; set; }
    }

    public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);

    public class CustomColumnSortEventArgs : EventArgs
    {
        public GridColumn Column { get; set; }
        public object Value1 { get; set; }
        public object Value2 { get; set; }
        public bool Handled { get; set; }
        public int Result { get; set; }
    }

    public delegate void CustomColumnSortEventHandler(object sender, CustomColumnSortEventArgs e);

    public class CustomSummaryEventArgs : EventArgs
    {
    }

    public delegate void CustomSummaryEventHandler(object sender, CustomSummaryEventArgs e);

    public class InitNewRowEventArgs : RoutedEventArgs
    {
        public int RowHandle { get; set; }
    }

    public delegate void InitNewRowEventHandler(object sender, InitNewRowEventArgs e);

    public class EditorEventArgs : RoutedEventArgs
    {
        public BaseEdit Editor { get; set; }
        public GridColumn Column { get; set; }
        public int RowHandle { get; set; }
    }

    public delegate void EditorEventHandler(object sender, EditorEventArgs e);

    public class CellValueChangedEventArgs : RoutedEventArgs
    {
        public int RowHandle { get; set; }
        public object Row { get; set; }
        public GridColumn Column { get; set; }
        public object Value { get; set; }
    }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class FilterPopupEventArgs : RoutedEventArgs
    {
        public GridColumn Column { get; set; }
        public ComboBoxEdit ComboBoxEdit { get; set; }
    }

    public delegate void FilterPopupEventHandler(object sender, FilterPopupEventArgs e);

    public class GridMenuEventArgs : RoutedEventArgs
    {
        public IList<BarItem> Items { get; } = new List<BarItem>();
    }

    public delegate void GridMenuEventHandler(object sender, GridMenuEventArgs e);

    public class GridMenuInfo
    {
    }

    public class GridCellMenuInfo : GridMenuInfo
    {
        public RowData Row { get; internal set; }
    }

    /// <summary>The menu of the grid; MenuInfo describes where it was last opened.</summary>
    public class GridPopupMenu
    {
        public GridMenuInfo MenuInfo { get; internal set; }
    }

    /// <summary>The grid's rows, columns, selection and current cell, over its ItemsSource in source order.</summary>
    public abstract class DataControlBase : Control
    {
        public const int InvalidRowHandle = int.MinValue;
        public const int NewItemRowHandle = int.MinValue + 1;

        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register(nameof(ItemsSource), typeof(object), typeof(DataControlBase));
        public static readonly DependencyProperty SelectedItemsProperty = DependencyProperty.Register(nameof(SelectedItems), typeof(IList),
            typeof(DataControlBase), new PropertyMetadata(null, (d, e) => ((DataControlBase)d).OnSelectedItemsChanged(e)));
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(nameof(SelectedItem), typeof(object),
            typeof(DataControlBase), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty CurrentItemProperty = DependencyProperty.Register(nameof(CurrentItem), typeof(object),
            typeof(DataControlBase), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((DataControlBase)d).CurrentItemChanged?.Invoke(d, new CurrentItemChangedEventArgs { NewItem = e.NewValue })));
        public static readonly DependencyProperty CurrentColumnProperty = DependencyProperty.Register(nameof(CurrentColumn), typeof(GridColumn),
            typeof(DataControlBase), new PropertyMetadata(null, (d, e) => ((DataControlBase)d).CurrentColumnChanged?.Invoke(d,
                new CurrentColumnChangedEventArgs { NewColumn = (GridColumn)e.NewValue })));
        public static readonly DependencyProperty ColumnsSourceProperty =
            DependencyProperty.Register(nameof(ColumnsSource), typeof(object), typeof(DataControlBase));
        public static readonly DependencyProperty ViewProperty = DependencyProperty.Register(nameof(View), typeof(DataViewBase),
            typeof(DataControlBase), new PropertyMetadata(null, (d, e) =>
            {
                if (e.OldValue is DataViewBase old) old.DataControl = null;
                if (e.NewValue is DataViewBase view) view.DataControl = (DataControlBase)d;
            }));
        /// <summary>
        /// Setting a filter only raises FilterChanged here, so the rows, VisibleRowCount and row
        /// handles still cover every item of ItemsSource; DevExpress hides the rows that fail the
        /// criteria.
        /// </summary>
        public static readonly DependencyProperty FilterCriteriaProperty = DependencyProperty.Register(nameof(FilterCriteria), typeof(CriteriaOperator),
            typeof(DataControlBase), new PropertyMetadata(null, (d, e) => ((DataControlBase)d).FilterChanged?.Invoke(d, new RoutedEventArgs())));
        public static readonly DependencyProperty ShowLoadingPanelProperty =
            DependencyProperty.Register(nameof(ShowLoadingPanel), typeof(bool), typeof(DataControlBase));
        public static readonly DependencyProperty SelectionModeProperty =
            DependencyProperty.Register(nameof(SelectionMode), typeof(MultiSelectMode), typeof(DataControlBase));

        int dataUpdates;

        protected DataControlBase()
        {
            Columns = new GridColumnCollection(this);
            SelectedItems = new ObservableCollection<object>();
        }

        public object ItemsSource
        {
            get => GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public IList SelectedItems
        {
            get => (IList)GetValue(SelectedItemsProperty);
            set => SetValue(SelectedItemsProperty, value);
        }

        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        public object CurrentItem
        {
            get => GetValue(CurrentItemProperty);
            set => SetValue(CurrentItemProperty, value);
        }

        public GridColumn CurrentColumn
        {
            get => (GridColumn)GetValue(CurrentColumnProperty);
            set => SetValue(CurrentColumnProperty, value);
        }

        public GridColumnCollection Columns { get; }

        public object ColumnsSource
        {
            get => GetValue(ColumnsSourceProperty);
            set => SetValue(ColumnsSourceProperty, value);
        }

        public DataViewBase View
        {
            get => (DataViewBase)GetValue(ViewProperty);
            set => SetValue(ViewProperty, value);
        }

        public CriteriaOperator FilterCriteria
        {
            get => (CriteriaOperator)GetValue(FilterCriteriaProperty);
            set => SetValue(FilterCriteriaProperty, value);
        }

        public bool ShowLoadingPanel
        {
            get => (bool)GetValue(ShowLoadingPanelProperty);
            set => SetValue(ShowLoadingPanelProperty, value);
        }

        public MultiSelectMode SelectionMode
        {
            get => (MultiSelectMode)GetValue(SelectionModeProperty);
            set => SetValue(SelectionModeProperty, value);
        }

        public int VisibleRowCount => Rows.Count;

        internal IList<object> Rows => (ItemsSource as IEnumerable)?.Cast<object>().ToList() ?? new List<object>();

        public event CurrentItemChangedEventHandler CurrentItemChanged;
        public event CurrentColumnChangedEventHandler CurrentColumnChanged;
        public event GridSelectionChangedEventHandler SelectionChanged;
        public event RoutedEventHandler FilterChanged;

        public object GetRow(int rowHandle)
        {
            var rows = Rows;
            return rowHandle >= 0 && rowHandle < rows.Count ? rows[rowHandle] : null;
        }

        public object GetFocusedRow() => CurrentItem;

        public int GetRowHandleByVisibleIndex(int visibleIndex) => visibleIndex;

        public object GetCellValue(int rowHandle, GridColumn column)
        {
            var row = GetRow(rowHandle);
            return row == null ? null : TypeDescriptor.GetProperties(row)[column.FieldName]?.GetValue(row);
        }

        public bool IsGroupRowHandle(int rowHandle) => rowHandle < 0 && rowHandle != InvalidRowHandle && rowHandle != NewItemRowHandle;

        public int[] GetSelectedRowHandles()
        {
            var rows = Rows;
            return SelectedItems.Cast<object>().Select(rows.IndexOf).Where(h => h >= 0).ToArray();
        }

        public void UnselectAll() => SelectedItems.Clear();

        public void UnselectItem(int rowHandle) => SelectedItems.Remove(GetRow(rowHandle));

        /// <summary>
        /// This stub only records the order on the column, so the rows and their handles stay in
        /// source order; DevExpress reorders the rows.
        /// </summary>
        public void SortBy(GridColumn column, ColumnSortOrder sortOrder) => column.SortOrder = sortOrder;

        /// <summary>Writes the columns' state (visible, sort order) as XML.</summary>
        public void SaveLayoutToStream(Stream stream)
            => new XElement("GridLayout", Columns.Select(c => new XElement("Column", new XAttribute("FieldName", c.FieldName ?? string.Empty),
                new XAttribute("Visible", c.Visible), new XAttribute("SortOrder", c.SortOrder)))).Save(stream);

        /// <summary>Gives the columns of the same field names the state that SaveLayoutToStream wrote.</summary>
        public void RestoreLayoutFromStream(Stream stream)
        {
            foreach (var saved in XElement.Load(stream).Elements("Column"))
            {
                var column = Columns[(string)saved.Attribute("FieldName")];
                if (column == null) continue;
                column.Visible = (bool)saved.Attribute("Visible");
                column.SortOrder = (ColumnSortOrder)Enum.Parse(typeof(ColumnSortOrder), (string)saved.Attribute("SortOrder"));
            }
        }

        public void BeginDataUpdate() => dataUpdates++;

        public void EndDataUpdate()
        {
            if (dataUpdates > 0 && --dataUpdates == 0) RefreshData();
        }

        /// <summary>Reads ItemsSource again; the stand-in reads it on every use.</summary>
        public void RefreshData()
        {
        }

        void OnSelectedItemsChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue is INotifyCollectionChanged old) old.CollectionChanged -= OnSelectionCollectionChanged;
            if (e.NewValue is INotifyCollectionChanged items) items.CollectionChanged += OnSelectionCollectionChanged;
        }

        void OnSelectionCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var action = e.Action == NotifyCollectionChangedAction.Add ? CollectionChangeAction.Add
                : e.Action == NotifyCollectionChangedAction.Remove ? CollectionChangeAction.Remove : CollectionChangeAction.Refresh;
            SelectionChanged?.Invoke(this, new GridSelectionChangedEventArgs(action));
        }
    }

    public class GridControl : DataControlBase
    {
        /// <summary>
        /// The stub never raises these three events; DevExpress raises them as it shows cell text,
        /// compares rows for a custom sort and works out custom summaries.
        /// </summary>
        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;
        public event CustomColumnSortEventHandler CustomColumnSort;
        public event CustomSummaryEventHandler CustomSummary;
    }

    public abstract class DataViewBase : Control
    {
        public static readonly DependencyProperty AllowEditingProperty =
            DependencyProperty.Register(nameof(AllowEditing), typeof(bool), typeof(DataViewBase), new PropertyMetadata(true));

        public bool AllowEditing
        {
            get => (bool)GetValue(AllowEditingProperty);
            set => SetValue(AllowEditingProperty, value);
        }

        public DataControlBase DataControl { get; internal set; }

        public GridViewNavigationStyle NavigationStyle { get; set; }
        public ColumnFilterPopupMode ColumnFilterPopupMode { get; set; }
        public GridPopupMenu GridMenu { get; } = new GridPopupMenu();
        public ObservableCollection<BarItem> RowCellMenuCustomizations { get; } = new ObservableCollection<BarItem>();

        /// <summary>The search box over the rows; the stand-in has none.</summary>
        public Control SearchControl => null;

        /// <summary>The editor open in a cell; the stand-in opens none.</summary>
        public BaseEdit ActiveEditor => null;

        public int FocusedRowHandle
        {
            get
            {
                if (DataControl?.CurrentItem == null) return DataControlBase.InvalidRowHandle;
                int index = DataControl.Rows.IndexOf(DataControl.CurrentItem);
                return index < 0 ? DataControlBase.InvalidRowHandle : index;
            }
        }

        public RowData FocusedRowData => new RowData { RowHandle = new RowHandle(FocusedRowHandle), Row = DataControl?.CurrentItem };

        /// <summary>
        /// Nothing in this stub raises ShowFilterPopup or ShowGridMenu, which DevExpress raises
        /// before it shows a column's filter list or a grid menu, so GridMenu.MenuInfo stays null.
        /// </summary>
        public event FilterPopupEventHandler ShowFilterPopup;
        public event GridMenuEventHandler ShowGridMenu;

        /// <summary>
        /// ShowEditor and PostEditor do nothing in this stub; DevExpress opens an editor in the
        /// focused cell and writes the editor's value back to the row.
        /// </summary>
        public void ShowEditor()
        {
        }

        public void ShowEditor(bool selectAll)
        {
        }

        public void PostEditor()
        {
        }

        public FrameworkElement GetCellElementByRowHandleAndColumn(int rowHandle, ColumnBase column) => null;

        public FrameworkElement GetRowElementByRowHandle(int rowHandle) => null;

        public int GetRowHandleByMouseEventArgs(MouseEventArgs e) => DataControlBase.InvalidRowHandle;

        public void MoveNextRow() => MoveRow(1);

        public void MoveNextCell() => MoveCell(1);

        public void MovePrevCell() => MoveCell(-1);

        void MoveRow(int step)
        {
            var rows = DataControl.Rows;
            int next = rows.IndexOf(DataControl.CurrentItem) + step;
            if (next >= 0 && next < rows.Count) DataControl.CurrentItem = rows[next];
        }

        /// <summary>To the next (previous) column, going on to the next (previous) row past the last (first) one.</summary>
        void MoveCell(int step)
        {
            var columns = DataControl.Columns;
            int next = columns.IndexOf(DataControl.CurrentColumn) + step;
            if (next >= 0 && next < columns.Count)
            {
                DataControl.CurrentColumn = columns[next];
                return;
            }
            var item = DataControl.CurrentItem;
            MoveRow(step);
            if (item != DataControl.CurrentItem && columns.Count > 0) DataControl.CurrentColumn = columns[step > 0 ? 0 : columns.Count - 1];
        }

        // Read by reflection, as the grid's own member.
        internal bool CanShowEditor(int rowHandle, ColumnBase column) => AllowEditing && column.AllowEditing && !column.ReadOnly;
    }

    public abstract class GridViewBase : DataViewBase
    {
        public GridControl Grid => DataControl as GridControl;

        public bool ShowGroupPanel { get; set; }

        /// <summary>
        /// The stub never raises these editing events, since it opens no cell editors and adds no
        /// new rows.
        /// </summary>
        public event EditorEventHandler ShownEditor;
        public event EditorEventHandler HiddenEditor;
        public event InitNewRowEventHandler InitNewRow;
        public event CellValueChangedEventHandler CellValueChanging;
    }

    /// <summary>What a table view does for the grid's navigation; the stand-in scrolls nothing.</summary>
    public class TableViewBehavior
    {
        public void MakeColumnVisible(ColumnBase column)
        {
        }
    }

    public interface ITableView
    {
        TableViewBehavior TableViewBehavior { get; }
    }

    public class TableView : GridViewBase, ITableView
    {
        readonly TableViewBehavior behavior = new TableViewBehavior();

        public bool AutoWidth { get; set; }

        TableViewBehavior ITableView.TableViewBehavior => behavior;

        /// <summary>Sizes the columns to their content; the stand-in draws no columns.</summary>
        public void BestFitColumns()
        {
        }
    }
}
