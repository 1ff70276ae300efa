/*
 * Creates a new XML from creation parameters, restores those parameters from a file, checks for
 * and supplies missing ones, and reports whether an XDocument is signed.
 */
using PrilaDex.JPK_SF.Interfaces.DTO;
using System.Xml.Linq;

namespace PrilaDex.JPK_SF.Interfaces.Services
{
    public interface IJPK_SF_CreatorService
    {
        void CreateNewXML(JPK_SF_CreationParameters cp);

        JPK_SF_CreationParameters RestoreCreationParametersFromXml(string xmlFilePath);

        bool HasMissingParameters(IJPK_SF_DocumentContext docContext);

        void SupplementMissingParameters(JPK_SF_CreationParameters cp);

        bool IsXMLSigned(XDocument doc);
    }
}
