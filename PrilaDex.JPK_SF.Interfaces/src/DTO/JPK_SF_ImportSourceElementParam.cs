/*
 * Names and path locating one source element, with its parent name.
 */
namespace PrilaDex.JPK_SF.Interfaces.DTO
{
    public class JPK_SF_ImportSourceElementParam
    {
        public string ParentName { get; set; }
        public string ElementName { get; set; }
        public string ElementPath { get; set; }
    }
}
