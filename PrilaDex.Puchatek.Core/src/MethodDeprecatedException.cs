/*
 * Exception thrown by RestClientService when the server answers HTTP 410 Gone. The constructors
 * only forward to Exception, including the serialization one.
 */
using System;
using System.Runtime.Serialization;

namespace PrilaDex.Puchatek.Core
{
    [Serializable]
    public class MethodDeprecatedException : Exception
    {
        public MethodDeprecatedException()
        {
        }

        public MethodDeprecatedException(string message) : base(message)
        {
        }

        public MethodDeprecatedException(string message, Exception inner) : base(message, inner)
        {
        }

        protected MethodDeprecatedException(
            SerializationInfo info,
            StreamingContext context) : base(info, context)
        {
        }
    }
}
