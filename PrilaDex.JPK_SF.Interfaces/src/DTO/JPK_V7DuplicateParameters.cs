/*
 * Holds the values for a duplicate operation: a key, a replacement key, and two string lists of
 * key elements and element headers. It only stores them.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

namespace PrilaDex.JPK_SF.Interfaces.DTO
{
    public class JPK_V7DuplicateParameters
    {
        public string Key 
        { 
            get; 
            set;
        }
        public string NewKey 
        { 
            get; 
            set;
        }
        public List<string> KeyElements
        { 
            get; 
            set; 
        }
        public List<string> ElementHeaders
        { 
            get;
            set;
        }

        /// <summary>
        /// Stores the given list references as they are, without copying them.
        /// </summary>
        public JPK_V7DuplicateParameters(string key, string newKey, List<string> keyElements,List<string> elementHeaders)
        {
            this.Key = key;
            this.NewKey = newKey;
            this.ElementHeaders = elementHeaders;
            this.KeyElements = keyElements;
        }
        public JPK_V7DuplicateParameters()
        {
        }
    }
}
