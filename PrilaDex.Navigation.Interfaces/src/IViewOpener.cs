/*
 * Declares opening a Control view in the main window, returning a Control.
 */
using System.Windows.Controls;

namespace PrilaDex.Navigation.Interfaces
{
    public interface IViewOpener
    {
        Control OpenViewInMainWindow(Control view);
    }
}
