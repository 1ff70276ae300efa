/*
 * Attached behaviors for LookUpEdit controls, each switched on by its own property.
 * InstantRefreshData and CustomDisplayText call RefreshData at set moments, and CustomDisplayText
 * also overrides the text shown. LazyItemsSource and LazyEditValue are held back until the editor
 * gets keyboard focus while enabled and editable; then they, or their bindings, are moved onto
 * ItemsSource and EditValue. BestFitColumnsOnPopupOpened sizes the popup grid's columns each time
 * the popup opens.
 */
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid.LookUp;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;

namespace PrilaDex.Common.Styles.Generic.Behaviors
{
	public static class LookUpEditHelper
	{
		public static readonly DependencyProperty InstantRefreshDataProperty
		  = DependencyProperty.RegisterAttached("InstantRefreshData",
			  typeof(bool), typeof(LookUpEditHelper),
			  new PropertyMetadata(false, InstantRefreshDataChanged));

		public static bool GetInstantRefreshData(DependencyObject obj) =>
			(bool)obj.GetValue(InstantRefreshDataProperty);

		public static void SetInstantRefreshData(DependencyObject obj, bool value) =>
			obj.SetValue(InstantRefreshDataProperty, value);

		private static void InstantRefreshDataChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			bool value = (bool)e.NewValue;

			if (sender is LookUpEdit lookUpEdit)
			{
				if (value)
				{
					// While on, the list data is refreshed whenever the popup opens and before
					// each edit value change.
					lookUpEdit.EditValueChanging += LookUpEdit_EditValueChanging;
					lookUpEdit.PopupOpened += LookUpEdit_PopupOpened;
				}
				else
				{
					lookUpEdit.EditValueChanging -= LookUpEdit_EditValueChanging;
					lookUpEdit.PopupOpened -= LookUpEdit_PopupOpened;
				}
			}
		}

		private static void LookUpEdit_PopupOpened(object sender, RoutedEventArgs e)
		{
			if (!(sender is LookUpEdit lookUpEdit))
				return;

			lookUpEdit.RefreshData();
		}

		private static void LookUpEdit_EditValueChanging(object sender, EditValueChangingEventArgs e)
		{
			if (!(sender is LookUpEdit lookUpEdit))
				return;

			// A disabled or read-only editor is not refreshed on value changes.
			if (!lookUpEdit.IsEnabled || lookUpEdit.IsReadOnly)
				return;

			lookUpEdit.RefreshData();
		}

		private static void LookUpEdit_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
		{
			if (!(sender is LookUpEdit lookUpEdit))
				return;

			lookUpEdit.RefreshData();
		}

		private static void LookUpEdit_PopupClosing(object sender, ClosePopupEventArgs e)
		{
			if (!(sender is LookUpEdit lookUpEdit))
				return;

			lookUpEdit.RefreshData();
		}

		public static readonly DependencyProperty CustomDisplayTextProperty
		  = DependencyProperty.RegisterAttached("CustomDisplayText",
			  typeof(string), typeof(LookUpEditHelper),
			  new PropertyMetadata("", CustomDisplayTextChanged));

		public static string GetCustomDisplayText(DependencyObject obj) =>
			(string)(obj.GetValue(CustomDisplayTextProperty));

		public static void SetCustomDisplayText(DependencyObject obj, string value) =>
			obj.SetValue(CustomDisplayTextProperty, value);

		private static void CustomDisplayTextChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			var newValue = (string)e.NewValue;

			if (!(sender is LookUpEdit lookUpEdit))
				return;

			// The handler is attached only on a step from empty to non-empty and detached once the
			// text becomes empty: "" to "A" attaches it, "A" to "B" keeps the one handler, and "B"
			// to "" detaches it.
			if (string.IsNullOrEmpty(e.OldValue as string) && !string.IsNullOrEmpty(e.NewValue as string))
			{
				((BaseEdit)lookUpEdit).CustomDisplayText += LookUpEdit_CustomDisplayText;
			}
			else if (string.IsNullOrEmpty(e.NewValue as string))
			{
				((BaseEdit)lookUpEdit).CustomDisplayText -= LookUpEdit_CustomDisplayText;
			}

			// Runs on every change, empty or not, after the handler has been attached or detached.
			lookUpEdit.RefreshData();
		}

		private static void LookUpEdit_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
		{
			if (!(sender is LookUpEdit lookUpEdit))
				return;

			// The text is read when it is displayed, so a later non-empty change shows up without
			// subscribing again.
			e.DisplayText = GetCustomDisplayText(lookUpEdit);
			e.Handled = true;
		}

		public static readonly DependencyProperty LazyItemsSourceProperty
		  = DependencyProperty.RegisterAttached("LazyItemsSource",
			  typeof(object), typeof(LookUpEditHelper),
			  new FrameworkPropertyMetadata(null, LazyItemsSourceChanged));

		public static object GetLazyItemsSource(DependencyObject obj) =>
			obj.GetValue(LazyItemsSourceProperty);

		public static void SetLazyItemsSource(DependencyObject obj, object value) =>
			obj.SetValue(LazyItemsSourceProperty, value);

		private static void LazyItemsSourceChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			var newValue = e.NewValue;

			// For a LookUpEdit, each change attaches a one-shot GotKeyboardFocus handler that
			// applies the lazy values; the new value itself is read later, when focus arrives.
			if (!(sender is LookUpEdit lookUpEdit))
				return;

			(lookUpEdit as LookUpEdit).GotKeyboardFocus += LookUpEdit_GotKeyboardFocusWhileLazyItemsSource;
		}

		private static void LookUpEdit_GotKeyboardFocusWhileLazyItemsSource(object sender, KeyboardFocusChangedEventArgs e)
		{
			if (!(sender is LookUpEdit lookUpEdit))
				return;

			// Returning here keeps the handler attached, so a disabled or read-only editor gets
			// its items on the first focus after it becomes enabled and editable.
			if (!lookUpEdit.IsEnabled || lookUpEdit.IsReadOnly)
				return;

			// If LazyItemsSource is bound, the same Binding is set on ItemsSource so it keeps
			// tracking its source; otherwise the current value is copied once.
			Binding binding = BindingOperations.GetBinding(lookUpEdit, LazyItemsSourceProperty);
			if (binding != null)
			{
				lookUpEdit.SetBinding(LookUpEditBase.ItemsSourceProperty, binding);
			}
			else
			{
				lookUpEdit.ItemsSource = GetLazyItemsSource(lookUpEdit);
			}


			// Applied after ItemsSource, so the editor already has its items when the value
			// arrives. An unbound null value leaves EditValue as it is, and the handler then
			// detaches itself.
			Binding editValueBinding = BindingOperations.GetBinding(lookUpEdit, LazyEditValueProperty);
			if (editValueBinding != null)
			{
				lookUpEdit.SetBinding(BaseEdit.EditValueProperty, editValueBinding);
			}
			else
			{
				object editValue = GetLazyEditValue(lookUpEdit);
				if (editValue != null)
					lookUpEdit.EditValue = editValue;
			}

			(lookUpEdit as LookUpEdit).GotKeyboardFocus -= LookUpEdit_GotKeyboardFocusWhileLazyItemsSource;
		}

		/// <summary>
		/// Read only by the focus handler above; it has no change callback of its own.
		/// </summary>
		public static readonly DependencyProperty LazyEditValueProperty
		  = DependencyProperty.RegisterAttached("LazyEditValue",
			  typeof(object), typeof(LookUpEditHelper),
			  new FrameworkPropertyMetadata(null));

		public static object GetLazyEditValue(DependencyObject obj) =>
			obj.GetValue(LazyEditValueProperty);

		public static void SetLazyEditValue(DependencyObject obj, object value) =>
			obj.SetValue(LazyEditValueProperty, value);

		public static readonly DependencyProperty BestFitColumnsOnPopupOpenedProperty
			= DependencyProperty.RegisterAttached("BestFitColumnsOnPopupOpened", 
				typeof(bool), typeof(LookUpEditHelper),
				new PropertyMetadata(false, BestFitColumnsOnPopupOpenedChanged));

		public static bool GetBestFitColumnsOnPopupOpened(DependencyObject obj) =>
		(bool)(obj.GetValue(BestFitColumnsOnPopupOpenedProperty));

		public static void SetBestFitColumnsOnPopupOpened(DependencyObject obj, bool value) =>
			obj.SetValue(BestFitColumnsOnPopupOpenedProperty, value);

		private static void BestFitColumnsOnPopupOpenedChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			bool value = (bool)e.NewValue;

			if (sender is LookUpEdit lookUpEdit)
			{
				if (value)
				{
					lookUpEdit.PopupOpened += LookUpEdit_BestFitColumnsOnPopupOpened;
				}
				else
				{
					lookUpEdit.PopupOpened -= LookUpEdit_BestFitColumnsOnPopupOpened;
				}
			}
		}

		private static void LookUpEdit_BestFitColumnsOnPopupOpened(object sender, RoutedEventArgs e)
		{
			if (!(sender is LookUpEdit lookUpEdit))
				return;

			// GetGridControl gives the grid inside the popup. Columns are best-fitted only when
			// its view is a TableView; other views are left alone.
			var gridControl = lookUpEdit.GetGridControl();
			if (gridControl != null && gridControl.View is DevExpress.Xpf.Grid.TableView tableView)
			{
				tableView.BestFitColumns();
			}
		}
	}
}
