using System.Windows;
using DevExpress.Xpf.Core;

namespace PrilaDex.JPK.ViewLayer.Windows
{
    /// <summary>
    /// The window of the module's own that shows a view when the host gives no shell to show it in
    /// (ShellNavigatorProxy): in the program's theme, in the middle of the screen.
    /// </summary>
    public class StyledDXWindow : DXWindow
    {
        public StyledDXWindow()
        {
            ThemeManager.ApplicationThemeName = Theme.Office2013LightGray.Name;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }
    }

    public static class WindowExtensions
    {
        public static void SetSize(this Window window, Size size)
        {
            window.Width = size.Width;
            window.Height = size.Height;
        }
    }
}
