/*
 * Builds a read-only summary of the wizard's choices in a FlowDocument and, on Next, sends them to
 * Model.SmfBusiness. Model.LogginOrWasInvited picks the path in both steps. When it is true, the
 * account company and the chosen sender and receiver are shown, and SetUsersForAccount is called.
 * When it is false, the invited company and one user are shown, and ConfirmUserInvitation is
 * called. All values come from the shared model and Config.SDriveConfig as UsersPageViewModel left
 * them, so this page relies on that page's Next having run first.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;

using System;
using System.Windows.Documents;

using PrilaDex.Common.Styles.Generic.Commons;
using PrilaDex.Common.Styles.Generic.Services;
using PrilaDex.PWF.UI.Models;
using PrilaDex.PWF.UI.Properties;

using static PrilaDex.PWF.UI.Commons.ExceptionHelpers;

namespace PrilaDex.PWF.UI.ViewModels
{
    [POCOViewModel(ImplementIDataErrorInfo = true)]
    public class SummaryPageViewModel : SmfWizardPageViewModel
    {
        #region ctors

        public SummaryPageViewModel(ISageMessageBoxService sageMessageBoxService, SmfConfigurationWizardModel model)
            : base(sageMessageBoxService, model)
        {
            // The document is created once here, and Initialize only clears and refills its
            // blocks, so the same object is kept for the page's lifetime.
            Document = new FlowDocument();
        }

        #endregion ctors

        #region Properties

        public virtual FlowDocument Document { get; set; }

        #region IWizardPageViewModel

        public override bool CanGoBack
        {
            get { return true; }
        }

        public override bool CanCancel
        {
            get { return true; }
        }

        #endregion IWizardPageViewModel

        #region ILeftGridItemViewModel

        public override string Title
        {
            get { return Resources.LeftTitle_SumaryPageView; }
        }

        #endregion ILeftGridItemViewModel

        #endregion Properties

        #region Methods

        #region SmfWizardPageViewModel

        protected override void Initialize()
        {
            // Clearing first makes each call rebuild the summary instead of appending to the
            // previous one, for example after going back and changing users.
            Document.Blocks.Clear();
            // The true branch adds 7 paragraphs: a heading, the company name, the company nip, a
            // sender heading, the sender, a receiver heading and the receiver. The false branch
            // adds 5, because only one of sender or receiver is shown.
            if (Model.LogginOrWasInvited)
            {
                Document.AddParagraph("Konto w serwisie Miedzy Firmami:")
                    .Bold()
                    .PaddingBottom(5);
                Document.AddParagraph(Model.SmfAdminCompanyName);
                Document.AddParagraph(Model.SmfAdminCompanyNip);
                Document.AddParagraph("Użytkownik serwisu - Wysyłający")
                    .Bold()
                    .PaddingTop(10)
                    .PaddingBottom(5);
                Document.AddParagraph(Model.SenderToInvite);
                Document.AddParagraph("Użytkownik serwisu - Odbierający (z dostępem do wysłanych danych)")
                    .Bold()
                    .PaddingTop(10)
                    .PaddingBottom(5);
                Document.AddParagraph(Model.ReceiverToInvite);
            }
            else
            {
                Document.AddParagraph("Konto w serwisie Miedzy Firmami:")
                    .Bold()
                    .PaddingBottom(5);
                Document.AddParagraph(Model.InvitedToSmfCompanyName);
                Document.AddParagraph(Model.InvitedToSmfCompanyNip);
                // InvitedSenderOrReceiver holds the isSender result from ValidateUserInvitation,
                // so true means the invited user was stored in the sender slot of SDriveConfig.
                if (Model.InvitedSenderOrReceiver)
                {
                    Document.AddParagraph("Użytkownik serwisu - Wysyłający")
                        .Bold()
                        .PaddingTop(10)
                        .PaddingBottom(5);
                    Document.AddParagraph(Model.Config.SDriveConfig.SmfSenderUser);
                }
                else
                {
                    Document.AddParagraph("Użytkownik serwisu - Odbierający (z dostępem do wysłanych danych)")
                        .Bold()
                        .PaddingTop(10)
                        .PaddingBottom(5);
                    Document.AddParagraph(Model.Config.SDriveConfig.SmfReceiverUser);
                }
            }
        }

        #endregion SmfWizardPageViewModel

        /// <summary>
        /// This only hands back the deferred work and its progress text through the ref parameters,
        /// and nothing is sent yet. The lambda returns ProtectSmf's bool result, with the message
        /// box and dispatcher services passed in.
        /// </summary>
        protected override void NextBackgroundOperation(ref Func<bool> func, ref string msg)
        {
            msg = "Zapisuje ustawienia";
            func = () => ProtectSmf(() =>
            {
                if (Model.LogginOrWasInvited)
                {
                    SetUsersForAccount();
                }
                else
                {
                    ConfirmUserInvitation();
                }
            }, SageMessageBoxService, DispatcherService);
        }

        /// <summary>
        /// Either id may be null, which happens when the typed email matched no entry in the
        /// candidate dictionaries during the users page's validation.
        /// </summary>
        private void SetUsersForAccount()
        {
            Model.SmfBusiness.SetUsersForAccount(Model.Config.SDriveConfig.SmfAdminUser, Model.SmfAdminPassword
                , Model.SenderToInviteId, Model.SenderToInvite, Model.ReceiverToInviteId, Model.ReceiverToInvite);
        }

        private void ConfirmUserInvitation()
        {
            // This uses the same flag that Initialize branched on, so the confirmed user is the
            // one shown in the summary.
            if (Model.InvitedSenderOrReceiver)
                Model.SmfBusiness.ConfirmUserInvitation(Model.Config.SDriveConfig.SmfSenderUser, Model.Config.SDriveConfig.SmfSenderPassword);
            else
                Model.SmfBusiness.ConfirmUserInvitation(Model.Config.SDriveConfig.SmfReceiverUser, Model.Config.SDriveConfig.SmfReceiverPassword);
        }

        /// <summary>
        /// As a public void method, the DevExpress POCO generator exposes it to the view as a
        /// command.
        /// </summary>
        public void CopyToClipboard()
        {
            Document.CopyToClipboard();
        }

        #endregion Methods
        /// <summary>
        /// The getter returns null as written, and the DevExpress POCO runtime overrides virtual
        /// service properties of this shape to resolve the registered service.
        /// </summary>
        protected virtual IDispatcherService DispatcherService { get { return null; } }
    }
}
