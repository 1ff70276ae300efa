/*
 * Declares registration of internal navigation items, lookup of them by path, and execution of one
 * by title and path.
 */
using System.Collections.Generic;

namespace PrilaDex.Navigation.Interfaces
{
    public interface IInternalNavigationService
    {
        ICollection<InternalNavigationItem> GetNavigationItems(string path);
        void RegisterNavigationItem(InternalNavigationItem naviItem);
        void ExecuteNavigationItem(string title, string path);
    }
}
