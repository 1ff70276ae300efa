using System.Windows.Controls;

namespace PrilaDex.JPK.ViewLayer.Views
{
    /// <summary>
    /// The JPK send list over a SendJpkViewModel.
    /// </summary>
    public partial class SendJpkView : UserControl
    {
        public SendJpkView()
        {
            InitializeComponent();
        }
    }
}
