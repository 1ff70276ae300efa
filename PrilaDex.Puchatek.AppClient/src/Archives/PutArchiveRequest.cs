/*
 * Describes a file to archive: its name, its size, the ids of its groups, the texts of its labels
 * and a force flag.
 */
using PrilaDex.Puchatek.AppClient.Groups;
using System;
using System.Collections.Generic;

namespace PrilaDex.Puchatek.AppClient.Archives
{
    public class PutArchiveRequest
    {
        public Boolean ForceArchive { get; set; }
        public List<int> Groups { get; set; }
        public List<string> Labels { get; set; }
        public string Name { get; set; }
        public int Size { get; set; }

        /// <summary>
        /// FilePath names the local file and is left out of the serialized JSON body.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string FilePath { get; set; }
    }
}
