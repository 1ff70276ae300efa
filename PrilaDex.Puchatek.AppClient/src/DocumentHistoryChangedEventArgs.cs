/*
 * Event data carrying the metadata of a document whose history changed, set once through the
 * constructor.
 */
using System;

namespace PrilaDex.Puchatek.AppClient
{
    public class DocumentHistoryChangedEventArgs : EventArgs
    {
        public DocumentMetadata DocumentMetadata { get; private set; }

        public DocumentHistoryChangedEventArgs(DocumentMetadata documentMetadata)
        {
            this.DocumentMetadata = documentMetadata; 
        }
    }
}
