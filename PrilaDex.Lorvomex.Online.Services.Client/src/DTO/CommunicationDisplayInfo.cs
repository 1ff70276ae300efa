/*
 * Carries a communication identifier together with a hash string; NetworkHelper serializes it to
 * JSON and posts it to the displayInfo endpoint.
 */
namespace PrilaDex.Lorvomex.Online.Services.Client.DTO
{
    public class CommunicationDisplayInfo
    {
        public CommunicationDisplayInfo()
        {
        }
        public CommunicationDisplayInfo(string communicationId, string hashInfo)
        {
            CommunicationId = communicationId;
            HashInfo = hashInfo;
        }

        public string CommunicationId { get; set; }
        public string HashInfo { get; set; }
    }
}
