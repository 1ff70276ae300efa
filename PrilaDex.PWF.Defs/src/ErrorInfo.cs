/*
 * Plain carrier for one error: a numeric code, a message, an optional exception and an ErrorType.
 * There is no logic and there are no defaults, so numbers start at zero and references at null.
 */
using System;

namespace PrilaDex.PWF.Defs
{
    public class ErrorInfo
    {
        /// <summary>
        /// Kod błędu.
        /// </summary>
        public Int32 ErrorCode { get; set; }

        /// <summary>
        /// Komunikat.
        /// </summary>
        public String Message { get; set; }

        /// <summary>
        /// Wyjątek.
        /// </summary>
        public Exception Exception { get; set; }

        /// <summary>
        /// Typ błędu.
        /// </summary>
        public ErrorType ErrorType { get; set; }
    }
}
