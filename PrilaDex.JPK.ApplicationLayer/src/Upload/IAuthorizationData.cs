using System;
using PrilaDex.EDK.Definition;

namespace PrilaDex.JPK.ApplicationLayer.Upload
{
    /// <summary>
    /// The authorisation data that stand for a signature of a natural person's JPK_V7 file: the
    /// taxpayer's NIP or PESEL, names and date of birth, and the income of the tax return the data
    /// are checked against.
    /// </summary>
    public interface IAuthorizationData
    {
        IdentifierType IdentifierType { get; set; }

        string Identifier { get; set; }

        string FirstName { get; set; }

        string LastName { get; set; }

        DateTime DateOfBirth { get; set; }

        double AmountOfIncome { get; set; }

        /// <summary>
        /// True when the identifier and the names come from the file itself and are not to be edited.
        /// </summary>
        bool HasDataFromDeclaration { get; }

        /// <summary>
        /// Takes over the other data's values.
        /// </summary>
        void Update(IAuthorizationData data);

        /// <summary>
        /// Throws an exception that says what is missing.
        /// </summary>
        void Validate();
    }
}
