/*
 * Holds one communication entry as returned by the communications and history endpoints;
 * NetworkHelper deserializes their JSON arrays into lists of these objects, matching properties by
 * name.
 */
using System;

namespace PrilaDex.Lorvomex.Online.Services.Client.DTO
{
    public class CommunicationToShow
    {
        public CommunicationToShow()
        {
        }

        public CommunicationToShow(string hyperlink, string communicationId)
        {
            Hyperlink = hyperlink;
            CommunicationId = communicationId;
        }

        public string CommunicationId { get; set; }
        public string Hyperlink { get; set; }
        public string Subject { get; set; }
        public DateTime ExpiredDate { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime Timestamp { get; set; }
    }
}
