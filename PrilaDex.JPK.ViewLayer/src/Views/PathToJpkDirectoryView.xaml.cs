using System.Windows.Controls;

namespace PrilaDex.JPK.ViewLayer.Views
{
    /// <summary>
    /// The JPK folder over a JpkDirectorySettingsViewModel.
    /// </summary>
    public partial class PathToJpkDirectoryView : UserControl
    {
        public PathToJpkDirectoryView()
        {
            InitializeComponent();
        }
    }
}
