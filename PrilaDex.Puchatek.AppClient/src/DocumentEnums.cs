/*
 * Enums for a document's status, who created a history entry, the kind of history entry, and the
 * accept or reject outcome. DocumentAcceptationStatus is internal, and the other three are public.
 */
namespace PrilaDex.Puchatek.AppClient
{
    public enum DocumentStatus
    {
        Uploaded,
        Downloaded,
        Accepted,
        Rejected,
        Cancelled
    }

    public enum DocumentHistoryEntryCreator
    {
        Sender,
        Recipient,
        System
    }

    public enum DocumentHistoryEntryType
    {
        DocumentUploaded,
        DocumentDownloaded,
        NotificationSent,
        AcceptationStateSet,
        Cancelled,
        Archived,        
        ContentDeleted
    }

    internal enum DocumentAcceptationStatus
    {
        Accepted,
        Rejected
    }
}
