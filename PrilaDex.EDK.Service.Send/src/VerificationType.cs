namespace PrilaDex.EDK.Service.Send
{
    /// <summary>
    /// How declarations are signed (the e-declarations settings' Verification): Unknown = not set,
    /// QualifiedCertificate signs with a certificate, any other with authorisation data.
    /// </summary>
    public enum VerificationType
    {
        Unknown = 0,
        QualifiedCertificate,
        Autorization,
        Unappender
    }
}
