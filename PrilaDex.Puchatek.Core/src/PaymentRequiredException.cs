/*
 * Exception thrown by RestClientService for an HTTP 402 Payment Required response. Its
 * constructors only forward to Exception, including serialization.
 */
using System;
using System.Runtime.Serialization;

namespace PrilaDex.Puchatek.Core
{
    [Serializable]
    public class PaymentRequiredException : Exception
    {
        public PaymentRequiredException()
        {
        }

        public PaymentRequiredException(string message) : base(message)
        {
        }

        public PaymentRequiredException(string message, Exception inner) : base(message, inner)
        {
        }

        protected PaymentRequiredException(
            SerializationInfo info,
            StreamingContext context) : base(info, context)
        {
        }
    }
}
