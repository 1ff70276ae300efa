/*
 * Declares VisualState, an attached property of type DependencyObjectVisualState, with its
 * standard get and set accessors.
 */
using PrilaDex.Common.Styles.Generic.Enums;
using System.Windows;

namespace PrilaDex.Common.Styles.Generic.Behaviors
{
  public static class DependencyObjectHelper
  {
    /// <summary>
    /// Registered with Inherits, so a value set on an element flows down to its descendants unless
    /// they set their own; the default is Default.
    /// </summary>
    public static DependencyProperty VisualStateProperty = DependencyProperty.RegisterAttached(
        "VisualState",
        typeof(DependencyObjectVisualState),
        typeof(DependencyObjectHelper),
        new FrameworkPropertyMetadata(DependencyObjectVisualState.Default, FrameworkPropertyMetadataOptions.Inherits));

    public static DependencyObjectVisualState GetVisualState(DependencyObject d)
    {
      return (DependencyObjectVisualState)d.GetValue(VisualStateProperty);
    }

    public static void SetVisualState(DependencyObject d, DependencyObjectVisualState value)
    {
      d.SetValue(VisualStateProperty, value);
    }
  }
}
