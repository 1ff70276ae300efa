namespace PrilaDex.EDK.Definition
{
    /// <summary>
    /// Electronic declaration for the API
    /// </summary>
    public interface IElectronicDeclaration
    {
        /// <summary>
        /// source for the declaration and signature
        /// </summary>
        IDokument SourceDocument { get; }

        /// <summary>
        /// signed document
        /// </summary>
        ISigDok SignedDocument { get; }

        /// <summary>
        /// response from the server - reference id of the submission
        /// </summary>
        IRefId Response { get; set; }

        /// <summary>
        /// Confirmation of Receipt for this declaration
        /// </summary>
        IUPO Confirmation { get; set; }

        /// <summary>
        /// Sprawdź czy deklaracja jest podpisana
        /// </summary>
        /// <returns></returns>
        bool IsSigned();

        /// <summary>
        /// Sprawdź czy jest wysłana
        /// </summary>
        bool IsSent();

        /// <summary>
        /// Sprawdź czy jest potwierdzona wysyłka
        /// </summary>
        bool IsConfirmed();
    }
}
