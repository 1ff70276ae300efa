/*
 * Exception thrown by RestClientService for HTTP 407. It is raised after the
 * ProxyAuthenticationRequired event has run, and its message copies the WebException message.
 */
using System;
using System.Runtime.Serialization;

namespace PrilaDex.Puchatek.Core
{
    [Serializable]
    public class ProxyAuthenticationRequiredException : Exception
    {
        public ProxyAuthenticationRequiredException()
        {
        }

        public ProxyAuthenticationRequiredException(string message) : base(message)
        {
        }

        public ProxyAuthenticationRequiredException(string message, Exception inner) : base(message, inner)
        {
        }

        protected ProxyAuthenticationRequiredException(
            SerializationInfo info,
            StreamingContext context) : base(info, context)
        {
        }
    }
}
