using PrilaDex.JPK_SF.Interfaces.Repositories;

namespace PrilaDex.JPK_SF.Interfaces.Services
{
    /// <summary>
    /// Interfejs ma za zadanie dostarczyć informacji czy należy przekierować szukane informacje o składni XMLa do innego pliku.
    /// Jeśli tak, to w jaki sposób?
    /// </summary>
    public interface IXmlConfigRedirectionService
    {
        /// <summary>
        /// Returns true when a redirection applies; it then replaces the repository and element to
        /// be used.
        /// </summary>
        bool GetRedirection(string xmlPath, ref IXMLConfigRepository configRepository, ref string redirectedElement);
    }
}
