/*
 * Import inputs: a list of source element paths plus the source and target XML documents as LINQ
 * to XML trees.
 */
using System.Collections.Generic;

namespace PrilaDex.JPK_SF.Interfaces.DTO
{
    /// <summary>
    /// Klasa trzymająca parametry importu deklaracji JPK_SF 
    /// </summary>
    public class JPK_SF_ImportSFParam
    {
        /// <summary>
        /// Starts as an empty list, but the setter accepts any replacement, including null.
        /// </summary>
        private List<JPK_SF_ImportSourceElementParam> _sourceElemPaths = new List<JPK_SF_ImportSourceElementParam>();
        public List<JPK_SF_ImportSourceElementParam> SourceElemPaths
        {
            get                     { return _sourceElemPaths; }
            set                     { _sourceElemPaths = value; }
        }

        /// <summary>
        /// Both documents stay null until a caller assigns them.
        /// </summary>
        private System.Xml.Linq.XDocument _documentSource;
        public System.Xml.Linq.XDocument DocumentSource
        {
            get                     { return _documentSource; }
            set                     { _documentSource = value; }
        }

        private System.Xml.Linq.XDocument _documentTarget;
        public System.Xml.Linq.XDocument DocumentTarget
        {
            get                     { return _documentTarget; }
            set                     { _documentTarget = value; }
        }
     }
}
