namespace PrilaDex.PWF.ApplicationLayer
{
    using System;
    using System.Threading;

    using PrilaDex.PWF.Defs;

    /// <summary>
    /// Hands the module's notifications to the host on the synchronization context of the session
    /// that made Pwf (its UI thread); without a context they run on the calling thread. Event
    /// handlers get the session parameters as sender. A handler's error is traced and does not
    /// reach the background task that raised it.
    /// </summary>
    public static class SynchroContextTool
    {
        private static SynchronizationContext context;
        private static SessionParameters session;

        public static void Initialize(SynchronizationContext syncContext, SessionParameters parameters)
        {
            context = syncContext;
            session = parameters;
        }

        public static void Deinitialize()
        {
            context = null;
            session = null;
        }

        public static void InvokeAction(Action action)
        {
            var syncContext = context;
            if (syncContext == null)
            {
                Run(action);
            }
            else
            {
                syncContext.Post(_ => Run(action), null);
            }
        }

        public static void BeginInvokeHandlers<T>(EventHandler<T> handlers, T args)
        {
            var sender = session;
            foreach (EventHandler<T> handler in handlers.GetInvocationList())
            {
                InvokeAction(() => handler(sender, args));
            }
        }

        private static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                NetworkTools.TraceError(e);
            }
        }
    }
}
