/*
 * Pushes a bound Title string to the hosting view whenever it changes. An Action<string> attached
 * to an ancestor through ViewHelper.TitleChangeActionProperty takes precedence. Otherwise the
 * title goes to the containing window, and nothing happens if neither exists.
 */
namespace PrilaDex.Common.Styles.Generic.Behaviors
{
	using System;
	using System.Windows;

	using DevExpress.Mvvm.UI.Interactivity;

	using PrilaDex.Common.Styles.Generic.Commons;

	[TargetType(typeof(DependencyObject))]
	public class WindowTitle : Behavior<DependencyObject>
	{
		public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
			nameof(Title),
			typeof(string),
			typeof(WindowTitle),
			new PropertyMetadata(OnTitleChanged));

		public string Title
		{
			get => (string)GetValue(TitleProperty);
			set => SetValue(TitleProperty, value);
		}

		private static void OnTitleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// A null or non-string new value is passed on as null.
			string title = e.NewValue as string;

			DependencyObject associatedObject = (d as WindowTitle).AssociatedObject;

			Action<string> titleChangeAction = associatedObject.FindAttachedPropertyValueUp<Action<string>>(ViewHelper.TitleChangeActionProperty);

			if(titleChangeAction != null)
			{
				titleChangeAction(title);

				return;
			}

			Window window = associatedObject.WalkUp<Window>();
			if(window == null)
			{
				return;
			}

			window.Title = title;
		}
	}
}
