using System;
using System.Windows;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Grid;
using PrilaDex.Common.Styles.Generic.Commons;

namespace PrilaDex.Common.Styles.Generic.Behaviors
{
  /// <summary>
  /// This Behavior class allows us to set an Action from our View Model that resizes all columns in a GridControl.
  /// </summary>
  [TargetType(typeof(GridControl))]
  public class GridControlBestFit : Behavior<GridControl>
  {
    #region DependencyProperty "BestFitColumns"

    /// <summary>
    /// The view model binds an Action here and invokes it to refit the columns; the behavior adds
    /// its own callback into that delegate.
    /// </summary>
    public static DependencyProperty BestFitColumnsProperty = DependencyProperty.Register(
        "BestFitColumns",
        typeof(Action),
        typeof(GridControlBestFit));

    public Action BestFitColumns
    {
      get { return (Action)GetValue(BestFitColumnsProperty); }
      set { SetValue(BestFitColumnsProperty, value); }
    }

    private bool attached = false;

    #endregion

    #region Protected Methods

    /// <summary>
    /// Method called when the behavior is attached to an object.
    /// </summary>
    protected override void OnAttached()
    {
      base.OnAttached();
      
      // Adding to the delegate creates a new combined delegate and stores it locally on this
      // behavior, so a binding from the view model to this property is what hands the combined
      // action back to the view model.
      BestFitColumns += BestFitColumnsCallback;
      AssociatedObject.Loaded += AssociatedObject_Loaded;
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
       
        BestFitColumns -= BestFitColumnsCallback;
        AssociatedObject.Loaded -= AssociatedObject_Loaded;
        AssociatedObject.Unloaded -= AssociatedObject_Unloaded;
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
    /// Assumes the grid's view is a TableView; any other view type makes this cast throw.
    /// </summary>
    private void BestFitColumnsCallback()
    {
      ((TableView)this.AssociatedObject.View).BestFitColumns();
    }

    private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
    {
      // Columns are fitted once on load, so the first display is sized without any call from the
      // view model.
      BestFitColumnsCallback();
    }

    #endregion
  }
}
