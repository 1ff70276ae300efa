/*
 * Exception whose error code and text come from the wrapper's GetLastError, read once when the
 * exception is constructed.
 */
using System;

namespace PrilaDex.EDK.Activation
{
    public class SecurException : Exception
    {
        protected int error;
        protected string message;
        /// <summary>
        /// The error is captured here only, so Error and Message never query the wrapper again.
        /// </summary>
        internal SecurException(SDMObj2Wrapper secure)
        {
            GetLastError(secure);
        }
        public int Error
        {
            get {return error;}
        }
        public override string Message 
        {
            get { return message; }
        }
        private void GetLastError(SDMObj2Wrapper secure)
        {
            secure.GetLastError(out this.error, out this.message);
            // Only an exactly empty string is replaced; a null message stays null.
            if (this.message == string.Empty)
            {
                this.message = "Nieznay błąd";
            }
        }
    }
}
