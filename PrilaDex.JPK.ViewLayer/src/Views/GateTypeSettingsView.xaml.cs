using System.Windows.Controls;

namespace PrilaDex.JPK.ViewLayer.Views
{
    /// <summary>
    /// The gate over a GateTypeSettingsViewModel.
    /// </summary>
    public partial class GateTypeSettingsView : UserControl
    {
        public GateTypeSettingsView()
        {
            InitializeComponent();
        }
    }
}
