/*
 * A wizard page that either signs in with an administrator account or sends the user to
 * registration, depending on AlreadyRegistered. The password is validated through DataAnnotations,
 * with IDataErrorInfo generated by the POCO attribute. On Next, if the user is registered, a
 * background step validates the account and loads its senders and receivers into the wizard model
 * that all pages share.
 */
#region Using Directives

using PrilaDex.Common.Styles.Generic.Services;
using PrilaDex.Common.Styles.Generic.Validations;
using PrilaDex.PWF.UI.Commons;
using PrilaDex.PWF.UI.Models;
using PrilaDex.PWF.UI.Properties;

using System.ComponentModel.DataAnnotations;

using DevExpress.Mvvm.POCO;

#endregion Using Directives

namespace PrilaDex.PWF.UI.ViewModels
{
    [DevExpress.Mvvm.DataAnnotations.POCOViewModel(ImplementIDataErrorInfo = true)]
    public class LoggingPageViewModel : SmfWizardPageViewModel
    {
        #region Constructor

        /// <summary>
        /// The page starts in the signing-in mode.
        /// </summary>
        public LoggingPageViewModel(ISageMessageBoxService sageMessageBoxService, SmfConfigurationWizardModel model) : base(sageMessageBoxService, model)
        {
            AlreadyRegistered = true;
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Passed to ProtectSmf in the background step so failures are reported through it.
        /// </summary>
        protected virtual DevExpress.Mvvm.IDispatcherService DispatcherService { get { return null; } }

        public override string Title => Resources.LeftTitle_LoggingPageView;

        /// <summary>
        /// The page can be skipped only when Model.LogginOrWasInvited is false.
        /// </summary>
        public override bool CanSkip { get { return !Model.LogginOrWasInvited; } }

        public virtual bool AlreadyRegistered { get; set; }

        [PrilaDex.Common.Styles.Generic.Validations.EmailAddress]
        public virtual string SmfAdminUser { get; set; }

        [Required(ErrorMessage = "Hasło nie może być puste")]
        public virtual string SmfAdminPassword { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Called by the DevExpress POCO convention after AlreadyRegistered changes. The
        /// registration path shows the finish label, because Next then ends the wizard rather than
        /// validating.
        /// </summary>
        protected void OnAlreadyRegisteredChanged()
        {
            if (!AlreadyRegistered)
            {
                NextButtonText = Resources.BottomButton_Finish;
            }
            else
            {
                NextButtonText = PrilaDex.Common.Styles.Generic.Properties.Resources.Wizard_BottomButton_Next;
            }
            // Re-raises every property so that the button text, NextDoClose and the validation
            // state refresh together.
            this.RaisePropertiesChanged();
        }

        public void Register() => ExceptionHelpers.ProtectSmf(() => { Model.SmfBusiness.GoToSmfRegistrationWebPage(); }, SageMessageBoxService, null);

        /// <summary>
        /// Returns false on the registration path and null when signing in; the base wizard
        /// interprets these values.
        /// </summary>
        public override bool? NextDoClose
        {
            get
            {
                if (!AlreadyRegistered)
                {
                    return false;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Only the user name is pre-filled from the configuration; the password always starts
        /// empty.
        /// </summary>
        protected override void Initialize()
        {
            SmfAdminUser = Model.Config.SDriveConfig.SmfAdminUser;
        }

        /// <summary>
        /// The user name goes into the stored configuration, but the password is kept only on the
        /// model.
        /// </summary>
        protected override void Save()
        {
            Model.Config.SDriveConfig.SmfAdminUser = SmfAdminUser;
            Model.SmfAdminPassword = SmfAdminPassword;
        }

        /// <summary>
        /// Returning without setting func leaves Next without a background step on the registration
        /// path.
        /// </summary>
        protected override void NextBackgroundOperation(ref System.Func<bool> func, ref string msg)
        {
            if (!AlreadyRegistered)
            {
                return;
            }
            msg = "Trwa walidacja uprawnień";
            func = () => ExceptionHelpers.ProtectSmf(() =>
            {
                Model.SmfBusiness.ValidateAdminSmfAccount(SmfAdminUser, SmfAdminPassword);
                // The accounts come back as two id-to-name maps and are stored on the shared model
                // for the later wizard pages.
                Model.SmfBusiness.GetUsersForAccount(SmfAdminUser, SmfAdminPassword, out System.Collections.Generic.Dictionary<int, string> senders, out System.Collections.Generic.Dictionary<int, string> receivers);
                Model.ReceiversToInvite = receivers;
                Model.SendersToInvite = senders;
            }, SageMessageBoxService, DispatcherService);
        }

        #endregion Methods
    }
}
