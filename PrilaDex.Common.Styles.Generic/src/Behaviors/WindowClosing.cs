/*
 * Forwards the Closing event of the window that contains the associated object to a bound command.
 * The command receives the CancelEventArgs, so it can cancel the close. The window is looked up
 * once the dispatcher reaches context idle.
 */
namespace PrilaDex.Common.Styles.Generic.Behaviors
{
	using System;
	using System.ComponentModel;
	using System.Windows;
	using System.Windows.Input;
	using System.Windows.Threading;

	using DevExpress.Mvvm.UI.Interactivity;

	using PrilaDex.Common.Styles.Generic.Commons;

	[TargetType(typeof(DependencyObject))]
	public class WindowClosing : Behavior<DependencyObject>
	{
		public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(
			nameof(WindowClosing.Command),
			typeof(ICommand),
			typeof(WindowClosing));

		public ICommand Command
		{
			get => (ICommand)GetValue(CommandProperty);
			set => SetValue(CommandProperty, value);
		}

		protected override void OnAttached()
		{
			base.OnAttached();
			// Deferred because at attach time the object may not yet sit inside a window; if no
			// window is found then, the hook is never added.
			Dispatcher.BeginInvoke(
				new Action(() =>
					{
						Window window = AssociatedObject.WalkUp<Window>();
						if(window != null)
						{
							window.Closing += WindowClosing_Closing;
						}
					}),
				DispatcherPriority.ContextIdle);
		}

		void WindowClosing_Closing(object sender, CancelEventArgs e)
		{
			// A null command, or one whose CanExecute(null) is false, leaves the close unaffected.
			if(Command?.CanExecute(null) == true)
			{
				Command.Execute(e);
			}
		}
	}
}
