/*
 * Records one recently used file: when it was accessed, the company it belongs to, its name and
 * its path.
 */
using System;
using System.Xml.Serialization;

namespace PrilaDex.JPK_SF.Interfaces.DTO
{
    public class LRUFile
    {
        public DateTime AccessDate
        {
            get;
            set;
        }

        public string CompanyName
        {
            get;
            set;
        }

        public string FileName
        {
            get;
            set;
        }

        public string FilePath
        {
            get;
            set;
        }

        public LRUFile(string accessDate, string companyName, string fileName, string filePath)
        {
            DateTime parsedAccessDate = DateTime.Now;
            // When TryParse fails it sets the out value to DateTime's default and the assignment
            // is skipped, so AccessDate stays at DateTime.MinValue, not the current time.
            if (DateTime.TryParse(accessDate, out parsedAccessDate))
            {
                this.AccessDate = parsedAccessDate;

            }

            this.CompanyName = companyName;
            this.FileName = fileName;
            this.FilePath = filePath;
        }
    }
}
