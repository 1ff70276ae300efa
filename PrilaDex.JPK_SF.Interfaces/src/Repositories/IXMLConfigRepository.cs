/*
 * Declares access to one XML configuration document: open, attach, detach, save and close it; read
 * or set elements and their values by a path string; and read or write objects of a given type at
 * such a path.
 */
using System.Xml.Linq;

namespace PrilaDex.JPK_SF.Interfaces.Repositories
{
    public interface IXMLConfigRepository
    {
        XDocument XDoc { get; }

        XNamespace Ns { get; set; }

        void OpenXMLFile(string xmlFilePath);
        void AttachXDocument(XDocument xDoc);
        void DetachXDocument();
        void SaveXMLFile();

        /// <summary>
        /// Metoda zwalnia zasoby w pamieci (Safe) i zapisuje plik (Unsafe)
        /// </summary>
        void CloseXMLFile();

        XElement GetElement(string xPath);
        XElement SetElement(string xPath, XElement xElem);
        XElement SetElement(string xPath, string text);
        XElement SetElementValue(string xPath, string text);
        T GetObject<T>(string xPath);
        void SetObject<T>(string xPath, T obj);
    }
}
