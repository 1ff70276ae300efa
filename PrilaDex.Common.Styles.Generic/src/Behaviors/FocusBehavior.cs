using System.Windows;
using DevExpress.Mvvm.UI.Interactivity;
using PrilaDex.Common.Styles.Generic.Commons;

namespace PrilaDex.Common.Styles.Generic.Behaviors
{
  /// <summary>
  /// Derived from DevExpress.Mvvm.UI.Interactivity.Behavior, keeps the focus of the associated object in sync with a bindable flag.
  /// </summary>
  [TargetType(typeof(UIElement))]
  public class FocusBehavior : Behavior<UIElement>
  {
    #region DependencyProperty "IsFocused"

    /// <summary>
    /// Provides an indicator whether the associated object has focus. 
    /// </summary>
    public static readonly DependencyProperty IsFocusedProperty = DependencyProperty.Register(
        "IsFocused",
        typeof(bool),
        typeof(FocusBehavior),
        new FrameworkPropertyMetadata(false,
            FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsFocusedChanged));

    /// <summary>
    /// Provides an indicator whether the associated object has focus. 
    /// </summary>
    public bool IsFocused
    {
      get { return (bool)GetValue(IsFocusedProperty); }
      set { SetValue(IsFocusedProperty, value); }
    }

    /// <summary>
    /// Tracks whether the handlers are hooked so that Unloaded followed by a normal detach does not
    /// unhook them twice.
    /// </summary>
    private bool attached = false;

    #endregion

    #region Protected Methods

    /// <summary>
    /// Method called when the behavior is attached to an object.
    /// </summary>
    protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.LostFocus += AssociatedObject_LostFocus;
            AssociatedObject.GotFocus += AssociatedObject_GotFocus;
            FrameworkElement focusElement = AssociatedObject as FrameworkElement;

            if (focusElement != null)
            {
                focusElement.Unloaded += AssociatedObject_Unloaded;
            }
            attached = true;
        }

    /// <summary>
    /// Method called when the behavior is detached from an object.
    /// </summary>
    protected override void OnDetaching()
        {
            if (attached)
            {
                AssociatedObject.LostFocus -= AssociatedObject_LostFocus;
                AssociatedObject.GotFocus -= AssociatedObject_GotFocus;
                FrameworkElement focusElement = AssociatedObject as FrameworkElement;

                if (focusElement != null)
                {
                    focusElement.Unloaded -= AssociatedObject_Unloaded;
                }   
                attached = false;
                base.OnDetaching();
            }
        }
        #endregion

        #region Event Handlers

        private void AssociatedObject_Unloaded(object sender, RoutedEventArgs e)
        {
            if (attached)
            {
                this.DetachUntilLoaded((FrameworkElement)sender);
            }
        }

        /// <summary>
        /// Event handler for the associated object's gotfocus event.
        /// </summary>
        /// <param name="sender">The originator of the call.</param>
        /// <param name="e">The event arguments for the call.</param>
        private void AssociatedObject_GotFocus(object sender, RoutedEventArgs e)
    {
      // Writing the property pushes focus state back to the view model through the default two-way
      // binding; the change callback then ignores true when Focus simply succeeds again.
      IsFocused = true;
    }

    /// <summary>
    /// Event handler for the associated object's lostfocus event.
    /// </summary>
    /// <param name="sender">The originator of the call.</param>
    /// <param name="e">The event arguments for the call.</param>
    private void AssociatedObject_LostFocus(object sender, RoutedEventArgs e)
    {
      // False is only reported here; setting false from the view model does not remove focus.
      IsFocused = false;
    }

    /// <summary>
    /// Event handler for the DependencyProperty "IsFocusedProperty" changed event.
    /// </summary>
    /// <param name="d">The source of the call.</param>
    /// <param name="e">The event arguments for the call.</param>
    private static void OnIsFocusedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      // Only a change to true acts; a value that is already true never fires the callback, so the
      // view model must pass through false before it can request focus again.
      if ((bool)e.NewValue == true)
      {
        var behavior = d as FocusBehavior;
        if (behavior == null)
        {
          return;
        }
        var ctrl = behavior.AssociatedObject;
        if (ctrl == null)
        {
          return;
        }
        // Focus returns false when the element is disabled, invisible or not focusable, and only
        // then is the retry scheduled.
        if (ctrl.Focus() == true)
        {
          return;
        }

        // Problem: deep hidden elements in DXGridView e.g. DXColum.TextEdit are not focusable due to IsEnabled == false.
        // Workaround: schedule a delayed set of focus using the dispatcher to try to give 
        // controls a chance to sort out their IsEnabled state before going for the focus.

        DispatcherExtensions.BeginInvoke(Application.Current.Dispatcher, new System.Action(() =>
        {
          // The behavior may have been detached by the time the idle callback runs, so
          // AssociatedObject is read again here and checked for null.
          var bnvr = d as FocusBehavior;
          if (bnvr != null)
          {
            var ctl = bnvr.AssociatedObject;
            if (ctl != null)
            {
              // This second attempt is made once, and its result is ignored.
              ctl.Focus();
            }
          }
        }), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
      }
    }

    #endregion
  }
}
