namespace PrilaDex.EDK.Definition
{
    /// <summary>
    /// Rezultat akcji tworzenia UPO
    /// </summary>
    public interface IConfirmation
    {
        /// <summary>
        /// Status is a plain number with no meaning defined in these files.
        /// </summary>
        int Status { get; }
        string Description { get; }

        IUPO UPO { get; }
    }
}
