using System.IO;
using System.Xml.Serialization;
using PrilaDex.Company.Interfaces.DTO;
using PrilaDex.Company.Interfaces.Services;

namespace PrilaDexHost
{
    /// <summary>
    /// The company card that the accounting program hands to the JPK parts (009 reads it through
    /// ICompanyDataService). Here it is a small XML file of CompanyData; no file means no company
    /// is open.
    /// </summary>
    class CompanyCard : ICompanyDataService
    {
        readonly string path;

        public CompanyCard(string path)
        {
            this.path = path;
        }

        public CompanyData GetCompanyData()
        {
            if (!File.Exists(path))
                return null;
            using (var stream = File.OpenRead(path))
                return (CompanyData)new XmlSerializer(typeof(CompanyData)).Deserialize(stream);
        }
    }
}
