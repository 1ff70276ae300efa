/*
 * Extends a navigation item with an observable collection of child items.
 */
using System.Collections.ObjectModel;

namespace PrilaDex.Navigation.Interfaces
{
    public interface IGrouppedNavigationItem : INavigationItem
    {
        ObservableCollection<INavigationItem> ChildItems { get; }

    }
}
