/*
 * Carries either an error with a cancellation flag or an operation result to the completion
 * callback of an asynchronous operation.
 */
using PrilaDex.Puchatek.Core;
using System;
using System.ComponentModel;

namespace PrilaDex.Puchatek.AppClient
{
    /// <summary>
    /// The event object that is passed to the completion callback of an asynchronous operation.
    /// </summary>
    public class AsyncCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private readonly IOperationResult result;

        public AsyncCompletedEventArgs(Exception error, bool isCancelled, object userState) : base(error, isCancelled, userState) { this.result = null; }

        public AsyncCompletedEventArgs(IOperationResult operationResult, object userState) : base(null, false, userState) { this.result = operationResult; }

        public IOperationResult Result
        {
            get
            {
                // The base class throws here when Error is non-null or Cancelled is true, so a
                // caller that reaches the return has an operation that neither failed nor was
                // cancelled.
                RaiseExceptionIfNecessary();
                return result;
            }
        }
    }
}
