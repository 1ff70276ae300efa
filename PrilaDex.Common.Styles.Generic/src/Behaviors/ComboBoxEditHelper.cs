/*
 * Attached property that replaces a ComboBoxEdit's display text with a fixed string. Setting a
 * non-empty value subscribes the editor's CustomDisplayText event, and clearing the value
 * unsubscribes it. The handler reads the property's current value on each call, so later changes
 * show without resubscribing.
 */
using System.Windows;
using DevExpress.Xpf.Editors;

namespace PrilaDex.Common.Styles.Generic.Behaviors
{
    public static class ComboBoxEditHelper
    {
        /// <summary>
        /// The empty default means no handler is attached until a non-empty value is set; objects
        /// that are not ComboBoxEdit are ignored.
        /// </summary>
        public static readonly DependencyProperty CustomDisplayTextProperty =
            DependencyProperty.RegisterAttached("CustomDisplayText", typeof(string), typeof(ComboBoxEditHelper), new PropertyMetadata("", CustomDisplayTextChanged));

        public static string GetCustomDisplayText(DependencyObject obj)
        {
            return (string)obj.GetValue(CustomDisplayTextProperty);
        }
        public static void SetCustomDisplayText(DependencyObject obj, string value)
        {
            obj.SetValue(CustomDisplayTextProperty, value);
        }

        static void CustomDisplayTextChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ComboBoxEdit comboBoxEdit = sender as ComboBoxEdit;
            if (comboBoxEdit == null)
            {
                return;
            }

            // Subscribes only when the value changes from empty to non-empty, so a change from "A"
            // to "B" keeps the single existing subscription.
            if (string.IsNullOrEmpty((e.OldValue as string)) && !string.IsNullOrEmpty((e.NewValue as string)))
            {
                comboBoxEdit.CustomDisplayText += ComboBoxEdit_CustomDisplayText;
            }
            else if (string.IsNullOrEmpty((e.NewValue as string)))
            {
                comboBoxEdit.CustomDisplayText -= ComboBoxEdit_CustomDisplayText;
            }
        }

        static void ComboBoxEdit_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            ComboBoxEdit comboBoxEdit = sender as ComboBoxEdit;
            if (comboBoxEdit == null)
            {
                return;
            }

            e.DisplayText = ComboBoxEditHelper.GetCustomDisplayText(comboBoxEdit);
            // Marking the event handled makes the editor use this text in place of its own.
            e.Handled = true;
        }
    }
}
