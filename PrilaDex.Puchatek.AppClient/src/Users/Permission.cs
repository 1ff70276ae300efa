namespace PrilaDex.Puchatek.AppClient.Users 
{
    /// <summary>
    /// Preferencje przypisane do użytkownia wymagane przy dostępie do określonej funkcjonalności.
    /// </summary>
    public enum Permission
    {
        /// <summary>
        /// Prawo do Pobierania dokumentów.
        /// </summary>
        canDownloadDocument = 1,

        /// <summary>
        /// Prawo do Publikowania dokumentów.
        /// </summary>
        canUploadDocument = 2,

        /// <summary>
        /// Prawo do Akceptacji/Odrzucania odebranych dokumentów.
        /// </summary>
        canAcceptRejectDocument = 3,

        /// <summary>
        /// Prawo do Zarządzania kontem.
        /// </summary>
        canAccountManagement = 4,

        /// <summary>
        /// Prawo do logowania się na stronie ForteManage
        /// </summary>
        canWwwAccess = 5,
        /// <summary>
        /// Prawo do archiwizowania dokumentów i korzystania z archiwum 
        /// </summary>
        canArchiveDocument = 6,
        /// <summary>
        /// Prawo do wysyłania dokumentów z archiwum 
        /// </summary>
        canSendArchivedDocument = 7,
        /// <summary>
        /// Prawo do usuwania dokumentów z archiwum 
        /// </summary>
        canDeleteArchivedDocument = 8,
        /// <summary>
        /// Użytkownik systemu
        /// </summary>
        user = 9,
        /// <summary>
        /// Anonim 
        /// </summary>
        anonymous = 10
    }
}
