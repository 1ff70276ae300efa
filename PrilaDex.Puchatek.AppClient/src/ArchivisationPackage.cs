using Newtonsoft.Json;
using System;

namespace PrilaDex.Puchatek.AppClient
{
    public class ArchivisationPackage
    {
        /// <summary>
        /// ValidTo - package valid to date
        /// </summary>
        [JsonProperty("ValidTo")]
        public DateTime ValidTo { get; set; }

        /// <summary>
        /// SpaceLimit - package space limit in megabytes
        /// </summary>
        [JsonProperty("SpaceLimit")]
        public decimal ? SpaceLimitMB { get; set; }

        /// <summary>
        /// SpaceUsed - used package space in megabytes
        /// </summary>
        [JsonProperty("SpaceUsed")]
        public decimal SpaceUsedMB { get; set; }
    }
}
