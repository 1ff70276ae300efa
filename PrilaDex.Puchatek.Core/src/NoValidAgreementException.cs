/*
 * Exception thrown when the server reports that there is no valid agreement. RestClientService
 * raises it for a 401 with a specific body or for a 400 whose Error-Code header is
 * NO_VALID_AGREEMENT.
 */
using System;
using System.Runtime.Serialization;

namespace PrilaDex.Puchatek.Core
{
    [Serializable]
    public class NoValidAgreementException : Exception
    {
        /// <summary>
        /// Used only by the parameterless constructor. RestClientService passes the same text
        /// explicitly.
        /// </summary>
        private const string DEFAULT_MESSAGE = "Użytkownik nie posiada ważnej umowy.";

        public NoValidAgreementException() : base(DEFAULT_MESSAGE)
        {
        }

        public NoValidAgreementException(string message) : base(message)
        {
        }

        public NoValidAgreementException(string message, Exception inner) : base(message, inner)
        {
        }

        protected NoValidAgreementException(
            SerializationInfo info,
            StreamingContext context) : base(info, context)
        {
        }
    }
}
