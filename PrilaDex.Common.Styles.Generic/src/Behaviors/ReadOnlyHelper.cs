/*
 * Declares an inheritable attached IsReadOnly flag. When it changes on a DevExpress PopupBaseEdit,
 * the editor's PopupOpening is hooked so the popup opens only while the flag is false.
 */
using DevExpress.Xpf.Editors;
using System.Windows;

namespace PrilaDex.Common.Styles.Generic.Behaviors
{
  /// <summary>  Класс для реализации EditValue READ ONLY </summary>
  public class ReadOnlyHelper
  {
    public static readonly DependencyProperty IsReadOnlyProperty
      = DependencyProperty.RegisterAttached(
          "IsReadOnly", typeof(bool), typeof(ReadOnlyHelper),
          new FrameworkPropertyMetadata(false,
             FrameworkPropertyMetadataOptions.Inherits, OnIsReadOnlyChanged));

    public static bool GetIsReadOnly(DependencyObject obj)
    {
      return (bool)obj.GetValue(IsReadOnlyProperty);
    }

    public static void SetIsReadOnly(DependencyObject obj, bool value)
    {
      obj.SetValue(IsReadOnlyProperty, value);
    }

    private static void OnIsReadOnlyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      // Only PopupBaseEdit instances get the handler; on other elements the value is just stored
      // and passed down to descendants.
      if (d is PopupBaseEdit)
        ((PopupBaseEdit)d).PopupOpening += new OpenPopupEventHandler(BaseEdit_PopupOpening);
    }

    private static void BaseEdit_PopupOpening(object sender, OpenPopupEventArgs e)
    {
      // The flag is read when the popup opens, so later value changes apply without subscribing
      // again.
      e.Cancel = GetIsReadOnly((DependencyObject)sender);
    }
  }
}
