/*
 * Closes the hosting view when DialogResult changes to true or false, and ignores null. A close
 * Action attached to an ancestor through ViewHelper.CloseActionProperty takes precedence.
 * Otherwise the containing window is closed, and its DialogResult is set first when the thread is
 * modal.
 */
namespace PrilaDex.Common.Styles.Generic.Behaviors
{
	using System;
	using System.Windows;
	using System.Windows.Interop;

	using DevExpress.Mvvm.UI.Interactivity;

	using PrilaDex.Common.Styles.Generic.Commons;

	[TargetType(typeof(DependencyObject))]
	public class WindowDialogResult : Behavior<DependencyObject>
	{
		public static readonly DependencyProperty DialogResultProperty = DependencyProperty.Register(
			nameof(DialogResult),
			typeof(bool?),
			typeof(WindowDialogResult),
			new PropertyMetadata(OnDialogResultChanged));

		public bool? DialogResult
		{
			get => (bool?)GetValue(DialogResultProperty);
			set => SetValue(DialogResultProperty, value);
		}

		private static void OnDialogResultChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			if(!(e.NewValue is bool result))
			{
				return;
			}

			DependencyObject associatedObject = (d as WindowDialogResult).AssociatedObject;

			Action closeAction = associatedObject.FindAttachedPropertyValueUp<Action>(ViewHelper.CloseActionProperty);

			if(closeAction != null)
			{
				closeAction();

				return;
			}

			Window window = associatedObject.WalkUp<Window>();
			if(window == null)
			{
				return;
			}

			// Setting Window.DialogResult throws InvalidOperationException when the window was not
			// shown with ShowDialog, even on a modal thread, so Close is the fallback.
			if(ComponentDispatcher.IsThreadModal)
			{
				try
				{
					window.DialogResult = result;
				}
				catch(InvalidOperationException)
				{
					window.Close();
				}
			}
			else
			{
				window.Close();
			}
		}
	}
}
