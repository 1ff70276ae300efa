/*
 * Pairs a DataSet with a MemoryStream of XML, both stored exactly as passed in.
 */
using System.Data;
using System.IO;

namespace PrilaDex.Charts
{
    // wysyłany z Systemu
    public class ChartListData
    {
        public DataSet Data { get; set; }
        public MemoryStream DataXML { get; set;  }

        public ChartListData(DataSet ds, MemoryStream ms)
        {
            Data = ds;
            DataXML = ms;
        }
    }
}
