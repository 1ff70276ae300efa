/*
 * XML-serializable company data for the drive: id, name and VAT number, all stored as strings.
 */
using System.Xml.Serialization;

namespace PrilaDex.PWF.Defs
{
    public class SDCompany
    {
        [XmlElement]
        public string CompanyId { get; set; }

        [XmlElement]
        public string CompanyName { get; set; }

        [XmlElement]
        public string CompanyVATNumber { get; set; }

        /// <summary>
        /// Name and VAT number start empty, but CompanyId stays null, so the serializer leaves it
        /// out of the XML until it is set.
        /// </summary>
        public SDCompany()
        {
            CompanyName = string.Empty;
            CompanyVATNumber = string.Empty;
        }
    }
}
