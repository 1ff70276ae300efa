using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Grid;
using System.Windows.Input;

namespace PrilaDex.Common.Styles.Generic.Converters
{
    /// <summary>
    /// Turns a mouse event on a GridControl into the item of the row under the pointer, or null
    /// when the pointer is on no data row.
    /// </summary>
    public class MouseEventToGridControlRowItem : EventArgsConverterBase<MouseEventArgs>
    {
        protected override object Convert(object sender, MouseEventArgs args)
        {
            // The sender must be a GridControl, or the cast throws.
            GridControl grid = (GridControl)sender;

            int val = grid.View.GetRowHandleByMouseEventArgs(args);
            if(val == GridControl.InvalidRowHandle)
            {
                return null;
            }

            // Group rows have no single data item, so they give null.
            if (grid.IsGroupRowHandle(val))
            {
                return null;
            }

            // Returns the item of the row under the pointer, whether or not it is focused.
            return grid.GetRow(val);
        }
    }
}
