using DevExpress.Xpf.Core;
using PrilaDex.Common.Styles.Generic.Behaviors;
using PrilaDex.Common.Styles.Generic.Commons;
using System.Windows;
using System.Windows.Controls;

namespace PrilaDex.Common.Styles.Generic.Controls
{
    /// <summary>
    /// The themed window that DialogProvider shows a view in. A DialogBehavior on the view sets the
    /// window up (title, size, style, icon, closing and the dialog result).
    /// </summary>
    public class SageDialog : DXWindow
    {
        /// <summary>
        /// With wpfDefaultOwner the window is owned by the application's main WPF window, when there
        /// is one shown; otherwise the caller sets the owner.
        /// </summary>
        public SageDialog(UserControl content, bool wpfDefaultOwner)
        {
            Content = content;
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            var mainWindow = Application.Current?.MainWindow;
            if (wpfDefaultOwner && mainWindow != null && mainWindow != this && mainWindow.IsVisible)
            {
                Owner = mainWindow;
            }

            content.FindBehavior<DialogBehavior>()?.SetupWindow(this);
        }
    }
}
