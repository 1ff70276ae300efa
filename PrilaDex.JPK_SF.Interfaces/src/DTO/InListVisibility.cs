/*
 * Modes for which list entries show: all, configured, or passed in.
 */
namespace PrilaDex.JPK_SF.Interfaces.DTO
{
    public enum InListVisibility
    {
        All,
        FromConfig,
        AsParameter
    }
}
