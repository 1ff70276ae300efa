/*
 * Serializable map from schema element names to UI names, covering single elements, choice groups
 * that list several schema names under one UI name, and editor elements. The map constructor
 * starts all three with empty lists rather than null.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PrilaDex.JPK_SF.Interfaces.DTO
{
    [Serializable]
    public class JPK_SFUINamesMap
    {
        public List<MapSingleElement> SingleElements { get; set; }

        public List<MapChoiceElement> GroupElements { get; set; }

        public List<MapSingleElement> EditorElements { get; set; }

        public JPK_SFUINamesMap()
        {
            this.SingleElements = new List<MapSingleElement>();
            this.GroupElements = new List<MapChoiceElement>();
            this.EditorElements = new List<MapSingleElement>();
        }
    }

    [Serializable]
    public class MapSingleElement
    {
        /// <summary>
        /// These properties serialize as XML attributes rather than as child elements.
        /// </summary>
        [XmlAttribute]
        public string SchemaElementName { get; set; }

        [XmlAttribute]
        public string UIElementName { get; set; }

        [XmlAttribute]
        public string UIElementNameMulti { get; set; }


        [XmlAttribute]
        public bool MainTitle { get; set; }


        [XmlAttribute]
        public bool Default { get; set; }


        /// <summary>
        /// By default both flags are false and the multi name is empty rather than null.
        /// </summary>
        public MapSingleElement()
        {
            this.MainTitle = false;
            this.Default = false;
            this.UIElementNameMulti = String.Empty;
        }

    }

    [Serializable]
    public class MapChoiceElement
    {
        /// <summary>
        /// Each name serializes as a ChoiceElement item inside the list element.
        /// </summary>
        [XmlArrayItem(ElementName="ChoiceElement")]
        public List<String> ChoiceSchemaElementNames { get; set; }

        [XmlAttribute]
        public string UIElementName { get; set; }

        public MapChoiceElement()
        {
            this.ChoiceSchemaElementNames = new List<string>();

        }

    }
}
