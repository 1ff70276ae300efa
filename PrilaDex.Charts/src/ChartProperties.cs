using System;
using System.Xml.Serialization;

namespace PrilaDex.Charts
{
    /// <summary>
    /// Właściwości wykresu: the ChartProperties element of a chart description and one entry of the list of charts.
    /// The group and the owner are GroupUser values (number as text, name in the hint attribute), created here so
    /// that a caller may fill them at once.
    /// </summary>
    public class ChartProperties
    {
        public ChartProperties()
        {
            GroupID = new GroupUser();
            UserId = new GroupUser();
        }

        [XmlElement("Id")]
        public int Id { get; set; }

        [XmlElement("Guid")]
        public Guid Guid { get; set; }

        [XmlElement("Name")]
        public string Name { get; set; }

        [XmlElement("Description")]
        public string Description { get; set; }

        [XmlElement("Type")]
        public int Type { get; set; }

        [XmlElement("GroupID")]
        public GroupUser GroupID { get; set; }

        [XmlElement("UserId")]
        public GroupUser UserId { get; set; }

        [XmlElement("Active")]
        public bool Active { get; set; }

        [XmlElement("ShowFilter")]
        public bool ShowFilter { get; set; }

        [XmlElement("BuildIn")]
        public bool BuildIn { get; set; }

        [XmlElement("ReadOnly")]
        public bool ReadOnly { get; set; }

        [XmlElement("Private")]
        public bool Private { get; set; }
    }
}
