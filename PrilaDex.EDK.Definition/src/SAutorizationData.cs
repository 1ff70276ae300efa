/*
 * Holds authorization data, meaning an identifier with its type and a person's name, birth date
 * and income, and stores it as XML through the base class's XmlSerializer helpers. Load and Save
 * both join a directory with the same resource file name, so Load finds what Save wrote to that
 * directory. Load returns null when the file is missing or unreadable, because LoadFromFile
 * swallows every exception.
 */
using System;
using System.IO;

namespace PrilaDex.EDK.Definition
{
    /// <summary>
    /// Implementacja danych AutoryzacyjnychI
    /// </summary>
    public class SAutorizationData : AutorizationDataBase
    {
        //Typ identyfikatora autoryzacji
        private IdentifierType m_bIdentifierType;

        //Identyfikator autoryzacji
        private string m_strIdentifier = string.Empty;

        //Imie
        private string m_strFName = string.Empty;

        //Nazwisko
        private string m_strLName = string.Empty;

        //PESEL
        private string m_strPESEL = string.Empty;

        //Data urodzenia
        private DateTime m_dateOfBirth;

        //Kwota przychodu
        private double m_dAmountOfIncome;

        /// <summary>
        /// Konstruktor SAutorizataionData
        /// </summary>
        public SAutorizationData()
        { }

        /// <summary>
        /// Konstruktor parametryczny SAutorizataionData
        /// </summary>
        public SAutorizationData(IdentifierType IdentifierType, string Identifier, string FName, string LName, DateTime BDate, double Income)
        {
            // Constructor parameters overwrite the string.Empty field defaults, so a null name or
            // identifier passed here stays null.
            m_bIdentifierType = IdentifierType;
            m_strIdentifier = Identifier;
            m_strFName = FName;
            m_strLName = LName;
            m_dateOfBirth = BDate;
            m_dAmountOfIncome = Income;
        }

        #region getters and setters

        /// <summary>
        /// Identyfikator autoryzacji
        /// </summary>
        public string Identifier
        {
            get { return m_strIdentifier; }
            set { m_strIdentifier = value; }
        }

        /// <summary>
        /// Imie
        /// </summary>
        public string FName
        {
            get { return m_strFName; }
            set { m_strFName = value; }
        }

        /// <summary>
        /// Nazwisko
        /// </summary>
        public string LName
        {
            get { return m_strLName; }
            set { m_strLName = value; }
        }

        /// <summary>
        /// Typ identyfikatora
        /// </summary>
        public IdentifierType IdentifierType
        {
            // The parameterless constructor leaves this at Unknown (zero).
            get { return m_bIdentifierType; }
            set { m_bIdentifierType = value; }
        }

        /// <summary>
        /// Data urodzenia
        /// </summary>
        public DateTime DateOfBirth
        {
            // The parameterless constructor leaves this at DateTime.MinValue.
            get { return m_dateOfBirth; }
            set { m_dateOfBirth = value; }
        }

        /// <summary>
        /// Kwota przychodu
        /// </summary>
        public double AmountOfIncome
        {
            get { return m_dAmountOfIncome; }
            set { m_dAmountOfIncome = value; }
        }
        #endregion

        public static SAutorizationData Load(string path)
        {
            // Casting a null result still succeeds, so a failed load gives null, not an exception;
            // the file's root element must match SAutorizationData.
            return (SAutorizationData)LoadFromFile(System.IO.Path.Combine(path, Resource.VerificationDataFile), typeof(SAutorizationData));
        }

        public bool Save(string path)
        {
            // Returns false instead of throwing when writing fails; FileMode.Create replaces any
            // existing file.
            return SaveToFile(System.IO.Path.Combine(path, Resource.VerificationDataFile));
        }
    }
}
