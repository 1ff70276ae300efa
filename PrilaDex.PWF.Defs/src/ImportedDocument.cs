/*
 * Describes a document imported into a company, with its card-index state worked out from the
 * Repository text rather than stored.
 */
using PrilaDex.SDrive.Defs;
using System;

namespace PrilaDex.PWF.Defs
{
    public class ImportedDocument
    {
        private static string bufferShortcut = "ufor";

        public Guid DocumentGuid { get; set; }

        public string Repository { get; set; }

        public CardIndexState CardIndexState
        {
            get
            {
                if (string.IsNullOrEmpty(Repository))
                {
                    return CardIndexState.None;
                }

                // Contains is a case-sensitive ordinal search, so a repository text with the
                // shortcut in capitals counts as Repository, not Buffer.
                if (Repository.Contains(bufferShortcut))
                {
                    return CardIndexState.Buffer;
                }

                return CardIndexState.Repository;
            }
        }

        public int CompanyId { get; set; }

        public string DocumentNumber { get; set; }

        public string FileName { get; set; }

        public ImportedDocument()
        {
        }
    }
}
