namespace PrilaDex.JPK_SF.Interfaces.Services
{
    /// <summary>
    /// Interfejs dla walidacji początkowych danych jakie są w pliku XML, aby kontynuować pracę nad dokumentem
    /// </summary>
    public interface IXmlInitialDataValidationService
    {
        /// <summary>
        /// Metoda dla sprawdzenia firmy, jezeli jest inna od firmy w pliku XML
        /// </summary>
        /// <param name="xmlPath">Sciezka do pliku XML</param>
        /// <param name="xsdPath">Sciezka do pliku XSD</param>
        /// <returns>false - jezeli firmy nie sa zgodne</returns>
        bool IsSameCompany(string xmlPath, string xsdPath);
    }
}
