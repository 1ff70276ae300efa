using PrilaDex.Puchatek.Core;
using System;
using System.ComponentModel;

namespace PrilaDex.Puchatek.AppClient
{
    /// <summary>
    /// The event object that is passed to the completion callback of an asynchronous operation.
    /// </summary>
    public class AsyncCompletedEventArgs<TResult> : System.ComponentModel.AsyncCompletedEventArgs
    {
        private readonly IOperationResult<TResult> result;

        /// <summary>
        /// Initializes a new instance of the <see cref="AsyncCompletedEventArgs{TResult}"/> class.
        /// </summary>
        /// <param name="error">If an error occurs during an asynchronous task, it
        /// is passed to the completion callback via the Error property.</param>
        /// <param name="cancelled">If the operation was canceled prior to
        /// completion, then the Cancelled property will be set to the
        /// boolean true.</param>
        /// <param name="userState">The optional state object passed to the asynchronous method.</param>
        public AsyncCompletedEventArgs(Exception error,
                                       bool cancelled,
                                       object userState)
            : base(error, cancelled, userState)
        {
            // The error or cancellation path carries no operation result.
            this.result = null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AsyncCompletedEventArgs{TResult}"/> class.
        /// </summary>
        /// <param name="operationResult">The return object from executing an operation.</param>
        /// <param name="userState">The optional state object passed to the asynchronous method.</param>
        public AsyncCompletedEventArgs(IOperationResult<TResult> operationResult,
                                       object userState)
            : base(null, false, userState)
        {
            this.result = operationResult;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AsyncCompletedEventArgs{TResult}"/> class.
        /// </summary>
        /// <param name="operationResult">The return object from executing an operation.</param>
        public AsyncCompletedEventArgs(IOperationResult<TResult> operationResult)
            : base(null, false, null)
        {
            this.result = operationResult;
        }

        /// <summary>
        /// Gets the IOperationResult object returned by the asynchronous method.
        /// </summary>
        public IOperationResult<TResult> Result
        {
            get { return result; }
        }
    }
}
