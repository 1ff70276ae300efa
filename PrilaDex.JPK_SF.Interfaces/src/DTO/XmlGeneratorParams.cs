using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PrilaDex.JPK_SF.Interfaces.DTO
{
    /// <summary>
    /// Parametry potrzebne dla wygenerowania przykladowego pliku XML dla wskazanego pliku Schema
    /// </summary>
    [Serializable()]
    public class XmlGeneratorParams
    {
        /// <summary>
        /// Upper bound used when generating repeated elements for a sample file.
        /// </summary>
        public int MaxThreshold { get; set; }

        /// <summary>
        /// Defaults to 1, so optional elements are analysed only one level deep unless the schema's
        /// parameters raise it.
        /// </summary>
        public int OptionalAnalyzeMaxDepth { get; set; } = 1;

        public int ListLength { get; set; }

        /// <summary>
        /// Optional elements in this list are included whatever their depth, overriding
        /// OptionalAnalyzeMaxDepth.
        /// </summary>
        public List<string> OptionalElementsIndependentOfDepth { get; set; } = new List<string>();

        private List<ProposedValue> elementsProposedValues = new List<ProposedValue>();
        /// <summary>
        /// Lista wartości, które mają być używane w tym konkretnym rozszerzeniu (puste, badź wartosci domyslne)
        /// </summary>
        public List<ProposedValue> ElementsProposedValues
        {
            // Read-only reference: callers add to the list itself, and it is never replaced.
            get { return elementsProposedValues; }
        }

        private List<string> doNotProcessElements = new List<string>();
        /// <summary>
        /// Lista elementow ktore nie powinny być uwzględniane podczas generowania przykladowego pliku XML
        /// </summary>
        public List<string> DoNotProcessElements
        {
            // Read-only reference, like the other generator lists; fill it in place.
            get { return doNotProcessElements; }
        }

        private List<ElementChoice> choiceElements = new List<ElementChoice>();
        /// <summary>
        /// Lista elementów (choice) do których nie należy wchodzić podczas generowania przykładowego pliku XML
        /// </summary>
        public List<ElementChoice> ChoiceElements
        {
            get { return choiceElements; }
        }

        private List<MultipleElement> elementThresholds = new List<MultipleElement>();
        /// <summary>
        /// Lista elementów (multiple) i jego powielenie 
        /// </summary>
        public List<MultipleElement> ElementThresholds
        {
            get { return elementThresholds; }
        }

        public string RootElement { get; set; }

        public List<SchemaLocation> SchemaLocations { get; set; } = new List<SchemaLocation>(); //<SchemaLocation Schema="http://www.w3.org/2001/XMLSchema-instance" Location="http://jpk.mf.gov.pl/wzor/2013/03/13/1303/Schemat_VAT_v1-1.xsd" />

        public List<SchemaNamespace> SchemaNamespaces { get; set; } = new List<SchemaNamespace>(); //<SchemaNamespace Prefix="kc_v1" Namespace="http://jpk.mf.gov.pl/wzor/2013/03/13/1303/" />

        public bool PeriodableCompany { get; set; }
    }

    /// <summary>
    /// Struktura trzyma nazwa elementu XMLa, ktory nalezy wypelnic proponowana wartością 
    /// </summary>
    [Serializable()]
    public class ProposedValue
    {
        [XmlAttribute()]
        public string Name { get; set; }

        [XmlAttribute()]
        public string Value { get; set; }
    }

    /// <summary>
    /// Struktura reprezentuje element typu Choice w pliku XSD
    /// </summary>
    [Serializable()]
    public class ElementChoice
    {
        public ElementChoice() { }

        /// <summary>
        /// SchemaParent lets the same choice be told apart when its Parent name occurs in more than
        /// one schema location.
        /// </summary>
        public ElementChoice(string parent, string group, string choice, string schemaParent)
        {
            Parent = parent;
            Group = group;
            Choice = choice;
            SchemaParent = schemaParent;
        }

        [XmlAttribute()]
        public string Parent { get; set; }

        [XmlAttribute()]
        public string Group { get; set; }

        [XmlAttribute()]
        public string Choice { get; set; }

        [XmlAttribute()]
        public string SchemaParent { get; set; }
    }

    /// <summary>
    /// Struktura reprezentuje element Multiple w pliku XSD
    /// </summary>
    [Serializable()]
    public class MultipleElement
    {
        public MultipleElement() { }

        /// <summary>
        /// Threshold is the number of copies of this element written to the sample file.
        /// </summary>
        public MultipleElement(string elementName, int threshold)
        {
            ElementName = elementName;
            Threshold = threshold;
        }

        [XmlAttribute()]
        public string ElementName { get; set; }

        [XmlAttribute()]
        public int Threshold { get; set; }
    }

    [Serializable()]
    public class SchemaLocation
    {
        [XmlAttribute()]
        public string Schema { get; set; }

        [XmlAttribute()]
        public string Location { get; set; }
    }

    [Serializable()]
    public class SchemaNamespace
    {
        [XmlAttribute()]
        public string Prefix { get; set; }

        [XmlAttribute()]
        public string Namespace { get; set; }
    }
}
