/*
 * Adds two attached behaviors to a GridControl. With UseLookUpCustomDisplayText on, a cell's
 * display text is replaced by the value of the row property named by its column's
 * CustomDisplayTextMember, with newlines turned into spaces. IsUpdating brackets data changes:
 * true calls BeginDataUpdate, and false calls EndDataUpdate through the application dispatcher.
 */
using DevExpress.Xpf.Grid;
using System;
using System.Reflection;
using System.Windows;

namespace PrilaDex.Common.Styles.Generic.Behaviors
{
	public static class GridControlHelper
	{
		public static readonly DependencyProperty UseLookUpCustomDisplayTextProperty
		  = DependencyProperty.RegisterAttached("UseLookUpCustomDisplayText",
			  typeof(bool), typeof(GridControlHelper),
			  new PropertyMetadata(false, UseLookUpCustomDisplayTextChanged));

		public static bool GetUseLookUpCustomDisplayText(DependencyObject obj) =>
			(bool)(obj.GetValue(UseLookUpCustomDisplayTextProperty));

		public static void SetUseLookUpCustomDisplayText(DependencyObject obj, bool value) =>
			obj.SetValue(UseLookUpCustomDisplayTextProperty, value);

		private static void UseLookUpCustomDisplayTextChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			bool value = (bool)e.NewValue;

			if (sender is GridControl gridControl)
			{
				if (value)
				{
					gridControl.CustomColumnDisplayText += GridCotrol_CustomColumnDisplayText;
				}
				else
				{
					gridControl.CustomColumnDisplayText -= GridCotrol_CustomColumnDisplayText;
				}
			}
		}

		private static void GridCotrol_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
		{
			// A null row keeps the grid's own display text.
			if (e.Row == null)
				return;

			var member = GetCustomDisplayTextMember(e.Column);
			if (!string.IsNullOrEmpty(member))
			{
				object row = e.Row;
				// The member is looked up by name as a public property on the row's runtime type,
				// so rows of different classes each resolve it. A missing property or a null value
				// leaves the text unchanged.
				PropertyInfo prop = row.GetType().GetProperty(member);
				if (prop != null)
				{
					var refValue = prop.GetValue(row);
					if (refValue != null)
					{
						// For example, a value "Line1\nLine2" is shown as "Line1 Line2".
						e.DisplayText = refValue.ToString().Replace("\n", " ");
					}
				}
			}
		}

		public static readonly DependencyProperty CustomDisplayTextMemberProperty
		  = DependencyProperty.RegisterAttached("CustomDisplayTextMember",
			  typeof(string), typeof(GridControlHelper),
			  new PropertyMetadata(null));

		public static string GetCustomDisplayTextMember(DependencyObject obj) =>
			(string)(obj.GetValue(CustomDisplayTextMemberProperty));

		public static void SetCustomDisplayTextMember(DependencyObject obj, string value) =>
			obj.SetValue(CustomDisplayTextMemberProperty, value);

		public static readonly DependencyProperty IsUpdatingProperty
		   = DependencyProperty.RegisterAttached("IsUpdating",
			   typeof(bool), typeof(GridControlHelper),
			   new PropertyMetadata(false, IsUpdatingChanged));

		public static bool GetIsUpdating(DependencyObject obj) =>
			(bool)(obj.GetValue(IsUpdatingProperty));

		public static void SetIsUpdating(DependencyObject obj, bool value) =>
			obj.SetValue(IsUpdatingProperty, value);

		private static void IsUpdatingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			if (d is GridControl grid)
			{
				// The callback runs only when the value actually changes, so Begin and End calls
				// alternate: each false after a true ends the update that the true began.
				if ((bool)e.NewValue)
				{
					grid.BeginDataUpdate();
				}
				else
				{
					// Invoke at Send priority runs EndDataUpdate synchronously through the
					// application dispatcher at its highest priority, before this callback
					// returns.
					Application.Current.Dispatcher.Invoke(
						() => grid.EndDataUpdate(),
						System.Windows.Threading.DispatcherPriority.Send);
				}
			}
		}
	}
}
