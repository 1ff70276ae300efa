/*
 * Carries a file name, repository path, module name and company data, and turns the whole object
 * into one Base64 string and back. EncodeToString serializes the instance to XML with
 * XmlSerializer, takes the UTF-8 bytes and Base64-encodes them. DecodeFromString undoes those
 * steps in reverse order and copies the deserialized values onto the current instance instead of
 * returning a new one.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace PrilaDex.JPK_SF.Interfaces.DTO
{
    [Serializable]
    public class JPK_V7Parameters
    {
        public string FileName
        {
            get;
            set;
        }

        public string RepositoryPath
        {
            get;
            set;
        }

        public string ModuleName
        {
            get;
            set;
        }

        /// <summary>
        /// Starts as a fresh CompanyData, so a new instance never has it null.
        /// </summary>
        public CompanyData CompanyData
        {
            get;
            set;
        } = new CompanyData();

        public void DecodeFromString(string str)
        {
            using (var reader = new StringReader(Base64Decode(str)))
            {
                var mySerializer = new XmlSerializer(typeof(JPK_V7Parameters));
                object obj = mySerializer.Deserialize(reader);
                this.CopyFrom(obj as JPK_V7Parameters);
            }
        }

        private void CopyFrom(JPK_V7Parameters source)
        {
            this.FileName = source.FileName;
            this.RepositoryPath = source.RepositoryPath;
            this.ModuleName = source.ModuleName;
            // Builds a new CompanyData from the source's value instead of keeping the deserialized
            // object.
            this.CompanyData = new CompanyData(source.CompanyData);
        }

        public string EncodeToString()
        {
            using (var writer = new StringWriter())
            {
                var mySerializer = new XmlSerializer(typeof(JPK_V7Parameters));
                mySerializer.Serialize(writer, this);
                return Base64Encode(writer.ToString());
            }
        }

        private string Base64Encode(string plainText)
        {
            byte[] plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
            return Convert.ToBase64String(plainTextBytes);
        }

        private string Base64Decode(string base64EncodedData)
        {
            // Convert.FromBase64String throws FormatException when the input is not valid Base64.
            byte[] base64EncodedBytes = Convert.FromBase64String(base64EncodedData);
            return Encoding.UTF8.GetString(base64EncodedBytes);
        }
    }
}
