using System.Xml.Schema;

namespace PrilaDex.JPK_SF.Interfaces.Services
{
    /// <summary>
    /// Centralnie pobiera zestaw schematów dla podanego plik.
    /// </summary>
    public interface ISchemaSetSource
    {
        /// <summary>
        /// Pobiera zestaw schematów dla podanego plik.
        /// </summary>
        /// <param name="xsFilePath">Ścieżka pliku `xsd` z którego importowane są schematy</param>
        XmlSchemaSet GetSchemaSet(string xsFilePath);
    }
}
