namespace PrilaDex.EDK.Definition
{
    /// <summary>
    /// Potwierdzenie złożenia dokumentu
    /// </summary>
    public interface IUPO
    {
        /// <summary>
        /// Text and byte forms of the confirmation may be set independently of each other.
        /// </summary>
        string StringUPO { get; }
        byte[] UPO { get; }
    }
}
