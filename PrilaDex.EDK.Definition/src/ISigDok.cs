namespace PrilaDex.EDK.Definition
{
    /// <summary>
    /// Podpisany dokument elektronicznie 
    /// </summary>
    public interface ISigDok
    {
        /// <summary>
        /// Implementations may return a fresh copy of the data on each read.
        /// </summary>
        byte[] SignedDocumentData { get; }
    }
}
