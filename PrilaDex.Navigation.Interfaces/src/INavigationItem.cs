/*
 * Describes one navigation entry: title, command and its parameter, numeric order, and active and
 * visible flags.
 */
using System.Windows.Input;

namespace PrilaDex.Navigation.Interfaces
{
    public interface INavigationItem
    {
        bool IsActive { get; }
        bool IsVisible { get; }

        string Title { get; }
        ICommand NavigateCommand { get; }
        object CommandParameter { get; }
        double Order { get; }
    }
}
