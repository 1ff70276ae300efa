using System.Windows;

namespace PrilaDex.Common.Styles.Generic.Behaviors
{
  /// <summary>
  /// This class provides the TreeNode functionality with an indent property.
  /// </summary>
  public static class IndentGroup
  {
    #region DependencyProperty "Indent"

    /// <summary>
    /// Represents the "GetIndent" DependencyProperty.
    /// </summary>
    public static double GetIndent(DependencyObject d)
    {
      // The value inherits down the visual tree, so nested elements read the indent of their
      // nearest ancestor that sets it, defaulting to 0.
      return (double)d.GetValue(IndentProperty);
    }

    /// <summary>
    /// Sets a reference to the "Indent" property to a control.
    /// </summary>
    public static void SetIndent(DependencyObject d, double value)
    {
      d.SetValue(IndentProperty, value);
    }

    /// <summary>
    /// Registers the "Indent" DependencyProperty.
    /// </summary>
    public static DependencyProperty IndentProperty =
        DependencyProperty.RegisterAttached("Indent", typeof(double), typeof(IndentGroup),
            new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.Inherits));

    #endregion
  }
}
