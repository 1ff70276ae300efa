namespace PrilaDex.EDK.Definition
{
    /// <summary>
    /// Niepodpisany dokument elektronicznie
    /// </summary>
    public interface IDokument
    {
        string Dokument { get; }

        /// <summary>
        /// Path is settable separately from the read-only document content.
        /// </summary>
        string Path { get; set; }
    }
}
