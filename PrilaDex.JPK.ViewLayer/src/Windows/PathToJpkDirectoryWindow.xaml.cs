/*
 * Window for the JPK directory path settings: the constructor binds the given view model, saving
 * validates, stores and closes with a true dialog result, and a second button opens a modal list
 * of used paths built over the view model's settings service.
 */
using DevExpress.Xpf.Core;
using PrilaDex.JPK.ApplicationLayer.Domain;
using PrilaDex.JPK.ViewLayer.ViewModels;
using PrilaDex.JPK.ViewLayer.Views;
using System.Windows;

namespace PrilaDex.JPK.ViewLayer.Windows
{
    /// <summary>
    /// Interaction logic for PathToJpkDirectoryWindow.xaml
    /// </summary>
    public partial class PathToJpkDirectoryWindow : DXWindow
    {
        public JpkDirectorySettingsViewModel ViewModel
        {
            get { return this.DataContext as JpkDirectorySettingsViewModel; }
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        public PathToJpkDirectoryWindow( JpkDirectorySettingsViewModel viewModel)
        {
            InitializeComponent();
            this.DataContext = viewModel;
        }

        /// <summary>
        /// Zapisuje ustawienia i zamyka okno
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            if (ViewModel.Validate())
            {
                ViewModel.Save();
                this.DialogResult = true;
                this.Close();
            }
        }

        /// <summary>
        /// Wyswietla okno z listą używanych ścieżek
        /// </summary>
        private void btnUsedPaths_Click(object sender, RoutedEventArgs e)
        {
            // Built over the same settings service instance the view model holds, so the list
            // works with this window's settings.
            IArchivalPathSettings JpkArchivalPathSettings = new JpkArchivalPathSettings(ViewModel.jpkSettingsService);
            // A plain WPF window hosts the used paths view, which inherits its DataContext and
            // whose buttons set this window's DialogResult.
            var window = new Window()
            {
                Content = new UsedPathsView(),
                DataContext = new UsedPathsViewModel(JpkArchivalPathSettings),
                Height = 300,
                Width = 600,
                Title = "Używane ścieżki",
                WindowStyle = WindowStyle.ToolWindow,
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };
            // Blocks until the list window closes; its dialog result is not read here.
            window.ShowDialog();
        }
    }
}
