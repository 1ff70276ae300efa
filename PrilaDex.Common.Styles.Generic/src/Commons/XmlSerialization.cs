/*
 * Deep-copies an object by serialising it to XML in a memory stream and reading it back, so the
 * copy holds only what XmlSerializer writes for T.
 */
using System.IO;
using System.Xml.Serialization;

namespace PrilaDex.Common.Styles.Generic.Commons
{
    public static class XmlSerialization
    {
        public static T DeepCopy<T>(T obj)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                XmlSerializer x = new XmlSerializer(typeof(T));
                x.Serialize(stream, obj);
                // Rewinds the stream so Deserialize reads what was just written from its start.
                stream.Position = 0;
                return (T)x.Deserialize(stream);
            }
        }
    }

}
