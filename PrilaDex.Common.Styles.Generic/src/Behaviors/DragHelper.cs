/*
 * Keeps an attached IsDragOver flag in step with drag-and-drop over an element, so styles or
 * triggers can react to it. Setting IsDragOverTrackingEnabled to true hooks the element's
 * DragEnter, DragLeave and Drop events: DragEnter sets the flag to true, and the other two set it
 * back to false. Setting it to false unhooks all three and leaves IsDragOver at whatever value it
 * last had.
 */
using System.Windows;

namespace PrilaDex.Common.Styles.Generic.Behaviors
{
	/// <summary>
	/// Tracks whether a drag operation is currently over an element.
	/// </summary>
	public class DragHelper
	{
		/// <summary>
		/// Default false. While tracking is on, the handlers below write it, so it reads true from
		/// a DragEnter until the next DragLeave or Drop.
		/// </summary>
		public static DependencyProperty IsDragOverProperty = DependencyProperty.RegisterAttached("IsDragOver", typeof(bool), typeof(DragHelper), new PropertyMetadata(false));
		public static bool GetIsDragOver(DependencyObject d)
		{
			return (bool)d.GetValue(IsDragOverProperty);
		}

		public static void SetIsDragOver(DependencyObject d, bool value)
		{
			d.SetValue(IsDragOverProperty, value);
		}


		public static DependencyProperty IsDragOverTrackingEnabledProperty = DependencyProperty.RegisterAttached("IsDragOverTrackingEnabled", typeof(bool), typeof(DragHelper), new PropertyMetadata(false, OnIsDragOverTrackingEnabledChanged));
		public static bool GetIsDragOverTrackingEnabled(DependencyObject d)
		{
			return (bool)d.GetValue(IsDragOverTrackingEnabledProperty);
		}

		public static void SetIsDragOverTrackingEnabled(DependencyObject d, bool value)
		{
			d.SetValue(IsDragOverTrackingEnabledProperty, value);
		}

		private static void OnIsDragOverTrackingEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// WPF raises this callback only when the value actually changes, so setting true twice
			// does not subscribe the handlers twice.
			var element = d as FrameworkElement;
			if ((bool)e.NewValue == true)
			{
				element.DragEnter += Element_DragEnter;
				element.DragLeave += Element_DragLeave;
				element.Drop += Element_Drop;
			}
			else
			{
				element.DragEnter -= Element_DragEnter;
				element.DragLeave -= Element_DragLeave;
				element.Drop -= Element_Drop;
			}
		}

		private static void Element_Drop(object sender, DragEventArgs e)
		{
			if (sender is FrameworkElement tile)
				SetIsDragOver(tile, false);
		}

		private static void Element_DragLeave(object sender, DragEventArgs e)
		{
			if (sender is FrameworkElement tile)
				SetIsDragOver(tile, false);
		}

		private static void Element_DragEnter(object sender, DragEventArgs e)
		{
			if (sender is FrameworkElement tile)
				SetIsDragOver(tile, true);
		}
	}
}
