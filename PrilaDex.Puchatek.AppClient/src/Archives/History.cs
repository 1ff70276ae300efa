/*
 * One entry in an archived file's history: when and by whom an archive operation happened, and the
 * tag labels, groups and document id it involved.
 */
using System;

namespace PrilaDex.Puchatek.AppClient.Archives
{
    public class History
    {
        public DateTime CreatedOn { get; set; }
        public string CreatedBy { get; set; }
        public string ArchiveOperationType { get; set; }
        public object[] DocumentHistory { get; set; }
        public string[] TagLabels { get; set; }
        public string[] Groups { get; set; }
        public object DocumentUUID { get; set; }
    }
}
