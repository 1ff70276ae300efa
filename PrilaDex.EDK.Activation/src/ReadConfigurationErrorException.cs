/*
 * Exception whose message is the SecureRes.ReadConfigurationError format text with the caller's
 * message substituted into it.
 */
using PrilaDex.EDK.Definition;

namespace PrilaDex.EDK.Activation
{
    public class ReadConfigurationErrorException : eDeklaracjeException
    {
        internal ReadConfigurationErrorException(string message) : base (null, string.Format(SecureRes.ReadConfigurationError, message)) { }
    }
}
