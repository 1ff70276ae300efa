/*
 * An abstract base for the SMF wizard pages that keeps the wizard model shared between them. Both
 * constructors pass true to the base page.
 */
using DevExpress.Mvvm;
using PrilaDex.Common.Styles.Generic.Services;
using PrilaDex.Common.Styles.Generic.ViewModels;
using PrilaDex.PWF.UI.Commons;
using PrilaDex.PWF.UI.Models;
using PrilaDex.PWF.UI.Properties;
using System.ComponentModel.DataAnnotations;

namespace PrilaDex.PWF.UI.ViewModels
{
    public abstract class SmfWizardPageViewModel : WizardPageViewModel
    {
        #region Properties
        /// <summary>
        /// Set only through the two-argument constructor; the one-argument form leaves it null.
        /// </summary>
        protected SmfConfigurationWizardModel Model { get; private set; }
        #endregion Properties

        #region Constructor
        public SmfWizardPageViewModel(ISageMessageBoxService sageMessageBoxService) : base(sageMessageBoxService, true) { }
        public SmfWizardPageViewModel(ISageMessageBoxService sageMessageBoxService, SmfConfigurationWizardModel model) : base(sageMessageBoxService, true)
        {
            Model = model;
        }
        #endregion Constructor
    }
}
