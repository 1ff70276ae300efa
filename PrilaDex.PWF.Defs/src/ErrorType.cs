/*
 * Severity levels for reported problems: error, warning, plain message.
 */
using System.Xml.Serialization;
using PrilaDex.SDrive.Defs;

namespace PrilaDex.PWF.Defs
{
    public enum ErrorType
    {
        Error = 0,
        Warning = 1,
        Message = 2
    }
}
