/*
 * Holds an application filter for XML serialization: an arbitrary Data payload and a text
 * description. Assigning TextDescription does not replace the stored text. It splits the value
 * into lines and appends each one, followed by Environment.NewLine, to the text already held.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace PrilaDex.Charts
{
    public class AppFilter
    {
        [XmlElement("Data")]
        public object Data { get; set;}

        [XmlElement("TextDescription")]
        public string TextDescription 
        { 
            get
            {
                return textDescription;
            }
            set
            {
                StringReader tr = new StringReader(value);
                String line;
                do
                {
                    line = tr.ReadLine();
                    if (line != null)
                    {
                        // Example: assigning "a\r\nb" to an empty description stores "a", NewLine,
                        // "b", NewLine, and a second assignment of "c" then adds "c", NewLine
                        // after that.
                        this.textDescription = string.Format("{0}{1}{2}", textDescription, line, System.Environment.NewLine);
                    }

                } while (line != null);
            }
        }

        string textDescription = string.Empty;
    }
}
