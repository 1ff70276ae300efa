/*
 * Exception thrown by RestClientService when a request gets HTTP 403 Forbidden. It carries the
 * response's StatusDetail header.
 */
using System;
using System.Runtime.Serialization;

namespace PrilaDex.Puchatek.Core
{
    [Serializable]
    public class ContraintViolationException : Exception
    {
        public ContraintViolationException()
        {
        }

        public ContraintViolationException(string message) : base(message)
        {
        }

        public ContraintViolationException(string message, Exception inner) : base(message, inner)
        {
        }

        protected ContraintViolationException(
            SerializationInfo info,
            StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Set only through the object initializer in HandleWebException, so it is null for
        /// instances built any other way.
        /// </summary>
        public string StatusDetails { get; set; }
    }
}
