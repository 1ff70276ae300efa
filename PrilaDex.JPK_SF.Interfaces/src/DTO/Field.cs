/*
 * Describes one form field read from XML attributes: the header and editor positions and styles,
 * the editor type and formula, and the XML elements the field maps to. Texts and data live in a
 * private dictionary, keyed by XmlElement for the main value and by XmlContentElement for
 * attachment content. SetValue and SetContent write entries, EditorText and Content read them or
 * change their text, and GetValues inverts the map by data object.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PrilaDex.JPK_SF.Interfaces.DTO
{
    [Serializable()]
    public class Field
    {
        /// <summary>
        /// A new field is a required, empty string editor with the standard styles until XML
        /// attributes override them.
        /// </summary>
        public Field()
        {
            HeaderStyle = "Sage Header Field Style";
            EditorStyle = "Sage Field Style";
            EditorDataType = "System.String";
            Obligatory = true;
            IsEmpty = true;
        }

        [XmlAttribute()]
        public string XmlElement { get; set; }

        [XmlAttribute()]
        public string HeaderPosition { get; set; }

        [XmlAttribute()]
        public string HeaderStyle { get; set; }

        [XmlAttribute()]
        public string HeaderText { get; set; }

        [XmlAttribute()]
        public string EditorPosition { get; set; }

        [XmlAttribute()]
        public string EditorStyle { get; set; }

        [XmlAttribute()]
        public string EditorDataType { get; set; }

        [XmlAttribute()]
        public string EditorFormula { get; set; }

        [XmlAttribute()]
        public bool Obligatory { get; set; }

        [XmlAttribute()]
        public string XmlContentElement { get; set; }

        public Type GetFieldType()
        {
            // Type.GetType returns null for a name it cannot resolve.
            return Type.GetType(EditorDataType);
        }

        public bool IsAttachment()
        {
            return !string.IsNullOrEmpty(XmlContentElement);
        }

        public bool HasHeader()
        {
            return !string.IsNullOrEmpty(HeaderPosition);
        }

        public bool HasEditor()
        {
            return !string.IsNullOrEmpty(EditorPosition) && !string.IsNullOrEmpty(EditorDataType);
        }

        public bool IsEmpty { get; set; }

        public string EditorText
        {
            get
            {
                // Returns an empty string until SetValue stores an entry with non-null data;
                // XmlElement must be non-null, as it is used as a dictionary key.
                if (!Values.ContainsKey(XmlElement))
                    return string.Empty;
                return Values[XmlElement].Item1;
            }
            set
            {
                // Only the text changes and the data object is kept; without an entry the value is
                // dropped.
                if (Values.ContainsKey(XmlElement))
                {
                    Tuple<string, object> current = Values[XmlElement];
                    Values[XmlElement] = new Tuple<string, object>(value, current.Item2);
                }
            }
        }

        public string Content
        {
            get
            {
                if (!Values.ContainsKey(XmlContentElement))
                    return string.Empty;
                return Values[XmlContentElement].Item1;
            }
            set
            {
                if (Values.ContainsKey(XmlContentElement))
                {
                    Tuple<string, object> current = Values[XmlContentElement];
                    Values[XmlContentElement] = new Tuple<string, object>(value, current.Item2);
                }
            }
        }

        public void SetValue(string header, string editor, object data)
        {
            // Keeps the first non-empty header. With null data nothing is stored, so SetValue("H",
            // "x", null) on a new field clears IsEmpty, yet EditorText stays empty.
            IsEmpty = false;
            if (string.IsNullOrEmpty(HeaderText))
                HeaderText = header;
            if (data != null)
                Values[XmlElement] = new Tuple<string, object>(editor, data);
        }

        public void SetContent(string content, object data)
        {
            // Unlike SetValue, this stores the entry even when data is null.
            Values[XmlContentElement] = new Tuple<string, object>(content, data);
        }

        public Dictionary<object, string> GetValues()
        {
            Dictionary<object, string> result = new Dictionary<object, string>();
            // If the main and content entries share one data object, only one text survives.
            foreach (KeyValuePair<string, Tuple<string, object>> entry in Values)
            {
                result[entry.Value.Item2] = entry.Value.Item1;
            }
            return result;
        }

        private Dictionary<string, Tuple<string, object>> Values = new Dictionary<string, Tuple<string, object>>();
    }
}
