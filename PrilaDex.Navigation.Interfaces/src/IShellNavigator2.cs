/*
 * Declares the shell's entry points: binding routed commands to execute and can-execute handlers,
 * adding navigation and menu items, opening windows or dialogs, and opening views asynchronously.
 * Navigation items come in four overloads. Each takes either an Action with a can-execute
 * predicate or a ready ICommand, and may also take a group. All of them take a unique key, an
 * optional visibility predicate and an order that defaults to 1000.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Input;
using PrilaDex.App.Interfaces.Enums;

namespace PrilaDex.Navigation.Interfaces
{
    public interface IShellNavigator2
    {
        void RegisterCommand(ICommand command, ExecutedRoutedEventHandler executed,
            CanExecuteRoutedEventHandler canExecute);

        void AddNavigationItem(
            string uniqueKey,
            string title,
            Action execute,
            Func<bool> canExecute,
            Func<bool> isVisible = null,
            double order = 1000
        );

        void AddNavigationItem(
            string uniqueKey,
            string title,
            ICommand command,
            Func<bool> isVisible = null,
            double order = 1000
        );

        void AddNavigationItem(
            string uniqueKey,
            string group,
            string title,
            Action execute,
            Func<bool> canExecute,
            Func<bool> isVisible = null,
            double order = 1000
        );

        void AddNavigationItem(
            string uniqueKey,
            string group,
            string title,
            ICommand command,
            Func<bool> isVisible = null,
            double order = 1000
        );

        /// <summary>
        /// The target region name is optional and defaults to null.
        /// </summary>
        void AddMenuItem(string parentRegionName, MenuItem menuItem, string regionName = null);

        /// <summary>
        /// Accepts any object as content and returns a nullable bool, the same result type as WPF's
        /// Window.ShowDialog. The layout defaults to WindowLayoutType.MainWindow and the
        /// single-instance flag defaults to true.
        /// </summary>
        bool? ShowWindow(
            object control,
            string title = null,
            WindowLayoutType windowLayoutType = WindowLayoutType.MainWindow,
            bool isSingleInstanceWindow = true
            );

        /// <summary>
        /// Takes the same content, title and layout defaults as ShowWindow, but has no
        /// single-instance flag.
        /// </summary>
        bool? ShowDialog(
            object control,
            string title = null,
            WindowLayoutType windowLayoutType = WindowLayoutType.MainWindow
            );

        Task<TView> ShowViewAsync<TView>(
            Func<TView> viewSupplier,
            OpenViewParams openViewParams
            ) where TView : class;
    }
}
