namespace PrilaDex.EDK.Definition
{
    /// <summary>
    /// Typ wyniku akcji
    /// </summary>
    public enum ResultType
    {
        /// <summary>
        /// Error is zero, so default(ResultType) is Error, while Result starts out as Success.
        /// </summary>
        Error = 0,
        Success,
        Warning
    }
}
