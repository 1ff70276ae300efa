using System;

namespace PrilaDex.Company.Interfaces.DTO
{
    /// <summary>
    /// The company card: its kind, the owner's personal data (for a natural person) and the IT
    /// contact.
    /// </summary>
    public class CompanyData
    {
        public CompanyPersonKind CompanyPersonKind { get; set; }

        public string PersonFirstName { get; set; }

        public string PersonSurname { get; set; }

        public DateTime PersonBirthDate { get; set; }

        /// <summary>
        /// Null when the card has no IT contact.
        /// </summary>
        public TeleITContact TeleITContact { get; set; }
    }
}
