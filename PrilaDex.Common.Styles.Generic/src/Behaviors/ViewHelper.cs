namespace PrilaDex.Common.Styles.Generic.Behaviors
{
	using System;
	using System.Windows;

	/// <summary>
	/// Attached values that a host puts on a view: how the view closes its host or sets the host's
	/// title, and the parameters the view asks to be opened with.
	/// </summary>
	public static class ViewHelper
	{
		public static readonly DependencyProperty CloseActionProperty = DependencyProperty.RegisterAttached(
			"CloseAction", typeof(Action), typeof(ViewHelper));

		public static readonly DependencyProperty TitleChangeActionProperty = DependencyProperty.RegisterAttached(
			"TitleChangeAction", typeof(Action<string>), typeof(ViewHelper));

		public static readonly DependencyProperty OpenViewParametersProperty = DependencyProperty.RegisterAttached(
			"OpenViewParameters", typeof(object), typeof(ViewHelper));

		public static Action GetCloseAction(DependencyObject d) => (Action)d.GetValue(CloseActionProperty);

		public static void SetCloseAction(DependencyObject d, Action value) => d.SetValue(CloseActionProperty, value);

		public static Action<string> GetTitleChangeAction(DependencyObject d) => (Action<string>)d.GetValue(TitleChangeActionProperty);

		public static void SetTitleChangeAction(DependencyObject d, Action<string> value) => d.SetValue(TitleChangeActionProperty, value);

		public static object GetOpenViewParameters(DependencyObject d) => d.GetValue(OpenViewParametersProperty);

		public static void SetOpenViewParameters(DependencyObject d, object value) => d.SetValue(OpenViewParametersProperty, value);

		/// <summary>
		/// Brings the window that shows the view to the front; false when the view is in no window.
		/// </summary>
		public static bool ActivateView(DependencyObject view)
		{
			Window window = Window.GetWindow(view);
			return window != null && window.Activate();
		}
	}
}
