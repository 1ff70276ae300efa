using System;

using System.IO;

namespace PrilaDex.Charts
{
    /// <summary>
    /// Opcje zapisu
    /// </summary>
    public enum SaveOption
    {
        /// <summary>
        /// Zapisuje zmiany bez wyświetlania komunikatu
        /// </summary>
        Save,

        /// <summary>
        /// Zapisuje jako nowa bez wyświetlania komunikatu
        /// </summary>
        SaveAsNew,

        /// <summary>
        /// Zapisuje jako nowa z wyświetlaniem komunikatu
        /// </summary>
        SavePredefinied
    }

    /// <summary>
    /// Argumenty do zapisu XML-a z opisem wykresu
    /// </summary>
    public class SaveChartDescriptionXmlDataEventArgs : SaveEventArgs
    {
        public MemoryStream DescriptionXmlData { get; set;  }

        /// <summary>
        /// SaveOption picks between overwriting, saving as new silently, and saving as new with a
        /// message.
        /// </summary>
        public SaveChartDescriptionXmlDataEventArgs(MemoryStream ms, SaveOption saveOption)
        {
            DescriptionXmlData = ms;
            SaveOption = saveOption;
        }

    }

    /// <summary>
    /// Argumenty do zapisu opisu wykresu
    /// </summary>
    public class SaveChartDescriptionDataEventArgs : SaveEventArgs
    {
        public ChartDescriptionData DescriptionData { get; set; }

        public SaveChartDescriptionDataEventArgs(ChartDescriptionData cdd, SaveOption saveOption)
        {
            DescriptionData = cdd;
            SaveOption = saveOption;
            
        }
    }

    /// <summary>
    /// Klasa reprezentująca dane dla usunięcia i uruchamiania wykresu
    /// </summary>
    public class ChartDataEventArgs : EventArgs
    {
        public string NazwaZmienionegoPola { get; set;}
        public MemoryStream XmlData { get; set; }
        public int ID { get; set;}

        /// <summary>
        /// An event built from XML data has ID 0, while one built from an id has null XmlData, so
        /// handlers can tell the two cases apart.
        /// </summary>
        public ChartDataEventArgs(MemoryStream cdd)
        {
            XmlData = cdd;
            ID = 0;
        }

        public ChartDataEventArgs(int id)
        {
            XmlData = null;
            ID = id;
        }
    }
}
