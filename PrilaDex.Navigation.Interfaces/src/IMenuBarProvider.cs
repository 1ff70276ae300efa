/*
 * Exposes the main window's WPF Menu through a settable property.
 */
using System.Windows.Controls;

namespace PrilaDex.Navigation.Interfaces
{
    public interface IMenuBarProvider
    {
        Menu MainWindowMenu { get; set; }
    }
}
