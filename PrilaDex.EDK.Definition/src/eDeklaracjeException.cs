/*
 * Exceptions that carry an IResult alongside their message; the subclasses differ only in how that
 * message is supplied, the last one taking it from a resource string.
 */
using System;

namespace PrilaDex.EDK.Definition
{
    public class eDeklaracjeException : System.Exception
    {
        private IResult m_result;

        /// <summary>
        /// The result is stored as given, possibly null, and plays no part in building the message.
        /// </summary>
        public eDeklaracjeException(IResult result, String message)
        : base(message)
        {
            m_result = result;
        }

        public IResult Resultat
        {
            get { return m_result; }
        }
    }

    #region old exceptions

    public class eDeklaracjeCancelOperException : eDeklaracjeException
    {
        public eDeklaracjeCancelOperException(IResult result, String message)
        : base(result, message)
        { }
    }

    #endregion

    #region exceptions for SC35567

    public class NoShowDeclarationEventHandlingException : eDeklaracjeException
    {
        public NoShowDeclarationEventHandlingException(IResult result)
        : base(result, Resource.NoShowDeclarationEventHandling)
        { }
    }

    #endregion
}
