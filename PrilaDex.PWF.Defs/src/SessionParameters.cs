/*
 * Session context sent as XML: session and company identity, company address and contact details,
 * the user's login and rights, signing credentials, the host window handle and the file-exchange
 * directory. All members are plain serialized properties with no defaults. Unset strings stay null
 * and are left out of the XML, while numbers and flags read 0 and false. The password inside
 * EdsInfo goes through EdsCredentials.SecPassword, so it appears encrypted in the XML.
 */
using System.Xml.Serialization;

namespace PrilaDex.PWF.Defs
{
    /// <summary>
    /// Each element takes its property's name, because no XmlElement sets an ElementName. Renaming
    /// a property changes the XML, and values written under the old name are no longer read back.
    /// </summary>
    public class SessionParameters
    {
        /// <summary>
        /// A missing SessionId element leaves the value at 0.
        /// </summary>
        [XmlElement]
        public int SessionId { get; set; }

        /// <summary>
        /// Drive uses the additional functionality (search of files /getting files) 
        /// </summary>
        [XmlElement]
        public bool SageDriveExtendedFunctionality { get; set; }
        
        /// <summary>
        /// Name of the module that runs PWF. It`s need get connection string.
        /// </summary>
        [XmlElement]
        public string ModuleName { get; set; }

        /// <summary>
        /// Current company ID.
        /// </summary>
        [XmlElement]
        public int CompanyId { get; set; }

        /// <summary>
        /// Current company name.
        /// </summary>
        [XmlElement]
        public string CompanyName { get; set; }

        /// <summary>
        /// Current company NIP.
        /// </summary>
        [XmlElement]
        public string CompanyVATNumber { get; set; }
        
        /// <summary>
        /// Current user login.
        /// </summary>
        [XmlElement]
        public string UserLogin { get; set; }
        
        /// <summary>
        /// Parameters to sign data.
        /// </summary>
        [XmlElement]
        public EdsCredentials EdsInfo { get; set; }

        /// <summary>
        /// Descriptor of main window of EXE file loging PWF.
        /// </summary>
        [XmlElement]
        public int AppWindowHandle { get; set; }
        
        /// <summary>
        /// Directory for exchange of files between PWF and SDriveOffline.
        /// </summary>
        [XmlElement]
        public string ExchangeFilesDirectory { get; set; }

        /// <summary>
        /// Identity number Regon for company which run Sage Drive
        /// </summary>
        [XmlElement]
        public string CompanyREGON { get; set; }

        /// <summary>
        /// National Court Register KRS of the account-keeping unit.
        /// </summary>
        [XmlElement]
        public string CompanyKRS { get; set; }

        /// <summary>
        /// Company city.
        /// </summary>
        [XmlElement]
        public string CompanyCity { get; set; }

        /// <summary>
        /// Company street.
        /// </summary>
        [XmlElement]
        public string CompanyStreet { get; set; }

        /// <summary>
        /// Company street number.
        /// </summary>
        [XmlElement]
        public string CompanyStreetNo { get; set; }

        /// <summary>
        /// Company flat number
        /// </summary>
        [XmlElement]
        public string CompanyFlatNo { get; set; }

        /// <summary>
        /// Company post code.
        /// </summary>
        [XmlElement]
        public string CompanyPostCode { get; set; }

        /// <summary>
        /// Company phone number.
        /// </summary>
        [XmlElement]
        public string CompanyPhone { get; set; }

        /// <summary>
        /// Company email.
        /// </summary>
        [XmlElement]
        public string CompanyEmail { get; set; }

        /// <summary>
        /// Serial number of Sage ID licence initialized on client.
        /// </summary>
        [XmlElement]
        public string SageSerialNumber { get; set; }

        /// <summary>
        /// Current user rights. If 'false' - user has no any rights directly. 
        /// </summary>
        [XmlElement]
        public bool UserRights { get; set; }
    }
}
