/*
 * The SMF configuration wizard, which builds its four pages in a fixed order: welcome, logging,
 * users, summary. Every page gets the same SmfConfigurationWizardModel, so data set on one page,
 * such as the accounts loaded by the logging page, can be read by the others. The title combines
 * the fixed product name with the assembly version.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.POCO;
using PrilaDex.Common.Styles.Generic.Services;
using PrilaDex.Common.Styles.Generic.ViewModels;
using PrilaDex.Common.Tools;
using PrilaDex.PWF.Defs;
using PrilaDex.PWF.UI.Models;
using PrilaDex.PWF.UI.UserControls;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;

namespace PrilaDex.PWF.UI.ViewModels
{
    public class SmfWizardViewModel : WizardViewModel
    {
        #region Properties
        public virtual SmfConfigurationWizardModel Model { get; set; }
        #endregion Properties
        #region Constructor
        /// <summary>
        /// The design-time form uses a null message box service and a design-time model.
        /// </summary>
        public SmfWizardViewModel() : this(null, SmfConfigurationWizardModel.CreateDesignTime())
        {
        }

        public SmfWizardViewModel(ISageMessageBoxService sageMessageBoxService, SmfConfigurationWizardModel model) : base(sageMessageBoxService)
        {
            Model = model;
            Init();
        }
        #endregion Constructor
        #region Methods
        #region Overrides
        /// <summary>
        /// The pages must exist before base.Init runs, since the base initialisation comes after
        /// the pages are assigned.
        /// </summary>
        protected override void Init()
        {
            Title = $"{ProductName} {ProductVersion}";
            // Creating the pages through ViewModelSource gives them POCO behaviour, such as change
            // callbacks, generated services and error info.
            Pages = new ObservableCollection<WizardPageViewModel>(new WizardPageViewModel[] {
                ViewModelSource.Create(() => new WelcomePageViewModel(SageMessageBoxService, Model)),
                ViewModelSource.Create(() => new LoggingPageViewModel(SageMessageBoxService, Model)),
                ViewModelSource.Create(() => new UsersPageViewModel(SageMessageBoxService, Model)),
                ViewModelSource.Create(() => new SummaryPageViewModel(SageMessageBoxService, Model))
            });
            base.Init();
        }


        #endregion Overrides
        #endregion Methods

        #region Properties
        public override string ProductName => "Konfiguracja wymiany danych poprzez Connect";

        public override string HeaderTitle => ProductName;

        /// <summary>
        /// If the assembly version is null, the text ends after the prefix.
        /// </summary>
        public override string ProductVersion => "wersja " + VersionHelpers.GetAssemblyVersion<SmfWizardViewModel>()?.ToString();
        #endregion Properties
    }
}
