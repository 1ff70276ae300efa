using PrilaDex.JPK_SF.Interfaces.DTO;
using System.Collections.Generic;
using System.Xml.Linq;

namespace PrilaDex.JPK_SF.Interfaces.Services
{
    /// <summary>
    /// Interfejs określający dostępne konwersje rapotów formularzy obsługiwanych przez
    /// rozszerzenia JPK_SF
    /// </summary>
    public interface IJPK_SF_ReportConversionService
    {
        /// <summary>
        /// Konwertuje wskazany znacznik raportu we wszystkich schematach
        /// </summary>
        /// <param name="report">Raport konwertowany</param>
        /// <param name="conversions">konwersja</param>
        /// <returns>Nowy raport</returns>
        XDocument Convert(XDocument report, List<JPK_SF_ReportConversion> conversions = null);

        /// <summary>
        /// Pobiera listę konwersji dostępnych dla raportu
        /// </summary>
        /// <param name="report">Raport, dla którego szukamy dostępnych konwersji</param>
        /// <returns>Lista konwersji dostępnych dla raportu</returns>
        List<JPK_SF_ReportConversion> GetConversions(XDocument report);
        /// <summary>
        /// Metoda wyszukuje element główny znacznika reportu w raporcie i zwraca jego wartość atrybutu version
        /// </summary>
        /// <param name="report">raport, z którego należy pobrać wersję</param>
        /// <returns>Wersja raportu</returns>
        string GetReportVersion(XDocument report);
        /// <summary>
        /// Metoda wyszukuje element główny znacznika reportu w raporcie i zwraca jego wartość atrybutu formType
        /// </summary>
        /// <param name="report">raport, z którego należy pobrać typ</param>
        /// <returns>Typu raportu</returns>
        string GetReportType(XDocument report);
    }
}
