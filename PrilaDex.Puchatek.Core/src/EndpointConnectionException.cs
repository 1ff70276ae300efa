/*
 * Thrown by HandleWebException when a WebException carries no HTTP response. Its message is the
 * WebExceptionStatus name, for example "Timeout", and the WebException is the inner exception.
 */
using System;
using System.Runtime.Serialization;

namespace PrilaDex.Puchatek.Core
{
    [Serializable]
    public class EndpointConnectionException : Exception
    {
        public EndpointConnectionException()
        {
        }

        public EndpointConnectionException(string message) : base(message)
        {
        }

        public EndpointConnectionException(string message, Exception inner) : base(message, inner)
        {
        }

        protected EndpointConnectionException(
            SerializationInfo info,
            StreamingContext context) : base(info, context)
        {
        }
    }
}
