/*
 * Holds company and certificate login data for signing and makes it XML-serializable. The password
 * is kept in memory as a SecureString that is excluded from XML. SecPassword is written in its
 * place under the element name Password: it encrypts through CryptoTool on write and decrypts back
 * into the SecureString via SetPassword on read. Every constructor goes through SetPassword, so
 * Password is not null right after construction.
 */
using System.Security;
using System.Xml.Serialization;

namespace PrilaDex.PWF.Defs
{
    public class EdsCredentials
    {
        /// <summary>
        /// Name of the company which signing information.
        /// Company name which will be sended to SIG config as:
        /// Podatnik/NazwaPelna
        /// and should corespond with information in .cer certificate
        /// </summary>
        [XmlElement]
        public string CompanyName { get; set; }

        /// <summary>
        /// User name for certificate which signing information. - wymagane zaawansowane podpisywanie
        /// User name which will be sended to SIG config as:
        /// Autoryzacja/IdWew
        /// and should correspond to the current certificate
        /// </summary>
        [XmlElement]
        public string UserName { get; set; }

        /// <summary>
        /// Password for certificate which signing information. - wymagane zaawansowane podpisywanie
        /// Password which will be sended to SIG config as:
        /// Autoryzacja/DaneWewAutoryzacji/EncryptionMethod
        /// and should correspond to the current certificate
        /// </summary>
        [XmlIgnore]
        public SecureString Password { get; set; }

        /// <summary>
        /// Exists only for XML serialization. Reading it yields ciphertext that only
        /// CryptoTool.decrypt can turn back into text.
        /// </summary>
        [XmlElement(ElementName = "Password")]
        public byte[] SecPassword
        {
            get
            {
                byte[] arr = new byte[0];

                // A null Password serializes as an empty array, which the setter maps back to
                // null, so null survives a round trip.
                if (Password == null)
                    return arr;

                // Each read copies the secret into a plain string and encrypts it again; nothing
                // is cached.
                return CryptoTool.encrypt(Password.ConvertToUnsecureString());
            }
            set
            {
                // Null or empty bytes clear Password to null. Any other value must be CryptoTool
                // output, or decrypt throws.
                if (value == null || value.Length == 0)
                    Password = null;
                else
                    SetPassword(CryptoTool.decrypt(value));
            }
        }

        /// <summary>
        /// Parameterless constructor needed by XmlSerializer; it leaves Password as an empty,
        /// non-null SecureString.
        /// </summary>
        public EdsCredentials() : this(string.Empty, string.Empty, string.Empty) { }


        /// <summary>
        /// Initializes a new instance of the <see cref="EdsCredentials" /> class.
        /// </summary>
        /// <param name="companyname">Name of the company.</param>
        /// <param name="userName">User name.</param>
        /// <param name="password">The password.</param>
        public EdsCredentials(string companyname, string userName, string password)
        {
            CompanyName = companyname;
            UserName = userName;
            SetPassword(password);
        }

        /// <summary>
        /// Clears and refills the existing SecureString instead of replacing it, so every holder of
        /// that instance sees the new value. For example, after "xyz" then "ab", Password contains
        /// just a and b.
        /// </summary>
        public void SetPassword(string password)
        {
            if (Password == null)
            {
                Password = new SecureString();
            }
            else
            {
                Password.Clear();
            }

            foreach(char c in password)
                Password.AppendChar(c);
        }

    }
}
