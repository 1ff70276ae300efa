/*
 * Code-behind for the repository and module choice view, which switches the whole application to a
 * DevExpress theme and exposes its data context as a typed view model.
 */
using DevExpress.Xpf.Core;
using PrilaDex.JPK.ViewLayer.ViewModels;
using System.Windows.Controls;

namespace PrilaDex.JPK.ViewLayer.Views
{
    /// <summary>
    /// Interaction logic for ChooseRepositoryAndModuleView.xaml
    /// </summary>
    public partial class ChooseRepositoryAndModuleView : UserControl
    {
        public ChooseRepositoryAndModuleView()
        {
            // Set before InitializeComponent so the controls are built with this theme; it changes
            // the application-wide theme, not only this view's.
            ThemeManager.ApplicationThemeName = Theme.Office2013LightGray.Name;

            this.InitializeComponent();
        }

        public ChooseRepositoryAndModuleViewModel ViewModel
        {
            // Yields null when the data context is unset or of another type.
            get { return this.DataContext as ChooseRepositoryAndModuleViewModel; }
            set { this.DataContext = value; }
        }
    }
}
