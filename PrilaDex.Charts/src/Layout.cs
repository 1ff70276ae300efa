using System.Xml.Linq;
using System.Xml.Serialization;

namespace PrilaDex.Charts
{
    /// <summary>
    /// One saved layout of a control: its name, whether it is the set's default, and the layout XML that the control
    /// wrote, kept as the Layout element's child.
    /// </summary>
    public class Layout
    {
        public Layout()
        {
        }

        /// <summary>A new layout starts with an empty layout element, so its XML can be read before a control saves one.</summary>
        public Layout(string name, bool isDefault)
        {
            Name = name;
            IsDefault = isDefault;
            Value = new XElement("Layout");
        }

        [XmlAttribute("Name")]
        public string Name { get; set; }

        [XmlAttribute("IsDefault")]
        public bool IsDefault { get; set; }

        [XmlAnyElement]
        public XElement Value { get; set; }
    }
}
