namespace PrilaDex.Common.Styles.Generic.Behaviors
{
	using System.Windows.Controls;
	using System.Windows.Input;

	using DevExpress.Mvvm.UI.Interactivity;

	using PrilaDex.Common.Styles.Generic.Commons;

	[TargetType(typeof(Grid))]
	internal class TreeViewItemExpandBehavior : Behavior<Grid>
	{
		/// <summary>
		/// Guards against unsubscribing twice, since Unloaded detaches and OnDetaching may run
		/// again afterwards.
		/// </summary>
		private bool attached;

		protected override void OnAttached()
		{
			base.OnAttached();

			this.AssociatedObject.MouseLeftButtonDown += this.AssociatedObject_MouseLeftButtonDown;
			this.AssociatedObject.Unloaded += this.AssociatedObject_Unloaded;
			this.attached = true;
		}

		protected override void OnDetaching()
		{
			if(this.attached)
			{
				this.AssociatedObject.MouseLeftButtonDown -= this.AssociatedObject_MouseLeftButtonDown;
				this.AssociatedObject.Unloaded -= this.AssociatedObject_Unloaded;
				this.attached = false;
				base.OnDetaching();
			}
		}

		/// <summary>
		/// Detaches on unload, so the handlers do not keep the behavior attached to a grid that has
		/// left the tree; it attaches again when the grid is loaded again.
		/// </summary>
		private void AssociatedObject_Unloaded(object sender, System.Windows.RoutedEventArgs e)
		{
			if(this.attached)
			{
				this.DetachUntilLoaded((Grid)sender);
			}
		}

		/// <summary>
		/// Toggles expansion only for items with children; the grid must sit inside a TreeViewItem.
		/// </summary>
		private void AssociatedObject_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			var item = ((Grid)sender).WalkUp<TreeViewItem>();

			if(item.HasItems)
			{
				item.IsExpanded = !item.IsExpanded;
			}
		}
	}
}
