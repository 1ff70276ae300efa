/*
 * Window for the SMF configuration wizard, whose DataContext is a DevExpress POCO wizard view
 * model.
 */
using DevExpress.Mvvm.POCO;
using PrilaDex.Common.Styles.Generic.Services;
using PrilaDex.PWF.Defs;
using PrilaDex.PWF.UI.Models;
using PrilaDex.PWF.UI.ViewModels;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Markup;

namespace PrilaDex.PWF.UI.UserControls
{
    public partial class SmfConfigurationWizard : Window
    {
        public SmfConfigurationWizard()
        {
            SmfConfiguration.LoadDevExpressSageThemes();
            DataContext = ViewModelSource.Create(() => new SmfWizardViewModel());
            InitializeComponent();
        }

        /// <summary>
        /// Unlike the parameterless constructor, this one does not call LoadDevExpressSageThemes.
        /// Its view model gets a new SageMessageBoxServiceBase and a wizard model built from config
        /// and smfBusiness.
        /// </summary>
        public SmfConfigurationWizard(ConfigInfo config, ISmfBusiness smfBusiness)
        {
            var model = new SmfConfigurationWizardModel(config, smfBusiness);
            DataContext = ViewModelSource.Create(() => new SmfWizardViewModel(new SageMessageBoxServiceBase(), model));
            InitializeComponent();
        }
    }
}
