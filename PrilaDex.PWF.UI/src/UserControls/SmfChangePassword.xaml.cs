/*
 * Window for changing a password. The view model gets the message box service and a configuration
 * model, and keyboard focus moves to the password box once the window has loaded.
 */
using DevExpress.Mvvm.POCO;
using PrilaDex.Common.Styles.Generic.Services;
using PrilaDex.PWF.UI.Models;
using PrilaDex.PWF.UI.ViewModels;
using System.Windows;
using System.Windows.Input;

namespace PrilaDex.PWF.UI.UserControls
{
    /// <summary>
    /// Interaction logic for SmfChangePassword.xaml
    /// </summary>
    public partial class SmfChangePassword : Window
    {
        /// <summary>
        /// Without a model, the design-time model from SmfConfigurationModel.CreateDesignTime is
        /// passed on.
        /// </summary>
        public SmfChangePassword(ISageMessageBoxService sageMessageBoxService) : this(sageMessageBoxService, SmfConfigurationModel.CreateDesignTime()) { }

        public SmfChangePassword(ISageMessageBoxService sageMessageBoxService, SmfConfigurationModel model)
        {
            DataContext = ViewModelSource.Create(() => new SmfChangePasswordViewModel(sageMessageBoxService, model));
            InitializeComponent();
            Loaded += SmfChangePassword_Loaded;
        }

        private void SmfChangePassword_Loaded(object sender, RoutedEventArgs e)
        {
            // Focus is set in Loaded because the password box must be in the visual tree first;
            // Focusable is forced true so Keyboard.Focus can take it.
            passwordBox.Focusable = true;
            Keyboard.Focus(passwordBox);
        }

    }
}
