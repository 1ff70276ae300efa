/*
 * Code-behind for the repository and module setting view; it applies the application-wide
 * DevExpress theme and gives typed access to its data context as the view model.
 */
using DevExpress.Xpf.Core;
using PrilaDex.JPK.ViewLayer.ViewModels;
using System.Windows.Controls;

namespace PrilaDex.JPK.ViewLayer.Views
{
    /// <summary>
    /// Interaction logic for SetRepositoryAndModuleView.xaml
    /// </summary>
    public partial class SetRepositoryAndModuleView : UserControl
    {
        public SetRepositoryAndModuleView()
        {
            // Runs before InitializeComponent so the view's controls are created with this theme.
            ThemeManager.ApplicationThemeName = Theme.Office2013LightGray.Name;

            this.InitializeComponent();
        }

        public SetRepositoryAndModuleViewModel ViewModel
        {
            // Null when the data context holds no view model of this type.
            get { return this.DataContext as SetRepositoryAndModuleViewModel; }
            set { this.DataContext = value; }
        }
    }
}
