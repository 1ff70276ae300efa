/*
 * Modal window for the JPK signing settings: the constructor binds the given view model as data
 * context, and the save button stores the settings and closes with a true dialog result only after
 * the view model validates them.
 */
using DevExpress.Xpf.Core;
using PrilaDex.JPK.ViewLayer.ViewModels;
using System.Windows;

namespace PrilaDex.JPK.ViewLayer.Windows
{
    /// <summary>
    /// Interaction logic for JpkSignSettingsWindow.xaml
    /// </summary>
    public partial class JpkSignSettingsWindow : DXWindow
    {
        public JpkSignSettingsViewModel ViewModel
        {
            get { return this.DataContext as JpkSignSettingsViewModel; }
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        public JpkSignSettingsWindow(JpkSignSettingsViewModel viewModel)
        {
            InitializeComponent();
            this.DataContext = viewModel;
        }

        /// <summary>
        /// Zapisuje ustawienia i zamyka okno
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // On failed validation nothing is saved and the window stays open.
            if (ViewModel.Validate())
            {
                ViewModel.Save();
                // Setting DialogResult ends the ShowDialog call with true; it throws if the window
                // was opened with Show instead.
                this.DialogResult = true;
                this.Close();
            }
        }
    }
}
