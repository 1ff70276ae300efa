using System.Windows.Controls;

namespace PrilaDex.JPK.ViewLayer.Views
{
    /// <summary>
    /// The certificate store over a CertificateStoreSettingsViewModel.
    /// </summary>
    public partial class CertificateStoreSettingsView : UserControl
    {
        public CertificateStoreSettingsView()
        {
            InitializeComponent();
        }
    }
}
