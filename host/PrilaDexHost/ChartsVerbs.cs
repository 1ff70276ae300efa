using System;
using System.IO;
using System.Text;
using System.Xml.Linq;
using PrilaDex.Charts;
using PrilaDex.Charts.ClientFacade;
using PrilaDex.Charts.Definitions;
using PrilaDex.Charts.UI;

namespace PrilaDexHost
{
    /// <summary>
    /// The list of saved charts as the accounting program opens it: its charts (a data set of the list, or the list's
    /// XML description) handed to the facade, the facade's events subscribed; each request is printed, a removal or a
    /// change is answered with success.
    /// </summary>
    static class ChartsVerbs
    {
        [Verb("charts-list", "FILE")]
        static int ChartsList(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: charts-list FILE (a data set XML of table lista, or a ChartListDescription XML)");
                return 2;
            }
            ChartListData data;
            if (XDocument.Load(args[0]).Root.Name.LocalName == "ChartListDescription")
                data = new ChartListData(null, new MemoryStream(File.ReadAllBytes(args[0])));
            else
            {
                var set = new eldelorDataSet();
                set.ReadXml(args[0]);
                data = new ChartListData(set, null);
            }
            var session = new AppSessionData(true, Environment.UserName, "ERP", "Firma", "PrilaDex", "1.0") { IsDialog = true };

            ChartListClientFacade.RunChart += (s, e) => Console.WriteLine("run-chart id=" + e.ID);
            ChartListClientFacade.RunChartForAll += (s, e) => Console.WriteLine("run-chart-for-all id=" + e.ID);
            ChartListClientFacade.RemoveChartDefinition += (s, e) =>
            {
                Console.WriteLine("remove-chart id=" + e.ID);
                return new SaveChartDataResult { Status = BaseOperationStatus.Successfull };
            };
            ChartListClientFacade.SaveChangeChartDefinition += (s, e) =>
            {
                Console.WriteLine("save-change id=" + e.ID + " field=" + e.NazwaZmienionegoPola);
                Console.WriteLine(Encoding.UTF8.GetString(e.XmlData.ToArray()));
                return new SaveChartDataResult { Status = BaseOperationStatus.Successfull };
            };

            using (var form = ChartListClientFacade.ShowChartsList(null, data, session, null))
                Console.WriteLine("charts-list: closed");
            return 0;
        }
    }
}
