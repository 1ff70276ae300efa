/*
 * Defines the exceptions raised by declaration operations, each derived from eDeklaracjeException.
 * Every constructor passes null as the first base argument and a message built from an
 * ExceptionsRes resource, inserting the declaration name and, in one overload, the repository and
 * module. The constructors are internal, so only this assembly can create these exceptions, while
 * callers elsewhere can still catch them by type.
 */
using System;
using PrilaDex.EDK.Definition;

namespace PrilaDex.eDeklaracje
{
    public class DeclarationsPathNotSetException : eDeklaracjeException
    {
        /// <summary>
        /// Raised when no declarations folder is configured and no default settings can be
        /// obtained.
        /// </summary>
        internal DeclarationsPathNotSetException() : base(null, ExceptionsRes.DeclarationsPathNotSet) { }
    }

    public class ImproperDeclarationSubirectoryDescriptors : eDeklaracjeException
    {
        /// <summary>
        /// The message comes from the EmptyDeclarationSubirectoryDescriptors resource.
        /// </summary>
        internal ImproperDeclarationSubirectoryDescriptors() : base(null, ExceptionsRes.EmptyDeclarationSubirectoryDescriptors) { }
    }

    public class EmptyDeclarationException : eDeklaracjeException
    {
        internal EmptyDeclarationException() : base(null, ExceptionsRes.EmptyDeclaration) { }
    }

    public class DeclarationNotExistsException : eDeklaracjeException
    {
        /// <summary>
        /// With no arguments, the resource text is used as the format itself, so it must not
        /// contain placeholders or String.Format throws.
        /// </summary>
        internal DeclarationNotExistsException() : base(null, String.Format(ExceptionsRes.DeclarationNotExists)) { }
        internal DeclarationNotExistsException(string declarationName)
            : base(null, String.Format(ExceptionsRes.DeclarationNotExistsWithName, declarationName)) { }
    }

    public class DeclarationAlreadyExistsException : eDeklaracjeException
    {
        internal DeclarationAlreadyExistsException(string declarationName)
            : base(null, String.Format(ExceptionsRes.DeclarationAlreadyExists, declarationName)) { }
        /// <summary>
        /// The format receives the name, repository and module in that order, so the resource
        /// placeholders 0, 1 and 2 must follow that order.
        /// </summary>
        internal DeclarationAlreadyExistsException(string declarationName, string repository, string module)
            : base(null, String.Format(ExceptionsRes.DeclarationAlreadyExistsWithModule, declarationName, repository, module)) { }
    }

    public class DeclarationNotSignedException : eDeklaracjeException
    {
        internal DeclarationNotSignedException(string declarationName)
            : base(null, String.Format(ExceptionsRes.DeclarationNotSigned, declarationName)) { }
    }

    public class DeclarationNotSentException : eDeklaracjeException
    {
        internal DeclarationNotSentException(string declarationName)
            : base(null, String.Format(ExceptionsRes.DeclarationNotSent, declarationName)) { }
    }

    public class DeclarationNotConfirmedException : eDeklaracjeException
    {
        internal DeclarationNotConfirmedException(string declarationName)
            : base(null, String.Format(ExceptionsRes.DeclarationNotConfirmed, declarationName)) { }
    }

    public class DeclarationAlreadySignedException : eDeklaracjeException
    {
        internal DeclarationAlreadySignedException(string declarationName)
            : base(null, String.Format(ExceptionsRes.DeclarationAlreadySigned, declarationName)) { }
    }

    public class DeclarationAlreadySentException : eDeklaracjeException
    {
        internal DeclarationAlreadySentException(string declarationName)
            : base(null, String.Format(ExceptionsRes.DeclarationAlreadySent, declarationName)) { }
    }

    public class DeclarationAlreadyConfirmedException : eDeklaracjeException
    {
        internal DeclarationAlreadyConfirmedException(string declarationName)
            : base(null, String.Format(ExceptionsRes.DeclarationAlreadyConfirmed, declarationName)) { }
    }
}
