using System.Windows;
using System.Windows.Controls;
using DevExpress.Mvvm.UI.Interactivity;
using PrilaDex.Common.Styles.Generic.Commons;

namespace PrilaDex.Common.Styles.Generic.Behaviors
{
  /// <summary>
  /// Makes the selected item of a TreeView bindable.
  /// </summary>
  public class TreeViewBindableSelectedItemBehavior : Behavior<TreeView>
  {
    #region DependencyProperty "SelectedItem"

    /// <summary>
    /// Two-way by default, so a plain binding in XAML already carries tree selections back to the
    /// view model.
    /// </summary>
    public static readonly DependencyProperty SelectedItemProperty =
        DependencyProperty.Register
        ("SelectedItem", typeof(object),
        typeof(TreeViewBindableSelectedItemBehavior),
        new FrameworkPropertyMetadata(
            null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
            OnSelectedItemChanged)
        );

    public object SelectedItem
    {
      get
      {
        return GetValue(SelectedItemProperty);
      }
      set
      {
        SetValue(SelectedItemProperty, value);
      }
    }
    #endregion

    private bool attached = false;

        /// <summary>
        /// Event handler for the "SelectedItemChanged" DependencyProperty.
        /// </summary>
        /// <param name="sender">The DependencyObject calling the event</param>
        /// <param name="e">Event args for the event.</param>
        private static void OnSelectedItemChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
    {
      // Only a TreeViewItem container can be selected from the view model; data items bound to the
      // property are stored but do not change the tree's selection.
      if( e.NewValue is TreeViewItem item){
        item.SetValue(TreeViewItem.IsSelectedProperty, true);
      }
    }

        /// <summary>
        /// Method called when the behavior is attached to an object.
        /// </summary>
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.SelectedItemChanged += OnTreeViewSelectedItemChanged;
            AssociatedObject.Unloaded += AssociatedObject_Unloaded;
            attached = true;
        }

        /// <summary>
        /// Method called when the behavior is detached from an object.
        /// </summary>
        protected override void OnDetaching()
        {
            if (attached)
            {
                AssociatedObject.SelectedItemChanged -= OnTreeViewSelectedItemChanged;
                AssociatedObject.Unloaded -= AssociatedObject_Unloaded;
                attached = false;
                base.OnDetaching();
            }
        }

        #region Event Handlers

        /// <summary>
        /// Handler for the dependency "Unloaded" event.
        /// </summary>
        /// <param name="sender">The object calling the event.</param>
        /// <param name="e">Args for the event.</param>
        private void AssociatedObject_Unloaded(object sender, RoutedEventArgs e)
        {
            if (attached)
            {
                this.DetachUntilLoaded((FrameworkElement)sender);
            }
        }


        /// <summary>
        /// Provides event handling input for the TreeView.SelectedItemChanged event.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Args for the current event.</param>
        private void OnTreeViewSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
    {
      // This write also runs OnSelectedItemChanged, which has no effect unless the new value is
      // itself a TreeViewItem.
      SelectedItem = e.NewValue;
    }

        #endregion
    }
}
