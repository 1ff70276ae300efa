using System.Windows;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using PrilaDex.Common.Styles.Generic.Commons;

namespace PrilaDex.Common.Styles.Generic.Behaviors
{
  /// <summary>
  /// The attached HideCellFocus flag is set on the view itself, for styles to read while a cell is
  /// being edited.
  /// </summary>
  [TargetType(typeof(GridViewBase))]
  internal class GridControlHideFocusedCell : Behavior<GridViewBase>
  {
    #region Dependency Properties

    /// <summary>
    /// Indicates whether the focused cell border is hidden or not.
    /// </summary>
    public static bool GetHideCellFocus(DependencyObject d)
    {
      return (bool)d.GetValue(HideCellFocusProperty);
    }

    /// <summary>
    /// Sets whether the focused cell border is hidden.
    /// </summary>
    public static void SetHideCellFocus(DependencyObject d, bool value)
    {
      d.SetValue(HideCellFocusProperty, value);
    }

    /// <summary>
    /// Registers the "HideCellFocus" DependencyProperty.
    /// </summary>
    public static DependencyProperty HideCellFocusProperty =
        DependencyProperty.RegisterAttached("HideCellFocus", typeof(bool), typeof(GridControlHideFocusedCell));

    private bool attached = false;

    #endregion

    #region Protected Methods

    /// <summary>
    /// Method called when the behavior is attached to an object.
    /// </summary>
    protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.HiddenEditor += AssociatedObject_HiddenEditor;
            AssociatedObject.ShownEditor += AssociatedObject_ShownEditor;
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
        AssociatedObject.HiddenEditor -= AssociatedObject_HiddenEditor;
        AssociatedObject.ShownEditor -= AssociatedObject_ShownEditor;
        AssociatedObject.Unloaded -= AssociatedObject_Unloaded;
        attached = false;
        base.OnDetaching();
      }
    }

        #endregion

        #region Private Methods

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

    private void AssociatedObject_ShownEditor(object sender, EditorEventArgs e)
    {
      // Lookup editors derive from TextEdit, so they are excluded first; they keep the focused
      // cell border.
      if (e.Editor is LookUpEditBase == false)
      {
        if (e.Editor is TextEdit || e.Editor is PasswordBoxEdit)
        {
          ChangeHideFocusedCellBorder(true);
        }
      }
    }

    /// <summary>
    /// Any hidden editor resets the flag, including ones that never set it, so it can never be left
    /// set after editing ends.
    /// </summary>
    private void AssociatedObject_HiddenEditor(object sender, EditorEventArgs e)
    {
      ChangeHideFocusedCellBorder(false);
    }

    private void ChangeHideFocusedCellBorder(bool hide)
    {
      this.AssociatedObject.SetValue(GridControlHideFocusedCell.HideCellFocusProperty, hide);
    }

    #endregion
  }
}
