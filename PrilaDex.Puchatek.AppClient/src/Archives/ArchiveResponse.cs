/*
 * A page of archive items in Data, with the record count given in Records.
 */
namespace PrilaDex.Puchatek.AppClient.Archives
{
    public class ArchiveResponse
    {
        public int Records { get; set; }

        public ArchiveItem[] Data { get; set; }
    }
}
