using System.Xml.Schema;

namespace PrilaDex.JPK_SF.Interfaces.DTO
{
    /// <summary>
    /// Struktura informuje o wyniku walidacji w trakcie procesu sprawdzania XML z XSD
    /// </summary>
    public class XmlValidationInfo
    {
        /// <summary>
        /// informacja o walidacji
        /// </summary>
        public ValidationEventArgs ValidationEventResult { get; set; }

        /// <summary>
        /// Nazwa tabeli, w ktorej znajduje sie walidowany element.
        /// </summary>
        public string GroupName { get; set; }

        /// <summary>
        /// Nazwa rodzica walidowanego elementu
        /// </summary>
        public string XmlParent { get; set; }

        /// <summary>
        /// Nazwa elementu w XMLu, ktory jest walidowany
        /// </summary>
        public string XmlElement { get; set; }

        /// <summary>
        /// Wartosc elementu, ktory jest walidowany
        /// </summary>
        public string XmlElementValue { get; set; }

        /// <summary>
        /// Referencja do obiektu danych, ktory reprezentuje wiersz w arkuszu, dla ktorego odbywa sie walidacja
        /// </summary>
        public object RowData { get; set; }
    }
}
