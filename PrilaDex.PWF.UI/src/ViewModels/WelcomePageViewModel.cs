/*
 * Holds the one choice that later pages branch on. Initialize copies Model.LogginOrWasInvited into
 * a bindable property, and Save writes it back, so the users and summary pages take their login or
 * invitation path from it. Going back is disabled on this page.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;


using PrilaDex.Common.Styles.Generic.Services;
using PrilaDex.PWF.UI.Models;
using PrilaDex.PWF.UI.Properties;

namespace PrilaDex.PWF.UI.ViewModels
{
    [POCOViewModel(ImplementIDataErrorInfo = true)]
    public class WelcomePageViewModel : SmfWizardPageViewModel
    {
        #region ctors

        public WelcomePageViewModel(ISageMessageBoxService sageMessageBoxService, SmfConfigurationWizardModel model)
            : base(sageMessageBoxService, model)
        {
        }

        #endregion ctors

        #region Properties

        public override string Title
        {
            get { return Resources.LeftTitle_WelcomePageView; }
        }

        public override bool CanGoBack
        {
            get { return false; }
        }

        /// <summary>
        /// The property is virtual so the POCO proxy raises change notification for the view's
        /// binding.
        /// </summary>
        public virtual bool LogginOrWasInvited
        {
            get;set;
        }

        #endregion Properties

        #region Methods

        protected override void Initialize()
        {
            LogginOrWasInvited = Model.LogginOrWasInvited;
        }

        protected override void Save()
        {
            Model.LogginOrWasInvited = LogginOrWasInvited;
        }

        #endregion Methods
    }
}
