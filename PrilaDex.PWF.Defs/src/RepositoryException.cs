/*
 * Exception carrying an optional numeric ErrorCode; the code-only constructor builds a Polish
 * message from the number, and the message-only constructor leaves ErrorCode at 0.
 */
using System;

namespace PrilaDex.PWF.Defs
{
    public class RepositoryException : Exception
    {
        public RepositoryException(int errorCode) : base(string.Format("Błąd bazy banych nr {0}", errorCode))
        {
            ErrorCode = errorCode;
        }

        public RepositoryException(string message) : base(message)
        {
        }

        public RepositoryException(int errorCode, string message) : base(message)
        {
            ErrorCode = errorCode;
        }

        public int ErrorCode { get; }
    }
}
