/*
 * Sizes a DevExpress ComboBoxEdit to fit its widest item text each time it is loaded. Loaded runs
 * SetWidthFromItems, which measures each item's display text with a single TextBlock. It then sets
 * Width to the largest desired width plus a fixed margin. Unloaded passes the behavior to
 * DetachUntilLoaded.
 */
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Editors;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using PrilaDex.Common.Styles.Generic.Commons;

namespace PrilaDex.Common.Styles.Generic.Behaviors
{
  //выставляем ширину для ComboBoxEdit по содержимому его Items 
  //данный Behavior применяется, например в тех случаях, когда Items заполняются не элементами

  [TargetType(typeof(ComboBoxEdit))]
  public class ComboBoxEditWidthFromItems : Behavior<ComboBoxEdit>
  {
    /// <summary>
    /// Extra width added on top of the widest measured text; for example, a widest text of 120
    /// gives a Width of 153.
    /// </summary>
    private const double DELTA = 33;
    private bool attached;

    protected override void OnAttached()
    {
      base.OnAttached();
      AssociatedObject.Loaded += AssociatedObject_Loaded;
      AssociatedObject.Unloaded += AssociatedObject_Unloaded;
      attached = true;
    }

    protected override void OnDetaching()
    {
      if (attached)
      {
        AssociatedObject.Loaded -= AssociatedObject_Loaded;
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

    private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
    {
      SetWidthFromItems();
    }

    /// <summary>
    /// Items take priority over ItemsSource; an ItemsSource that is not enumerable leaves items
    /// empty.
    /// </summary>
    private void SetWidthFromItems()
    {
      IEnumerable<object> items = new object[] { };
      if (AssociatedObject.Items.Count != 0)
      {
        //Items
        items = AssociatedObject.Items.Cast<object>();
      }
      else if (AssociatedObject.ItemsSource != null)
      {
        //ItemsSource
        items = (AssociatedObject.ItemsSource as System.Collections.IEnumerable)?.Cast<object>() ?? items;
      }

      // With no items the method returns, and the editor keeps whatever Width it already had.
      if (!items.Any())
        return;

      double maxWidth = 0;
      TextBlock textBlock = new TextBlock();
      foreach (object item in items)
      {
        string text = null;
        // When DisplayMember is set, the text is that property, read by reflection from each
        // item's runtime type; otherwise ToString is used.
        if (!string.IsNullOrEmpty(AssociatedObject.DisplayMember))
          text = (string)item.GetType().GetProperty(AssociatedObject.DisplayMember).GetValue(item, null);
        else
          text = item.ToString();

        textBlock.Text = text;
        // Measuring against infinite space gives the text's natural single-line width, free of any
        // layout limit.
        textBlock.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
        maxWidth = System.Math.Max(maxWidth, textBlock.DesiredSize.Width);
      }
      AssociatedObject.Width = maxWidth + DELTA;
    }
  }
}
