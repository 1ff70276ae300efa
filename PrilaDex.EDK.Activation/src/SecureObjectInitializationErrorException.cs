/*
 * Exception carrying a numeric initialization error code, formatted into the
 * SecureRes.SecureObjectInitializationError message text.
 */
using PrilaDex.EDK.Definition;

namespace PrilaDex.EDK.Activation
{
    public class SecureObjectInitializationErrorException : eDeklaracjeException
    {
        internal SecureObjectInitializationErrorException(int errcode) : base (null, string.Format(SecureRes.SecureObjectInitializationError, errcode)) { }
    }
}
