using System.Windows.Controls;

namespace PrilaDex.JPK.ViewLayer.Views
{
    /// <summary>
    /// The proxy's login over a NetAuthenticateViewModel.
    /// </summary>
    public partial class NetAuthenticateView : UserControl
    {
        public NetAuthenticateView()
        {
            InitializeComponent();
        }
    }
}
