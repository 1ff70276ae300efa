/*
 * Kinds of worksheet table, main or attachment, with matching XML names.
 */
using System.Xml.Serialization;

namespace PrilaDex.JPK_SF.Interfaces.DTO
{
    public enum WorksheetTableType
    {
        [XmlEnum(Name = "Main")]
        Main,
        [XmlEnum(Name = "Attachment")]
        Attachment
    }
}
