/*
 * Schema handling settings: two integer limits, proposed values keyed by element, regex patterns
 * for elements to skip, and regex sets grouped under a choice key. Each collection is created once
 * and exposed read-only, so callers fill it in place.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace PrilaDex.JPK_SF.Interfaces.DTO
{
    public class JPK_SFSchemaUseParams
    {
        public int MaxThreshold { get; set; }
        public int ListLength { get; set; }
        readonly Dictionary<string, string> elementsProposedValues = new Dictionary<string, string>();
        public Dictionary<string, string> ElementsProposedValues { get { return elementsProposedValues; } }

        readonly List<Regex> doNotProcessElements = new List<Regex>();
        public List<Regex> DoNotProcessElements { get { return doNotProcessElements; } }

        readonly Dictionary<string, IEnumerable<Regex>> choiceElements = new Dictionary<string, IEnumerable<Regex>>();
        public Dictionary<string, IEnumerable<Regex>> ChoiceElements { get {return choiceElements;} }
    }
}
