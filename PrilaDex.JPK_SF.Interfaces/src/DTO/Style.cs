/*
 * Describes a named cell style read from XML attributes: its alignments, a single font style and
 * the list of elements it applies to.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PrilaDex.JPK_SF.Interfaces.DTO
{
    [Serializable()]
    public class Style
    {
        [XmlAttribute()]
        public string Name { get; set; }

        [XmlAttribute()]
        public string HorizontalAlignment { get; set; }

        [XmlAttribute()]
        public string VerticalAlignment { get; set; }

        [XmlAttribute()]
        //Bold, Italic, Strikethrough, Underline
        public string FontStyle { get; set; }

        public bool IsBold()
        {
            // FontStyle holds one value, so at most one of these four checks is true; matching
            // ignores case, and a null FontStyle makes all of them false.
            return string.Equals(FontStyle, "Bold", StringComparison.InvariantCultureIgnoreCase);
        }

        public bool IsItalic()
        {
            return string.Equals(FontStyle, "Italic", StringComparison.InvariantCultureIgnoreCase);
        }

        public bool IsStrikethrough()
        {
            return string.Equals(FontStyle, "Strikethrough", StringComparison.InvariantCultureIgnoreCase);
        }

        public bool IsUnderline()
        {
            return string.Equals(FontStyle, "Underline", StringComparison.InvariantCultureIgnoreCase);
        }

        public List<string> Elements { get; set; } = new List<string>();
    }
}
