/*
 * Plain IOperationResult in which the constructor chosen fixes the outcome. The parameterless
 * constructor marks success, while the error constructor marks failure with a code and message.
 * The protected setters let subclasses such as the generic variant set Success themselves.
 */
namespace PrilaDex.Puchatek.Core
{
    public class DefaultOperationResult : IOperationResult
    {
        private static DefaultOperationResult _SuccessResult;
        private static readonly object syncLock = new object();

        public DefaultOperationResult()
        {
            Success = true;
        }

        public DefaultOperationResult(string errorCode, string errorMessage)
        {
            Success = false;
            ErrorCode = errorCode;
            ErrorMessage = errorMessage;
        }

        /// <summary>
        /// Lazily creates one shared success instance on first read. The null check is repeated
        /// inside the lock so that callers racing past the outer check still build only one
        /// instance.
        /// </summary>
        public static DefaultOperationResult SuccessResult
        {
            get
            {
                if (_SuccessResult == null)
                {
                    lock (syncLock)
                    {
                        if (_SuccessResult == null) _SuccessResult = new DefaultOperationResult();
                    }
                }

                return _SuccessResult;
            }
        }

        public bool Success { get; protected set; }
        public string ErrorCode { get; protected set; }
        public string ErrorMessage { get; protected set; }
    }
}
