/*
 * Adds Dispatcher overloads that take a plain Action. Each one forwards to the built-in
 * Delegate-based Invoke or BeginInvoke with an empty argument array, so a lambda can be passed
 * without a cast. Invoke returns the delegate's result, which for an Action is null.
 */
using System;
using System.Windows.Threading;

namespace PrilaDex.Common.Styles.Generic.Commons {
    public static class DispatcherExtensions {
        public static DispatcherOperation BeginInvoke(this Dispatcher dispatcher, Action action)
            => dispatcher.BeginInvoke(action, Array.Empty<object>());

        public static DispatcherOperation BeginInvoke(this Dispatcher dispatcher, Action action, DispatcherPriority priority)
            => dispatcher.BeginInvoke(action, priority, Array.Empty<object>());

        public static object Invoke(this Dispatcher dispatcher, Action action)
            => dispatcher.Invoke(action, Array.Empty<object>());

        public static object Invoke(this Dispatcher dispatcher, Action action, DispatcherPriority priority)
            => dispatcher.Invoke(action, priority, Array.Empty<object>());
    }
}
