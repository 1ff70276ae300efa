/*
 * Lets a component report whether it can be closed right now.
 */
namespace PrilaDex.JPK_SF.Interfaces.Helpers
{
    public interface IAskBeforeClose
    {
        bool CanClose();
    }
}
