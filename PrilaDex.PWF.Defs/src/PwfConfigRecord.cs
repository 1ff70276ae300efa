/*
 * Holds one row of the configuration table: owning company, creation and update timestamps, and
 * the configuration text.
 */
using System;

namespace PrilaDex.PWF.Defs
{
    /// <summary>
    /// Class to read/write configuration table PwfConfigW.
    /// </summary>
    public class PwfConfigRecord
    {
        public int Id { get; set; }

        /// <summary>
        /// Company ID.
        /// </summary>
        public int CompanyId { get; set; }

        /// <summary>
        /// Creation date of config record.
        /// </summary>
        public DateTime CreationDate { get; set; }

        /// <summary>
        /// Last modification date of config record.
        /// </summary>
        public DateTime UpdateDate { get; set; }

        /// <summary>
        /// Configuration in XML format.
        /// </summary>
        public string Configuration { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PwfConfigRecord" /> class.
        /// </summary>
        public PwfConfigRecord()
        {
            // A new record has Id and CompanyId 0 and both dates at MinValue. Configuration is
            // empty rather than null, so callers can use it without a null check.
            Id = 0;
            CompanyId = 0;
            CreationDate = DateTime.MinValue;
            UpdateDate = DateTime.MinValue;
            Configuration = string.Empty;
        }
    }
}
