/*
 * A dialog that changes the SMF password of the configured user, choosing the sender or receiver
 * account with IsSenderOrReceiver. Save runs validation first and then validates the new
 * credentials against the service. It stores the password in the matching config field, updates
 * the user and saves the config, all inside ProtectSmf. DialogResult reports the outcome to the
 * view: false on Cancel and true only after every step succeeds.
 */
#region Using Directives

using PrilaDex.Common.Styles.Generic.Services;
using PrilaDex.PWF.Defs;
using PrilaDex.PWF.UI.Commons;
using PrilaDex.PWF.UI.Models;
using PrilaDex.PWF.UI.Properties;

using System.ComponentModel.DataAnnotations;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;

#endregion Using Directives

namespace PrilaDex.PWF.UI.ViewModels
{
    [POCOViewModel(ImplementIDataErrorInfo = true)]
    public class SmfChangePasswordViewModel
    {
        #region Fields

        private SmfConfigurationModel Model;

        protected ISageMessageBoxService SageMessageBoxService { get; private set; }

        #endregion Fields

        #region Construcotr

        /// <summary>
        /// Uses a design-time model when no model is supplied.
        /// </summary>
        public SmfChangePasswordViewModel(ISageMessageBoxService sageMessageBoxService) : this(sageMessageBoxService, PrilaDex.PWF.UI.Models.SmfConfigurationModel.CreateDesignTime())
        {
        }

        public SmfChangePasswordViewModel(ISageMessageBoxService sageMessageBoxService, SmfConfigurationModel model)
        {
            SageMessageBoxService = sageMessageBoxService;
            Model = model;
        }

        #endregion Construcotr

        #region Properties

        /// <summary>
        /// Given a new timestamp on each Save, so it always changes before the properties are
        /// re-raised.
        /// </summary>
        public virtual System.DateTime ForceShowErrors { get; set; }

        /// <summary>
        /// Read by Save to block submission; nothing in this class assigns it.
        /// </summary>
        public virtual bool HasErrors { get; set; }

        /// <summary>
        /// The same IsSenderOrReceiver test picks the password field in Save, so the user and the
        /// password always refer to the same account.
        /// </summary>
        public string SmfUser => Model.SmfBusiness.IsSenderOrReceiver() ? Model.Config.SDriveConfig.SmfSenderUser : Model.Config.SDriveConfig.SmfReceiverUser;

        [Required(ErrorMessage = "Hasło nie może być puste")]
        public virtual string SmfUserPassword { get; set; }

        public virtual bool? DialogResult { get; set; }

        #endregion Properties

        #region Methods

        public void Cancel() { DialogResult = false; }

        public void Save()
        {
            ForceShowErrors = System.DateTime.Now;
            this.RaisePropertiesChanged();
            if (HasErrors)
            {
                SageMessageBoxService.ShowInformation(Resources.Message_ValidationErrors);
                return;
            }

            // If validation or saving throws, ProtectSmf handles the error and DialogResult stays
            // unset, so the dialog remains open.
            ExceptionHelpers.ProtectSmf(() =>
            {
                Model.SmfBusiness.ValidateSmfAccount(SmfUser, SmfUserPassword);

                if (Model.SmfBusiness.IsSenderOrReceiver())
                {
                    Model.Config.SDriveConfig.SmfSenderPassword = SmfUserPassword;
                }
                else
                {
                    Model.Config.SDriveConfig.SmfReceiverPassword = SmfUserPassword;
                }
                Model.SmfBusiness.ModifyUserAfterPasswordChanged();
                Model.SmfBusiness.Save(Model.Config);

                DialogResult = true;
            }, SageMessageBoxService, null);
        }

        /// <summary>
        /// Enter is always consumed here. When it comes from a Button, Save is not called from this
        /// handler.
        /// </summary>
        public void PreviewKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                e.Handled = true;
                if (e.OriginalSource is Button) return;
                Save();
            }
        }

        #endregion Methods
    }
}
