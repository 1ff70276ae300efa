/*
 * Exception with a fixed message from SecureRes.CannotLoadSecureObject, passing null as the base's
 * first argument.
 */
using PrilaDex.EDK.Definition;

namespace PrilaDex.EDK.Activation
{
    public class CannotLoadSecureObjectException : eDeklaracjeException
    {
        internal CannotLoadSecureObjectException() : base(null, SecureRes.CannotLoadSecureObject) { }
    }
}
