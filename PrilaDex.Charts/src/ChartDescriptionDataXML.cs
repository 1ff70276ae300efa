using System.Xml.Serialization;
using System;
using System.Collections.Generic;

namespace PrilaDex.Charts
{
    /// <summary>
    /// Opis wyglądu wykresu
    /// </summary>
    [XmlRoot("ChartDescription")]
    public class ChartDescriptionDataXML
    {
        /// <summary>
        /// Wersja opisu
        /// </summary>
        [XmlElement("version")]
        public double Version { get; set;}

        /// <summary>
        /// Właściwości wykresu
        /// </summary>
        [XmlElement("ChartProperties")]
        public ChartProperties ChartProperties { get; set; }

        /// <summary>
        /// The filter element carries free object data plus a text description that the viewer
        /// shows.
        /// </summary>
        [XmlElement("AppFilter")]
        public AppFilter AppFilter{ get; set; }

        /// <summary>
        /// Określa informację jak ma zachowywać się wykres liniowy przy zmianie rozmiaru
        /// </summary>
        [XmlElement("LayoutSets")]
        public LayoutSets LayoutSets { get; set; }

        /// <summary>
        /// Every part is created up front so that a description built in code can be serialized,
        /// and its nested properties read, without null checks.
        /// </summary>
        public ChartDescriptionDataXML()
        {
            Version = 1.00;
            ChartProperties = new ChartProperties();
            AppFilter = new AppFilter();
            LayoutSets = new LayoutSets();
        }

    }

    /// <summary>
    /// Opis listy wykresów
    /// </summary>
    [XmlRoot("ChartListDescription")]
    public class ChartListDescription
    {
        /// <summary>
        /// Wersja opisu
        /// </summary>
        [XmlElement("version")]
        public double Version { get; set; }

        /// <summary>
        /// Właściwości wykresu
        /// </summary>
        [XmlElement("Charts")]
        public ChartList ChartsLists{ get; set; }

    }

    /// <summary>
    /// Lista
    /// </summary>
    public class ChartList
    {
        /// <summary>
        /// Each chart in the list is written as a repeated ChartProperties element directly under
        /// Charts, with no wrapping list element.
        /// </summary>
        [XmlElement("ChartProperties")]
        public List<ChartProperties> ChartDescriptionList { get; set; }

        public ChartList()
        {
            ChartDescriptionList = new List<ChartProperties>();
        }
    }

    /// <summary>
    /// Przechowuje informację o grupie użytkownika i określa czy użytkownik jest administratorem w podanej grupie
    /// </summary>
    public class GroupUser
    {
        /// <summary>
        /// The group number is the element text and the group name goes in the hint attribute.
        /// </summary>
        [XmlText()]
        public int Value { get; set; }

        [XmlAttribute("hint")]
        public string Name { get; set; }
    }
}
