using PrilaDex.JPK_SF.Interfaces.DTO;

namespace PrilaDex.JPK_SF.Interfaces.Services
{
    /// <summary>
    /// Interfejs dla serwisu do pobierania danych dla pliku JPK_SF
    /// </summary>
    public interface IJPK_SF_DataService
    {
        /// <summary>
        /// Nazwa firmy dla aktualnie otwartego pliku XML
        /// </summary>
        string CompanyNameForOpenedDocument { get; }

        /// <summary>
        /// Nazwa NIP firmy dla aktualnie otwartego pliku XML
        /// </summary>
        string CompanyNIPForOpenedDocument { get; }

        /// <summary>
        /// Metoda dla pobrania danych dla aktualnie otwartego pliku XML
        /// </summary>
        /// <param name="documentPath">Sciezka do otwartego pliku do odczytania danych</param>
        /// <returns>false - jezeli obiekt jest null; true jezeli sie udalo odczytac</returns>
        bool FetchBasicData(string documentPath, string xsdPath);
    }
}
