/*
 * Exception with a fixed message from SecureRes.TimeLimitedLisenseExpired, passing null as the
 * base's first argument.
 */
using PrilaDex.EDK.Definition;

namespace PrilaDex.EDK.Activation
{
    public class TimeLimitedLisenseExpiredException : eDeklaracjeException
    {
        internal TimeLimitedLisenseExpiredException() : base (null, SecureRes.TimeLimitedLisenseExpired) { }
    }
}
