/*
 * Exception thrown by RestClientService for an HTTP 409 Conflict response. Every constructor only
 * forwards to Exception, including the protected serialization one.
 */
using System;
using System.Runtime.Serialization;

namespace PrilaDex.Puchatek.Core
{
    [Serializable]
    public class DataConflictException : Exception
    {
        public DataConflictException()
        {
        }

        public DataConflictException(string message) : base(message)
        {
        }

        public DataConflictException(string message, Exception inner) : base(message, inner)
        {
        }

        protected DataConflictException(
            SerializationInfo info,
            StreamingContext context) : base(info, context)
        {
        }
    }
}
