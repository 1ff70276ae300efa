/*
 * Contract for listing imported documents that match a file filter, and for synchronizing them.
 */
using System.Collections.Generic;
using PrilaDex.SDrive.Defs;

namespace PrilaDex.PWF.Defs.Repository
{
    public interface IImportedDocuments
    {
        IEnumerable<ImportedDocument> GetDocuments(SDFileRecordFilter filter);

        void SynchronizeInDB();
    }
}
