/*
 * Extension methods that move a DevExpress GridControl's current column one step left or right, or
 * forward to the next column marked as an enter stop. Each method orders the columns by
 * VisibleIndex and walks a single enumerator. None of them moves from the last column to the first
 * or back.
 */
using DevExpress.Xpf.Grid;
using PrilaDex.Common.Styles.Generic.Behaviors;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace PrilaDex.Common.Styles.Generic.ControlsNavigation
{
    internal static class GridColumnTransitions
    {
        public static void FocusOnNextEnterStopColumn(this GridControl grid)
        {
            var columnEnumerator = grid.Columns.OrderBy(c => c.VisibleIndex).GetEnumerator();
            // Finds the current column, steps one past it, then scans forward for an enter stop.
            // Example: with columns A, B, C, D, B current, C not a stop and D a stop, D becomes
            // current. If no later column is a stop, nothing changes.
            if (EnumerateToCurrentColumn(columnEnumerator, grid))
                if (columnEnumerator.MoveNext())
                    if (EnumerateToEnterStopColumn(columnEnumerator, grid))
                        grid.CurrentColumn = columnEnumerator.Current;
        }

        private static bool EnumerateToCurrentColumn(IEnumerator<GridColumn> columnEnumerator, GridControl grid)
        {
            bool foundCurrent = false;
            do
            {
                if (object.ReferenceEquals(columnEnumerator.Current, grid.CurrentColumn))
                {
                    foundCurrent = true;
                    break;
                }
            }
            while (columnEnumerator.MoveNext());

            return foundCurrent;
        }

        private static bool EnumerateToEnterStopColumn(IEnumerator<GridColumn> columnEnumerator, GridControl grid)
        {
            bool foundEnterStop = false;
            do
            {
                // Checks the cell in the focused row; a column whose cell element is null is not
                // treated as a stop.
                var element = grid.View.GetCellElementByRowHandleAndColumn(grid.View.FocusedRowHandle, columnEnumerator.Current);
                if (element != null && GridNavigationHelper.GetIsEnterStop(element))
                {
                    foundEnterStop = true;
                    break;
                }
            }
            while (columnEnumerator.MoveNext());

            return foundEnterStop;
        }

        public static void FocusOnPreviousColumn(this GridControl grid)
        {
            GridColumn prev = null;
            var columnEnumerator = grid.Columns.OrderBy(c => c.VisibleIndex).GetEnumerator();
            do
            {
                if (columnEnumerator.Current == grid.CurrentColumn)
                    break;

                prev = columnEnumerator.Current;
            }
            while (columnEnumerator.MoveNext());

            // prev stays null when the current column comes first, so the first column keeps
            // focus.
            if (prev != null)
                grid.CurrentColumn = prev;
        }

        public static void FocusOnNextColumn(this GridControl grid)
        {
            var enumerator = grid.Columns.OrderBy(c => c.VisibleIndex).GetEnumerator();
            do
            {
                if (enumerator.Current == grid.CurrentColumn)
                {
                    // When the current column is the last one, MoveNext fails and the current
                    // column stays the same.
                    if (enumerator.MoveNext())
                        grid.CurrentColumn = enumerator.Current;

                    break;
                }
            }
            while (enumerator.MoveNext());
        }
    }
}
