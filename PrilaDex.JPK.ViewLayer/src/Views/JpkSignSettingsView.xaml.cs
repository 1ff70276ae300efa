using System.Windows.Controls;

namespace PrilaDex.JPK.ViewLayer.Views
{
    /// <summary>
    /// The signing method and the metadata folders over a JpkSignSettingsViewModel.
    /// </summary>
    public partial class JpkSignSettingsView : UserControl
    {
        public JpkSignSettingsView()
        {
            InitializeComponent();
        }
    }
}
