/*
 * Moves keyboard focus onto a ContextMenu whenever the menu becomes visible, by clearing the
 * current keyboard focus and then focusing the menu. The IsVisibleChanged subscription is dropped
 * on Unloaded and added again on Loaded. The Loaded and Unloaded handlers stay until the behavior
 * detaches.
 */
using DevExpress.Mvvm.UI.Interactivity;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PrilaDex.Common.Styles.Generic.Behaviors
{
	public class ForceContextMenuFocusBehavior : Behavior<ContextMenu>
	{
		bool attached;
		protected override void OnAttached()
		{
			base.OnAttached();

			this.AssociatedObject.IsVisibleChanged += AssociatedObject_IsVisibleChanged;
			this.AssociatedObject.Unloaded += AssociatedObject_Unloaded;
			this.AssociatedObject.Loaded += AssociatedObject_Loaded;

			this.attached = true;
		}

		protected override void OnDetaching()
		{
			// The flag stops a second detach from unsubscribing twice.
			if (this.attached)
			{
				this.AssociatedObject.IsVisibleChanged -= AssociatedObject_IsVisibleChanged;
				this.AssociatedObject.Unloaded -= AssociatedObject_Unloaded;
				this.AssociatedObject.Loaded -= AssociatedObject_Loaded;

				this.attached = false;

				base.OnDetaching();
			}
		}

		private void AssociatedObject_Unloaded(object sender, RoutedEventArgs e)
		{
			if (this.attached)
				this.AssociatedObject.IsVisibleChanged -= AssociatedObject_IsVisibleChanged;
		}

		private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
		{
			if (!this.attached)
				return;
			// Removing before adding keeps a single subscription, even when Loaded fires without
			// an Unloaded before it.
			this.AssociatedObject.IsVisibleChanged -= AssociatedObject_IsVisibleChanged;
			this.AssociatedObject.IsVisibleChanged += AssociatedObject_IsVisibleChanged;
			// If the menu turned visible while IsVisibleChanged was unsubscribed, no event will
			// report it, so the menu is focused here directly.
			if (this.AssociatedObject.IsVisible)
			{
				Keyboard.ClearFocus();
				this.AssociatedObject.Focus();
			}
		}

		private void AssociatedObject_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			if ((bool)e.NewValue)
			{
				Keyboard.ClearFocus();
				(sender as ContextMenu)?.Focus();
			}
		}
	}
}
