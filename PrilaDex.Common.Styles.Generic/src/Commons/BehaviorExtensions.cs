using System.Windows;
using DevExpress.Mvvm.UI.Interactivity;

namespace PrilaDex.Common.Styles.Generic.Commons
{
    /// <summary>
    /// For behaviors that release their handlers when their element is unloaded.
    /// </summary>
    internal static class BehaviorExtensions
    {
        /// <summary>
        /// Detaches the behavior from its unloaded element and attaches it again when the element
        /// is loaded again, for example after a tab switch.
        /// </summary>
        internal static void DetachUntilLoaded(this Behavior behavior, FrameworkElement element)
        {
            RoutedEventHandler loaded = null;
            loaded = (sender, e) =>
            {
                element.Loaded -= loaded;
                if (behavior.AssociatedObject == null)
                    behavior.Attach(element);
            };
            element.Loaded += loaded;
            behavior.Detach();
        }
    }
}
