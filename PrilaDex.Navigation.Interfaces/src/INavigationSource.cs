/*
 * Exposes the current navigation items as an enumerable with only a getter.
 */
using System.Collections.Generic;

namespace PrilaDex.Navigation.Interfaces
{
    public interface INavigationSource
    {
        IEnumerable<INavigationItem> NavigationItems {get;}
    }
}
