/*
 * Criteria for selecting documents: a list of document identifiers plus bounds on send date and
 * document date. The constructor makes the list empty rather than null; the dates start at
 * DateTime.MinValue.
 */
using System;
using System.Collections.Generic;

namespace PrilaDex.PWF.Defs
{
    public class FileFilter
    {
        public FileFilter()
        {
            DocumentsIds = new List<DocumentsId>();
        }

        public List<DocumentsId> DocumentsIds { get; set; }

        public DateTime MinSendDate { get; set; }

        public DateTime MaxSendDate { get; set; }

        public DateTime MinDocumentDate { get; set; }

        public DateTime MaxDocumentDate { get; set; }
    }

    /// <summary>
    /// Identifies one document by GUID, numeric id and document type id.
    /// </summary>
    public class DocumentsId
    {
        public Guid GuidId { get; set; }

        public int DocumentId { get; set; }

        public Int16 DocumentTypeId { get; set; }
    }
}
