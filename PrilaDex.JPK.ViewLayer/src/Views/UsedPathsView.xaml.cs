using DevExpress.Xpf.Grid;
using System.Windows;
using System.Windows.Controls;

namespace PrilaDex.JPK.ViewLayer.Views
{
    /// <summary>
    /// Interaction logic for UsedPathsView.xaml
    /// </summary>
    public partial class UsedPathsView : UserControl
    {
        public UsedPathsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Anulowanie wyboru ścieżki
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Cancelling reports false, which the caller can tell apart from a save.
            OnDialogResultSet(false);
        }

        /// <summary>
        /// Akceptacja wyboru ścieżki
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            OnDialogResultSet(true);
        }

        /// <summary>
        /// Ustawia wynik okienka
        /// </summary>
        private void OnDialogResultSet(bool? result)
        {
            // Window.GetWindow returns null if the view is not hosted; setting DialogResult
            // requires a modal window and also closes it.
            Window.GetWindow(this).DialogResult = result;
        }
    }
}
