/*
 * Drives the document-flow screens' view models through their commands and bound properties, using
 * recording doubles. Business logs each application-layer call and refuses any password other than
 * AcceptedPassword, MessageBoxes keeps the texts shown, and FilterWindow counts closings. The
 * filter-dialog tests pair the dialog with a real SDFileFilterRepository redirected to a random
 * temporary folder, then read back what was stored. The configuration, password and wizard tests
 * check the order of entries in Business.Calls and the configuration each screen leaves behind.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Mvvm;
using DevExpress.Mvvm.POCO;
using PrilaDex.Common.Styles.Generic.Services;
using PrilaDex.Common.Styles.Generic.ViewModels;
using PrilaDex.PWF.Defs;
using PrilaDex.PWF.UI.Models;
using PrilaDex.PWF.UI.ViewModels;
using PrilaDex.SDrive.Defs;
using Xunit;

namespace PrilaDex.Tests
{
    /// <summary>
    /// 004 PrilaDex.PWF.UI: the view models of the document-flow screens, created as their views create them
    /// (ViewModelSource), doing what the views' bindings and commands do. Mono has no WPF, and the view models'
    /// code names three of its types (MessageBoxResult of the message-box service, KeyEventArgs of the password
    /// window's key handler, IValueConverter of the enum converter whose helpers the filter uses): the two WPF
    /// assemblies are given as placeholders holding just these names (stubs/WpfPlaceholders); nothing of WPF
    /// runs. The wizard's summary page holds a WPF FlowDocument and is left out.
    /// </summary>
    public class PWFUITests
    {
        /// <summary>
        /// Runs once, before the first instance of the test class exists, so it precedes every view
        /// model built by the tests.
        /// </summary>
        static PWFUITests() => WpfPlaceholders.Wpf.Install();

        /// <summary>The application layer (012 Pwf) as the screens call it: what it is asked, and its answers.</summary>
        class Business : ISmfBusiness
        {
            /// <summary>
            /// Each call is appended as text, some with their arguments, so tests can assert exact
            /// order and values.
            /// </summary>
            public readonly List<string> Calls = new List<string>();
            /// <summary>
            /// Holds the configurations passed to Save, in order.
            /// </summary>
            public readonly List<ConfigInfo> Saved = new List<ConfigInfo>();
            /// <summary>
            /// Returned by IsSenderOrReceiver.
            /// </summary>
            public bool Sender = true;
            /// <summary>
            /// While this is null, only a null password passes Refuse.
            /// </summary>
            public string AcceptedPassword;
            /// <summary>
            /// The role that ValidateUserInvitation reports for the invited user.
            /// </summary>
            public bool InvitedAsSender;

            /// <summary>
            /// Throws SmfException for any password other than AcceptedPassword; the tests expect
            /// its message in MessageBoxes.Shown.
            /// </summary>
            void Refuse(string password)
            {
                if (password != AcceptedPassword) throw new SmfException("Nieprawidłowy login lub hasło.");
            }

            public void Save(ConfigInfo config) { Calls.Add("Save"); Saved.Add(config); }
            public void TestConnection() => Calls.Add("TestConnection");
            public nint GetMainWindowHandle() => IntPtr.Zero;
            public void GoToSmfRegistrationWebPage() => Calls.Add("GoToSmfRegistrationWebPage");
            /// <summary>
            /// The call is logged before the check, so a refused attempt still appears in Calls.
            /// </summary>
            public void ValidateAdminSmfAccount(string user, string password) { Calls.Add($"ValidateAdminSmfAccount {user}"); Refuse(password); }
            public void ValidateSmfAccount(string user, string password) { Calls.Add($"ValidateSmfAccount {user} {password}"); Refuse(password); }

            /// <summary>
            /// Returns one sender with id 1 and one receiver with id 2, which the wizard's users
            /// page lists.
            /// </summary>
            public void GetUsersForAccount(string user, string password, out Dictionary<int, string> senders, out Dictionary<int, string> receivers)
            {
                Calls.Add("GetUsersForAccount");
                senders = new Dictionary<int, string> { { 1, "jan@firma.pl" } };
                receivers = new Dictionary<int, string> { { 2, "anna@firma.pl" } };
            }

            public void SetUsersForAccount(string user, string password, int? senderId, string sender, int? receiverId, string receiver) => Calls.Add("SetUsersForAccount");

            /// <summary>
            /// Logs each id next to its address, so a test sees which chosen address matched an id
            /// and which went without one.
            /// </summary>
            public void ValidateUsersForAccount(string user, string password, int? senderId, string sender, int? receiverId, string receiver, out string company, out string nip)
            {
                Calls.Add($"ValidateUsersForAccount {user} {password} {senderId}:{sender} {receiverId}:{receiver}");
                company = "Firma A";
                nip = "5260250995";
            }

            /// <summary>
            /// The password is checked before any out value is set, so a refusal leaves by
            /// exception.
            /// </summary>
            public void ValidateUserInvitation(string user, string password, out bool isSender, out string company, out string nip)
            {
                Calls.Add($"ValidateUserInvitation {user}");
                Refuse(password);
                isSender = InvitedAsSender;
                company = "Firma B";
                nip = "7740001454";
            }

            public void ConfirmUserInvitation(string user, string password) => Calls.Add("ConfirmUserInvitation");
            public bool StopSmfTasks() => true;
            public void StartSmfTasks() => Calls.Add("StartSmfTasks");
            public void ShowAllFilesOnDrive() => Calls.Add("ShowAllFilesOnDrive");
            public bool IsSenderOrReceiver() => Sender;
            public void SynchronizeNow() => Calls.Add("SynchronizeNow");
            public void ModifyUserAfterPasswordChanged() => Calls.Add("ModifyUserAfterPasswordChanged");
            public void ActionAfterResetConfiguration() => Calls.Add("ActionAfterResetConfiguration");
            public string GetSerwerWarning() => string.Empty;
            public void CheckUserRights() => Calls.Add("CheckUserRights");
        }

        /// <summary>The message boxes the user would see.</summary>
        class MessageBoxes : ISageMessageBoxService
        {
            public readonly List<string> Shown = new List<string>();

            /// <summary>
            /// Every box, questions included, returns default(MessageBoxResult); the tests only
            /// read the recorded texts.
            /// </summary>
            MessageBoxResult Show(string text) { Shown.Add(text); return default(MessageBoxResult); }

            public MessageBoxResult ShowInformation(string text, params object[] args) => Show(text);
            public MessageBoxResult ShowWarning(string text, params object[] args) => Show(text);
            public MessageBoxResult ShowQuestion(string text, MessageBoxResult defaultResult) => Show(text);
            public MessageBoxResult ShowQuestion(MessageBoxResult defaultResult, string text, params object[] args) => Show(text);
            public MessageBoxResult ShowQuestionWarning(string text, MessageBoxResult defaultResult) => Show(text);
            public MessageBoxResult ShowQuestionWarning(MessageBoxResult defaultResult, string text, params object[] args) => Show(text);
            public MessageBoxResult ShowError(string text, params object[] args) => Show(text);
            /// <summary>
            /// An exception is recorded by its message.
            /// </summary>
            public MessageBoxResult ShowException(Exception ex) => Show(ex.Message);
        }

        /// <summary>The window that the filter dialog's CurrentWindowService closes.</summary>
        class FilterWindow : ICurrentWindowService
        {
            public int Closed;
            /// <summary>
            /// Tests compare this count after each dialog action, and one window is shared across
            /// the dialogs of a test.
            /// </summary>
            public void Close() => Closed++;
        }

        /// <summary>SmfWizardViewModel's pages in its order, but for the summary page (a WPF FlowDocument).</summary>
        public class Wizard : WizardViewModel
        {
            /// <summary>
            /// All pages share one model, so what the logging page stores is what the users page
            /// reads.
            /// </summary>
            public Wizard(ISageMessageBoxService messageBoxes, SmfConfigurationWizardModel model) : base(messageBoxes)
            {
                Pages = new ObservableCollection<WizardPageViewModel>(new WizardPageViewModel[] {
                    ViewModelSource.Create(() => new WelcomePageViewModel(messageBoxes, model)),
                    ViewModelSource.Create(() => new LoggingPageViewModel(messageBoxes, model)),
                    ViewModelSource.Create(() => new UsersPageViewModel(messageBoxes, model)),
                });
                // Called after Pages is set; the tests expect the welcome page as CurrentPage
                // right after construction.
                Init();
            }
        }

        /// <summary>
        /// Points a company's filter repository at the given folder instead of its default one.
        /// </summary>
        static SDFileFilterRepository FilterRepository(string folder)
        {
            var repository = new SDFileFilterRepository("5260250995");
            // The default folder is removed at once by a non-recursive delete, which needs it
            // empty. The tests check that the given folder exists before removing it.
            Directory.Delete(repository.FullFolderPath);
            repository.FullFolderPath = folder;
            return repository;
        }

        static FileListImportFilterViewModel FilterDialog(ISdFileFiltersRepository repository, SDFileRecordFilter filter, FilterWindow window)
        {
            // Built through ViewModelSource so the generated type supports services. The window is
            // then registered with a null key, so the dialog's CurrentWindowService resolves to it
            // and every close is counted; the filter is null for a new filter or a saved one to
            // edit.
            var viewModel = ViewModelSource.Create(() => new FileListImportFilterViewModel(repository, filter, true));
            ((ISupportServices)viewModel).ServiceContainer.RegisterService(null, window);
            return viewModel;
        }

        [Fact]
        public void FilterDialog_BuildsTheFilterFromItsSelections_SavesItByName_AndOpensItAgainForEditing()
        {
            var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var repository = FilterRepository(folder);
            var window = new FilterWindow();
            try
            {
                var dialog = FilterDialog(repository, null, window);
                // A dialog opened without a filter is for a new filter.
                Assert.Equal("NOWY FILTR", dialog.HeaderText);
                dialog.RecordFilter.Name = "Faktury anulowane";
                // Selections are the combo boxes' display texts; Save turns each into its enum
                // value, as the asserts below check.
                dialog.SelectedDocKind = "Faktura";
                dialog.SelectedDocStatus = "Anulowany";
                dialog.SelectedAcquireState = "Do pobrania / błąd dokumentu na serwerze";
                dialog.SelectedCardIndexState = "Bufor";
                dialog.RecordFilter.RecordFrom.DocumentDate = new DateTime(2024, 3, 1);
                // Unchecked bounds: no upper limit on the document date and no lower limit on the
                // file date.
                dialog.DocDateToChecked = false;
                dialog.FileDateFromChecked = false;

                // Save stores the filter under its name, marks it applied, records it as Last and
                // closes the window once.
                dialog.Save();

                Assert.Equal(1, window.Closed);
                Assert.True(dialog.IsFilterApplied);
                // Last is the dialog's own instance.
                Assert.Same(dialog.RecordFilter, repository.Last);
                Assert.Equal(new[] { "Faktury anulowane" }, repository.FilterNames);
                var saved = repository.GetFilter("Faktury anulowane");
                Assert.Equal((short)DocumentKind.Invoice, saved.CommonDocumentKind);
                Assert.Equal((short)DocumentState.Cancelled, saved.CommonState);
                Assert.Equal(AcquireState.ReadyToDownloadServerDocError, saved.CommonAcquireState);
                Assert.Equal((short)CardIndexState.Buffer, saved.CommonCardIndex);
                Assert.Equal(new DateTime(2024, 3, 1), saved.RecordFrom.DocumentDate);
                // An unchecked upper bound is saved as DateTime.MaxValue and an unchecked lower
                // bound as DateTime.MinValue.
                Assert.Equal(DateTime.MaxValue, saved.RecordTo.DocumentDate);
                Assert.Equal(DateTime.MinValue, saved.RecordFrom.FileCreationDate);

                // Opening a saved filter puts the dialog in edit mode and reads the selections and
                // checkboxes back from the filter's values.
                var edit = FilterDialog(repository, saved, window);
                Assert.Equal("EDYTUJ FILTR", edit.HeaderText);
                // An existing filter's name cannot be changed while editing.
                Assert.False(edit.FilterNameChangingEnabled);
                Assert.Equal("Faktura", edit.SelectedDocKind);
                Assert.Equal("Anulowany", edit.SelectedDocStatus);
                Assert.Equal("Do pobrania / błąd dokumentu na serwerze", edit.SelectedAcquireState);
                Assert.Equal("Bufor", edit.SelectedCardIndexState);
                Assert.True(edit.DocDateFromChecked);
                Assert.False(edit.DocDateToChecked);
                Assert.False(edit.FileDateFromChecked);
                Assert.True(edit.FileDateToChecked);
            }
            finally
            {
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void FilterDialog_RefusesToSaveWithoutAName_AppliesWithoutOne_AndCancelGivesNoFilter()
        {
            var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var repository = FilterRepository(folder);
            var window = new FilterWindow();
            try
            {
                var dialog = FilterDialog(repository, null, window);
                // Only a kind is chosen; the filter has no name.
                dialog.SelectedDocKind = "Paragon";

                // Without a name, Save sets ErrorLabel to a visible flag with its message, leaves
                // the window open and stores nothing.
                dialog.Save();
                Assert.Equal(Tuple.Create(true, "Podaj nazwę filtra!"), dialog.ErrorLabel);
                Assert.Equal(0, window.Closed);
                Assert.Empty(repository.FilterNames);

                // Apply needs no name: the filter becomes Last and is marked applied, the window
                // closes, and no name is added.
                dialog.Apply();
                Assert.Equal(1, window.Closed);
                Assert.True(dialog.IsFilterApplied);
                Assert.Same(dialog.RecordFilter, repository.Last);
                // The display text Paragon maps to DocumentKind.Receipt.
                Assert.Equal((short)DocumentKind.Receipt, repository.Last.CommonDocumentKind);
                Assert.Empty(repository.FilterNames);

                var cancelled = FilterDialog(repository, null, window);
                // Cancel sets the dialog's filter to null and still closes the window, taking the
                // shared count to 2.
                cancelled.Cancel();
                Assert.Null(cancelled.RecordFilter);
                Assert.Equal(2, window.Closed);
            }
            finally
            {
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ConfigurationPage_EditsTheAutomaticSynchronization_SavesItThroughTheApplicationLayer_CancelRestores()
        {
            var business = new Business();
            var config = new ConfigInfo();
            config.SDriveConfig.AutomaticSynchronization = false;
            config.SDriveConfig.SynchronizationInterval = TimeSpan.FromMinutes(50);
            config.SDriveConfig.SmfSenderUser = "jan@firma.pl";
            var page = ViewModelSource.Create(() => new SmfConfigurationViewModel(new MessageBoxes(), new SmfConfigurationModel(config, business)));
            // The test expects the 50 stored minutes to show as the One_Hour choice.
            Assert.Equal(DefaultInterval.One_Hour, page.SynchroInterval);
            // A sender user alone is enough for IsConfigured.
            Assert.True(page.IsConfigured);
            Assert.Equal("jan@firma.pl", page.SmfSenderUser);
            // An empty receiver shows the not-configured text instead of an empty string.
            Assert.Equal("Nie skonfigurowano", page.SmfReceiverUser);

            // Edit puts the page into editing mode before any field is changed.
            page.Edit();
            Assert.True(page.IsEditing);
            page.AutomaticSynchronization = true;
            // Turning automatic synchronization on makes its settings editable.
            Assert.True(page.AutomaticSynchronizationEditable);
            page.SynchroInterval = DefaultInterval.Two_Hours;
            // Save ends editing and calls Business in a fixed order: rights check, save, then task
            // restart.
            page.Save();

            Assert.False(page.IsEditing);
            Assert.Equal(new[] { "CheckUserRights", "Save", "StartSmfTasks" }, business.Calls);
            Assert.True(business.Saved[0].SDriveConfig.AutomaticSynchronization);
            // Two_Hours is saved as 120 minutes.
            Assert.Equal(TimeSpan.FromMinutes(120), business.Saved[0].SDriveConfig.SynchronizationInterval);

            page.Edit();
            page.AutomaticSynchronization = false;
            page.SynchroInterval = DefaultInterval.Half_Hour;
            // Cancel restores the page from the last saved values, on and two hours, and saves
            // nothing.
            page.Cancel();
            Assert.True(page.AutomaticSynchronization);
            Assert.Equal(TimeSpan.FromMinutes(120), business.Saved[0].SDriveConfig.SynchronizationInterval);
            Assert.True(business.Saved[0].SDriveConfig.AutomaticSynchronization);
            Assert.Single(business.Saved);
        }

        [Fact]
        public void ChangePassword_RefusesAnEmptyPasswordAndOneTheDriveDoesNotConfirm_SavesAConfirmedOne()
        {
            // Only this password passes the drive check.
            var business = new Business { AcceptedPassword = "nowe-haslo" };
            var messages = new MessageBoxes();
            var config = new ConfigInfo();
            config.SDriveConfig.SmfSenderUser = "jan@firma.pl";
            config.SDriveConfig.SmfSenderPassword = "stare-haslo";
            var model = new SmfConfigurationModel(config, business);
            var dialog = ViewModelSource.Create(() => new SmfChangePasswordViewModel(messages, model));
            // What the window's password box and its ValidationErrorsHostBehavior do: on every change the
            // binding asks for the password's error, and HasErrors follows it.
            ((INotifyPropertyChanged)dialog).PropertyChanged += (s, e) =>
                dialog.HasErrors = ((IDataErrorInfo)dialog)[nameof(SmfChangePasswordViewModel.SmfUserPassword)].Length > 0;
            // The dialog shows the configured sender as the user whose password changes.
            Assert.Equal("jan@firma.pl", dialog.SmfUser);

            // An empty password makes the handler set HasErrors, so Save shows the form-error text
            // without calling Business.
            dialog.Save();
            Assert.Equal(new[] { "Formularz zawiera błędy. Popraw je i spróbuj ponownie." }, messages.Shown);
            Assert.Empty(business.Calls);

            dialog.SmfUserPassword = "zle-haslo";
            // A wrong password reaches ValidateSmfAccount, which throws. Its message is shown,
            // DialogResult stays null and the stored password is unchanged.
            dialog.Save();
            Assert.Equal("Nieprawidłowy login lub hasło.", messages.Shown[1]);
            Assert.Equal(new[] { "ValidateSmfAccount jan@firma.pl zle-haslo" }, business.Calls);
            Assert.Null(dialog.DialogResult);
            Assert.Equal("stare-haslo", model.Config.SDriveConfig.SmfSenderPassword);

            dialog.SmfUserPassword = "nowe-haslo";
            // A confirmed password is saved as the sender's password, with
            // ModifyUserAfterPasswordChanged and Save following in that order.
            dialog.Save();
            Assert.Equal(new[] { "ValidateSmfAccount jan@firma.pl zle-haslo", "ValidateSmfAccount jan@firma.pl nowe-haslo", "ModifyUserAfterPasswordChanged", "Save" }, business.Calls);
            Assert.Equal("nowe-haslo", business.Saved[0].SDriveConfig.SmfSenderPassword);
            Assert.True(dialog.DialogResult);
            // Success adds no message, so only the two earlier texts remain.
            Assert.Equal(2, messages.Shown.Count);
        }

        [Fact]
        public async Task Wizard_Administrator_LogsIn_ThenChoosesTheSenderAndReceiverOfTheAccount()
        {
            var business = new Business { AcceptedPassword = "admin-haslo" };
            var messages = new MessageBoxes();
            // Starts from an empty configuration, which the wizard fills in through model.Config.
            var model = new SmfConfigurationWizardModel(new ConfigInfo(), business);
            var wizard = ViewModelSource.Create(() => new Wizard(messages, model));

            var welcome = (WelcomePageViewModel)wizard.CurrentPage;
            // True by default, which leads into the administrator's login.
            Assert.True(welcome.LogginOrWasInvited);
            await wizard.Next();

            var logging = (LoggingPageViewModel)wizard.CurrentPage;
            // Skipping the login is not offered in this mode.
            Assert.False(wizard.CanSkip());
            logging.SmfAdminUser = "admin@firma.pl";
            logging.SmfAdminPassword = "zle-haslo";
            // A refused password keeps the wizard on the logging page and shows the refusal.
            await wizard.Next();
            Assert.Same(logging, wizard.CurrentPage);
            Assert.Equal(new[] { "Nieprawidłowy login lub hasło." }, messages.Shown);

            logging.SmfAdminPassword = "admin-haslo";
            // After a good login, the wizard asks Business for the account's users and lists their
            // addresses on the next page.
            await wizard.Next();
            var users = (UsersPageViewModel)wizard.CurrentPage;
            Assert.True(users.LogginMode);
            Assert.False(users.InvitedMode);
            Assert.Equal(new[] { "jan@firma.pl" }, users.SenderEmailsToInvite);
            Assert.Equal(new[] { "anna@firma.pl" }, users.ReceiverEmailsToInvite);

            // The typed address differs in case from the listed sender, yet the logged call below
            // carries id 1 for it, so the match ignores case.
            users.SenderToInvite = "JAN@firma.pl";
            // The administrator's own address is not in the receiver list, so it goes without an
            // id.
            users.ReceiverToInvite = "admin@firma.pl";
            await wizard.Next();

            // Both login attempts are logged. The final validation gets the administrator's
            // credentials, the matched sender id and an empty receiver id.
            Assert.Equal(new[] { "ValidateAdminSmfAccount admin@firma.pl", "ValidateAdminSmfAccount admin@firma.pl", "GetUsersForAccount",
                "ValidateUsersForAccount admin@firma.pl admin-haslo 1:JAN@firma.pl :admin@firma.pl" }, business.Calls);
            Assert.True(wizard.DialogResult);
            var drive = model.Config.SDriveConfig;
            Assert.Equal("admin@firma.pl", drive.SmfAdminUser);
            Assert.Equal("JAN@firma.pl", drive.SmfSenderUser);
            // The sender gets no password here, while the receiver, being the administrator's
            // address, takes the administrator's password.
            Assert.Equal(string.Empty, drive.SmfSenderPassword);
            Assert.Equal("admin@firma.pl", drive.SmfReceiverUser);
            Assert.Equal("admin-haslo", drive.SmfReceiverPassword);
            // The company name and VAT number come from ValidateUsersForAccount's out values.
            Assert.Equal("Firma A", drive.Company.CompanyName);
            Assert.Equal("5260250995", drive.Company.CompanyVATNumber);
            // The ids kept on the model follow the same trace: 1 for the sender, none for the
            // receiver.
            Assert.Equal(1, model.SenderToInviteId);
            Assert.Null(model.ReceiverToInviteId);
        }

        [Fact]
        public async Task Wizard_InvitedUser_SkipsTheAdministratorsLogin_AndGivesTheCredentialsOfTheInvitation()
        {
            // The invitation will report the user as a receiver.
            var business = new Business { AcceptedPassword = "moje-haslo", InvitedAsSender = false };
            var model = new SmfConfigurationWizardModel(new ConfigInfo(), business);
            var wizard = ViewModelSource.Create(() => new Wizard(new MessageBoxes(), model));

            ((WelcomePageViewModel)wizard.CurrentPage).LogginOrWasInvited = false;
            // Choosing the invitation still lands on the logging page, but here it can be skipped.
            await wizard.Next();
            Assert.IsAssignableFrom<LoggingPageViewModel>(wizard.CurrentPage);
            Assert.True(wizard.CanSkip());
            // Skip moves on to the users page in invited mode.
            wizard.Skip();

            var users = (UsersPageViewModel)wizard.CurrentPage;
            Assert.True(users.InvitedMode);
            Assert.False(users.LogginMode);
            users.SmfInvitedUser = "anna@firma-b.pl";
            users.SmfInvitedPassword = "moje-haslo";
            await wizard.Next();

            // Only the invitation is validated; no administrator login or user-list call happens.
            Assert.Equal(new[] { "ValidateUserInvitation anna@firma-b.pl" }, business.Calls);
            Assert.True(wizard.DialogResult);
            // The false isSender is kept on the model, so the credentials fill the receiver slot
            // and the sender stays empty.
            Assert.False(model.InvitedSenderOrReceiver);
            var drive = model.Config.SDriveConfig;
            Assert.Equal("anna@firma-b.pl", drive.SmfReceiverUser);
            Assert.Equal("moje-haslo", drive.SmfReceiverPassword);
            Assert.True(string.IsNullOrEmpty(drive.SmfSenderUser));
            // The company data come from the invitation's out values.
            Assert.Equal("Firma B", drive.Company.CompanyName);
            Assert.Equal("7740001454", drive.Company.CompanyVATNumber);
        }
    }
}
