namespace PrilaDex.EDK.Definition
{
    /// <summary>
    /// Setka dla nas
    /// </summary>
    public interface IRefId
    {
        /// <summary>
        /// Returns the submission reference as text.
        /// </summary>
        string StringRefId { get; }
    }
}
