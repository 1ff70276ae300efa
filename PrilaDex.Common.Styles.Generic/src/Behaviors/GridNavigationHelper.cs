/*
 * Declares an IsEnterStop flag that can be attached to any element. With no change callback, it
 * only stores a boolean, default false, and attaches no handlers.
 */
using System.Windows;

namespace PrilaDex.Common.Styles.Generic.Behaviors
{
    public static class GridNavigationHelper
    {
        public static readonly DependencyProperty IsEnterStopProperty
            = DependencyProperty.RegisterAttached("IsEnterStop", typeof(bool), typeof(GridNavigationHelper),
                new PropertyMetadata(false));

        public static bool GetIsEnterStop(DependencyObject obj) =>
            (bool)obj.GetValue(IsEnterStopProperty);

        public static void SetIsEnterStop(DependencyObject obj, bool value) =>
            obj.SetValue(IsEnterStopProperty, value);
    }
}
