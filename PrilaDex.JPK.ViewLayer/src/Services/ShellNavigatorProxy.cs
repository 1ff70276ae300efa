/*
 * Shows a view through an IShellNavigator or, when none was given, in a topmost StyledDXWindow it
 * creates itself. The window takes its size and title from ViewHelper, and the view is disposed
 * when the window closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using PrilaDex.App.Interfaces;
using PrilaDex.Common.Styles.Generic.Behaviors;
using PrilaDex.JPK.ViewLayer.Windows;
using PrilaDex.Navigation.Interfaces;

namespace PrilaDex.JPK.ViewLayer.Services
{
    public class ShellNavigatorProxy
    {
        private readonly IShellNavigator shellNavigator;

        public ShellNavigatorProxy(IShellNavigator shellNavigator)
        {
            this.shellNavigator = shellNavigator;
        }
        public TView ShowView<TView>(Func<TView> viewSupplier, bool createNew = false, Action<TView> showAction = null)
            where TView: class
        {
            // createNew and showAction are used only on this path; the standalone path ignores
            // them.
            if (shellNavigator != null)
                return shellNavigator.ShowView(viewSupplier, createNew, showAction);

            TView view = viewSupplier();

            var userControl = view as UserControl;

            var window = new StyledDXWindow
            {
                Content = userControl,
                Topmost = true
            };
            // Registers closing this window as the view's close action, so a close requested by
            // the view closes its host.
            ViewHelper.SetCloseAction(userControl, () => window.Close());
            if (ViewHelper.GetOpenViewParameters(userControl) is OpenViewParams openViewParams)
            {
                if (openViewParams.Size.HasValue)
                {
                    window.SetSize(openViewParams.Size.Value);
                    // The given size is also the minimum, so the window can grow but not shrink
                    // below it.
                    window.MinHeight = window.Height;
                    window.MinWidth = window.Width;
                }
                window.Title = openViewParams.Title;
            }
            window.Closed += Wnd_Closed;
            window.Show();

            return view;
        }

        /// <summary>
        /// Only windows created here are subscribed. Their content is disposed only if it
        /// implements IDisposable.
        /// </summary>
        private void Wnd_Closed(object sender, EventArgs e)
        {
            if (sender is Window window)
            {
                if (window.Content is IDisposable disposableView)
                    disposableView.Dispose();
            }
        }
    }
}
