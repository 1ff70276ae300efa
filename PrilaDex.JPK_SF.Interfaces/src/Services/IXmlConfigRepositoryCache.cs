using PrilaDex.JPK_SF.Interfaces.Repositories;

namespace PrilaDex.JPK_SF.Interfaces.Services
{
    /// <summary>
    /// Interfejs dla repozytoriów konfiguracji XML-a
    /// </summary>
    public interface IXmlConfigRepositoryCache
    {
        /// <summary>
        /// Names given to Get are resolved against this folder.
        /// </summary>
        string XmlConfigDefaultPath { get; set; }

        /// <summary>
        /// Metoda służąca do wstrzykiwania zależności
        /// </summary>
        /// <param name="name">nazwa pliku konfigów</param>
        IXMLConfigRepository Get(string name);

        /// <summary>
        /// Metoda do zamykania repozytorium
        /// </summary>
        /// <param name="name">nazwa pliku</param>
        void Close(string name);

        /// <summary>
        /// Metoda zamyka wszystkie repozytoria
        /// </summary>
        void CloseAll();
    }
}
