/*
 * Typed variant of DefaultOperationResult. A success instance holds a value, and a failure
 * instance holds only an error code and message.
 */
using System;

namespace PrilaDex.Puchatek.Core
{
    public class DefaultOperationResult<TResult> : DefaultOperationResult, IOperationResult<TResult>
    {
        private readonly TResult result;

        public DefaultOperationResult(TResult result)
        {
            Success = true;
            this.result = result;
        }

        public DefaultOperationResult(string errorCode, string errorMessage) : base(errorCode, errorMessage)
        {
        }

        public TResult Result
        {
            get
            {
                // Reading Result on a failure throws InvalidOperationException rather than
                // returning default(TResult).
                if (Success) return result;

                throw new InvalidOperationException();
            }
        }
    }
}
