using System;

namespace PrilaDex.JPK.ApplicationLayer.Upload
{
    /// <summary>
    /// The end of an operation of SendManager: how it ended, how long it took and, for an error that
    /// stopped it, the exception.
    /// </summary>
    public class SendFinalizeEventArgs : EventArgs
    {
        public SendStatus Status { get; set; }

        public TimeSpan OperationTime { get; set; }

        public Exception Exception { get; set; }
    }
}
