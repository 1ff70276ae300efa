using System.Windows.Controls;

namespace PrilaDex.JPK.ViewLayer.Views
{
    /// <summary>
    /// Interaction logic for MessageBoxView.xaml
    /// </summary>
    public partial class MessageBoxView : UserControl
    {
        public MessageBoxView()
        {
            // Images and message text are set by the hosting code; the view itself holds no logic.
            InitializeComponent();
        }
    }
}
