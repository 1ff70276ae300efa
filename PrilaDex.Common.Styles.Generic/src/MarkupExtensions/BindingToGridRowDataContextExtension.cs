/*
 * A Binding that starts at RowData.Row of the nearest CellEditor ancestor, so XAML inside a grid
 * cell binds to the row's item; for example, path "Name" becomes "RowData.Row.Name".
 */
using DevExpress.Xpf.Grid;
using System.Windows;
using System.Windows.Data;

namespace PrilaDex.Common.Styles.Generic.MarkupExtensions
{
    public class BindingToGridRowDataContextExtension : Binding
    {
        public BindingToGridRowDataContextExtension() 
            : base("RowData.Row")
        {
            RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(CellEditor), 1);
        }
        public BindingToGridRowDataContextExtension(string path) 
            : base("RowData.Row." + path)
        {
            RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(CellEditor), 1);
        }
    }
}
