/*
 * Shorthand for writing TraceSource events at a fixed level, always with event id 0, where message
 * is a composite format string filled from args. TraceException logs at Error level through "{0}",
 * so the exception's full ToString text, including the stack trace, is what gets written.
 */
using System;
using System.Diagnostics;

namespace PrilaDex.Common.Styles.Generic.Commons {
    public static class TraceSourceExtensions {
        public static void TraceCritical(this TraceSource ts, string message, params object[] args)
            => ts.TraceEvent(TraceEventType.Critical, 0, message, args);

        public static void TraceError(this TraceSource ts, string message, params object[] args)
            => ts.TraceEvent(TraceEventType.Error, 0, message, args);

        public static void TraceException(this TraceSource ts, Exception ex)
            => ts.TraceError("{0}", ex);

        public static void TraceWarning(this TraceSource ts, string message, params object[] args)
            => ts.TraceEvent(TraceEventType.Warning, 0, message, args);

        public static void TraceVerbose(this TraceSource ts, string message, params object[] args)
            => ts.TraceEvent(TraceEventType.Verbose, 0, message, args);
    }
}
