/*
 * Internal wrapper for a page of DocumentMetadata entries and the record count given with them.
 */
using System.Collections.Generic;
using PrilaDex.Puchatek.AppClient.Users;

namespace PrilaDex.Puchatek.AppClient.InternalDTO
{
    internal class DocumentMetadataWithCounterDto
    {
        public int Records { get; set; }

        public List<DocumentMetadata> Data { get; set; }
    }
}
