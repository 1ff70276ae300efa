using System.Windows.Controls;

namespace PrilaDex.JPK.ViewLayer.Views
{
    /// <summary>
    /// The folders used for JPK files over a UsedPathsJpkViewModel.
    /// </summary>
    public partial class UsedPathsJpkView : UserControl
    {
        public UsedPathsJpkView()
        {
            InitializeComponent();
        }
    }
}
