namespace PrilaDex.App.Interfaces.Enums
{
    /// <summary>
    /// Where the shell shows a view (IShellNavigator2.ShowViewAsync); MainWindow is the default.
    /// </summary>
    public enum WindowLayoutType
    {
        MainWindow
    }
}
