/*
 * Limits the attached element's Width to the space left to its right inside the enclosing
 * AdornerLayer, recalculated on every LayoutUpdated event. Unloaded passes the behavior to
 * DetachUntilLoaded.
 */
using DevExpress.Mvvm.UI.Interactivity;
using PrilaDex.Common.Styles.Generic.Commons;
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace PrilaDex.Common.Styles.Generic.Behaviors
{
  [TargetType(typeof(FrameworkElement))]
  class ValidationErrorTemplateBehavior : Behavior<FrameworkElement>
  {
    private bool attached;
    protected override void OnAttached()
    {
      base.OnAttached();
      AssociatedObject.LayoutUpdated += AssociatedObject_LayoutUpdated;
      AssociatedObject.Unloaded += AssociatedObject_Unloaded;
      attached = true;
    }

    protected override void OnDetaching()
    {
      if (attached)
      {
        AssociatedObject.LayoutUpdated -= AssociatedObject_LayoutUpdated;
        AssociatedObject.Unloaded -= AssociatedObject_Unloaded;
        attached = false;
        base.OnDetaching();
      }
    }

    private void AssociatedObject_Unloaded(object sender, RoutedEventArgs e)
    {
      if (attached)
      {
        this.DetachUntilLoaded((FrameworkElement)sender);
      }
    }

    private void AssociatedObject_LayoutUpdated(object sender, EventArgs e)
    {
      var adornerLayer = AssociatedObject.WalkUp<AdornerLayer>(false);
      if (adornerLayer == null) return;
      // The element's top-left corner in adorner layer coordinates; for example, a layer 500 wide
      // with X at 380 leaves an availableWidth of 120.
      var position = AssociatedObject.TransformToAncestor(adornerLayer).Transform(new Point(0, 0));
      var availableWidth = adornerLayer.ActualWidth - position.X;
      // If the desired width already fits, Width becomes NaN so the element sizes itself.
      // Otherwise Width is clamped to the remaining space, and never below 0.
      if (AssociatedObject.DesiredSize.Width < availableWidth)
        availableWidth = double.NaN; // no constraint
      if (availableWidth < 0)
        availableWidth = 0;
      AssociatedObject.Width = availableWidth;
    }
  }
}
