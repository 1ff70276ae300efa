using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PrilaDex.JPK_SF.Interfaces.DTO
{
    /// <summary>
    /// Struktura trzyma parametry potrzebne do walidacji pliku z XSD
    /// </summary>
    [Serializable()]
    public class XmlValidationParams
    {
        /// <summary>
        /// Read-only reference; entries are added to the existing list in place.
        /// </summary>
        private List<FieldToValidate> fieldsToValidate = new List<FieldToValidate>();
        /// <summary>
        /// Lista elementow wewnatrz XMLa, ktore nalezy dodatkowo sprawdzic
        /// </summary>
        public List<FieldToValidate> FieldsToValidate
        {
            get { return fieldsToValidate; }
        }
    }

    /// <summary>
    /// Struktura dla przechowania jednych namespace z pliku XML
    /// </summary>
    [Serializable()]
    public class Namespace
    {
        /// <summary>
        /// Nazwa przestrzeni nazw
        /// </summary>
        [XmlAttribute()]
        public string Name { get; set; }

        /// <summary>
        /// Ścieżka przestrzeni nazw
        /// </summary>
        [XmlAttribute()]
        public string Path { get; set; }
    }

    /// <summary>
    /// Struktura dla przechowania informacji o elemencie wewnatrz XMLa, ktory nalezy walidowac
    /// </summary>
    [Serializable()]
    public class FieldToValidate
    {
        /// <summary>
        /// Nazwa elementu wewnatrz XML, ktory nalezy sprawdzic
        /// </summary>
        [XmlAttribute()]
        public string Name { get; set; }

        /// <summary>
        /// Kod walidujacy NIP elementu z XMLa
        /// </summary>
        [XmlAttribute()]
        public string NIP { get; set; }
    }
}
