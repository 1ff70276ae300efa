/*
 * Drives keyboard navigation and lookup popups in a DevExpress TableView grid. OnAttached hooks
 * the grid's key, current-item, current-column and new-row events, and the Unloaded handler
 * detaches the behavior until the grid is loaded again. Tab and Shift+Tab move cell by cell, and
 * Enter moves to the next row. When the current column changes to a cell holding a lookup editor,
 * the behavior hooks that cell's focus and popup-closed events. Focusing an empty, inactive lookup
 * then opens its popup, and a normal close moves focus to the next enter-stop column. Deferred
 * steps are queued on the dispatcher at Render priority and first check that the view is still
 * set.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.LookUp;
using PrilaDex.Common.Styles.Generic.Commons;
using PrilaDex.Common.Styles.Generic.ControlsNavigation;

namespace PrilaDex.Common.Styles.Generic.Behaviors
{
    public class CellPopUpControlBehavior : Behavior<TableView>
    {
        #region Constructor

        public CellPopUpControlBehavior()
        {
        }
        #endregion

        #region BehaviorObjects and properties

        /// <summary>
        /// Field name of the column to focus when a new row is initialised or the current item
        /// becomes null; it is looked up with GetColumnByFieldName.
        /// </summary>
        public string ColumnNameToFocusOnNewRow
        {
            get => (string)GetValue(ColumnNameToFocusOnNewRowProperty);
            set => SetValue(ColumnNameToFocusOnNewRowProperty, value);
        }

        public static readonly DependencyProperty ColumnNameToFocusOnNewRowProperty =
            DependencyProperty.Register("ColumnNameToFocusOnNewRow", typeof(string), typeof(CellPopUpControlBehavior), new PropertyMetadata(null));

        /// <summary>
        /// Cached AssociatedObject; OnDetaching sets it to null, which lets queued dispatcher
        /// callbacks see that the behavior has detached.
        /// </summary>
        private TableView gridTableView;
        /// <summary>
        /// Guards OnDetaching so the handlers are removed, and base.OnDetaching called, only once
        /// per attach.
        /// </summary>
        private bool attached;

        #endregion

        #region Event handlers

        /// <summary>
        /// Subscribes every handler before setting attached, so that OnDetaching has a full set to
        /// remove.
        /// </summary>
        protected override void OnAttached()
        {
            gridTableView = AssociatedObject;
            gridTableView.Grid.PreviewKeyDown += PositionsGrid_OnPreviewKeyDown;
            gridTableView.Grid.CurrentItemChanged += PositionsGrid_CurrentItemChanged;
            gridTableView.InitNewRow += GridTableView_InitNewRow;
            gridTableView.Grid.CurrentColumnChanged += PositionsGrid_CurrentColumnChanged;
            AssociatedObject.Unloaded += AssociatedObject_Unloaded;
            attached = true;
            base.OnAttached();
        }

        /// <summary>
        /// Does nothing when not attached, for example when the Unloaded handler has already
        /// detached.
        /// </summary>
        protected override void OnDetaching()
        {
            if (attached)
            {
                gridTableView.Grid.PreviewKeyDown -= PositionsGrid_OnPreviewKeyDown;
                gridTableView.Grid.CurrentItemChanged -= PositionsGrid_CurrentItemChanged;
                gridTableView.InitNewRow -= GridTableView_InitNewRow;
                gridTableView.Grid.CurrentColumnChanged -= PositionsGrid_CurrentColumnChanged;
                AssociatedObject.Unloaded -= AssociatedObject_Unloaded;
                gridTableView = null;
                attached = false;
                base.OnDetaching();
            }
        }

        /// <summary>
        /// Detaches on unload so the grid's events stop calling into this behavior, and attaches
        /// again when the grid is loaded.
        /// </summary>
        private void AssociatedObject_Unloaded(object sender, RoutedEventArgs e)
        {
            if (attached)
            {
                this.DetachUntilLoaded(AssociatedObject);
            }
        }

        /// <summary>
        /// Acts only while the focused row is not yet the new row: it queues focus to the declared
        /// column and opens the cell editor.
        /// </summary>
        private void GridTableView_InitNewRow(object sender, InitNewRowEventArgs e)
        {
            if (gridTableView.FocusedRowData.RowHandle.Value != e.RowHandle)
            {
                TryFocusingOnDeclaredColumn();
                gridTableView.ShowEditor();
            }
        }

        /// <summary>
        /// Tab and Enter are taken over here in PreviewKeyDown, before the grid's own key handling
        /// runs.
        /// </summary>
        private void PositionsGrid_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            GridControl grid = sender as GridControl;
            if (grid == null)
                return;

            if (e.Key == Key.Tab)
            {
                // When the focused row has no realised RowControl, the key is left to the grid.
                RowControl rowControl = grid.View.GetRowElementByRowHandle(grid.View.FocusedRowHandle) as RowControl;
                if (rowControl == null)
                {
                    return;
                }
                RowPosition rowPosition = (rowControl.DataContext as RowData).RowPosition;
                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                {
                    // Moves back unless the cell is in the first column of a row positioned
                    // neither Bottom nor Middle; there e.Handled stays false and the grid's
                    // default Tab handling applies.
                    if (!grid.CurrentColumn.IsFirst || rowPosition == RowPosition.Bottom || rowPosition == RowPosition.Middle)
                    {
                        e.Handled = true;
                        grid.View.MovePrevCell();
                        return;
                    }
                }
                else
                {
                    // Mirror of the Shift case: moves on unless the cell is in the last column of
                    // a row positioned neither Top nor Middle.
                    if (!grid.CurrentColumn.IsLast || rowPosition == RowPosition.Top || rowPosition == RowPosition.Middle)
                    {
                        e.Handled = true;
                        grid.View.MoveNextCell();
                        return;
                    }
                }
            }
            else if (e.Key == Key.Return)
            {
                // Enter is always marked handled and moves down a row instead of keeping the
                // grid's default behaviour.
                e.Handled = true;
                grid.View.MoveNextRow();
            }
        }

        private void PositionsGrid_CurrentItemChanged(object sender, CurrentItemChangedEventArgs e)
        {
            // A null new item sends focus to the declared column, as for a new row.
            if (e.NewItem == null)
            {
                TryFocusingOnDeclaredColumn();
            }
        }

        /// <summary>
        /// Makes the column visible at once but sets CurrentColumn later at Render priority; the
        /// queued action skips the change if the behavior detached in the meantime.
        /// </summary>
        private void TryFocusingOnDeclaredColumn()
        {
            GridColumn column = gridTableView.Grid.Columns.GetColumnByFieldName(ColumnNameToFocusOnNewRow);
            ((ITableView)gridTableView)?.TableViewBehavior.MakeColumnVisible(column);
            Dispatcher.BeginInvoke(new Action(() =>
            {
                if (gridTableView != null)
                {
                    gridTableView.DataControl.CurrentColumn = column;
                }
            }), DispatcherPriority.Render);
        }

        /// <summary>
        /// The cell is found from the focused row and the newly current column; cells without a
        /// lookup editor inside get no handlers.
        /// </summary>
        private void PositionsGrid_CurrentColumnChanged(object sender, CurrentColumnChangedEventArgs e)
        {
            CellEditorBase cellEditorBase = gridTableView.GetCellElementByRowHandleAndColumn(gridTableView.FocusedRowHandle,
                                 e.NewColumn) as CellEditorBase;

            LookUpEditBase lookupEdit = FindCellLookUpEdit(cellEditorBase);
            if (cellEditorBase != null && lookupEdit != null)
            {
                // Removing before adding keeps one subscription per editor, even when the same
                // cell becomes current many times.
                cellEditorBase.GotFocus -= CellEditor_GotFocus;
                cellEditorBase.GotFocus += CellEditor_GotFocus;

                lookupEdit.PopupClosed -= LookupEdit_PopupClosed;
                lookupEdit.PopupClosed += LookupEdit_PopupClosed;
            }
        }

        private void LookupEdit_PopupClosed(object sender, ClosePopupEventArgs e)
        {
            // Only a Normal close moves focus on; other close modes leave focus in the cell.
            if (e.CloseMode == PopupCloseMode.Normal)
            {
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (gridTableView != null)
                    {
                        GridColumnTransitions.FocusOnNextEnterStopColumn(gridTableView.Grid);
                    }
                }), DispatcherPriority.Render);
            }
        }

        private void CellEditor_GotFocus(object sender, RoutedEventArgs e)
        {
            CellEditorBase cellEditor = sender as CellEditorBase;
            if (cellEditor != null)
            {
                LookUpEditBase lookupEdit = FindCellLookUpEdit(cellEditor);
                // Opens the popup only for a lookup that has no selected items and is not already
                // being edited.
                if (lookupEdit != null && lookupEdit.SelectedItems.Count == 0 && !lookupEdit.IsEditorActive)
                {
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        if (gridTableView != null)
                        {
                            // The PopupOpened hook, ShowEditor and the popup opening are queued
                            // together at Render priority.
                            lookupEdit.PopupOpened += LookupEdit_PopupOpened;

                            gridTableView.ShowEditor();
                            lookupEdit.IsPopupOpen = true;
                        }
                    }), DispatcherPriority.Render);
                }
            }
        }

        /// <summary>
        /// Finds the text box named PART_Editor inside the lookup's search control and hooks its
        /// KeyDown, removing the hook first so it is not doubled.
        /// </summary>
        private void LookupEdit_PopupOpened(object sender, RoutedEventArgs e)
        {
            if (sender is LookUpEdit lookupEdit)
            {
                var searchControl = lookupEdit.GetGridControl()?.View?.SearchControl;
                if (searchControl != null)
                {
                    var childField = LayoutHelper.FindElementByName(searchControl, "PART_Editor") as TextBox;
                    childField.KeyDown -= Textbox_KeyDown;
                    childField.KeyDown += Textbox_KeyDown;
                }
            }
        }

        /// <summary>
        /// Tab in the search box leaves the lookup: with exactly Shift held it goes to the previous
        /// column; Ctrl+Shift does not match. Otherwise it goes to the next column, but only when
        /// the grid has at least one column, because MoveNext on the ordered columns is false for
        /// an empty set.
        /// </summary>
        private void Textbox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Tab)
            {
                var enumerator = gridTableView.Grid.Columns.OrderBy(c => c.VisibleIndex).GetEnumerator();

                if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift)
                {
                    GridColumnTransitions.FocusOnPreviousColumn(gridTableView.Grid);
                }
                else
                {
                    if (enumerator.MoveNext())
                    {
                        GridColumnTransitions.FocusOnNextColumn(gridTableView.Grid);
                    }
                }
            }
        }

        /// <summary>
        /// The editor itself is not tested (includeStart is false); returns the first descendant
        /// that is a LookUpEditBase, or null.
        /// </summary>
        private LookUpEditBase FindCellLookUpEdit(CellEditorBase cellEditor)
        {
            return VisualTreeExtensions.WalkDown(cellEditor, false, dependencyObject =>
            {
                if (dependencyObject is LookUpEditBase)
                    return true;

                return false;
            }) as LookUpEditBase;
        }
        #endregion
    }
}
