/*
 * User control for the SMF configuration. Each constructor first makes sure the Sage theme is
 * registered, then sets a POCO view model as DataContext before InitializeComponent, so the XAML
 * bindings find it when they are created.
 */
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Core;
using PrilaDex.Common.Styles.Generic.Services;
using PrilaDex.PWF.Defs;
using PrilaDex.PWF.UI.Models;
using PrilaDex.PWF.UI.ViewModels;
using System.CodeDom.Compiler;
using System.Windows.Controls;
using System.Windows.Markup;


namespace PrilaDex.PWF.UI.UserControls
{
    /// <summary>
    /// Interaction logic for SmfConfiguration.xaml
    /// </summary>
    public partial class SmfConfiguration : UserControl
    {
        /// <summary>
        /// Builds the view model with only the message box service and no configuration model.
        /// </summary>
        public SmfConfiguration(ISageMessageBoxService sageMessageBoxService)
        {
            LoadDevExpressSageThemes();
            DataContext = ViewModelSource.Create(() => new SmfConfigurationViewModel(sageMessageBoxService));
            InitializeComponent();
        }

        public SmfConfiguration(ISageMessageBoxService sageMessageBoxService, ConfigInfo config, ISmfBusiness smfBusiness)
        {
            LoadDevExpressSageThemes();
            // The model wraps the given ConfigInfo and business object, and the view model
            // receives it instead of building its own.
            var model = new SmfConfigurationModel(config, smfBusiness);
            var viewModel = ViewModelSource.Create(() => new SmfConfigurationViewModel(sageMessageBoxService, model));
            DataContext = viewModel;
            InitializeComponent();
        }

        /// <summary>
        /// Static and shared with the other controls. The theme is registered and applied only when
        /// FindTheme does not find it, so later calls leave ApplicationThemeName as it is.
        /// </summary>
        public static void LoadDevExpressSageThemes()
        {
            var sageTheme = Theme.FindTheme("Sage");
            if (sageTheme == null)
            {
                Theme.RegisterTheme(new Theme("Sage", "DevExpress.Xpf.Themes.Sage.v20.2") { AssemblyName = "DevExpress.Xpf.Themes.Sage.v20.2" });
                ThemeManager.ApplicationThemeName = "Sage";
            }
        }

     }
}
