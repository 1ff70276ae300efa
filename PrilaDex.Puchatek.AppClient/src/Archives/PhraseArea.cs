namespace PrilaDex.Puchatek.AppClient.Archives
{
    /// <summary>
    /// Obszary dla których szukamy hasła
    /// </summary>
    public enum PhraseArea
    {
        /// <summary>
        /// Obszar: Dokumenty
        /// </summary>
        DOCUMENT,

        /// <summary>
        /// Obszar: Etykiety
        /// </summary>
        TAGLABEL,

        /// <summary>
        /// Obszar: Grupa
        /// </summary>
        GROUP,

        /// <summary>
        /// Obszar: Notatki
        /// </summary>
        NOTE,

        /// <summary>
        /// Obszar: Kooperanci
        /// </summary>
        COOPERATOR,
    }
}
