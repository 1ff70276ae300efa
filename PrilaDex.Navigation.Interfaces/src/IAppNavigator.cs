/*
 * Declares generic navigation over views of any reference type. ShowViewAsync takes a supplier
 * delegate and open parameters and returns the view as a task. The cache methods create, show,
 * clear or prepare to revert a cached view, each identified by the view instance itself.
 */
using System;
using System.Threading.Tasks;

namespace PrilaDex.Navigation.Interfaces
{
    public interface IAppNavigator
    {
        Task<TView> ShowViewAsync<TView>(
            Func<TView> viewSupplier,
            OpenViewParams openViewParams
            ) where TView : class;

        void CreateCacheView<TView>(
            TView view,
            OpenViewParams openViewParams
            ) where TView : class;

        bool ShowCacheView<TView>(
            TView view,
            OpenViewParams openViewParams
            ) where TView : class;

        void ClearCacheView<TView>(
            TView view
            ) where TView : class;

        bool PrepeareCacheViewToRevert<TView>(
            TView view
            ) where TView : class;

    }
}
