/*
 * Pairs a DataSet with a MemoryStream description, both kept exactly as passed in.
 */
using System.Data;
using System.IO;

namespace PrilaDex.Charts
{
    // wysyłany z Systemu
    public class ChartData
    {
        public DataSet Data { get; set;  }
        public MemoryStream Description { get; set; }

        public ChartData(DataSet ds, MemoryStream ms)
        {
            Data = ds;
            Description = ms;
        }
    }

}
