using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using PrilaDex.JPK.ApplicationLayer.Domain;
using PrilaDex.JPK.ApplicationLayer.Helpers;
using PrilaDex.JPK.ApplicationLayer.Interface;
using DevExpress.Xpf.Core;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Collections.Generic;
using PrilaDex.JPK.Infrastructure;
using System.Net;
using DevExpress.Xpf.Grid;
using PrilaDex.JPK.ViewLayer.Properties;
using PrilaDex.JPK.ApplicationLayer.Upload;
using System.Collections.ObjectModel;
using PrilaDex.JPK.ViewLayer.Views;
using System.ComponentModel.Design;
using System.Xml.Xsl;
using System.Xml;
using System.Text;
using System.IO;
using System.Xml.Schema;
using System.Windows.Forms;
using System.Windows.Controls;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Diagnostics;
using System.Reflection;
using System.Configuration;
using System.Threading.Tasks;
using PrilaDex.JPK_SF.Interfaces.DTO;

namespace PrilaDex.JPK.ViewLayer.ViewModels
{
    /// <summary>
    /// Derives from the DevExpress ViewModelBase, which supplies SetProperty, RaisePropertyChanged
    /// and the ServiceContainer that the dialog service properties below resolve from.
    /// </summary>
    public class SendJpkViewModel : DevExpress.Mvvm.ViewModelBase
    {
        /// <summary>
        /// System codes for which Preview and QuickPreview are enabled; CanShowPreview compares the
        /// SystemCode of a single selected record against this list, resolved through EnumHelper
        /// rather than written as literals.
        /// </summary>
        private readonly String[] previewEnabledSystemCodes = {EnumHelper.GetSystemCode(ReportType.JPK_V7M),
                                                               EnumHelper.GetSystemCode(ReportType.JPK_V7D)};

        private IJpkReportRepository jpkRepository;
        private SendManager sendManager;
        private IJpkSettingsService jpkSettingsService;
        /// <summary>
        /// Replaced by sendManager_BeginOperation at the start of every SendManager run, so a "do
        /// not show again" choice lasts only for that run; the progress handlers read it directly
        /// and rely on BeginOperation having fired before them.
        /// </summary>
        private MessagesManager messagesManagerForSend;
        private ICanExecuteService canExecuteService;
        /// <summary>
        /// Read and write rights per state folder, rebuilt in the continuation of every load; the
        /// grid-based CanExecute guard only reads it, while the folder-based CanExecute refreshes
        /// entries that changed on disk.
        /// </summary>
        private PathCredentialsCache pathCredentialsCache;
        private IActivation activation;
        private ObservableCollection<JpkReportRecord> jpkRecords;
        private string status;
        private bool generateMetadataVisible;
        private int progress;
        private Visibility progressBarVisible;
        private bool isBusy;
        private double zoom;
        /// <summary>
        /// The selection is kept as a file name rather than a record reference, so it survives
        /// JpkRecords being replaced by a reload as long as a record with the same name comes back.
        /// </summary>
        private string selectedJpkReportRecordFileName = string.Empty;
        /// <summary>
        /// True when the repository arrived with a non-empty ClientContext; it then pins module and
        /// repository, hides the filter and repository controls, and stops LoadCollection from
        /// overwriting the repository's context.
        /// </summary>
        private bool fixedClientContext;
        /// <summary>
        /// Current module and repository filter; AskFilterCriteria replaces it and LoadCollection
        /// copies it into a file repository before reading records.
        /// </summary>
        private ClientContext clientContext;
        /// <summary>
        /// Held between OnSetRepositoryAndModule and dialog_closing so the closing handler can
        /// validate the values typed into the dialog that is still open.
        /// </summary>
        private PrilaDex.JPK.ViewLayer.Views.SetRepositoryAndModuleView setRepAndModuleView;

        public ObservableCollection<JpkReportRecord> JpkRecords
        {
            get { return jpkRecords; }
            set
            {
                // DeclarationsCount is derived from this collection, so it is re-raised on every
                // assignment; adding or removing items in place does not raise it.
                this.SetProperty(ref jpkRecords, value, () => JpkRecords);
                this.RaisePropertyChanged(() => this.DeclarationsCount);
            }
        }
        public bool IsVisibleOpenMetadataFolder
        {
            // Drives the visibility of the open-metadata-folder action; it is re-raised when the
            // selection changes and when any loaded record reports a new metadata file name
            // through ForceChangeSelectedItem.
            get { return SelectedJpkReportRecord != null && !string.IsNullOrWhiteSpace(SelectedJpkReportRecord.MetadataFilename); }
        }

        public JpkReportRecord SelectedJpkReportRecord
        {
            get
            {
                // Looks the record up by file name on each read; yields null when nothing is
                // selected or the reloaded collection no longer holds that name, and the first
                // match if names repeat.
                return JpkRecords.FirstOrDefault(r => r.FileName == selectedJpkReportRecordFileName);
            }
            set
            {
                // Assigning null clears the selection by storing an empty name.
                var newSelectedFilename = value != null ? value.FileName : string.Empty;
                // Only a different file name triggers the visibility re-check, so reselecting the
                // same record after a reload raises nothing.
                if (selectedJpkReportRecordFileName != newSelectedFilename)
                {
                    selectedJpkReportRecordFileName = newSelectedFilename;
                    this.RaisePropertyChanged(() => this.IsVisibleOpenMetadataFolder);
                }
            }
        }


        public int DeclarationsCount
        {
            get
            {
                // Reads the backing field, which the constructor fills with an empty collection
                // before any binding can query it.
                return jpkRecords.Count;
            }
        }

        /// <summary>
        /// Subscribed to each record's MetadataFilenameChanged in LoadCollection and removed in
        /// OnDelete, so generating metadata for the selected record can reveal the open-folder
        /// action without the user reselecting the row.
        /// </summary>
        protected void ForceChangeSelectedItem(object sender, EventArgs e)
        {
            this.RaisePropertyChanged(() => this.IsVisibleOpenMetadataFolder);
        }

        public string Status
        {
            get { return status; }
            set { this.SetProperty(ref status, value, () => Status); }
        }
        /// <summary>
        /// Both this and FilterVisible hide their controls when the context is fixed; OnFilter and
        /// AskFilterCriteria repeat the check, so the filter does nothing even if invoked another
        /// way.
        /// </summary>
        public Boolean SetRepositoryAndModuleVisible
        {
            get { return !fixedClientContext; }
        }
        public Boolean FilterVisible
        {
            get { return !fixedClientContext; }
        }
        public bool GenerateMetadataVisible
        {
            get { return generateMetadataVisible; }
            set {

                // Raises only on a real change; the constructor sets it once from the
                // authorization in the settings.
                if (generateMetadataVisible != value)
                {
                    generateMetadataVisible = value;
                    this.RaisePropertyChanged(() => this.GenerateMetadataVisible);
                }
            }
        }
        /// <summary>
        /// Percentage from 0 to 100, written both from SendManager events and from the background
        /// tasks of delete, load and UPO download.
        /// </summary>
        public int Progress
        {
            get { return progress; }
            set { this.SetProperty(ref progress, value, () => Progress); }
        }
        public Visibility ProgressBarVisible
        {
            get { return progressBarVisible; }
            set { this.SetProperty(ref progressBarVisible, value, () => ProgressBarVisible); }
        }
        public bool IsBusy
        {
            get { return isBusy; }
            set { this.SetProperty(ref isBusy, value, () => IsBusy); }
        }
        public double Zoom
        {
            get { return zoom; }
            set { this.SetProperty(ref zoom, value, () => Zoom); }
        }
        public String Module
        {
            get
            {
                // Only a file-backed repository carries a client context, so any other repository
                // reports an empty module.
                JpkFileRepository jpkFileRepository = jpkRepository as JpkFileRepository;
                if (jpkFileRepository == null)
                {
                    return String.Empty;
                }
                else
                {
                    return jpkFileRepository.ClientContext.Module;
                }
            }
        }

        #region Dialog Services
        /// <summary>
        /// Resolved from the ServiceContainer on every access, so the view must register these
        /// services; the two dialog services are looked up by their registration keys.
        /// </summary>
        public DevExpress.Mvvm.IMessageBoxService MessageBoxService { get { return ServiceContainer.GetService<DevExpress.Mvvm.IMessageBoxService>(); } }
        public DevExpress.Mvvm.IDialogService DialogMessageBoxService { get { return ServiceContainer.GetService<DevExpress.Mvvm.IDialogService>("MessageBoxService"); } }
        public DevExpress.Mvvm.IDialogService DialogNetAuthenticate { get { return ServiceContainer.GetService<DevExpress.Mvvm.IDialogService>("DialogNetAuthenticate"); } }
        #endregion

        #region Commands
        /// <summary>
        /// All commands take the grid so they can read its current selection at execution time; the
        /// guarded ones are disabled when the single selected record's state folder lacks read or
        /// write rights in the cache.
        /// </summary>
        public ICommand VerifyCommand { get; private set; }
        public ICommand GenerateMetadataCommand { get; private set; }
        public ICommand SendCommand { get; private set; }
        public ICommand DeleteCommand { get; private set; }
        public ICommand SetRepositoryAndModuleCommand { get; set; }
        public ICommand PrintUpoCommand { get; private set; }
        public ICommand FilterCommand { get; private set; }
        public ICommand RefreshCommand { get; private set; }
        public ICommand DownloadUpoCommand { get; private set; }
        public ICommand OpenFolderCommand { get; private set; }
        public ICommand OpenMetadataFolderCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }
        public ICommand LoadedCommand { get; private set; }
        public ICommand PreviewCommand { get; private set; }
        public ICommand QuickPreviewCommand { get; private set; }
        #endregion


        /// <summary>
        /// Wires the view model to its services, fixes the client context when the repository
        /// brings one, subscribes to SendManager events and builds the commands; no records are
        /// read here, OnLoaded triggers the first load.
        /// </summary>
        public SendJpkViewModel(IJpkReportRepository jpkRepository, SendManager sendManager, IJpkSettingsService jpkSettingsService, ICanExecuteService canExecuteService, IActivation activation)
        {
            this.jpkSettingsService = jpkSettingsService;

            // Runs before anything else because it may write default settings, which the
            // ReadSettings calls below and in the commands then find.
            LoadSettings();

            Zoom = 1.0;

            this.jpkRepository = jpkRepository;
            this.sendManager = sendManager;
            this.canExecuteService = canExecuteService;
            this.activation = activation;
            fixedClientContext = false;
            clientContext = new ClientContext();

            // A non-empty context from a file repository pins module and repository for the
            // lifetime of this view model; an empty one leaves the filter free and clientContext
            // starts empty.
            if (jpkRepository is JpkFileRepository jpkFileRepository)
            {
                clientContext = jpkFileRepository.ClientContext;
                fixedClientContext = !clientContext.IsEmpty();

                // Primes the path cache whose module and repository lists feed the filter dialog
                // and the repository count that OnRefresh checks.
                JpkReportsPathCache.LoadPaths(clientContext.Module, clientContext.Repository, jpkSettingsService.ReadSettings());
            }

            // These handlers translate SendManager notifications into the bound Status, Progress
            // and progress bar properties and into the per-record failure prompts.
            this.sendManager.ProgresInfo += sendManager_ProgresInfo;
            this.sendManager.Finalize += sendManager_Finalize;
            this.sendManager.BeginOperation += sendManager_BeginOperation;
            this.sendManager.SendSendingReport += SendManager_SendSendingReport;
            
            ProgressBarVisible = Visibility.Hidden;

            // Missing settings hide the generate-metadata action; otherwise it is shown only for
            // profile authorization, the only mode whose send needs signed metadata.
            SendJpkSettings settings = jpkSettingsService.ReadSettings();
            if (settings == null)
            {
                GenerateMetadataVisible = false;
            }
            else
            {
                GenerateMetadataVisible = settings.Authorization == AuthorizationType.AuthProfile;
            }

            // Assigned through the property so DeclarationsCount is raised for the empty start
            // state.
            JpkRecords = new ObservableCollection<JpkReportRecord>();
            pathCredentialsCache = new PathCredentialsCache();

            // Send, delete, metadata, repository change and UPO download use the rights guard;
            // print, filter, refresh, folder, cancel and loaded are always enabled; the preview
            // commands need one record of a preview-enabled type.
            GenerateMetadataCommand = new DevExpress.Mvvm.DelegateCommand<GridControl>(OnGenerateMetadata, CanExecute);
            SendCommand = new DevExpress.Mvvm.DelegateCommand<GridControl>(OnSend, CanExecute);
            DeleteCommand = new DevExpress.Mvvm.DelegateCommand<GridControl>(OnDelete, CanExecute);
            SetRepositoryAndModuleCommand = new DevExpress.Mvvm.DelegateCommand<GridControl>(OnSetRepositoryAndModule, CanExecute);
            PrintUpoCommand = new DevExpress.Mvvm.DelegateCommand<GridControl>(OnPrintUpo);
            FilterCommand = new DevExpress.Mvvm.DelegateCommand<GridControl>(OnFilter);
            RefreshCommand = new DevExpress.Mvvm.DelegateCommand<GridControl>(OnRefresh);
            DownloadUpoCommand = new DevExpress.Mvvm.DelegateCommand<GridControl>(OnDownloadUpo, CanExecute);
            OpenFolderCommand = new DevExpress.Mvvm.DelegateCommand<GridControl>(OnOpenFolder);
            OpenMetadataFolderCommand = new DevExpress.Mvvm.DelegateCommand<GridControl>(OnOpenMetadataFolder);
            CancelCommand = new DevExpress.Mvvm.DelegateCommand<object>(OnCancel);
            LoadedCommand = new DevExpress.Mvvm.DelegateCommand<GridControl>(OnLoaded);
            PreviewCommand = new DevExpress.Mvvm.DelegateCommand<GridControl>(OnPreview, CanShowPreview);
            QuickPreviewCommand = new DevExpress.Mvvm.DelegateCommand<GridControl>(OnQuickPreview, CanShowPreview);
        }

        /// <summary>
        /// Ensures the settings folder exists, migrates a legacy settings file name once, then
        /// either writes default settings or cleans the existing ones.
        /// </summary>
        private void LoadSettings()
        {
            // Fixed folder under the roaming application data directory, created on first run.
            string sendJpkPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Sage\Config\SendJpk\");
            if (Directory.Exists(sendJpkPath))
            {
                // Copies only when the old file exists and the new one does not, so an existing
                // new file is never overwritten and the copy happens at most once.
                if (File.Exists(Path.Combine(sendJpkPath, "SendJpkSettings.xml")) && !File.Exists(Path.Combine(sendJpkPath, "JpkSettings.xml")))
                    File.Copy(Path.Combine(sendJpkPath, "SendJpkSettings.xml"), Path.Combine(sendJpkPath, "JpkSettings.xml"));
            }
            else 
                Directory.CreateDirectory(sendJpkPath);

            SendJpkSettings jpkSettings = jpkSettingsService.ReadSettings();
            // With no readable settings the defaults are saved and cleanup is skipped, since there
            // is nothing to clean.
            if (jpkSettings == null)
            {
                jpkSettingsService.SaveSettings(jpkSettingsService.GetDefaultSettings());
                return;
            }
            jpkSettingsService.CleanupSettings(jpkSettings);
        }

        /// <summary>
        /// Resets progress for a new SendManager run and starts a fresh MessagesManager, so
        /// messages suppressed in an earlier run show again.
        /// </summary>
        private void sendManager_BeginOperation(object sender, SendProgressEventArgs e)
        {
            Status = e.Info;
            Progress = 0;
            ProgressBarVisible = Visibility.Visible;
            messagesManagerForSend = new MessagesManager();
        }

        /// <summary>
        /// Hides the bar and writes a closing status by outcome; an error without an exception only
        /// hides the bar and keeps the last status text.
        /// </summary>
        private void sendManager_Finalize(object sender, SendFinalizeEventArgs e)
        {
            ProgressBarVisible = Visibility.Hidden;
            if (e.Status == SendStatus.Complete)
            {
                // Uses only the minutes and seconds components of the duration, so a run of 1h 2m
                // 5s reads as 2m 5s.
                Status = string.Format("Czas wykonania: {0}m {1}s", e.OperationTime.Minutes, e.OperationTime.Seconds);
            }
            else if (e.Status == SendStatus.Cancel)
            {

                Status = "Anulowano wysyłkę plików";
            }
            else if (e.Status == SendStatus.Error && e.Exception != null)
            {
                Status = "Błąd wysyłania plików";

                // The error box goes through DispatchService.Invoke like every other dialog raised
                // from SendManager events.
                DispatchService.Invoke(() =>
                {
                    MessageBoxService.Show("Wystąpił błąd. Dalsze przetwarzanie zostanie przerwane.\n" + e.Exception.Message, Resources.Error, MessageBoxButton.OK, MessageBoxImage.Hand);
                });

            }

            // Pairs with the subscription OnSend makes for certificate sends; removing a handler
            // that was never added has no effect, so other authorization modes pass through
            // harmlessly.
            SendService.ShowNetAuthenticate -= SendService_ShowNetAuthenticate;
        }

        /// <summary>
        /// Handles per-record progress: persists state changes, asks the user about failures and
        /// recomputes the percentage.
        /// </summary>
        private void sendManager_ProgresInfo(object sender, SendProgressEventArgs e)
        {
            // A null Status carries only overall progress, so the precomputed percentage is shown
            // and no record is looked up or persisted.
            if(e.Status == null)
            {
                Status = e.Info;
                Progress = e.PercentageProgress;
                return;
            }

            // The grid record is found by id so that messages can name its file and its pending
            // action.
            JpkReportRecord record = jpkRecords.FirstOrDefault(x => x.Id == e.Status.Id);

            // Every state change is written through the repository, except a completed operation
            // that did not end in a send error.
            if (e.Status.InternalState != JpkStatus.OperationCompleted || e.SendError)
                jpkRepository.UpdateState(e.Status);

            // OperationCompleted and XsdErrors are the failure states that prompt the user.
            if (e.Status.InternalState == JpkStatus.OperationCompleted || e.Status.InternalState == JpkStatus.XsdErrors)
            {
                // The status description is the suppression key, so ticking "do not show again"
                // hides later failures with the same description, whatever the file.
                string message = e.Status.Description;

                if (!messagesManagerForSend.Exist(message))
                {

                    // Count equal to Value marks the last record, where only an OK box is shown
                    // since nothing is left to continue; earlier records get a continue-or-cancel
                    // dialog.
                    if (e.Count != e.Value)
                    {
                        DispatchService.Invoke(() =>
                        {
                            // The wording switches between metadata generation and sending
                            // according to the record's pending action, and the continue question
                            // gains a trailing word only for sending.
                            MessageBoxViewModel messageBoxViewModel = new MessageBoxViewModel(string.Format("Wystąpił błąd podczas {0} pliku \"{1}\":\n {2}.\n\nCzy kontynuować{3}?",
                                    record.JpkEpuapAction == JpkEpuapAction.MetadataGeneration ? "generowania metadanych dla" : "wysyłania",
                                    record.FileName, e.Status.Description, ((record.JpkEpuapAction == JpkEpuapAction.MetadataGeneration) ? "" : " wysyłanie")));

                            // Cancel sets e.Cancel on the shared event args for SendManager to
                            // read; OK with the checkbox ticked suppresses this description for
                            // the rest of the run.
                            var result = DialogMessageBoxService.ShowDialog(messageBoxViewModel.DialogCommands, Resources.Error, messageBoxViewModel);
                            if (result != null && (MessageBoxResult)result.Id == MessageBoxResult.Cancel)
                            {
                                e.Cancel = true;
                            }

                            if (result != null && (MessageBoxResult)result.Id == MessageBoxResult.OK && messageBoxViewModel.IsChecked)
                            {
                                messagesManagerForSend.Add(message, true);
                            }
                        });
                    }
                    else
                    {
                        DispatchService.Invoke(() =>
                        {
                            MessageBoxService.Show(string.Format("Wystąpił błąd podczas {0} pliku \"{1}\":\n {2}.",
                                        record.JpkEpuapAction == JpkEpuapAction.MetadataGeneration ? "generowania metadanych dla" : "wysyłania",
                                        record.FileName, e.Status.Description), Resources.Error, MessageBoxButton.OK, MessageBoxImage.Hand);

                        });
                    }

                }
            }

            Status = e.Info;
            // Example: Count 3 of Value 4 gives (3/4)*100 = 75; the cast truncates, so 2 of 3
            // gives 66.
            Progress = (int)(((double)e.Count / e.Value) * 100);
        }

        /// <summary>
        /// Raised for a record that is already in the Sending state; asks whether to send it again
        /// or, for a profile record queued for metadata, whether to generate metadata anyway.
        /// </summary>
        private void SendManager_SendSendingReport(object sender, SendProgressEventArgs e)
        {
            if (e.Status.InternalState == JpkStatus.Sending)
            {
                JpkReportRecord record = jpkRecords.FirstOrDefault(x => x.Id == e.Status.Id);

                // The unformatted template is the suppression key, so a ticked box covers every
                // later record that would get the same question.
                var message ="";

                if ((record.Authorization == AuthorizationType.AuthProfile)&&(record.JpkEpuapAction == JpkEpuapAction.MetadataGeneration))
                {
                    message = "Raport JPK: {0} jest w trakcie wysyłki.\nCzy chcesz wygenerować metadane?";
                }
                else
                {
                    message = "Raport JPK: {0} jest w trakcie wysyłki.\nCzy ponownie wysłać plik?";
                }

                if (!messagesManagerForSend.Exist(message))
                {
                    // Here Count is compared with Value minus one, so with Value 3 the record at
                    // Count 2 is treated as the last and gets a Yes/No box, where No cancels.
                    if (e.Count + 1 != e.Value)
                    {
                        DispatchService.Invoke(() =>
                        {
                            MessageBoxViewModel messageBoxViewModel = new MessageBoxViewModel(string.Format(message, record.FileName), MessageBoxImage.Warning);
                            // Cancel stops the run through e.Cancel; OK with the box ticked stops
                            // asking this question for the rest of the run.
                            var result = DialogMessageBoxService.ShowDialog(messageBoxViewModel.DialogCommands, Resources.Error, messageBoxViewModel);
                            if (result != null && (MessageBoxResult)result.Id == MessageBoxResult.Cancel)
                            {
                                e.Cancel = true;
                            }
                            if (result != null && (MessageBoxResult)result.Id == MessageBoxResult.OK && messageBoxViewModel.IsChecked)
                            {
                                messagesManagerForSend.Add(message, true);
                            }
                        });
                    }
                    else
                    {
                        DispatchService.Invoke(() =>
                        {
                            if(MessageBoxService.Show(string.Format(message, record.FileName), Resources.Warning, MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.No)
                            {
                                e.Cancel = true;
                            }
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Builds one printable HTML document from the UPO of every accepted record in the
        /// selection and opens the print dialog; any failure is shown as an error box.
        /// </summary>
        private void OnPrintUpo(GridControl gridControl)
        {
            if (gridControl.SelectedItems != null)
            {
                List<string> UPOs = new List<string>();

                try
                {
                    foreach (JpkReportRecord jpk in gridControl.SelectedItems)
                    {

                        // Only accepted records have a UPO to print; the others are skipped
                        // without a message.
                        if (jpk.InternalState == JpkStatus.Accepted)
                        {
                            StringBuilder tempSb = new StringBuilder();
                            // Transforms the stored UPO XML with the stylesheet from the
                            // resources; GetHtmlFromXml swallows errors, and a result without a
                            // closing body tag makes IndexOf return -1 so Insert throws into the
                            // catch below.
                            string upo = GetHtmlFromXml(jpkRepository.GetUpo(jpk.Id), Resources.upo);

                            string refNo = "";

                            // Appends an additional_info table just before the closing body tag;
                            // that class is styled by the CSS added to the first page below.
                            tempSb.Append(upo.Insert(upo.IndexOf("</body>"), string.Format("<br/><br/><br/><table class=\"additional_info\"><tr><td style=\"border:none;\">{0}<td><tr></table>", refNo)));
                            UPOs.Add(tempSb.ToString());
                        }

                    }

                    StringBuilder credit = new StringBuilder();
                    StringBuilder noCredit = new StringBuilder();

                    if (UPOs.Count > 0)
                    {
                        foreach (string upo in UPOs)
                        {
                            // The first UPO becomes the outer document; extra CSS is inserted one
                            // character before its closing style tag and defines head_table_next
                            // with a page break before it.
                            if (credit.Length == 0)
                            {
                                credit.Append(upo.Insert(upo.IndexOf("</style>") - 1, ".additional_info{border:none; font-size: 11px;} .head_table_next " +
                                "{width: 100%; border-collapse: collapse; page-break-before: always;}"));
                            }
                            else
                            {
                                // Later UPOs switch their header table to head_table_next so each
                                // one starts on a new printed page.
                                string temp = upo.Replace("class=\"head_table\"", "class=\"head_table_next\"");
                                int start = temp.IndexOf("<body>");
                                // Keeps only the body content: start + 6 skips the six characters
                                // of the opening body tag and the length drops 14 more at the end,
                                // which fits a page that ends exactly in closing body and html
                                // tags.
                                noCredit.Append(temp.Substring(start + 6, temp.Length - start - 20));
                            }
                        }

                        // The closing body tag is re-added so replacing the first document's
                        // closing tag with noCredit inserts all later bodies and still closes the
                        // body. Example: UPOs A, B and C give A's body followed by B's and C's
                        // body content in one page.
                        noCredit.Append("</body>");
                        credit.Replace("</body>", noCredit.ToString());

                        // A WinForms WebBrowser hosts the HTML only for its print dialog; the
                        // markup is written into a blank document, so no file is saved.
                        System.Windows.Forms.WebBrowser wb = new System.Windows.Forms.WebBrowser();

                        wb.Navigate("about:blank");
                        wb.Document.OpenNew(true);
                        wb.Document.Write(credit.ToString());
                        wb.ShowPrintDialog();
                    }
                    else
                    {
                        MessageBoxService.Show("Brak UPO do wydrukowania.", "Informacja", MessageBoxButton.OK, MessageBoxImage.Information);
                    }

                }
                catch (Exception ex)
                {
                    MessageBoxService.Show(ex.Message, Resources.Error, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
        }

        /// <summary>
        /// Checks licence and gate, obtains a signing certificate for certificate authorization,
        /// filters the selection through the check chain and hands the survivors to the SendManager
        /// method for the configured authorization.
        /// </summary>
        private void OnSend(GridControl gridControl)
        {
            if (gridControl.SelectedItems != null)
            {
                // Refreshes the licence state before IsTestMode is read.
                activation.Initialize();
                SendJpkSettings settings = jpkSettingsService.ReadSettings();

                // The official gate is refused in test mode before any certificate is asked for.
                if (settings.GateType == GateType.GateOfficialJpk && activation.IsTestMode())
                {
                    DispatchService.Invoke(() =>
                    {
                        MessageBoxService.Show("Obecna licencja na ten program nie pozwala na współpracę z bramką\nMinisterstwa Finansów.", Resources.Error, MessageBoxButton.OK, MessageBoxImage.Hand);
                    });
                    return;
                }

                // An undefined authorization falls back to certificate signing.
                AuthorizationType authorization = settings.Authorization == AuthorizationType.AuthUndefined ? AuthorizationType.AuthJpk : settings.Authorization;
                X509Certificate2 cert = null;
                if (authorization == AuthorizationType.AuthJpk)
                {
                    // Opens the configured store read-only and only if it already exists; a
                    // missing store throws out of the command.
                    X509Store x509Store = new X509Store(settings.StoreName, settings.StoreLocation);
                    x509Store.Open(OpenFlags.ReadOnly | OpenFlags.OpenExistingOnly);
                    X509Certificate2Collection x509certificate2Collection = x509Store.Certificates;
                    if (x509certificate2Collection == null)
                    {
                        DispatchService.Invoke(() =>
                        {
                            MessageBoxService.Show("Brak certyfikatów.", Resources.Error, MessageBoxButton.OK, MessageBoxImage.Hand);
                        });
                        return;
                    }
                    // The user must pick exactly one certificate; closing the picker or choosing
                    // none ends the send.
                    X509Certificate2Collection collection = X509Certificate2UI.SelectFromCollection(x509certificate2Collection, "Wysyłka Jednolitego Pliku Kontrolnego", "Wybierz certyfikat do podpisania dokumentu", X509SelectionFlag.SingleSelection);

                    if (collection == null || collection.Count != 1 || collection[0] == null)
                    {
                        DispatchService.Invoke(() =>
                        {
                            MessageBoxService.Show("Nie wybrano certyfikatu.", Resources.Error, MessageBoxButton.OK, MessageBoxImage.Hand);
                        });
                        return;
                    }

                    cert = collection[0];

                    string exceptionMessage = null;
                    try
                    {
                        // Reading PrivateKey is a probe: it throws when the key is not accessible,
                        // and the message is shown before any record is touched; the value itself
                        // is not used.
                        AsymmetricAlgorithm key = cert.PrivateKey;
                    }
                    catch (Exception exc)
                    {
                        exceptionMessage = exc.Message;
                    }
                    if (!String.IsNullOrEmpty(exceptionMessage))
                    {
                        DispatchService.Invoke(() =>
                        {
                            MessageBoxService.Show(string.Format("Nie można pobrać klucza prywatnego.\n{0}", exceptionMessage), Resources.Error, MessageBoxButton.OK, MessageBoxImage.Hand);
                        });
                        return;
                    }

                    // An expired or not-yet-valid certificate is allowed only after explicit
                    // confirmation, and both dialogs default to Cancel. Example: NotAfter
                    // yesterday leads to the expiry question, and any answer but OK stops the
                    // send.
                    var cancelIfExpired = false;
                    if (DateTime.Now > cert.NotAfter)
                    {
                        DispatchService.Invoke(() =>
                        {
                            cancelIfExpired = MessageBoxService.Show(string.Format("Wybrano nieważny certyfikat.\nWażność ceryfikatu wygasła: {0}. \n\nCzy chcesz kontynuować? ", cert.GetExpirationDateString()),
                                Resources.Warning,
                                MessageBoxButton.OKCancel,
                                MessageBoxImage.Warning,
                                MessageBoxResult.Cancel) != MessageBoxResult.OK;
                        });
                    }
                    else if (DateTime.Now < cert.NotBefore)
                    {
                        DispatchService.Invoke(() =>
                        {
                            cancelIfExpired = MessageBoxService.Show(string.Format("Wybrano nieważny certyfikat.\nWybrany certyfikat będzie ważny od: {0}. \n\nCzy chcesz kontynuować? ", cert.GetEffectiveDateString()),
                                Resources.Warning,
                                MessageBoxButton.OKCancel,
                                MessageBoxImage.Warning,
                                MessageBoxResult.Cancel) != MessageBoxResult.OK;
                        });
                    }

                    if (cancelIfExpired)
                    {
                        return;
                    }
                    // Only certificate sends subscribe the network credential prompt;
                    // sendManager_Finalize removes it when the run ends.
                    SendService.ShowNetAuthenticate += SendService_ShowNetAuthenticate;
                }

                // Copies the selection so the filters can narrow their own array without touching
                // the grid.
                JpkReportRecord[] selectedRecords = new JpkReportRecord[gridControl.SelectedItems.Count];
                gridControl.SelectedItems.CopyTo(selectedRecords, 0);

                MessagesManager messagesManager = new MessagesManager();

                // Filters run in order, each replacing the array with the records it keeps; &&
                // stops at the first one the user cancels, so the later checks and the send never
                // run.
                if (CheckIfNotSended(messagesManager, ref selectedRecords) &&
                    CheckIfNotInQueue(messagesManager, ref selectedRecords) && CheckRightsToFolders(messagesManager, ref selectedRecords))
                {
                    // Each authorization adds its own last step: profile sends also need signed
                    // metadata files, authorization-data sends need a qualifying V7 report,
                    // certificate sends use the chosen certificate.
                    if (authorization == AuthorizationType.AuthJpk)
                    {
                        sendManager.Send(selectedRecords, cert);
                    }
                    else if (authorization == AuthorizationType.AuthProfile)
                    {
                        if (CheckIfSignedMetadata(messagesManager, ref selectedRecords, settings))
                        {
                            sendManager.SendWithEpuap(selectedRecords);
                        }
                    }
                    else if (authorization == AuthorizationType.AuthString)
                    {
                        if (CheckIfJPKV7(messagesManager, ref selectedRecords))
                        {
                            sendManager.SendWithAuthorizationData(selectedRecords);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same selection path as OnSend without the already-sent and authorization
        /// checks: queued records and those without folder rights are dropped, the rest go to
        /// metadata generation.
        /// </summary>
        private void OnGenerateMetadata(GridControl gridControl)
        {
            if (gridControl.SelectedItems != null)
            {
                activation.Initialize();

                SendJpkSettings settings = jpkSettingsService.ReadSettings();

                JpkReportRecord[] selectedRecords = new JpkReportRecord[gridControl.SelectedItems.Count];
                gridControl.SelectedItems.CopyTo(selectedRecords, 0);

                MessagesManager messagesManager = new MessagesManager();

                if (CheckIfNotInQueue(messagesManager, ref selectedRecords) && CheckRightsToFolders(messagesManager, ref selectedRecords))
                {
                    sendManager.GenerateMetadataEpuap(selectedRecords);
                }

            }
        }

        /// <summary>
        /// Keeps only records that may be sent again, those in Signed, ErrorWhileSending,
        /// ServerConnectionInterrupt or XsdErrors; others are dropped with a warning. Returns false
        /// only when the user cancels, leaving the array unchanged.
        /// </summary>
        private Boolean CheckIfNotSended(MessagesManager messagesManager, ref JpkReportRecord[] jpkReportRecords)
        {
            List<JpkReportRecord> temp = new List<JpkReportRecord>();
            string message = "Plik JPK: '{0}'\nzostał już wysłany i zostanie pominięty.";
            Boolean cancel = false;
            foreach (JpkReportRecord jpkReportRecord in jpkReportRecords)
            {
                if (jpkReportRecord != null)
                {
                    // A Sending state older than one hour counts as a failed send. Example:
                    // started at 10:00 and checked at 11:30 is 1.5h, above 1h, so the record
                    // becomes ErrorWhileSending and is kept; a missing start date counts from
                    // DateTime.MinValue and is always stale.
                    if(jpkReportRecord.InternalState == JpkStatus.Sending)
                    {
                        if ((DateTime.Now - (jpkReportRecord?.StartSendingDate ?? DateTime.MinValue)) > new TimeSpan(1, 0, 0))
                            jpkReportRecord.InternalState = JpkStatus.ErrorWhileSending;
                    }

                    if (jpkReportRecord.InternalState != JpkStatus.Signed &&
                        jpkReportRecord.InternalState != JpkStatus.ErrorWhileSending &&
                        jpkReportRecord.InternalState != JpkStatus.ServerConnectionInterrupt &&
                        jpkReportRecord.InternalState != JpkStatus.XsdErrors)
                    {
                        // The unformatted template is the suppression key, so ticking the box
                        // hides this warning for all remaining files in this call.
                        if (!messagesManager.Exist(message))
                        {
                            DispatchService.Invoke(() =>
                            {
                                MessageBoxViewModel viewModel =
                                    new MessageBoxViewModel(String.Format(message + "\n\nCzy kontynuować?", jpkReportRecord.FileName),
                                                                    MessageBoxImage.Warning);
                                var result = DialogMessageBoxService.ShowDialog(viewModel.DialogCommands, Resources.Warning, viewModel);
                                if (result != null && (MessageBoxResult)result.Id == MessageBoxResult.Cancel)
                                {
                                    cancel = true;
                                }
                                if (result != null && (MessageBoxResult)result.Id == MessageBoxResult.OK && viewModel.IsChecked)
                                {
                                    messagesManager.Add(message, true);
                                }
                            });

                            // cancel is read right after Invoke returns, so this relies on Invoke
                            // running the dialog to completion first.
                            if (cancel)
                                return false;
                        }
                    }
                    else
                    {
                        temp.Add(jpkReportRecord);
                    }
                }
            }
            // Null entries are left out of the result along with the skipped records.
            jpkReportRecords = temp.ToArray();
            return true;
        }
        /// <summary>
        /// Drops records that SendManager still holds in its queue, because a new operation on them
        /// must wait for the current one; returns false only on cancel.
        /// </summary>
        private Boolean CheckIfNotInQueue(MessagesManager messagesManager, ref JpkReportRecord[] jpkReportRecords)
        {
            List<JpkReportRecord> temp = new List<JpkReportRecord>();
            String message = "Plik JPK: '{0}'\njest w trakcie przetwarzania.\nKolejna operacja może być wywołana dopiero po jego zakończeniu. Plik ten zostanie pominięty.";
            Boolean cancel = false;
            foreach (JpkReportRecord jpkReportRecord in jpkReportRecords)
            {
                if (jpkReportRecord != null)
                {
                    // The queue check belongs to SendManager, so records queued by another command
                    // in this view are caught too.
                    if (sendManager.IsJpkReportRecordInQueue(jpkReportRecord))
                    {
                        if (!messagesManager.Exist(message))
                        {
                            DispatchService.Invoke(() =>
                            {
                                MessageBoxViewModel viewModel =
                                    new MessageBoxViewModel(String.Format(message + "\n\nCzy kontynuować?", jpkReportRecord.FileName),
                                                                    MessageBoxImage.Warning);
                                var result = DialogMessageBoxService.ShowDialog(viewModel.DialogCommands, Resources.Warning, viewModel);
                                if (result != null && (MessageBoxResult)result.Id == MessageBoxResult.Cancel)
                                {
                                    cancel = true;
                                }
                                if (result != null && (MessageBoxResult)result.Id == MessageBoxResult.OK && viewModel.IsChecked)
                                {
                                    messagesManager.Add(message, true);
                                }
                            });

                            if (cancel)
                                return false;
                        }
                    }
                    else
                    {
                        temp.Add(jpkReportRecord);
                    }
                }
            }
            jpkReportRecords = temp.ToArray();
            return true;
        }
        /// <summary>
        /// For profile sends, looks for a signed metadata file among the candidate names built from
        /// the signed metadata folder; a found name is stored on the record for the send, a missing
        /// one drops the record.
        /// </summary>
        private Boolean CheckIfSignedMetadata(MessagesManager messagesManager, ref JpkReportRecord[] jpkReportRecords, SendJpkSettings sendJpkSettings)
        {
            List<JpkReportRecord> temp = new List<JpkReportRecord>();
            String message = "Nie znaleziono podpisanych metadanych dla JPK:\n'{0}'\nPlik ten zostanie pominięty.";
            Boolean cancel = false;
            String signedMetadataFilename;
            foreach (JpkReportRecord jpkReportRecord in jpkReportRecords)
            {
                if (jpkReportRecord != null)
                {
                    signedMetadataFilename = SendService.FindSignedMetadataFilename(jpkReportRecord.GetPossibleMetadataFilenameList(sendJpkSettings.SignedMetadataDocumentsPath));
                    if (String.IsNullOrWhiteSpace(signedMetadataFilename))
                    {
                        if (!messagesManager.Exist(message))
                        {
                            DispatchService.Invoke(() =>
                            {
                                MessageBoxViewModel viewModel =
                                    new MessageBoxViewModel(String.Format(message + "\n\nCzy kontynuować?", jpkReportRecord.FileName),
                                                                    MessageBoxImage.Warning);
                                var result = DialogMessageBoxService.ShowDialog(viewModel.DialogCommands, Resources.Warning, viewModel);
                                if (result != null && (MessageBoxResult)result.Id == MessageBoxResult.Cancel)
                                {
                                    cancel = true;
                                }
                                if (result != null && (MessageBoxResult)result.Id == MessageBoxResult.OK && viewModel.IsChecked)
                                {
                                    messagesManager.Add(message, true);
                                }
                            });

                            if (cancel)
                                return false;
                        }
                    }
                    else
                    {
                        // The record carries the found file name into SendWithEpuap, so the lookup
                        // is not repeated there.
                        jpkReportRecord.SignedMetadataFilename = signedMetadataFilename;
                        temp.Add(jpkReportRecord);
                    }
                }
            }
            jpkReportRecords = temp.ToArray();
            return true;
        }
        /// <summary>
        /// Authorization-data signing keeps only records whose SystemCode is exactly JPK_V7M or
        /// JPK_V7K and whose OsobaFizyczna flag is set; everything else is dropped with a warning.
        /// </summary>
        private Boolean CheckIfJPKV7(MessagesManager messagesManager, ref JpkReportRecord[] jpkReportRecords)
        {
            List<JpkReportRecord> temp = new List<JpkReportRecord>();
            String message = "Podpisywanie 'Danymi Autoryzacyjnymi' możliwe jest tylko dla raportów JPK_V7 wystawionych przez osobę fizyczną.\nJPK: '{0}'\nzostanie pominięty.";
            Boolean cancel = false;
            foreach (JpkReportRecord jpkReportRecord in jpkReportRecords)
            {
                if (jpkReportRecord != null)
                {
                    if ((jpkReportRecord.SystemCode == "JPK_V7M" || jpkReportRecord.SystemCode == "JPK_V7K") &&
                        jpkReportRecord.OsobaFizyczna)
                    {
                        temp.Add(jpkReportRecord);
                    }
                    else
                    {
                        if (!messagesManager.Exist(message))
                        {
                            DispatchService.Invoke(() =>
                            {
                                MessageBoxViewModel viewModel =
                                    new MessageBoxViewModel(String.Format(message + "\n\nCzy kontynuować?", jpkReportRecord.FileName),
                                                                    MessageBoxImage.Warning);
                                var result = DialogMessageBoxService.ShowDialog(viewModel.DialogCommands, Resources.Warning, viewModel);
                                if (result != null && (MessageBoxResult)result.Id == MessageBoxResult.Cancel)
                                {
                                    cancel = true;
                                }
                                if (result != null && (MessageBoxResult)result.Id == MessageBoxResult.OK && viewModel.IsChecked)
                                {
                                    messagesManager.Add(message, true);
                                }
                            });

                            if (cancel)
                                return false;
                        }
                    }
                }
            }
            jpkReportRecords = temp.ToArray();
            return true;
        }
        /// <summary>
        /// Drops records whose state folder lacks read or write rights, checked fresh on disk;
        /// entries are not null-checked here because the earlier filters in the chain have removed
        /// nulls.
        /// </summary>
        private Boolean CheckRightsToFolders(MessagesManager messagesManager, ref JpkReportRecord[] jpkReportRecords)
        {
            List<JpkReportRecord> temp = new List<JpkReportRecord>();
            String message;
            Boolean cancel = false;
            String stateFolderPath;
            for (int i = 0; i < jpkReportRecords.Length; i++)
            {
                JpkReportRecord jpkReportRecord = jpkReportRecords[i];
                stateFolderPath = jpkReportRecord.GetStateFolderPath();
                if (CanExecute(stateFolderPath))
                {
                    temp.Add(jpkReportRecord);
                }
                else
                {
                    // The message embeds the folder path, so suppression works per folder: ticking
                    // the box for one folder still warns for another.
                    message = String.Format("Brak uprawnień do zapisu pliku statusu w folderze '{0}'.", stateFolderPath);
                    if (!messagesManager.Exist(message))
                    {
                        // Before the last record a continue dialog is shown; on the last record
                        // only an error box, since there is nothing left to continue with.
                        if (i < jpkReportRecords.Length - 1)
                        {
                            DispatchService.Invoke(() =>
                            {
                                MessageBoxViewModel viewModel =
                                    new MessageBoxViewModel(String.Format("{0}\n\nCzy kontynuować?", message));
                                var result = DialogMessageBoxService.ShowDialog(viewModel.DialogCommands, Resources.Error, viewModel);
                                if (result != null && (MessageBoxResult)result.Id == MessageBoxResult.Cancel)
                                {
                                    cancel = true;
                                }
                                if (result != null && (MessageBoxResult)result.Id == MessageBoxResult.OK && viewModel.IsChecked)
                                {
                                    messagesManager.Add(message, true);
                                }
                            });

                            if (cancel)
                                return false;
                        }
                        else
                        {
                            DispatchService.Invoke(() =>
                            {
                                MessageBoxService.Show(String.Format(message, jpkReportRecord.FileName), Resources.Error, MessageBoxButton.OK, MessageBoxImage.Hand);
                            });
                        }
                    }
                }
            }
            jpkReportRecords = temp.ToArray();
            return true;
        }

        /// <summary>
        /// Handler for the static credential prompt that SendService raises for a given address;
        /// returns the typed credential on OK and null on any other close.
        /// </summary>
        private NetworkCredential SendService_ShowNetAuthenticate(Uri uri)
        {
            NetAuthenticateViewModel viewModel = new NetAuthenticateViewModel(uri);
            var result = DialogNetAuthenticate.ShowDialog(viewModel.DialogCommands, "Wysyłka JPK", viewModel);
            if (result != null && (MessageBoxResult)result.Id == MessageBoxResult.OK)
            {
                return viewModel.Credential;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// After confirmation, deletes the selected records on a background task, skipping those
        /// being processed, already accepted or in folders without rights, and refreshes the grid
        /// if anything was deleted.
        /// </summary>
        private void OnDelete(GridControl gridControl)
        {
            if (gridControl.SelectedItems != null)
            {
                // The question defaults to No and its wording depends on whether one or several
                // rows are selected.
                if (MessageBoxService.Show(gridControl.SelectedItems.Count > 1 ? "Czy na pewno chcesz trwale usunąć zaznaczone dokumenty?" : "Czy na pewno chcesz trwale usunąć wybrany dokument?",
                    "Pytanie",
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Question,
                    MessageBoxResult.No) == MessageBoxResult.Yes)
                {
                    SendJpkSettings settings = jpkSettingsService.ReadSettings();
                    JpkReportRecord[] records = new JpkReportRecord[gridControl.SelectedItems.Count];
                    gridControl.SelectedItems.CopyTo(records, 0);
                    // Settings and the refresh action are captured before the task starts, so the
                    // task does not need to read the grid or settings.
                    string signedMetadataDocumentsPath = settings.SignedMetadataDocumentsPath;
                    Action refreshAction = () => RefreshCommand.Execute(gridControl);

                    Task.Factory.StartNew(() =>
                    {
                        int deletedCount = 0;
                        int msgCount = 0;
                        const int maxMsgCount = 8;

                        Progress = 0;
                        ProgressBarVisible = Visibility.Visible;
                        Status = "Usuwanie plików...";

                        DateTime operationStartTime = DateTime.Now;

                        MessagesManager messagesManager = new MessagesManager();

                        for (int i = 0; i < records.Length; i++)
                        {
                            // Processing and Accepted records are protected; each message template
                            // also serves as its suppression key.
                            if (records[i].InternalState == JpkStatus.Processing)
                            {
                                var message = "Plik \"{0}\" jest w trakcie przetwarzania. Nie można usunąć przetwarzanego pliku";

                                if (!messagesManager.Exist(message))
                                {
                                    // With more than one record and this not the last, the user
                                    // may continue or cancel; Cancel breaks the loop and leaves
                                    // the remaining records untouched.
                                    if ((records.Length > 1) && (records.Length > i + 1))
                                    {
                                        bool cancel = false;

                                        DispatchService.Invoke(() =>
                                        {
                                            MessageBoxViewModel viewModel =
                                                new MessageBoxViewModel(String.Format("Plik \"{0}\" jest w trakcie przetwarzania. Nie można usunąć przetwarzanego pliku.\nCzy kontynuować?", records[i].FileName));
                                            var result = DialogMessageBoxService.ShowDialog(viewModel.DialogCommands, Resources.Error, viewModel);
                                            if (result != null && (MessageBoxResult)result.Id == MessageBoxResult.Cancel)
                                            {
                                                cancel = true;
                                            }
                                            if (result != null && (MessageBoxResult)result.Id == MessageBoxResult.OK && viewModel.IsChecked)
                                            {
                                                messagesManager.Add(message, true);
                                            }
                                        });
                                        if (cancel)
                                        {
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        DispatchService.Invoke(() =>
                                        {
                                            MessageBoxService.Show(String.Format("Plik \"{0}\" jest w trakcie przetwarzania. Nie można usunąć przetwarzanego pliku.", records[i].FileName), Resources.Error, MessageBoxButton.OK, MessageBoxImage.Hand);
                                        });
                                    }
                                }
                            }
                            else if (records[i].InternalState == JpkStatus.Accepted)
                            {
                                var message = "Plik \"{0}\" został potwierdzony. Nie można usunąć potwierdzonego pliku";
                                if (!messagesManager.Exist(message))
                                {
                                    if ((records.Length > 1) && (records.Length > i + 1))
                                    {
                                        bool cancel = false;
                                        DispatchService.Invoke(() =>
                                        {
                                            MessageBoxViewModel viewModel =
                                                new MessageBoxViewModel(String.Format("Plik \"{0}\" został potwierdzony. Nie można usunąć potwierdzonego pliku.\nCzy kontynuować?", records[i].FileName));
                                            var result = DialogMessageBoxService.ShowDialog(viewModel.DialogCommands, Resources.Error, viewModel);
                                            if (result != null && (MessageBoxResult)result.Id == MessageBoxResult.Cancel)
                                            {
                                                cancel = true;
                                            }
                                            if (result != null && (MessageBoxResult)result.Id == MessageBoxResult.OK && viewModel.IsChecked)
                                            {
                                                messagesManager.Add(message, true);
                                            }
                                        });
                                        if (cancel)
                                        {
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        DispatchService.Invoke(() =>
                                        {
                                            MessageBoxService.Show(String.Format("Plik \"{0}\" został potwierdzony. Nie można usunąć potwierdzonego pliku.", records[i].FileName), Resources.Error, MessageBoxButton.OK, MessageBoxImage.Hand);
                                        });
                                    }
                                }
                            }
                            else if (!CanExecute(records[i].GetStateFolderPath()))
                            {
                                string message = "Nie można usunąć raportu \"{0}\". Brak uprawnień do folderu.";
                                if (!messagesManager.Exist(message))
                                {
                                    if ((records.Length > 1) && (records.Length > i + 1))
                                    {
                                        bool cancel = false;
                                        DispatchService.Invoke(() =>
                                        {
                                            MessageBoxViewModel viewModel =
                                                new MessageBoxViewModel(String.Format("Nie można usunąć raportu \"{0}\". Brak uprawnień do folderu.\nCzy kontynuować?", records[i].FileName));
                                            var result = DialogMessageBoxService.ShowDialog(viewModel.DialogCommands, Resources.Error, viewModel);
                                            if (result != null && (MessageBoxResult)result.Id == MessageBoxResult.Cancel)
                                            {
                                                cancel = true;
                                            }
                                            if (result != null && (MessageBoxResult)result.Id == MessageBoxResult.OK && viewModel.IsChecked)
                                            {
                                                messagesManager.Add(message, true);
                                            }
                                        });
                                        if (cancel)
                                        {
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        DispatchService.Invoke(() =>
                                        {
                                            MessageBoxService.Show(string.Format(message, records[i].FileName), Resources.Error, MessageBoxButton.OK, MessageBoxImage.Hand);
                                        });
                                    }
                                }
                            }
                            else
                            {
                                // Cleans the record's files, including signed metadata under the
                                // configured folder, detaches the selection handler and removes
                                // the record from the repository.
                                records[i].Clean(signedMetadataDocumentsPath);
                                records[i].MetadataFilenameChanged -= ForceChangeSelectedItem;
                                jpkRepository.RemoveRecord(records[i].Id);
                                deletedCount++;
                            }
                            // Progress counts every visited record, deleted or skipped. Example:
                            // after the 2nd of 5 it shows 40.
                            Progress = (int)(((double)(i + 1) / records.Length) * 100);
                        }
                        // Refreshes only when something was removed; the refresh command runs
                        // through DispatchService.Invoke instead of directly on the task.
                        if (deletedCount > 0)
                        {
                            DispatchService.Invoke(refreshAction);
                        }

                        TimeSpan operationTime = DateTime.Now - operationStartTime;
                        Status = Status = String.Format("Czas wykonania: {0}m {1}s", operationTime.Minutes, operationTime.Seconds);
                        ProgressBarVisible = Visibility.Hidden;
                    });
                }
            }
        }

        /// <summary>
        /// Asks for a new repository and module and writes them to every selected record whose
        /// state folder is writable, persisting each through UpdateState.
        /// </summary>
        private void OnSetRepositoryAndModule(GridControl gridControl)
        {
            if (gridControl.SelectedItems != null)
            {
                // Stored in the field so dialog_closing can reach the view model of the open
                // dialog.
                setRepAndModuleView = new SetRepositoryAndModuleView
                {
                    ViewModel = new SetRepositoryAndModuleViewModel()
                };
                var dialog = new DXDialog("Zmień zbiór oraz moduł", DialogButtons.OkCancel, true)
                {
                    Content = setRepAndModuleView,
                    MinHeight = 180,
                    MinWidth = 300,
                    Height = 180,
                    Width = 300,
                    WindowStyle = WindowStyle.ToolWindow,
                    Owner = Window.GetWindow(gridControl),
                    WindowStartupLocation = WindowStartupLocation.CenterOwner
                };

                // dialog_closing keeps the dialog open until the entered values pass CanSave.
                dialog.Closing += dialog_closing;

                // Nothing changes unless the dialog closes with OK.
                if (dialog.ShowDialog() == true)
                {
                    JpkReportRecord[] records = new JpkReportRecord[gridControl.SelectedItems.Count];
                    gridControl.SelectedItems.CopyTo(records, 0);

                    MessagesManager messagesManager = new MessagesManager();
                    for (int i = 0; i < records.Length; i++)
                    {
                        if (!CanExecute(records[i].GetStateFolderPath()))
                        {
                            string message = "Dla raportu \"{0}\" nie można zmienić zbioru oraz modułu. Brak uprawnień do zapisu.";
                            if (!messagesManager.Exist(message))
                            {
                                if ((records.Length > 1) && (records.Length > i + 1))
                                {
                                    bool cancel = false;
                                    DispatchService.Invoke(() =>
                                    {
                                        MessageBoxViewModel viewModel =
                                            new MessageBoxViewModel(String.Format("Dla raportu \"{0}\" nie można zmienić zbioru oraz modułu. Brak uprawnień do zapisu.\nCzy kontynuować?", records[i].FileName));
                                        var result = DialogMessageBoxService.ShowDialog(viewModel.DialogCommands, Resources.Error, viewModel);
                                        if (result != null && (MessageBoxResult)result.Id == MessageBoxResult.Cancel)
                                        {
                                            cancel = true;
                                        }
                                        if (result != null && (MessageBoxResult)result.Id == MessageBoxResult.OK && viewModel.IsChecked)
                                        {
                                            messagesManager.Add(message, true);
                                        }
                                    });
                                    if (cancel)
                                    {
                                        break;
                                    }
                                }
                                else
                                {
                                    DispatchService.Invoke(() =>
                                    {
                                        MessageBoxService.Show(string.Format(message, records[i].FileName), Resources.Error, MessageBoxButton.OK, MessageBoxImage.Hand);
                                    });
                                }
                            }
                            // Records without rights are always skipped, whether or not a message
                            // was shown for them.
                            continue;
                        }
                        // Updates the in-memory record first, then persists the same values as a
                        // state object built from it.
                        records[i].Repository = setRepAndModuleView.ViewModel.Repository;
                        records[i].Module = setRepAndModuleView.ViewModel.Module;
                        JpkReportState jpkReportState = new JpkReportState(records[i])
                        {
                            Repository = records[i].Repository,
                            Module = records[i].Module
                        };
                        jpkRepository.UpdateState(jpkReportState);
                    }
                }
            }
        }

        /// <summary>
        /// Lets Cancel or a close without a result through unchanged; an OK close is cancelled
        /// while the values are invalid, so the dialog stays open.
        /// </summary>
        private void dialog_closing(object sender, CancelEventArgs e)
        {
            var dialog = (DXDialog)sender;
            if (dialog.DialogResult == false || dialog.DialogResult == null)
                return;

            if (!setRepAndModuleView.ViewModel.CanSave())
            {
                e.Cancel = true;
                return;
            }
            
            e.Cancel = false;
        }
        /// <summary>
        /// Shows the filter dialog seeded with the current context and the cached module and
        /// repository lists; on OK it replaces clientContext and returns true, and it returns false
        /// when the context is fixed or the user cancels.
        /// </summary>
        private Boolean AskFilterCriteria(GridControl gridControl)
        {
            if (fixedClientContext)
                return false;

            ChooseRepositoryAndModuleView chooseRepAndModuleView = new ChooseRepositoryAndModuleView();
            chooseRepAndModuleView.ViewModel = new ChooseRepositoryAndModuleViewModel(JpkReportsPathCache.Set.Modules(), JpkReportsPathCache.Set.Repositories());
            DXDialog dialog = new DXDialog("Kryteria wyszukiwania", DialogButtons.OkCancel, true) { Content = chooseRepAndModuleView };
            dialog.Height = dialog.MinHeight = 180;
            dialog.Width = dialog.MinWidth = 300;
            dialog.WindowStyle = WindowStyle.ToolWindow;
            dialog.Owner = Window.GetWindow(gridControl);
            dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            // Empty strings are shown as null so the dialog starts with nothing selected.
            chooseRepAndModuleView.ViewModel.Repository = string.IsNullOrEmpty(clientContext.Repository) ? null : clientContext.Repository;
            chooseRepAndModuleView.ViewModel.Module = string.IsNullOrEmpty(clientContext.Module) ? null : clientContext.Module;

            if (dialog.ShowDialog() == true)
            {
                clientContext = new ClientContext(chooseRepAndModuleView.ViewModel.Module, chooseRepAndModuleView.ViewModel.Repository);
                return true;
            }
            return false;
        }

        private void OnFilter(GridControl gridControl)
        {
            if (fixedClientContext)
                return;

            // Takes a copy because AskFilterCriteria replaces clientContext, so the old values
            // stay available for comparison.
            ClientContext oldClientContext = new ClientContext(clientContext.Module, clientContext.Repository);

            if (AskFilterCriteria(gridControl))
            {
                // Reloads only when Check reports a difference from the snapshot, so confirming
                // the same filter does not reread the records.
                if (!clientContext.Check(oldClientContext.Module, oldClientContext.Repository))
                    LoadCollection();
            }
        }

        private void OnRefresh(GridControl gridControl)
        {
            // With no filter and more than 20 known repositories, asks for a filter before loading
            // everything. Example: 25 repositories and an empty context open the filter dialog,
            // and Cancel skips the load.
            if (gridControl != null && clientContext.IsEmpty() && JpkReportsPathCache.Set.Repositories().Count() > 20)
            {
                // The question is posted from a background task through DispatchService.Invoke
                // rather than shown inline by the command.
                Task.Factory.StartNew(() =>
                {
                    DispatchService.Invoke(() =>
                    {
                        if (AskFilterCriteria(gridControl))
                            LoadCollection();
                    });
                });
            }
            else
            {
                LoadCollection();
            }
        }

        /// <summary>
        /// Reloads records on a background task, then rebuilds the folder rights cache in a
        /// continuation; IsBusy is true while reading so OnCancel can act.
        /// </summary>
        private void LoadCollection()
        {
            IsBusy = true;
            Task.Factory.StartNew(() =>
            {
                Status = String.Empty;
                ProgressBarVisible = Visibility.Hidden;

                // A fixed context already lives in the repository, so only a user-chosen filter is
                // pushed into it.
                if (!fixedClientContext && (jpkRepository is JpkFileRepository jpkFileRepository))
                {
                    jpkFileRepository.ClientContext.Module = clientContext.Module;
                    jpkFileRepository.ClientContext.Repository = clientContext.Repository;
                }

                // A new collection replaces the old one; the selection carries over through the
                // stored file name.
                JpkRecords = new ObservableCollection<JpkReportRecord>(jpkRepository.GetRecords());

                foreach (var jpkRecord in JpkRecords)
                {
                    // Each loaded record reports metadata name changes so the open-metadata-folder
                    // action can update.
                    jpkRecord.MetadataFilenameChanged += ForceChangeSelectedItem;
                    // The same one-hour rule as in CheckIfNotSended turns stale Sending records
                    // into ErrorWhileSending, in memory only.
                    if (jpkRecord.InternalState == JpkStatus.Sending && ((DateTime.Now - (jpkRecord?.StartSendingDate ?? DateTime.MinValue)) > new TimeSpan(1, 0, 0)))
                        jpkRecord.InternalState = JpkStatus.ErrorWhileSending;
                }

                IsBusy = false;
            }).ContinueWith((Task task) =>
            {

                // One rights check per distinct state folder. Example: 10 records in 2 folders
                // make 2 checks. Until this finishes the grid guard finds no entry and keeps
                // single-record commands disabled.
                pathCredentialsCache.Clear();
                foreach (IGrouping<string, JpkReportRecord> group in JpkRecords.GroupBy(x => x.GetStateFolderPath()))
                {
                    pathCredentialsCache.Add(FileHelper.GetPathCredentials(group.Key));
                }
            });
        }

        /// <summary>
        /// Acts only while loading and only for a file repository, by raising its
        /// CancellationPending flag.
        /// </summary>
        private void OnCancel(object obj)
        {
            if (IsBusy)
            {
                if (jpkRepository is JpkFileRepository jpkFileRepository)
                {
                    jpkFileRepository.CancellationPending = true;
                }
            }
        }

        /// <summary>
        /// Loads when the view appears only if the collection is still empty, so returning to the
        /// view does not reread records.
        /// </summary>
        private void OnLoaded(GridControl gridControl)
        {
            if (JpkRecords.Count == 0)
            {
                RefreshCommand.Execute(gridControl);
            }
        }

        /// <summary>
        /// On a background task, asks the gate for the status of each eligible selected record and
        /// stores the result, with the UPO when one arrives.
        /// </summary>
        private void OnDownloadUpo(GridControl gridControl)
        {
            if (gridControl.SelectedItems != null)
            {
                JpkReportRecord[] records = new JpkReportRecord[gridControl.SelectedItems.Count];
                gridControl.SelectedItems.CopyTo(records, 0);
                DateTime startTime = DateTime.Now;
                // The continuation runs only on fault; a normal run does its own cleanup at the
                // end of the task.
                Task.Factory.StartNew(() =>
                {
                    // The credential prompt stays subscribed for the whole task and is removed at
                    // its end or in OnDownloadUpoTaskFaulted.
                    SendService.ShowNetAuthenticate += SendService_ShowNetAuthenticate;

                    int progress = 0;
                    Progress = progress;
                    ProgressBarVisible = Visibility.Visible;
                    Status = "Pobieranie UPO...";

                    MessagesManager messagesManager = new MessagesManager();
                    // Set when an error box was shown for the last record; it suppresses the
                    // single-record summary at the end.
                    Boolean isErrorVisible = false;

                    foreach (JpkReportRecord record in records)
                    {
                        // Accepted records already have their UPO, OperationCompleted ones failed,
                        // and anything other than Processing or Sent was not sent; all three are
                        // skipped with a message.
                        if (record.InternalState == JpkStatus.Accepted)
                        {
                            var message = "Plik \"{0}\" został już potwierdzony.";
                            if (!messagesManager.Exist(message))
                            {
                                // Array.IndexOf gives the record's position to tell whether it is
                                // last; if the same record appears twice, its first position is
                                // used.
                                if ((records.Length > 1) && (records.Length > Array.IndexOf(records, record) + 1))
                                {
                                    bool cancel = false;
                                    DispatchService.Invoke(() =>
                                    {
                                        MessageBoxViewModel viewModel =
                                            new MessageBoxViewModel(String.Format("Plik \"{0}\" został już potwierdzony.\nCzy kontynuować?", record.FileName));
                                        var result = DialogMessageBoxService.ShowDialog(viewModel.DialogCommands, Resources.Error, viewModel);
                                        if (result != null && (MessageBoxResult)result.Id == MessageBoxResult.Cancel)
                                        {
                                            cancel = true;
                                        }
                                        if (result != null && (MessageBoxResult)result.Id == MessageBoxResult.OK && viewModel.IsChecked)
                                        {
                                            messagesManager.Add(message, true);
                                        }
                                    });
                                    if (cancel)
                                    {
                                        break;
                                    }
                                }
                                else
                                {
                                    DispatchService.Invoke(() =>
                                    {
                                        MessageBoxService.Show(String.Format("Plik \"{0}\" został już potwierdzony.", record.FileName), Resources.Error, MessageBoxButton.OK, MessageBoxImage.Hand);
                                    });
                                    isErrorVisible = true;
                                }
                            }
                        }
                        else if (record.InternalState == JpkStatus.OperationCompleted)
                        {
                            var message = "Plik \"{0}\" jest błędny";
                            if (!messagesManager.Exist(message))
                            {
                                if ((records.Length > 1) && (records.Length > Array.IndexOf(records, record) + 1))
                                {
                                    bool cancel = false;
                                    DispatchService.Invoke(() =>
                                    {
                                        MessageBoxViewModel viewModel =
                                            new MessageBoxViewModel(String.Format("Plik \"{0}\" jest błędny.\nCzy kontynuować?", record.FileName));
                                        var result = DialogMessageBoxService.ShowDialog(viewModel.DialogCommands, Resources.Error, viewModel);
                                        if (result != null && (MessageBoxResult)result.Id == MessageBoxResult.Cancel)
                                        {
                                            cancel = true;
                                        }
                                        if (result != null && (MessageBoxResult)result.Id == MessageBoxResult.OK && viewModel.IsChecked)
                                        {
                                            messagesManager.Add(message, true);
                                        }
                                    });
                                    if (cancel)
                                    {
                                        break;
                                    }
                                }
                                else
                                {
                                    DispatchService.Invoke(() =>
                                    {
                                        MessageBoxService.Show(String.Format("Plik \"{0}\" jest błędny.", record.FileName), Resources.Error, MessageBoxButton.OK, MessageBoxImage.Hand);
                                    });
                                    isErrorVisible = true;
                                }
                            }
                        }
                        else if (record.InternalState != JpkStatus.Processing &&
                            record.InternalState != JpkStatus.Sent)
                        {
                            var message = "Plik \"{0}\" nie został wysłany";
                            if (!messagesManager.Exist(message))
                            {
                                if ((records.Length > 1) && (records.Length > Array.IndexOf(records, record) + 1))
                                {
                                    bool cancel = false;
                                    DispatchService.Invoke(() =>
                                    {
                                        MessageBoxViewModel viewModel =
                                            new MessageBoxViewModel(String.Format("Plik \"{0}\" nie został wysłany.\nCzy kontynuować?", record.FileName));
                                        var result = DialogMessageBoxService.ShowDialog(viewModel.DialogCommands, Resources.Error, viewModel);
                                        if (result != null && (MessageBoxResult)result.Id == MessageBoxResult.Cancel)
                                        {
                                            cancel = true;
                                        }
                                        if (result != null && (MessageBoxResult)result.Id == MessageBoxResult.OK && viewModel.IsChecked)
                                        {
                                            messagesManager.Add(message, true);
                                        }
                                    });
                                    if (cancel)
                                    {
                                        break;
                                    }
                                }
                                else
                                {
                                    DispatchService.Invoke(() =>
                                    {
                                        MessageBoxService.Show(String.Format("Plik \"{0}\" nie został wysłany.", record.FileName), Resources.Error, MessageBoxButton.OK, MessageBoxImage.Hand);
                                    });
                                    isErrorVisible = true;
                                }
                            }
                        }
                        else if (!CanExecute(record.GetStateFolderPath()))
                        {
                            string message = "Nie można wysłać pobrać UPO \"{0}\". Brak uprawnień do zapisu.";
                            if (!messagesManager.Exist(message))
                            {
                                if ((records.Length > 1) && (records.Length > Array.IndexOf(records, record) + 1))
                                {
                                    bool cancel = false;
                                    DispatchService.Invoke(() =>
                                    {
                                        MessageBoxViewModel viewModel =
                                            new MessageBoxViewModel(String.Format("Nie można wysłać pobrać UPO \"{0}\". Brak uprawnień do zapisu.\nCzy kontynuować?", record.FileName));
                                        var result = DialogMessageBoxService.ShowDialog(viewModel.DialogCommands, Resources.Error, viewModel);
                                        if (result != null && (MessageBoxResult)result.Id == MessageBoxResult.Cancel)
                                        {
                                            cancel = true;
                                        }
                                        if (result != null && (MessageBoxResult)result.Id == MessageBoxResult.OK && viewModel.IsChecked)
                                        {
                                            messagesManager.Add(message, true);
                                        }
                                    });
                                    if (cancel)
                                    {
                                        break;
                                    }
                                }
                                else
                                {
                                    DispatchService.Invoke(() =>
                                    {
                                        MessageBoxService.Show(String.Format(message, record.FileName), Resources.Error, MessageBoxButton.OK, MessageBoxImage.Hand);
                                    });
                                }
                            }
                        }
                        else
                        {
                            // Only Processing or Sent records with writable folders reach the
                            // gate; Int16.Parse throws on a non-numeric code, which faults the
                            // task and lands in OnDownloadUpoTaskFaulted.
                            Status sendStatus = sendManager.GetStatus(record.ReferenceNumber);
                            short code = Int16.Parse(sendStatus.Code);

                            // Code 200 with a UPO marks the record Accepted and stores the UPO;
                            // the second UpdateState stores code, description and details.
                            if (code == 200 && !string.IsNullOrEmpty(sendStatus.Upo))
                            {

                                jpkRepository.UpdateState(record.Id, (Int16)JpkStatus.Accepted, sendStatus.Upo);
                                jpkRepository.UpdateState(
                                    new JpkReportState(record)
                                    {
                                        InternalState = JpkStatus.Accepted,
                                        Code = code,
                                        Description = sendStatus.Description,
                                        Details = sendStatus.Details
                                    }
                                    );
                            }
                            else
                            {
                                // Other codes: 300 becomes ErrorWhileSending, 301 to 399
                                // Processing, 405, 406, 418 to 420 and 422 to 424 XsdErrors, any
                                // other 4xx OperationCompleted; codes outside these, e.g. 200
                                // without UPO or 500, keep the state but still store code and
                                // texts. Example: 302 gives Processing, 410 OperationCompleted.
                                if (code == 300)
                                    record.InternalState = JpkStatus.ErrorWhileSending;
                                else if (code > 300 && code < 400)
                                    record.InternalState = JpkStatus.Processing;
                                else if (code >= 400 && code < 500)
                                {
                                    switch (code)
                                    {
                                        case 405:
                                        case 406:
                                        case 418:
                                        case 419:
                                        case 420:
                                        case 422:
                                        case 423:
                                        case 424: record.InternalState = JpkStatus.XsdErrors; break;
                                        default: record.InternalState = JpkStatus.OperationCompleted; break;
                                    }
                                }

                                jpkRepository.UpdateState(
                                    new JpkReportState(record)
                                    {
                                        Code = code,
                                        Description = sendStatus.Description,
                                        Details = sendStatus.Details
                                    }
                                    );
                            }
                        }

                        progress++;
                        // Counts every visited record, so skipped ones advance the bar too.
                        Progress = (int)(((double)progress / records.Length) * 100);
                    }

                    TimeSpan operationTime = DateTime.Now - startTime;
                    Status = Status = String.Format("Czas wykonania: {0}m {1}s", operationTime.Minutes, operationTime.Seconds);

                    ProgressBarVisible = Visibility.Hidden;

                    SendService.ShowNetAuthenticate -= SendService_ShowNetAuthenticate;

                    // For a single record with no error box, shows its code, description and
                    // details; a blank line precedes the details only when there are any.
                    if (records.Length == 1 && !isErrorVisible)
                    {
                        string details;
                        if (string.IsNullOrEmpty(records[0].Details))
                        {
                            details = string.Empty;
                        }
                        else
                        {
                            details = "\n\n" + records[0].Details;
                        }
                        DispatchService.Invoke(() =>
                        {
                            MessageBoxService.Show(String.Format("Status pliku \"{0}\":\n{1} - {2}{3}", records[0].FileName, records[0].Code, records[0].Description, details), "Informacja", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        });
                    }
                }).ContinueWith(OnDownloadUpoTaskFaulted, TaskContinuationOptions.OnlyOnFaulted);
            }
        }

        /// <summary>
        /// Uses the focused row rather than the whole selection and opens Explorer with that report
        /// file selected.
        /// </summary>
        private void OnOpenFolder(GridControl gridControl)
        {
            if (gridControl.SelectedItems != null)
            {
                JpkReportRecord jpk = (JpkReportRecord)gridControl.GetFocusedRow();
                if (jpk != null)
                {
                    string argument = "/select, \"" + jpk.GetFilePath() + "\"";
                    System.Diagnostics.Process.Start("explorer.exe", argument);
                }
            }
        }
        /// <summary>
        /// Prefers the external viewer when one is found; otherwise opens the raw report file. A
        /// FileNotFoundException is reported as a damaged viewer installation, other errors with
        /// their own message.
        /// </summary>
        private void OnPreview(GridControl gridControl)
        {
            string JPK_SF_exe = FindJPK_SF_exe();

            try
            {
                if (IsPathNotNullOrEmpty(JPK_SF_exe))
                {
                    showJPK_V7inViewer(gridControl, JPK_SF_exe);
                }
                else
                {
                    showRawJpkView(gridControl);
                }
            }
            catch (System.IO.FileNotFoundException)
            {
                MessageBoxService.Show("Instalacja modułu Lorvomex e-Deklaracje jest uszkodzona. Nie można użyć podglądu.", Resources.Error, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            catch (Exception ex)
            {
                MessageBoxService.Show(ex.Message, Resources.Error, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Needs exactly one selected row; launches the viewer with that record's parameters
        /// encoded on the command line.
        /// </summary>
        private void showJPK_V7inViewer(GridControl gridControl, string JPK_SF_exe)
        {

            try
            {
                JPK_V7Parameters jpk_V7Parameters = getJPK_V7ParametersFromSelectedRow(gridControl);
                if (jpk_V7Parameters == null)
                {
                    MessageBoxService.Show(Resources.JpkInvalidTypeToPreview, Resources.Error, MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }

                StartJPKexe(JPK_SF_exe, jpk_V7Parameters);
            }
            catch (Exception ex)
            {
                MessageBoxService.Show(ex.Message, Resources.Error, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Opens the report file path of the single selected row as a process; with no single
        /// selection it does nothing.
        /// </summary>
        private void showRawJpkView(GridControl gridControl)
        {
            JpkReportRecord jpk = getJPKRecordFromSelectedRow(gridControl);
            if (jpk == null) return;

            Process.Start(new ProcessStartInfo { FileName = jpk.GetFilePath() });
        }

        /// <summary>
        /// Renders the single selected record to HTML through its stylesheet instead of the
        /// external viewer; the parameter check doubles as the exactly-one-row check.
        /// </summary>
        private void OnQuickPreview(GridControl gridControl)
        {
            if (getJPK_V7ParametersFromSelectedRow(gridControl) == null)
            {
                MessageBoxService.Show(Resources.JpkInvalidTypeToPreview, Resources.Error, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            if (gridControl.SelectedItems.Count == 1)
            {
                JpkReportRecord jpk = gridControl.SelectedItems[0] as JpkReportRecord;
                if (jpk != null)
                {
                    ShowJpkHtmlPreview(jpk);
                }
            }
        }

        /// <summary>
        /// Reads the report XML, transforms it to HTML, adds print CSS, adds the UPO reference
        /// number when a UPO exists, writes a uniquely named temporary .html file and opens it.
        /// </summary>
        private void ShowJpkHtmlPreview(JpkReportRecord jpk)
        {
            try
            {
                var jpkFileName = Path.Combine(jpk.FilePath, jpk.GetFileNameWithExtension());

                var html = GetJpkHtmlFromXml(File.ReadAllText(jpkFileName));
                html = AddPrintCssStyle(html);
                html = AddUpoReferenceNumber(html, jpk);

                // A new GUID per preview keeps earlier previews from being overwritten, so append
                // mode always starts a new file.
                var jpkHtml = Path.Combine(Path.GetTempPath(), string.Format("{0}.html", Guid.NewGuid()));

                using (StreamWriter sw = new StreamWriter(jpkHtml, append: true))
                {
                    sw.Write(html);
                    sw.Dispose();
                }

                Process.Start(jpkHtml);
            }
            catch (Exception ex)
            {
                MessageBoxService.Show(ex.Message, Resources.JpkPreview, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Finds the first element named JPK in any namespace and uses its namespace URI as the
        /// stylesheet location prefix; returns null with a message when there is no such element or
        /// any step fails.
        /// </summary>
        private string GetJpkHtmlFromXml(string xml)
        {
            var sb = new StringBuilder();
            try
            {
                var xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(xml);

                var xmlns = string.Empty;

                var xmlnsNodes = xmlDoc.GetElementsByTagName("JPK", "*");
                if (xmlnsNodes != null && xmlnsNodes.Count > 0)
                {
                    xmlns = xmlnsNodes.Item(0).NamespaceURI;
                }
                else
                {
                    MessageBoxService.Show(Resources.JpkPreviewUnavailable, Resources.JpkPreview, MessageBoxButton.OK, MessageBoxImage.Hand);
                    return null;
                }

                // The file name is appended directly to the namespace URI, so the URI must end in
                // a path separator for the stylesheet to sit under it.
                var xsltFile = xmlns + "styl.xsl";

                var trans = new XslCompiledTransform(true);
                // Enables document() and disables script blocks; XmlUrlResolver fetches the
                // stylesheet from the resolved location.
                trans.Load(xsltFile, new XsltSettings(true, false), new XmlUrlResolver());

                using (XmlWriter xmlWriter = XmlWriter.Create(sb))
                {
                    XsltArgumentList arg = new XsltArgumentList();
                    // Passes the whole source document as the xmlinput string parameter for
                    // stylesheets that read it.
                    arg.AddParam("xmlinput", string.Empty, xmlDoc.OuterXml);

                    trans.Transform(xmlDoc, arg, xmlWriter);
                }

                return sb.ToString();
            }
            catch (Exception ex)
            {
                MessageBoxService.Show(ex.Message, Resources.JpkPreview, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            return null;
        }

        /// <summary>
        /// Injects compact print rules right after the opening of the first print media block.
        /// Example: if the block starts at index 120, the rules go in at 134, after its 14
        /// characters; index 0 or not found leaves the HTML unchanged.
        /// </summary>
        private static string AddPrintCssStyle(string html)
        {
            var cssIndex = html.IndexOf("@media print {");
            if (cssIndex > 0)
            {
                html = html.Insert(cssIndex + "@media print {".Length,
                    "body, html{ margin: 0; padding:0; font-size: 9pt;} " +
                    ".podtytul {font-size:1.0em;} table {font-size: 1.1em;} " +
                    "h1 {font-size: 1.2em;} h2 {font-size: 1.15em;} h3 {font-size: 1.1em;} " +
                    ".kod-formularza {font-size: 1.7em;} .wypelniane {font-size: 1.0em;}");
            }

            return html;
        }

        /// <summary>
        /// When the record has a UPO, restyles the header block so label and value cells stay on
        /// one line and inserts the UPO reference number after the header's first cell.
        /// </summary>
        private string AddUpoReferenceNumber(string html, JpkReportRecord jpkReport)
        {
            var upoXml = jpkRepository.GetUpo(jpkReport.Id);

            if (!string.IsNullOrEmpty(upoXml))
            {
                var naglowekIndex = html.IndexOf("<div class=\"naglowek\">");
                // The header is taken to end at the first closing div in the whole page, so the
                // header div must come before any other closing div and hold no nested div.
                var naglowekIndexEnd = html.IndexOf("</div>") + "</div>".Length;
                var naglowekOld = html.Substring(naglowekIndex, naglowekIndexEnd - naglowekIndex);
                var naglowekNew = naglowekOld.Replace("<table>", "<table style=\"width:100%; white-space:nowrap; border:0;\">");
                naglowekNew = naglowekNew.Replace("<td class=\"etykieta\">", "<td class=\"etykieta\" style=\"width:1%; white-space:nowrap;\">");
                naglowekNew = naglowekNew.Replace("<td class=\"wartosc\">", "<td class=\"wartosc\" style=\"width:1%; white-space:nowrap;\">");
                naglowekNew = naglowekNew.Replace("<td colspan=\"2\">", "<td colspan=\"2\" style=\"width:1%;\">");
                // The reference goes right after the first closing td of the header, formatted
                // through the UpoRefNumberHtml resource.
                var insertIndex = naglowekNew.IndexOf("</td>") + "</td>".Length;
                naglowekNew = naglowekNew.Insert(insertIndex, 
                    string.Format(Resources.UpoRefNumberHtml, GetReferenceNumberFromUpo(upoXml)));
                // Replace swaps every identical occurrence of the old header text, normally just
                // the one.
                html = html.Replace(naglowekOld, naglowekNew);

            }
            return html;
        }

        /// <summary>
        /// Returns the text of the NumerReferencyjny element only when exactly one exists; none or
        /// several give null, and malformed XML throws from LoadXml.
        /// </summary>
        public static string GetReferenceNumberFromUpo(string upoXml)
        {
            var xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(upoXml);

            XmlNodeList referenceNumber = xmlDoc.GetElementsByTagName("NumerReferencyjny");
            if (referenceNumber != null && referenceNumber.Count == 1)
            {
                return referenceNumber[0].InnerText;
            }

            return null;
        }

        /// <summary>
        /// Null when the selection is not exactly one row; otherwise the viewer parameters for that
        /// record.
        /// </summary>
        static JPK_V7Parameters getJPK_V7ParametersFromSelectedRow(GridControl gridControl)
        {
            JpkReportRecord record = getJPKRecordFromSelectedRow(gridControl);
            if (record == null) return null;

            JPK_V7Parameters ret = PrepareJPK_V7Parameters(record);
            return ret;
        }

        /// <summary>
        /// Exactly one selected row is required, otherwise null.
        /// </summary>
        private static JpkReportRecord getJPKRecordFromSelectedRow(GridControl gridControl)
        {
            if (gridControl.SelectedItems.Count != 1)
                return null;
            JpkReportRecord[] selected = new JpkReportRecord[gridControl.SelectedItems.Count];
            gridControl.SelectedItems.CopyTo(selected, 0);
            JpkReportRecord record = selected[0];
            return record;
        }

        /// <summary>
        /// Only null or empty count as missing; whitespace is accepted as a path.
        /// </summary>
        private static bool IsPathNotNullOrEmpty(string path)
        {
            return path != null && path != "";
        }

        /// <summary>
        /// Null-safe exactly-one-selection test used by CanShowPreview.
        /// </summary>
        private static bool IsSelItemsNotNullAndOne(GridControl gridControl)
        {
            return (gridControl != null &&
                gridControl.SelectedItems != null &&
                gridControl.SelectedItems.Count == 1);
        }

        /// <summary>
        /// Starts the viewer directly, not through the shell, with the encoded parameters as its
        /// argument string, and does not wait for it.
        /// </summary>
        static void StartJPKexe(string path, JPK_V7Parameters jpk_V7Parameters)
        {
            Process process = new Process();
            process.StartInfo.FileName = path;
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.Arguments = jpk_V7Parameters.EncodeToString();

            process.Start();
        }

        /// <summary>
        /// The taxpayer name fills both name fields and the address is left empty.
        /// </summary>
        static JPK_V7Parameters PrepareJPK_V7Parameters(JpkReportRecord jpkReportRecord)
        {
            return new JPK_V7Parameters
            {
                FileName = jpkReportRecord.GetFileNameWithExtension(),
                RepositoryPath = jpkReportRecord.FilePath,
                ModuleName = jpkReportRecord.Module,
                CompanyData = new CompanyData
                {
                    ShortName = jpkReportRecord.TaxPayerName,
                    Name = jpkReportRecord.TaxPayerName,
                    Nip = jpkReportRecord.TaxPayerNip,
                    Address = new Address()
                }
            };
        }

        /// <summary>
        /// The viewer name comes from the JPK_V7Viewer app setting, with a default; it is searched
        /// next to the entry assembly, then in the registry install folder, then in a dependencies
        /// tree, and the first existing file wins. Empty means not found.
        /// </summary>
        private static string FindJPK_SF_exe()
        {
            string exe = ConfigurationManager.AppSettings.Get("JPK_V7Viewer");
            if (string.IsNullOrEmpty(exe))
                exe = "PrilaDex.JPK_V7.Viewer.exe";

            string result = FindExeInCurrentDirectory(exe);

            if (File.Exists(result))
                return result;

            result = FindExeInRegistry(exe);

            if (File.Exists(result))
                return result;

            result = FindExeInDependencies(exe);

            if (File.Exists(result))
                return result;

            return string.Empty;
        }

        private static string FindExeInCurrentDirectory(string exeName)
        {
            // Uses the folder of the entry assembly, that is of the running program, not of this
            // library.
            string parentPath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            var ret = Path.Combine(parentPath, exeName);

            return ret;
        }

        private static string FindExeInRegistry(string exeName)
        {
            Assembly assembly = Assembly.GetCallingAssembly();
            var keyname = @"SOFTWARE\Sage\Lorvomex\" + assembly.GetName().Version.ToString(2) + @"\EDK";

            RegistryKey reg = null;

            // A 64-bit process opens the 32-bit registry view explicitly, so it reads the same
            // view a 32-bit process sees by default.
            if (Environment.Is64BitProcess)
            {
                reg = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
            }
            else
            {
                reg = Registry.LocalMachine;
            }

            try
            {
                using (RegistryKey key = reg.OpenSubKey(keyname))
                {
                    if (key != null)
                    {
                        var exePath = key.GetValue("InstallDir") as string;
                        if (!string.IsNullOrEmpty(exePath))
                            return Path.Combine(exePath, exeName);
                    }
                }
            }
            finally {
                reg.Dispose();
            }

            return string.Empty;
        }

        /// <summary>
        /// Walks up from the entry assembly folder: a folder named Dependencies leads to its
        /// Developed\JPK\JPK_SF subfolder, one named Source to the sibling Dependencies tree.
        /// Example: repo\Source\App\bin walks bin, App, Source and ends in
        /// repo\Dependencies\Developed\JPK\JPK_SF.
        /// </summary>
        private static string FindExeInDependencies(string exeName)
        {
            const string folderDependencies = "Dependencies";
            const string folderSource = "Source";

            string parentPath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            DirectoryInfo di = new DirectoryInfo(parentPath);
            while (di.Parent != null)
            {
                if (di.Name == folderDependencies)
                {
                    di = new DirectoryInfo(Path.Combine(di.FullName, @"Developed\JPK\JPK_SF"));
                    break;
                }

                if (di.Name == folderSource)
                {
                    di = new DirectoryInfo(Path.Combine(di.Parent.FullName, folderDependencies + @"\Developed\JPK\JPK_SF"));
                    break;
                }

                di = di.Parent;
            }
            // If neither name is met the walk ends at the drive root, which exists, so a path is
            // built there and the caller's File.Exists check decides.
            if (!di.Exists)
                return string.Empty;
            return Path.Combine(di.FullName, exeName);
        }
        /// <summary>
        /// Enabled only for a single selected record whose SystemCode is in
        /// previewEnabledSystemCodes.
        /// </summary>
        private bool CanShowPreview(GridControl gridControl)
        {
            if (IsSelItemsNotNullAndOne(gridControl))
            {
                JpkReportRecord[] selectedRecords = new JpkReportRecord[1];

                gridControl.SelectedItems.CopyTo(selectedRecords, 0);

                return previewEnabledSystemCodes.Any(s => s == selectedRecords[0].SystemCode);
            }
            return false;
        }

        /// <summary>
        /// If the metadata file exists, Explorer opens with it selected; otherwise the user may
        /// open the configured metadata folder, or the report's own folder when none is configured.
        /// </summary>
        private void OnOpenMetadataFolder(GridControl gridControl)
        {
            if (gridControl.SelectedItems != null)
            {
                JpkReportRecord jpk = (JpkReportRecord)gridControl.GetFocusedRow();
                if (jpk != null)
                {
                    if (!string.IsNullOrWhiteSpace(jpk.MetadataFilename) && File.Exists(jpk.MetadataFilename))
                    {
                        string argument = string.Format("/select, \"{0}\"", jpk.MetadataFilename);
                        System.Diagnostics.Process.Start("explorer.exe", argument);
                    }
                    else
                    {
                        SendJpkSettings settings = jpkSettingsService.ReadSettings();
                        // Only a null setting falls back to the report folder; a blank setting
                        // fails the check below and nothing happens.
                        string metadataDocumentsPath = settings.MetadataDocumentsPath ?? jpk.FilePath;
                        if (!string.IsNullOrWhiteSpace(metadataDocumentsPath))
                        {
                            DispatchService.Invoke(() =>
                            {
                                if (MessageBoxService.Show("Dla aktywnego rekordu nie można odnaleźć pliku metadanych.\r\n\r\n" +
                                    "Czy chcesz otworzyć domyślny folder?", Resources.Warning, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                                {
                                    System.Diagnostics.Process.Start("explorer.exe", string.Format("/n,\"{0}\"", metadataDocumentsPath));
                                }
                            });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens a file from the Dokumentacja folder beside this assembly through the shell, so its
        /// associated program handles it; errors are shown rather than thrown.
        /// </summary>
        private void ShowPDF(String fileName)
        {
            try
            {
                String instPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Dokumentacja");
                Process process = new Process();
                process.StartInfo.FileName = Path.Combine(instPath, fileName);
                process.StartInfo.UseShellExecute = true;
                process.StartInfo.WorkingDirectory = instPath;
                process.Start();
            }
            catch(Exception ex)
            {
                MessageBoxService.Show(ex.Message, Resources.Error, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Validates an XML file against the schemas it declares inline or through schemaLocation,
        /// collecting every validation error; an empty list means valid. A parse error stops
        /// reading and is added last, while a file that cannot be opened throws from
        /// XmlReader.Create.
        /// </summary>
        public static List<Exception> Validate(string fileName)
        {
            List<Exception> errors = new List<Exception>();
            XmlReaderSettings settings = new XmlReaderSettings();

            settings.ValidationType = ValidationType.Schema;
            settings.ValidationFlags = System.Xml.Schema.XmlSchemaValidationFlags.ProcessInlineSchema |
                                       System.Xml.Schema.XmlSchemaValidationFlags.ProcessSchemaLocation;
            settings.ValidationEventHandler += (sender, args) =>
            {
                errors.Add(args.Exception);
            };

            // Create the XmlReader object.
            using (XmlReader reader = XmlReader.Create(fileName, settings))
            {
                // Parse the file.
                try
                {
                    while (reader.Read()) ;
                }
                catch (Exception ex)
                {
                    errors.Add(ex);
                }
            }

            return errors;
        }


        #region Transformations
        /// <summary>
        /// Transforms XML with an XSLT passed as a string, with document() and scripts enabled; any
        /// failure is swallowed and whatever output was written so far is returned.
        /// </summary>
        private static string GetHtmlFromXml(String xml, String xslt)
        {
            StringBuilder sb = new StringBuilder();
            XmlWriter xmlWriter = null;
            XsltSettings xsltSettings;
            XmlReader xsltReader = null;
            StringReader stringReader = null;

            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(xml);

                stringReader = new StringReader(xslt);
                xsltReader = XmlReader.Create(stringReader);

                XslCompiledTransform trans = new XslCompiledTransform(true);

                xsltSettings = new XsltSettings(true, true);
                trans.Load(xsltReader, xsltSettings, new XmlUrlResolver());
                xmlWriter = XmlWriter.Create(sb);

                XsltArgumentList arg = new XsltArgumentList();
                arg.AddParam("xmlinput", String.Empty, xmlDoc.OuterXml);

                trans.Transform(xmlDoc, arg, xmlWriter);


            }
            catch (Exception) { }
            finally
            {
                // The readers and writer are closed in finally so they are released even when
                // loading or transforming throws.
                if (xsltReader != null)
                {
                    xsltReader.Close();
                    xsltReader = null;
                }
                if (stringReader != null)
                {
                    stringReader.Close();
                    stringReader = null;
                }
                if (xmlWriter != null)
                {
                    xmlWriter.Close();
                    xmlWriter = null;
                }
                xsltSettings = null;
            }
            return sb != null ? sb.ToString() : null;

        }
        /// <summary>
        /// Command guard: with several rows selected it returns true and leaves rights to the
        /// per-record checks; with one row it needs cached read and write rights for that row's
        /// state folder, and an uncached folder disables the command.
        /// </summary>
        private Boolean CanExecute(GridControl gridControl)
        {
            Boolean ret = false;
            if (gridControl != null && gridControl.SelectedItem != null)
            {
                if (gridControl.SelectedItems.Count > 1)
                    return true;

                PathCredentials pathCredencials = pathCredentialsCache.Get(((JpkReportRecord)gridControl.SelectedItem).GetStateFolderPath());
                if (pathCredencials != null)
                    ret = pathCredencials.CanRead && pathCredencials.CanWrite;
            }
            return ret;
        }

        /// <summary>
        /// Checks rights on disk every time and updates the cache when they differ from the cached
        /// entry, so the grid guard catches up after a change.
        /// </summary>
        private Boolean CanExecute(String folderPath)
        {
            PathCredentials pathCredencials = FileHelper.GetPathCredentials(folderPath);
            PathCredentials cachedPath = pathCredentialsCache.Get(folderPath);

            if (pathCredencials.CanRead != cachedPath.CanRead || pathCredencials.CanWrite != cachedPath.CanWrite)
                pathCredentialsCache.Update(pathCredencials);

            return pathCredencials.CanRead && pathCredencials.CanWrite;
        }

        #endregion

        /// <summary>
        /// Runs only when the UPO task faulted; reports the first inner exception, hides the bar
        /// and removes the credential prompt the task had subscribed.
        /// </summary>
        private void OnDownloadUpoTaskFaulted(Task task)
        {
            Status = "Błąd pobierania UPO";
            DispatchService.Invoke(() =>
                {
                    MessageBoxService.Show("Wystąpił błąd podczas pobierania UPO: " + task.Exception.InnerException.Message, Resources.Error, MessageBoxButton.OK, MessageBoxImage.Hand);
                });
            ProgressBarVisible = Visibility.Hidden;
            SendService.ShowNetAuthenticate -= SendService_ShowNetAuthenticate;

        }

    }
}
