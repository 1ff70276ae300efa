/*
 * Pre-filters key presses and raw window messages, the latter passed by reference.
 */
using System.Windows.Input;
using System.Windows.Interop;

namespace PrilaDex.JPK_SF.Interfaces.Services
{
    public interface IMessageFilterService
    {
        bool PreFilterKeyMessage(Key key);

        bool PreFilterMessage(ref MSG msg);
    }
}
