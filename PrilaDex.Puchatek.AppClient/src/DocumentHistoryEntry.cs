/*
 * One history event of a document as mapped from JSON, with the creator type and the entry type
 * read and written as enum names rather than numbers.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace PrilaDex.Puchatek.AppClient
{
    public class DocumentHistoryEntry
    {
        [JsonProperty(PropertyName = "EntryID")]
        public long EntryID { get; set; }

        [JsonProperty(PropertyName = "CreatedOn")]
        public DateTime CreatedOn { get; set; }

        [JsonProperty(PropertyName = "CreatedBy")]
        public string CreatedByLogin { get; set; }

        /// <summary>
        /// With StringEnumConverter, an unrecognised name in the JSON makes deserialization fail.
        /// </summary>
        [JsonProperty(PropertyName = "CreatorType")]
        [JsonConverter(typeof(StringEnumConverter))]
        public DocumentHistoryEntryCreator CreatedByType { get; set; }

        [JsonProperty(PropertyName = "Type")]
        [JsonConverter(typeof(StringEnumConverter))]
        public DocumentHistoryEntryType EntryType { get; set; }
    }
}
