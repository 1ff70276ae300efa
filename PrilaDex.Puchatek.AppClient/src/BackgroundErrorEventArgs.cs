using PrilaDex.Puchatek.Core;
using System;

namespace PrilaDex.Puchatek.AppClient
{
    public class BackgroundErrorEventArgs : EventArgs
    {
        /// <summary>
        /// Gets an IOperationResult object that holds the error details
        /// </summary>
        public IOperationResult OperationResult { get; private set; }

        /// <summary>
        /// The result is stored as given; null is not rejected here.
        /// </summary>
        public BackgroundErrorEventArgs(IOperationResult operationResult)
        {
            OperationResult = operationResult;
        }
    }
}
