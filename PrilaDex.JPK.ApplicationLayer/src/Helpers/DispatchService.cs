using System;
using System.Windows;
using System.Windows.Threading;

namespace PrilaDex.JPK.ApplicationLayer.Helpers
{
    public static class DispatchService
    {
        /// <summary>
        /// Runs the action on the UI thread and waits for it; on the UI thread itself, or with no
        /// WPF application, it runs at once. (Dispatcher.Invoke(Delegate, params object[]): Mono's
        /// WindowsBase has no Invoke(Action), and a method naming it does not compile there.)
        /// </summary>
        public static void Invoke(Action action)
        {
            Dispatcher dispatcher = Application.Current != null ? Application.Current.Dispatcher : null;
            if (dispatcher == null || dispatcher.CheckAccess())
                action();
            else
                dispatcher.Invoke((Delegate)action);
        }
    }
}
