using System.Windows.Controls;

namespace PrilaDex.JPK.ViewLayer.Views
{
    /// <summary>
    /// The control type over a ControlTypeSettingsViewModel.
    /// </summary>
    public partial class ControlTypeSettingsView : UserControl
    {
        public ControlTypeSettingsView()
        {
            InitializeComponent();
        }
    }
}
