/*
 * Backs a settings page for SMF synchronization and account setup, with an edit, save and cancel
 * cycle over a shared SmfConfigurationModel. The constructor loads the stored sync flag and
 * interval into properties. After that, DevExpress POCO change handlers copy each property change
 * back into Model.Config, so the config holds unsaved edits until Save persists them or Cancel
 * restores the values captured by Edit. Account, company and reset actions go through the business
 * object, save the config, and call RaisePropertiesChanged so every computed display property is
 * read again. Most actions run inside ExceptionHelpers.ProtectSmf with the message box service,
 * and Save and Configure restart the SMF tasks in a finally block.
 */
#region Using Directives

using PrilaDex.Common.Styles.Generic.Services;
using PrilaDex.PWF.Defs;
using PrilaDex.PWF.UI.Commons;
using PrilaDex.PWF.UI.Models;
using PrilaDex.PWF.UI.Properties;
using PrilaDex.PWF.UI.UserControls;

using System;
using System.Linq;
using System.Windows;
using System.Windows.Interop;

using DevExpress.Mvvm;
using DevExpress.Mvvm.POCO;

#endregion Using Directives

namespace PrilaDex.PWF.UI.ViewModels
{
    /// <summary>
    /// Settings page for automatic synchronization and account configuration. Setters write
    /// straight into Model.Config, and Save persists them.
    /// </summary>
    public class SmfConfigurationViewModel
    {
        #region Fields

        private SmfConfigurationModel Model;

        protected ISageMessageBoxService SageMessageBoxService { get; private set; }
        #endregion Fields

        #region Constructor
        /// <summary>
        /// Edit fills this snapshot and Cancel reads it. Until Edit has run, the fields hold false
        /// and the DefaultInterval with underlying value 0.
        /// </summary>
        private bool oldAutomaticSynchronization;
        private DefaultInterval oldSynchroInterval;

        /// <summary>
        /// ONLY IN DesignTime
        /// </summary>
        /// <param name="sageMessageBoxService"></param>
        public SmfConfigurationViewModel(ISageMessageBoxService sageMessageBoxService) : this(sageMessageBoxService, PrilaDex.PWF.UI.Models.SmfConfigurationModel.CreateDesignTime()) { }

        public SmfConfigurationViewModel(ISageMessageBoxService sageMessageBoxService, SmfConfigurationModel model)
        {
            SageMessageBoxService = sageMessageBoxService;
            Model = model;
            Initialize();
        }
        #endregion Constructor

        #region Methods
        /// <summary>
        /// The stored TimeSpan is cut to whole minutes before the membership test. For example, 90
        /// min 30 s gives TotalMinutes 90.5, which is cast to 90 and kept only if 90 is a
        /// DefaultInterval value.
        /// </summary>
        private void Initialize()
        {
            AutomaticSynchronization = Model.Config.SDriveConfig.AutomaticSynchronization;
            // Only stored intervals that match a DefaultInterval minute count are accepted. Any
            // other value, for example 45 min if that is not a member, falls back to One_Hour.
            if (Enum.GetValues(typeof(DefaultInterval)).Cast<int>().Contains((int)Model.Config.SDriveConfig.SynchronizationInterval.TotalMinutes))
                SynchroInterval = (DefaultInterval)(int)Model.Config.SDriveConfig.SynchronizationInterval.TotalMinutes;
            else
                SynchroInterval = DefaultInterval.One_Hour;

            // In the designer IsEditing is true, while IsNotEditing and IsNotConfigured also
            // return true, so editing and non-editing parts appear at the same time.
            if(this.IsInDesignMode())
                IsEditing = true;
        }

        #endregion Methods
        
        #region Automatic Synchronization

        public virtual bool AutomaticSynchronization { get; set; }

        /// <summary>
        /// Writes into the config immediately, so Cancel must restore the old values.
        /// </summary>
        protected void OnAutomaticSynchronizationChanged()
        {
            // By DevExpress POCO convention this runs after the property changes.
            // AutomaticSynchronizationEditable is raised by hand because it is computed from this
            // property.
            Model.Config.SDriveConfig.AutomaticSynchronization = AutomaticSynchronization;
            this.RaisePropertyChanged(el => el.AutomaticSynchronizationEditable);
        }

        public virtual DefaultInterval SynchroInterval { get; set; }

        protected void OnSynchroIntervalChanged()
        {
            // The enum's underlying value is read as minutes, the reverse of the conversion in
            // Initialize.
            Model.Config.SDriveConfig.SynchronizationInterval = TimeSpan.FromMinutes((int)SynchroInterval);
        }

        public virtual bool IsEditing { get; set; }

        protected void OnIsEditingChanged()
        {
            this.RaisePropertyChanged(el => el.AutomaticSynchronizationEditable);
            this.RaisePropertyChanged(el => el.IsNotEditing);
        }

        public bool IsNotEditing => this.IsInDesignMode() ? true : !IsEditing;


        /// <summary>
        /// Only the user name of the active role is checked. Passwords and the company name play no
        /// part.
        /// </summary>
        public bool IsConfigured
        {
            get
            {
                if (IsSenderOrReceiver)
                    return !string.IsNullOrEmpty(Model.Config.SDriveConfig.SmfSenderUser);
                else
                    return !string.IsNullOrEmpty(Model.Config.SDriveConfig.SmfReceiverUser);
            }
        }

        public bool IsNotConfigured => this.IsInDesignMode() ? true : !IsConfigured;

        public bool IsSenderOrReceiver => Model.SmfBusiness.IsSenderOrReceiver();

        public string ServerConfigWarning => Model.SmfBusiness.GetSerwerWarning();

        /// <summary>
        /// If CheckUserRights throws, no snapshot is taken and IsEditing stays false.
        /// </summary>
        public void Edit() => ExceptionHelpers.ProtectSmf(() =>
        {
            Model.SmfBusiness.CheckUserRights();
            // The values are captured only after the rights check passes. Cancel restores these,
            // so Edit must run before Cancel.
            oldAutomaticSynchronization = AutomaticSynchronization;
            oldSynchroInterval = SynchroInterval;
            IsEditing = true;
        },  SageMessageBoxService);

        public void Save() => ExceptionHelpers.ProtectSmf(() =>
        {
            try
            {
                Model.SmfBusiness.Save(Model.Config);
                // IsEditing stays true if saving throws, so the user can retry or cancel. The sync
                // tasks are restarted either way.
                IsEditing = false;
            }
            finally
            {
                // RaisePropertiesChanged notifies every property, so the page is refreshed and the
                // tasks are restarted even after a failed save.
                this.RaisePropertiesChanged();
                Model.SmfBusiness.StartSmfTasks();
            }
        },  SageMessageBoxService);

        /// <summary>
        /// The property restores run outside ProtectSmf. Only the task restart is wrapped.
        /// </summary>
        public void Cancel()
        {
            IsEditing = false;
            // Restoring through the properties also writes the old values back into Model.Config
            // through the change handlers.
            AutomaticSynchronization = oldAutomaticSynchronization;
            SynchroInterval = oldSynchroInterval;
            ExceptionHelpers.ProtectSmf(() =>
            {
                Model.SmfBusiness.StartSmfTasks();
            },  SageMessageBoxService);
        }

        /// <summary>
        /// This depends on both IsEditing and AutomaticSynchronization, so the change handlers of
        /// both raise it.
        /// </summary>
        public bool AutomaticSynchronizationEditable => IsEditing && AutomaticSynchronization;
        #endregion Automatic Synchronization

        #region Configuration

        public string SmfSenderUser
        {
            get
            {
                // In design mode the not-configured resource text is always shown, whatever the
                // config holds.
                if (string.IsNullOrEmpty(Model.Config.SDriveConfig.SmfSenderUser) || this.IsInDesignMode())
                    return Resources.SmfConfigurationView_NotConfigured;
                else
                    return Model.Config.SDriveConfig.SmfSenderUser;
            }
        }

        public string SmfReceiverUser
        {
            get
            {
                if (string.IsNullOrEmpty(Model.Config.SDriveConfig.SmfReceiverUser) || this.IsInDesignMode())
                    return Resources.SmfConfigurationView_NotConfigured;
                else
                    return Model.Config.SDriveConfig.SmfReceiverUser;
            }
        }

        public string SmfCompanyName
        {
            get
            {
                // This uses IsNullOrWhiteSpace, so a company name of only spaces counts as not
                // configured. The user name getters use IsNullOrEmpty and would show such a name.
                if (string.IsNullOrWhiteSpace(Model.Config.SDriveConfig.Company.CompanyName) || this.IsInDesignMode())
                    return Resources.SmfConfigurationView_NotConfigured;
                else
                    return Model.Config.SDriveConfig.Company.CompanyName;
            }
        }

        public void Configure() => ExceptionHelpers.ProtectSmf(() =>
        {
            // The rights check sits outside the try, so if it fails the finally never runs: no
            // refresh and no task restart.
            Model.SmfBusiness.CheckUserRights();
            try
            {
                var dialog = new SmfConfigurationWizard(Model.Config, Model.SmfBusiness);

                // A non-zero host window handle becomes the dialog's owner, so the dialog stays
                // above the main window.
                if (Model.SmfBusiness.GetMainWindowHandle() != IntPtr.Zero)
                {
                    WindowInteropHelper wih = new WindowInteropHelper(dialog) { Owner = Model.SmfBusiness.GetMainWindowHandle() };
                }
                // ShowDialog returns bool?. A false or null result leaves the config untouched,
                // but the finally still refreshes and restarts the tasks.
                if (dialog.ShowDialog() == true)
                {
                    var smfWizard = dialog.DataContext as SmfWizardViewModel;
                    var config = smfWizard.Model.Config;
                    
                    // Only account and company fields are copied from the wizard's config. The
                    // sync settings on this page are left unchanged.
                    Model.Config.SDriveConfig.SmfAdminUser = config.SDriveConfig.SmfAdminUser;
                    Model.Config.SDriveConfig.SmfReceiverPassword = config.SDriveConfig.SmfReceiverPassword;
                    Model.Config.SDriveConfig.SmfReceiverUser = config.SDriveConfig.SmfReceiverUser;
                    Model.Config.SDriveConfig.SmfSenderPassword = config.SDriveConfig.SmfSenderPassword;
                    Model.Config.SDriveConfig.SmfSenderUser = config.SDriveConfig.SmfSenderUser;
                    Model.Config.SDriveConfig.Company.CompanyName = config.SDriveConfig.Company.CompanyName;
                    Model.Config.SDriveConfig.Company.CompanyVATNumber = config.SDriveConfig.Company.CompanyVATNumber;

                    Model.SmfBusiness.Save(Model.Config);
                }
            }
            finally
            {
                this.RaisePropertiesChanged();
                Model.SmfBusiness.StartSmfTasks();
            }
        }, SageMessageBoxService);

        /// <summary>
        /// TestConnection, ShowAllFilesOnDrive and SynchronizeNow only forward to the business
        /// object inside ProtectSmf. They raise no property changes.
        /// </summary>
        public void TestConnection() => ExceptionHelpers.ProtectSmf(() =>
        {
            Model.SmfBusiness.TestConnection();
        }, SageMessageBoxService);

        public void ShowAllFilesOnDrive() => ExceptionHelpers.ProtectSmf(() =>
        {
            Model.SmfBusiness.ShowAllFilesOnDrive();
        }, SageMessageBoxService);

        public void SynchronizeNow() => ExceptionHelpers.ProtectSmf(() =>
        {
            Model.SmfBusiness.SynchronizeNow();
        }, SageMessageBoxService);

        public void ResetConfiguration() => ExceptionHelpers.ProtectSmf(() =>
        {
            Model.SmfBusiness.CheckUserRights();
            // Reset goes ahead only if the running tasks could be stopped. Otherwise nothing
            // changes and no error is shown here.
            if (Model.SmfBusiness.StopSmfTasks())
            {
                try
                {
                    Model.Config.Reset();
                    // If Save throws, ActionAfterResetConfiguration is skipped although Reset has
                    // already changed the in-memory config. The finally still refreshes the
                    // bindings. This method never restarts the tasks it stopped.
                    Model.SmfBusiness.Save(Model.Config);
                    Model.SmfBusiness.ActionAfterResetConfiguration();
                }
                finally
                {
                    this.RaisePropertiesChanged();
                }
            }
        }, SageMessageBoxService);
        #endregion Configuration

        #region Change Password
        /// <summary>
        /// A cancelled dialog changes nothing. The refresh in finally picks up any password that
        /// was saved.
        /// </summary>
        public void ChangePassword() => ExceptionHelpers.ProtectSmf(() =>
        {
            // As in Configure, a failed rights check skips the dialog and the refresh.
            Model.SmfBusiness.CheckUserRights();

            try
            {
                // The dialog is given this same Model, so a password it saves lands directly in
                // the shared config that this page displays.
                var dialog = new SmfChangePassword(SageMessageBoxService, Model);
                if (Model.SmfBusiness.GetMainWindowHandle() != IntPtr.Zero)
                {
                    WindowInteropHelper wih = new WindowInteropHelper(dialog) { Owner = Model.SmfBusiness.GetMainWindowHandle() };
                }
                dialog.ShowDialog();
            }
            finally
            {
                this.RaisePropertiesChanged();
            }
        }, SageMessageBoxService);
        #endregion Change Password
    }
}
