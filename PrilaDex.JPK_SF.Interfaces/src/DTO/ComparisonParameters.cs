/*
 * Serializable comparison settings: key, skipped and ordering element lists, whether unchanged
 * elements are shown, and style names for new, modified and deleted rows. MergeWith overlays
 * another set's non-empty values onto this one. Normalize fills any key list or style that is
 * still missing with a default.
 */
using System;
using System.Collections.Generic;

namespace PrilaDex.JPK_SF.Interfaces.DTO
{
    [Serializable]
    public class ComparisonParameters
    {
        List<string> keyElements = new List<string>();
        public List<string> KeyElements { get { return keyElements; } }

        List<string> skipedElements = new List<string>();
        public List<string> SkipedElements { get { return skipedElements; } }

        List<string> orderElements = new List<string>();
        public List<string> OrderElements { get { return orderElements; } }

        /// <summary>
        /// Nullable so that MergeWith can treat null as unset; a new instance starts at true.
        /// </summary>
        public bool? ShowUnmodifiedElements { get; set; } = true;

        public string NewRowsStyle { get; set; }
        public string ModifiedRowsStyle { get; set; }
        public string DeletedRowsStyle { get; set; }

        public void Normalize()
        {
            if (KeyElements.Count == 0)
                KeyElements.Add(".");    // pretty print as default

            if (String.IsNullOrEmpty(NewRowsStyle))
                NewRowsStyle = "Good";

            if (String.IsNullOrEmpty(ModifiedRowsStyle))
                ModifiedRowsStyle = "Neutral";

            if (String.IsNullOrEmpty(DeletedRowsStyle))
                DeletedRowsStyle = "Bad";
        }

        /// <summary>
        /// cp must not be null. Lists are taken by reference, not copied, so later edits to cp's
        /// lists show here too. For example, an empty cp.KeyElements keeps this list, while a
        /// one-item list replaces it.
        /// </summary>
        public void MergeWith(ComparisonParameters cp)
        {
            if (cp.KeyElements != null && cp.KeyElements.Count > 0)
                this.keyElements = cp.KeyElements;

            if (cp.SkipedElements != null && cp.SkipedElements.Count > 0)
                this.skipedElements = cp.SkipedElements;

            if (cp.OrderElements != null && cp.OrderElements.Count > 0)
                this.orderElements = cp.OrderElements;

            if (cp.ShowUnmodifiedElements != null)
                this.ShowUnmodifiedElements = cp.ShowUnmodifiedElements;

            if (!String.IsNullOrEmpty(cp.NewRowsStyle))
                this.NewRowsStyle = cp.NewRowsStyle;

            if (!String.IsNullOrEmpty(cp.ModifiedRowsStyle))
                this.ModifiedRowsStyle = cp.ModifiedRowsStyle;

            if (!String.IsNullOrEmpty(cp.DeletedRowsStyle))
                this.DeletedRowsStyle = cp.DeletedRowsStyle;
        }
    }
}
