/*
 * One archived file as the server lists it: its id, name, size, whether its content still exists,
 * creation time, history entries, groups and tag labels.
 */
using PrilaDex.Puchatek.AppClient.Groups;
using System;

namespace PrilaDex.Puchatek.AppClient.Archives
{
    public class ArchiveItem
    {
        public Guid ArchiveUUID { get; set; }
        public string fileName { get; set; }
        public int Size { get; set; }
        public Boolean FileExists { get; set; }
        public DateTime CreationDate { get; set; }
        public History[] History { get; set; }
        public GroupInfo[] Groups { get; set; }
        public Taglabel[] TagLabels { get; set; }
    }
}
