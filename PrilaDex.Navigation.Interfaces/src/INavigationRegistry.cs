/*
 * Extends a navigation source with adding, removing, looking up by title or by command parameter,
 * and refreshing one or all items. The group title on adding and on title lookup is optional and
 * defaults to null.
 */
namespace PrilaDex.Navigation.Interfaces
{
    public interface INavigationRegistry: INavigationSource
    {
        void AddNavigationItem(INavigationItem navItem, string navigationGroupTitle = null);
        bool RemoveNavigationItem(INavigationItem navItem);
        INavigationItem GetNavigationItemByTitle(string navItemTitle, string navigationGroupTitle = null);
        INavigationItem GetNavigationItemByParam(object param);
        void RefreshNavigationItem(INavigationItem navItem);
        void RefreshNavigation();
    }
}
