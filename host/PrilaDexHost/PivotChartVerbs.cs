using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using PrilaDex.Charts;
using PrilaDex.Charts.ClientFacade;
using PrilaDex.Charts.Definitions;

namespace PrilaDexHost
{
    /// <summary>
    /// The pivot grid with chart as the accounting program opens it: the data set of a statement and the chart's saved
    /// description handed to the facade, its save and undo events subscribed. A save writes the description XML to the
    /// description file (printed) and answers success; an undo answers with the last saved XML.
    /// </summary>
    static class PivotChartVerbs
    {
        [Verb("pivot-chart", "DATAFILE [DESCRIPTIONFILE]")]
        static int PivotChart(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: pivot-chart DATAFILE [DESCRIPTIONFILE] (a data set XML; the chart's description XML, written on save)");
                return 2;
            }
            var data = new DataSet();
            data.ReadXml(args[0]);
            string descriptionFile = Path.GetFullPath(args.Length > 1 ? args[1] : Path.ChangeExtension(args[0], ".chart.xml"));
            byte[] lastSaved = File.Exists(descriptionFile) ? File.ReadAllBytes(descriptionFile) : null;
            var session = new AppSessionData(true, Environment.UserName, "ERP", "Firma", "PrilaDex", "1.0", true);

            ChartsClientFacade.SaveChartDescriptionData += (s, e) =>
            {
                var xml = new MemoryStream();
                e.DescriptionXmlData.Seek(0, SeekOrigin.Begin);
                e.DescriptionXmlData.CopyTo(xml);
                lastSaved = xml.ToArray();
                File.WriteAllBytes(descriptionFile, lastSaved);
                Console.WriteLine("save " + e.SaveOption + ": " + descriptionFile);
                return new SaveChartDataResult { Status = BaseOperationStatus.Successfull };
            };
            ChartsClientFacade.UndoChangesChartDescriptionData += (s, e) =>
            {
                Console.WriteLine("undo " + e.GUID);
                return new UndoChangesChartDataResult
                {
                    Status = BaseOperationStatus.Successfull,
                    DescriptionXmlData = lastSaved == null ? null : new MemoryStream(lastSaved)
                };
            };

            var form = ChartsClientFacade.ShowPivotGridWithChart(null,
                new ChartData(data, lastSaved == null ? null : new MemoryStream(lastSaved)), session, null);
            if (form == null)
                return 1;
            form.FormClosed += (s, e) => Application.ExitThread();
            Application.Run();
            Console.WriteLine("pivot-chart: closed");
            return 0;
        }
    }
}
