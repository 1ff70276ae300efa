/*
 * Describes one document exchanged between a sender and an optional recipient, including its
 * status and history, for JSON mapping. ToString output comes from a static delegate shared by all
 * instances and falls back to the type name when none is set.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;

namespace PrilaDex.Puchatek.AppClient
{
    public class DocumentMetadata
    {
        public Guid UUID { get; set; }

        public string Name { get; set; }

        public int Size { get; set; }

        public Guid SenderUUID { get; set; }

        public string SenderNIP { get; set; }

        public string SenderFriendlyName { get; set; }

        public bool SenderHasConfirmedAccount { get; set; }

        public Guid? RecipientUUID { get; set; }

        public string RecipientNIP { get; set; }

        public string RecipientFriendlyName { get; set; }

        public string RecipientEmail { get; set; }

        public bool DownloadedByForte { get; set; }

        public bool IsArchived { get; set; }

        /// <summary>
        /// The JSON field is named DocumentStatus and holds the enum name.
        /// </summary>
        [JsonProperty("DocumentStatus")]
        [JsonConverter(typeof(StringEnumConverter))]
        public DocumentStatus Status { get; set; }

        public List<DocumentHistoryEntry> History { get; set; }

        public string AdditionalNote { get; set; }

        public string RejectionReason { get; set; }

        /// <summary>
        /// Static, so assigning it changes the ToString output of every instance in the process.
        /// </summary>
        public static ToStringDelegate ToStringDelegate { get; set; }

        public override string ToString()
        {
            if (ToStringDelegate != null)
                return ToStringDelegate.Invoke(this);
            return base.ToString();
        }
    }
}
