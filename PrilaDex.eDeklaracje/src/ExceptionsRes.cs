using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;
using PrilaDex.EDK.Definition;

namespace PrilaDex.eDeklaracje
{
    public class EmptyCertificateException : eDeklaracjeException
    {
        internal EmptyCertificateException() : base(null, ExceptionsRes.EmptyCertificate) { ; }
    }

    // Wyjątek podczas walidacji deklaracji
    public class DeclarationNotValidException : eDeklaracjeException
    {
        internal DeclarationNotValidException(string declarationName) : base(null, String.Format(ExceptionsRes.DeclarationNotValid, declarationName)) { ; }
    }

    // Wyjątek wyrzucany w przypadku gdy użytkownik chce usunąć deklarację, która
    // jest już przez nas potwierdzona.
    public class CannotRemoveConfirmedDeclarationException : eDeklaracjeException
    {
        internal CannotRemoveConfirmedDeclarationException(string declarationName) :
            base(null, String.Format(ExceptionsRes.CannotRemoveConfirmedDeclaration, declarationName)) { ; }
    }

    public class CannotRemoveDeclarationInProcessingException : eDeklaracjeException
    {
        internal CannotRemoveDeclarationInProcessingException(string declarationName) :
            base(null, String.Format(ExceptionsRes.CannotRemoveDeclarationInProcessing, declarationName)) { ; }
    }

    /// <summary>
    /// Wyjątek wyrzucany w przypadku próby przeniesienia deklaracji, która nie została jeszcze
    /// wysłana przez bramkę do naszego systemu.
    /// </summary>
    public class CannotMoveIntoArchiveNotConfirmedDeclarationException : eDeklaracjeException
    {
        internal CannotMoveIntoArchiveNotConfirmedDeclarationException(string declarationName) :
            base(null, String.Format(ExceptionsRes.CannotMoveIntoArchiveNotConfirmedDeclaration, declarationName)) { ; }
    }

    public class DeclarationAlreadyInArchiveException : eDeklaracjeException
    {
        internal DeclarationAlreadyInArchiveException(string declarationName) :
            base(null, String.Format(ExceptionsRes.DeclarationAlreadyInArchive, declarationName)) { ; }
    }

    // Wyjątek wyrzucany w przypadku wprowadzenia pustej nazwy deklaracji
    public class EmptyDeclarationNameException : eDeklaracjeException
    {
        internal EmptyDeclarationNameException() : base(null, ExceptionsRes.EmptyDeclarationName) { ; }
    }

    // Wyjątek wyrzucany w przypadku kiedy podany przez klienta Folder deklaracji nie istnieje.
    public class DeclarationFolderNotExistsException : eDeklaracjeException
    {
        internal DeclarationFolderNotExistsException(string declarationFolder) :
            base(null, String.Format(ExceptionsRes.DeclarationFolderNotExists, declarationFolder)) { ; }
    }

    // Wyjątek wyrzucany w przypadku kiedy nie ustawimy Folderu deklaracji.
    public class DeclarationFolderNotSpecifiedException : eDeklaracjeException
    {
        internal DeclarationFolderNotSpecifiedException() : base(null, ExceptionsRes.DeclarationFolderNotSpecified) { ; }
    }

    // Wyjątek wyrzucany w przypadku  kiedy deklaracja nie istnieje
    public class DeclarationNotFoundException : eDeklaracjeException
    {
        internal DeclarationNotFoundException(string declarationFileName, string declarationFolder) :
            base(null, String.Format(ExceptionsRes.DeclarationNotFound, declarationFileName, declarationFolder)) { ; }

        internal DeclarationNotFoundException(string declarationPath) : 
            base(null, String.Format(ExceptionsRes.DeclarationPathNotFound, declarationPath)) { ; }
    }

    // Wyjątek wyrzucany w przypadku kiedy nie ustawimy bramki.
    public class GateNotSetException : eDeklaracjeException
    {
        internal GateNotSetException() : base(null, ExceptionsRes.GateNotSet) { ; }
    }

    // Wyjątek wyrzucany w przypadku kiedy nie ustawimy typu weryfikacji deklaracji.
    public class VerificationTypeNotSetException : eDeklaracjeException
    {
        internal VerificationTypeNotSetException() : base(null, ExceptionsRes.VerificationTypeNotSet) { ; }
    }

    // Wyjątek wyrzucany w przypadku kiedy dla jednej listy potwierdzeń chcemy sprawdzić potwierdzenia
    // deklaracji, które dotyczą różnych firm
    public class DeclarationsForDifferentCompaniesException : eDeklaracjeException
    {
        internal DeclarationsForDifferentCompaniesException() : base(null, ExceptionsRes.DeclarationsForDifferentCompanies) { ; }
    }

    // Wyjątek wyrzucany w przypadku sprawdzania potwierdzeń deklaracji dla "osoby/jedn. org.".
    public class DeclarationsForLegalEntitiesException : eDeklaracjeException
    {
        internal DeclarationsForLegalEntitiesException() : base(null, ExceptionsRes.DeclarationsForLegalEntities) { ; }
    }

    // Wyjątek wyrzucany w przypadku kiedy użytkownik próbuje sprawdzić potwierdzenia dla deklaracji dla
    // "osoby/jedn. org." podpisanej zwykłym certyfikatem.
    public class DeclarationsForQualifiedCertificateOnlyException : eDeklaracjeException
    {
        internal DeclarationsForQualifiedCertificateOnlyException() : base(null, ExceptionsRes.DeclarationsForQualifiedCertificateOnly) { ; }
    }

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [DebuggerNonUserCode]
    internal class ExceptionsRes
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal ExceptionsRes() { ; }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("PrilaDex.eDeklaracje.ExceptionsRes", typeof(ExceptionsRes).Assembly);
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string CannotMoveIntoArchiveNotConfirmedDeclaration { get { return ResourceManager.GetString("CannotMoveIntoArchiveNotConfirmedDeclaration", resourceCulture); } }
        internal static string CannotRemoveConfirmedDeclaration { get { return ResourceManager.GetString("CannotRemoveConfirmedDeclaration", resourceCulture); } }
        internal static string CannotRemoveDeclarationInProcessing { get { return ResourceManager.GetString("CannotRemoveDeclarationInProcessing", resourceCulture); } }
        internal static string DeclarationAlreadyConfirmed { get { return ResourceManager.GetString("DeclarationAlreadyConfirmed", resourceCulture); } }
        internal static string DeclarationAlreadyExists { get { return ResourceManager.GetString("DeclarationAlreadyExists", resourceCulture); } }
        internal static string DeclarationAlreadyExistsWithModule { get { return ResourceManager.GetString("DeclarationAlreadyExistsWithModule", resourceCulture); } }
        internal static string DeclarationAlreadyInArchive { get { return ResourceManager.GetString("DeclarationAlreadyInArchive", resourceCulture); } }
        internal static string DeclarationAlreadySent { get { return ResourceManager.GetString("DeclarationAlreadySent", resourceCulture); } }
        internal static string DeclarationAlreadySigned { get { return ResourceManager.GetString("DeclarationAlreadySigned", resourceCulture); } }
        internal static string DeclarationFolderNotExists { get { return ResourceManager.GetString("DeclarationFolderNotExists", resourceCulture); } }
        internal static string DeclarationFolderNotSpecified { get { return ResourceManager.GetString("DeclarationFolderNotSpecified", resourceCulture); } }
        internal static string DeclarationNotConfirmed { get { return ResourceManager.GetString("DeclarationNotConfirmed", resourceCulture); } }
        internal static string DeclarationNotExists { get { return ResourceManager.GetString("DeclarationNotExists", resourceCulture); } }
        internal static string DeclarationNotExistsWithName { get { return ResourceManager.GetString("DeclarationNotExistsWithName", resourceCulture); } }
        internal static string DeclarationNotFound { get { return ResourceManager.GetString("DeclarationNotFound", resourceCulture); } }
        internal static string DeclarationNotSent { get { return ResourceManager.GetString("DeclarationNotSent", resourceCulture); } }
        internal static string DeclarationNotSigned { get { return ResourceManager.GetString("DeclarationNotSigned", resourceCulture); } }
        internal static string DeclarationNotValid { get { return ResourceManager.GetString("DeclarationNotValid", resourceCulture); } }
        internal static string DeclarationPathNotFound { get { return ResourceManager.GetString("DeclarationPathNotFound", resourceCulture); } }
        internal static string DeclarationsForDifferentCompanies { get { return ResourceManager.GetString("DeclarationsForDifferentCompanies", resourceCulture); } }
        internal static string DeclarationsForLegalEntities { get { return ResourceManager.GetString("DeclarationsForLegalEntities", resourceCulture); } }
        internal static string DeclarationsForQualifiedCertificateOnly { get { return ResourceManager.GetString("DeclarationsForQualifiedCertificateOnly", resourceCulture); } }
        internal static string DeclarationsPathNotSet { get { return ResourceManager.GetString("DeclarationsPathNotSet", resourceCulture); } }
        internal static string EmptyCertificate { get { return ResourceManager.GetString("EmptyCertificate", resourceCulture); } }
        internal static string EmptyDeclaration { get { return ResourceManager.GetString("EmptyDeclaration", resourceCulture); } }
        internal static string EmptyDeclarationName { get { return ResourceManager.GetString("EmptyDeclarationName", resourceCulture); } }
        internal static string EmptyDeclarationSubirectoryDescriptors { get { return ResourceManager.GetString("EmptyDeclarationSubirectoryDescriptors", resourceCulture); } }
        internal static string EmptyReferenceNumberAfterSend { get { return ResourceManager.GetString("EmptyReferenceNumberAfterSend", resourceCulture); } }
        internal static string GateNotSet { get { return ResourceManager.GetString("GateNotSet", resourceCulture); } }
        internal static string InternetConnectionProblem { get { return ResourceManager.GetString("InternetConnectionProblem", resourceCulture); } }
        internal static string VerificationTypeNotSet { get { return ResourceManager.GetString("VerificationTypeNotSet", resourceCulture); } }
        internal static string XslNotFound { get { return ResourceManager.GetString("XslNotFound", resourceCulture); } }
    }
}
