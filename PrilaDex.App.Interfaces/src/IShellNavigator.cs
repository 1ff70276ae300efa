using System;

namespace PrilaDex.App.Interfaces
{
    /// <summary>
    /// The host program's shell, which shows a module's views in its own frame.
    /// </summary>
    public interface IShellNavigator
    {
        /// <summary>
        /// Shows the view that viewSupplier makes (or the one already shown, unless createNew),
        /// through showAction when one is given; returns the view shown.
        /// </summary>
        TView ShowView<TView>(Func<TView> viewSupplier, bool createNew = false, Action<TView> showAction = null) where TView : class;
    }
}
