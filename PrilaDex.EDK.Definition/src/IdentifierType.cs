namespace PrilaDex.EDK.Definition
{
    /// <summary>
    /// Typ identyfikatora autoryzacji
    /// </summary>
    public enum IdentifierType
    {
        /// <summary>
        /// Zero is the default value, so an unset identifier type reads as Unknown.
        /// </summary>
        Unknown = 0,
        //NIP autoryzacji
        NIP = 1,

        //PESEL autoryzacji
        PESEL = 2
    }
}
