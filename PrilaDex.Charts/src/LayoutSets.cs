/*
 * Defines XML-serializable containers: LayoutSets holds LayoutSet elements, and each LayoutSet
 * groups Layout elements under a ControlType attribute. Both constructors create empty lists, so
 * callers can Add without null checks.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PrilaDex.Charts
{
    public class LayoutSets
    {
        [XmlElement("LayoutSet")]
        public List<LayoutSet> LayoutSet { get; set;}

        public LayoutSets()
        {
            LayoutSet = new List<LayoutSet>();
        }
    }

    public class LayoutSet
    {
        [XmlElement("Layout")]
        public List<Layout> Layouts { get; set; }

        [XmlAttribute("ControlType")]
        public string ControlType { get; set; }

        public LayoutSet()
        {
            Layouts = new List<Layout>();
        }

        public LayoutSet(string name) : this()
        {
            ControlType = name;
        }
    }
}
