/*
 * Lets a CompositeCollection be attached to a GridControl as its column source. On each change,
 * the grid's ColumnsSource is set to the collection's default view; elements other than
 * GridControl are ignored.
 */
using DevExpress.Xpf.Grid;
using System.Windows;
using System.Windows.Data;

namespace PrilaDex.Common.Styles.Generic.Behaviors
{
	public class GridColumnHelper
	{
		public static readonly DependencyProperty ColumnsSourceProperty =
				DependencyProperty.RegisterAttached("ColumnsSource", typeof(CompositeCollection),
						typeof(GridColumnHelper), new PropertyMetadata(null, onColumnsSourceChanged));

		public static CompositeCollection GetColumnsSource(DependencyObject obj)
		{
			return (CompositeCollection)obj.GetValue(ColumnsSourceProperty);
		}

		public static void SetColumnsSource(DependencyObject obj, CompositeCollection value)
		{
			obj.SetValue(ColumnsSourceProperty, value);
		}

		private static void onColumnsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			if (d is GridControl gc)
			{
				// WPF keeps one default view per source collection and returns that same view to
				// every caller.
				gc.ColumnsSource = CollectionViewSource.GetDefaultView(e.NewValue);
			}
		}
	}
}
