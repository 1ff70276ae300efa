/*
 * Pairs a VAT number and date with a VatStatus; the JsonProperty attributes name each JSON field
 * explicitly, using the same names as the properties.
 */
using System;
using Newtonsoft.Json;

namespace PrilaDex.Lorvomex.Online.Services.Client.DTO
{    
    public class VatInfo
    {
        public VatInfo(string vatNumber, DateTime date, VatStatus status)
        {
            VatNumber = vatNumber;
            Date = date;
            VatStatus = status;
        }
        [JsonProperty(PropertyName = "VatNumber")]
        public string VatNumber { get; set; }
        [JsonProperty(PropertyName = "VatStatus")]
        public VatStatus VatStatus { get; set; }
        [JsonProperty(PropertyName = "Date")]
        public DateTime Date { get; set; }
    }
}
