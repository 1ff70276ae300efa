/*
 * One import message tied to an element name and description, classified by a nested enum whose
 * first member, Unknown, is the default.
 */
namespace PrilaDex.JPK_SF.Interfaces.DTO
{
    public class JPK_SF_ImportSFResult
    {
        public string ElementDescription { get; set; }

        public string ElementName { get; set; }

        public string Message { get; set; }

        public MessageTypeMode MessageType { get; set; }

        public enum MessageTypeMode
        {
            Unknown,
            Info,
            LackElement,
            LackSourceElementt,
            Error,
            AddElementError
        }
    }
}
