/*
 * Declares management of WPF Control views in a multiple-document host: searching by view type,
 * content name and id, opening with OpenViewParams, and activating, burying, minimizing and
 * retitling a view. Cached views are created from a Control instance. Later calls that show, clear
 * or prepare to revert a cached view locate it through a predicate over Control instead, so
 * callers pass a comparer rather than the original reference.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace PrilaDex.Navigation.Interfaces
{
    public interface IMdiWpfViewsManager
    {
        IEnumerable<Control> FindViews(ViewsSearchCriteria criteria);
        bool ViewExists(Control control);

        /// <summary>
        /// Открывает представление
        /// </summary>
        /// <param name="control">Представление</param>
        /// <param name="parmeters">Параметры открытия</param>
        /// <returns>Возвращает окно, в котором открыто данное представление</returns>
        Control OpenView(Control control, OpenViewParams parmeters);
        bool ActivateView(Control control);
        bool BuryView(Control control);
        bool MinimizeView(Control control);
        bool SetTitle(Control control, string title);

        void CreateCacheView(Control control, OpenViewParams parameters);

        bool ShowCacheView(
            Predicate<Control> viewComparer,
            OpenViewParams parameters
            );

        void ClearCacheView(Predicate<Control> viewComparer);

        bool PrepeareCacheViewToRevert(
            Predicate<Control> viewComparer
            );
    }
}
