/*
 * Puts the base authorisation type behind IAuthorizationData. FirstName and LastName are mapped
 * onto the base FName and LName, and a flag records data taken from a declaration. Values arrive
 * field by field, through the copy constructor or through Update. Validate throws
 * ArgumentException on the first problem it finds.
 */
using System;
using PrilaDex.EDK.Definition;

namespace PrilaDex.JPK.ApplicationLayer.Upload
{
    /// <summary>
    /// The e-declarations' authorisation data (SAutorizationData, which 024's signer takes) as
    /// IAuthorizationData of a JPK_V7 file.
    /// </summary>
    public class AuthorizationData : SAutorizationData, IAuthorizationData
    {
        public AuthorizationData()
        {
        }

        /// <summary>
        /// Update does not copy HasDataFromDeclaration, so the flag is copied separately here. A
        /// null data throws at the first member access inside Update.
        /// </summary>
        public AuthorizationData(IAuthorizationData data)
        {
            Update(data);
            HasDataFromDeclaration = data.HasDataFromDeclaration;
        }

        /// <summary>
        /// Reads and writes the base FName field, so both names always show the same value.
        /// LastName works the same way with LName.
        /// </summary>
        public string FirstName
        {
            get { return FName; }
            set { FName = value; }
        }

        public string LastName
        {
            get { return LName; }
            set { LName = value; }
        }

        public bool HasDataFromDeclaration { get; set; }

        /// <summary>
        /// Overwrites the six identity fields. HasDataFromDeclaration is left alone, so an updated
        /// object keeps its own flag. AmountOfIncome is copied, but Validate never checks it.
        /// </summary>
        public void Update(IAuthorizationData data)
        {
            IdentifierType = data.IdentifierType;
            Identifier = data.Identifier;
            FirstName = data.FirstName;
            LastName = data.LastName;
            DateOfBirth = data.DateOfBirth;
            AmountOfIncome = data.AmountOfIncome;
        }

        /// <summary>
        /// Checks run in this order: identifier, first name, last name, birth date. An identifier
        /// needs a known IdentifierType and non-blank text. The birth date must fall between year
        /// 1800 and the current local time, so a default value (year 1) fails.
        /// </summary>
        public void Validate()
        {
            if (IdentifierType == IdentifierType.Unknown || string.IsNullOrWhiteSpace(Identifier))
                throw new ArgumentException("Pole 'NIP/PESEL' nie może być puste!");
            if (string.IsNullOrWhiteSpace(FirstName))
                throw new ArgumentException("Pole 'Imię' nie może być puste!");
            if (string.IsNullOrWhiteSpace(LastName))
                throw new ArgumentException("Pole 'Nazwisko' nie może być puste!");
            if (DateOfBirth.Year < 1800 || DateOfBirth > DateTime.Now)
                throw new ArgumentException("Niepoprawna data urodzenia!");
        }
    }
}
