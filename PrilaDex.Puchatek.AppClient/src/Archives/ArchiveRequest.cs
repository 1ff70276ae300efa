/*
 * A search filter for archive listings, serialized with Newtonsoft.Json. The constructor fills in
 * defaults: page 0 of 10 files that still exist, created from 2001 up to a day ahead, sorted by
 * CreationDate in descending order. Phrase carries free text plus the areas it applies to.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;

namespace PrilaDex.Puchatek.AppClient.Archives
{
    public class ArchiveRequest
    {
        public ArchiveRequest()
        {
            // ArchiveTypes, Nip and SortBy are not set here, so they stay null, while FileName
            // starts as an empty string.
            FileName = "";
            From = new DateTime(2001, 1, 1);
            // The bound is fixed when the object is built, one day past the local time, so files
            // created later that same day still fall inside the range.
            To = DateTime.Now.AddDays(1);
            FileExists = true;
            Phrase = null;
            Page = 0;
            PageLen = 10;
            ArchiveSort = "CreationDate";
            SortDir = "desc";
            ContractorPhrase = null;
            ClientTypes = null;
            Statuses = null;
            LabelText = null;
            DocumentUUID = null;
        }

        public string ArchiveSort { get; set; }
        public string[] ArchiveTypes { get; set; }
        public string[] ClientTypes { get; set; }
        public string ContractorPhrase { get; set; }
        public string DocumentUUID { get; set; }
        public Boolean? FileExists { get; set; }
        public string FileName { get; set; }
        public DateTime From { get; set; }
        public string LabelText { get; set; }
        public string Nip { get; set; }
        public int Page { get; set; }
        public int PageLen { get; set; }
        public Phrase Phrase { get; set; }
        public string SortBy { get; set; }
        public string SortDir { get; set; }
        public string[] Statuses { get; set; }
        public DateTime To { get; set; }
    }

    public class Phrase
    {
        public string Text { get; set; }

        /// <summary>
        /// Each PhraseArea in the list goes to JSON as its enum member name rather than its number.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("SearchVariants", ItemConverterType = typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public List<PhraseArea> SearchVariants { get; set; }
    }
}
