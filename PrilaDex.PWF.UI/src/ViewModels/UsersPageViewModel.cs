/*
 * Collects and checks service users in one of two modes, which Initialize sets from
 * Model.LogginOrWasInvited. In login mode a sender and a receiver email are chosen, prefilled from
 * config and offered from the model's candidate dictionaries. In invited mode a single user enters
 * an email and a password. On Next the deferred work calls Model.SmfBusiness to validate, and the
 * company details, ids, emails and passwords are written into the shared model and
 * Config.SDriveConfig only after that call returns. SummaryPageViewModel later reads them from
 * there.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;

using System;
using System.Linq;

using PrilaDex.Common.Styles.Generic.Validations;
using PrilaDex.Common.Styles.Generic.Services;
using PrilaDex.PWF.UI.Models;
using PrilaDex.PWF.UI.Properties;

using static PrilaDex.PWF.UI.Commons.ExceptionHelpers;

namespace PrilaDex.PWF.UI.ViewModels
{
    [POCOViewModel(ImplementIDataErrorInfo = true)]
    public class UsersPageViewModel : SmfWizardPageViewModel
    {
        #region ctors

        public UsersPageViewModel(ISageMessageBoxService sageMessageBoxService)
            : base(sageMessageBoxService)
        {
            // This constructor takes no model, so it throws whenever it is used outside the
            // designer.
            if (!this.IsInDesignMode()) throw new InvalidOperationException();
            InvitedMode = true;
            LogginMode = true;
        }

        public UsersPageViewModel(ISageMessageBoxService sageMessageBoxService, SmfConfigurationWizardModel model)
            : base(sageMessageBoxService, model)
        {
            // Both flags start true, and Initialize later sets them as opposites from the model.
            InvitedMode = true;
            LogginMode = true;
        }

        #endregion ctors

        #region ILeftGridItemViewModel

        public override string Title
        {
            get { return Resources.LeftTitle_UsersPageView; }
        }

        #endregion ILeftGridItemViewModel

        protected virtual IDispatcherService DispatcherService { get { return null; } }

        #region Properties

        public virtual bool LogginMode { get; set; }

        public virtual bool InvitedMode { get; set; }

        [EmailAddress]
        public virtual string SenderToInvite { get; set; }

        [EmailAddress]
        public virtual string ReceiverToInvite { get; set; }

        public virtual string[] SenderEmailsToInvite { get; set; }

        public virtual string[] ReceiverEmailsToInvite { get; set; }

        [EmailAddress]
        public virtual string SmfInvitedUser { get; set; }

        /// <summary>
        /// The nameof ties this attribute to the static validator below, and
        /// ImplementIDataErrorInfo on the class reports its message to the view.
        /// </summary>
        [System.ComponentModel.DataAnnotations.CustomValidation(typeof(UsersPageViewModel), nameof(InvitedPasswordRequired))]
        public virtual string SmfInvitedPassword { get; set; }

        /// <summary>
        /// The invited user's password is required in invited mode only: in login mode the page asks for no
        /// password, and Next must not stop on it.
        /// </summary>
        public static System.ComponentModel.DataAnnotations.ValidationResult InvitedPasswordRequired(string password, System.ComponentModel.DataAnnotations.ValidationContext context)
            => ((UsersPageViewModel)context.ObjectInstance).InvitedMode && string.IsNullOrEmpty(password)
                ? new System.ComponentModel.DataAnnotations.ValidationResult("Hasło nie może być puste")
                : System.ComponentModel.DataAnnotations.ValidationResult.Success;

        #endregion Properties

        #region Methods

        #region SmfWizardPageViewModel

        protected override void Initialize()
        {
            LogginMode = Model.LogginOrWasInvited;
            InvitedMode = !LogginMode;
            if (LogginMode)
            {
                SenderToInvite = Model.Config.SDriveConfig.SmfSenderUser;
                ReceiverToInvite = Model.Config.SDriveConfig.SmfReceiverUser;
                // Only the dictionary values are offered. The int keys are recovered in
                // ValidateUsersForAccount by matching the chosen email back against them.
                SenderEmailsToInvite = Model.SendersToInvite.Values.ToArray();
                ReceiverEmailsToInvite = Model.ReceiversToInvite.Values.ToArray();
            }
            // Raises change notification for every property, so bindings pick up the mode flags
            // and any prefilled values.
            this.RaisePropertiesChanged();
        }

        #endregion SmfWizardPageViewModel

        protected override void NextBackgroundOperation(ref Func<bool> func, ref string msg)
        {
            if (LogginMode)
            {
                msg = "Sprawdzam poprawność danych";
            }
            else
            {
                msg = "Sprawdzam poprawność danych";
            }
            // The branch is chosen when the work runs, from LogginMode as Initialize set it.
            func = () => ProtectSmf(() =>
            {
                if (LogginMode)
                {
                    ValidateUsersForAccount();
                }
                else
                {
                    ValidateUserInvitation();
                }
            }, SageMessageBoxService, DispatcherService);
        }

        public bool IsSenderOrReceiver
        {
            get
            {
                // The business object is queried on every read, and nothing is cached.
                return Model.SmfBusiness.IsSenderOrReceiver();
            }
        }

        private void ValidateUsersForAccount()
        {
            // The match ignores case and surrounding spaces. For example, if SendersToInvite maps
            // 7 to "Ann" and the box holds " ann ", senderId is 7. With no match, DefaultIfEmpty
            // yields a null int?, so a typed email outside the list gives a null id.
            var senderId = Model.SendersToInvite.Where(el => el.Value.ToLower().Trim() == SenderToInvite.ToLower().Trim())
                .Select(el => (int?)el.Key).DefaultIfEmpty().First();
            var receiverId = Model.ReceiversToInvite.Where(el => el.Value.ToLower().Trim() == ReceiverToInvite.ToLower().Trim())
                .Select(el => (int?)el.Key).DefaultIfEmpty().First();
            // If this call throws, none of the assignments below run, and the model keeps its
            // earlier values.
            Model.SmfBusiness.ValidateUsersForAccount(Model.Config.SDriveConfig.SmfAdminUser, Model.SmfAdminPassword
                , senderId, SenderToInvite, receiverId, ReceiverToInvite, out var siteName, out var nip);
            Model.SmfAdminCompanyName = siteName;
            Model.SmfAdminCompanyNip = nip;
            Model.ReceiverToInvite = ReceiverToInvite;
            Model.SenderToInvite = SenderToInvite;
            Model.ReceiverToInviteId = receiverId;
            Model.SenderToInviteId = senderId;
            Model.Config.SDriveConfig.SmfSenderUser = SenderToInvite;
            // A password is kept only when the sender is the admin user itself, and this Equals is
            // case-sensitive. For example, sender "Ann" and admin "Ann" store the admin password,
            // while "ann" against "Ann" stores an empty string.
            Model.Config.SDriveConfig.SmfSenderPassword = SenderToInvite.Equals(Model.Config.SDriveConfig.SmfAdminUser) ? Model.SmfAdminPassword : string.Empty;
            Model.Config.SDriveConfig.SmfReceiverUser = ReceiverToInvite;
            Model.Config.SDriveConfig.SmfReceiverPassword = ReceiverToInvite.Equals(Model.Config.SDriveConfig.SmfAdminUser) ? Model.SmfAdminPassword : string.Empty;
            Model.Config.SDriveConfig.Company.CompanyName = siteName;
            Model.Config.SDriveConfig.Company.CompanyVATNumber = nip;
        }

        private void ValidateUserInvitation()
        {
            // isSender decides which SDriveConfig slot gets the invited credentials, and it is
            // also saved as InvitedSenderOrReceiver for the summary page.
            Model.SmfBusiness.ValidateUserInvitation(SmfInvitedUser, SmfInvitedPassword, out var isSender, out var site, out var nip);
            Model.InvitedToSmfCompanyName = site;
            Model.InvitedToSmfCompanyNip = nip;
            Model.InvitedSenderOrReceiver = isSender;
            Model.Config.SDriveConfig.Company.CompanyName = site;
            Model.Config.SDriveConfig.Company.CompanyVATNumber = nip;
            if (isSender)
            {
                Model.Config.SDriveConfig.SmfSenderUser = SmfInvitedUser;
                Model.Config.SDriveConfig.SmfSenderPassword = SmfInvitedPassword;
            }
            else
            {
                Model.Config.SDriveConfig.SmfReceiverUser = SmfInvitedUser;
                Model.Config.SDriveConfig.SmfReceiverPassword = SmfInvitedPassword;
            }
        }

        #endregion Methods
    }
}
