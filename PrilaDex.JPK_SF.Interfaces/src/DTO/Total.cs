/*
 * Defines a total computed with a named function and format over a list of TDef entries, each
 * naming a column and a value.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PrilaDex.JPK_SF.Interfaces.DTO
{
    [Serializable()]
    public class Total
    {
        [XmlAttribute()]
        public string Function { get; set; }

        [XmlAttribute()]
        public string Format { get; set; }

        public List<TDef> Elements { get; set; } = new List<TDef>();
    }

    /// <summary>
    /// Klasa definiuje odwołanie komórki arkusza oraz typ obliczenia
    /// </summary>
    [Serializable()]
    public class TDef
    {
        [XmlAttribute()]
        public string Column { get; set; }

        [XmlAttribute()]
        public string Value { get; set; }
    }
}
