/*
 * A payment package's document quota from JSON: documents used against an optional limit, an
 * optional expiry date and a bonus-package flag.
 */
using Newtonsoft.Json;
using System;

namespace PrilaDex.Puchatek.AppClient
{
    public class PaymentPackage
    {
        [JsonProperty(PropertyName = "ValidTo")]
        public DateTime? ValidTo { get; set; }

        [JsonProperty(PropertyName = "DocumentsUsed")]
        public int DocumentsUsed { get; set; }

        [JsonProperty(PropertyName = "DocumentsLimit")]
        public int ? DocumentsLimit { get; set; }

        [JsonProperty(PropertyName = "IsBonusPackage")]
        public bool IsBonusPackage { get; set; }
    }
}
