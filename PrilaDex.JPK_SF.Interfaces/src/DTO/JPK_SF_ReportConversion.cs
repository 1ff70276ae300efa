/*
 * Pairs a version string with an XSLT transform string.
 */
namespace PrilaDex.JPK_SF.Interfaces.DTO
{
    public class JPK_SF_ReportConversion
    {
        public string Version { get; set; }
        public string XsltTransform { get; set; }
    }
}
