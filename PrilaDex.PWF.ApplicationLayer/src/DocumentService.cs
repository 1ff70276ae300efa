/*
 * Keeps one company's documents in step between a remote drive (ISmfDrive), a local record
 * repository and a local folder of downloaded files. The read paths merge drive listings with
 * local records into SDFileRecordUI rows and hand them to FileListImportControl instances, which
 * call back into this class for data, commands and acceptance marks. The write paths (download,
 * upload, label changes, deletion, electronic-form import) do not call the drive themselves; the
 * public ones register task actions with TasksManager, and those actions later run callbacks such
 * as DownloadAndUnzipFiles, ExportFileToSD or UpdateAcceptedVersionOnDrive, followed by
 * ChangeInternalState. ChangeInternalState stores the new state and then raises FileRemoved,
 * FileStatusChanged or FileReadyToImport, or queues another download. CompanyId, Config and
 * EdsInfo are shared by all of these, and the queuing methods return early while
 * drive.CommunicationSuspended is set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using PrilaDex.Internal.Tools;
using PrilaDex.PWF.ApplicationLayer.TasksManagement;
using PrilaDex.PWF.Defs;
using PrilaDex.PWF.Defs.Repository;
using PrilaDex.PWF.UI.Commands;
using PrilaDex.PWF.UI.UserControls;
using PrilaDex.SDrive.Defs;

namespace PrilaDex.PWF.ApplicationLayer
{
    /// <summary>
    /// Collaborators arrive only through the internal constructor; the private parameterless
    /// constructor is just the target of its chaining.
    /// </summary>
    public class DocumentService
    {
        private TasksManager tasksManager;
        private ISdFileRepository sdFileRepository;
        private IPwfTaskRepository pwTaskRepository;
        /// <summary>
        /// May be null; GetFilesToImport and GetDocumentsImported2App check for that before using
        /// it.
        /// </summary>
        private IImportedDocuments importedDocumentsRepository;
        private ILogRepository logRepository;
        /// <summary>
        /// Stored upper-cased by the constructor.
        /// </summary>
        private string moduleName;
        private SecurityService securityService;
        /// <summary>
        /// Set once the synchronization warning box has been shown, so that repeated CanExecute
        /// queries don't open it again; cleared whenever a later query allows downloads.
        /// </summary>
        private bool synchronizationMessageShown;

        /// <summary>
        /// Zdarzenie zmiany statusu pliku w tle
        /// </summary>
        public event EventHandler<DocFileEventArgs> FileStatusChanged;
        /// <summary>
        /// zdarzenie usunięcia pliku w tle z dysku lokalnego
        /// </summary>
        public event EventHandler<DocFileEventArgs> FileRemoved;
        /// <summary>
        ///  zdarzenie nowego pliku gotowego do zaimportowania
        /// </summary>
        public event EventHandler<DocFileEventArgs> FileReadyToImport;

        /// <summary>
        /// Wraps the file name in a new DocFileEventArgs and passes it with the handler to
        /// SynchroContextTool.BeginInvokeHandlers. With no subscribers the handler is null and
        /// nothing happens. DeleteDownloadedDocuments passes string.Empty after clearing many files
        /// at once.
        /// </summary>
        internal void RunDocFileEvent(EventHandler<DocFileEventArgs> handler, string fileName)
        {
            if (handler != null)
            {
                SynchroContextTool.BeginInvokeHandlers(handler, new DocFileEventArgs(fileName));
            }
        }

        /// <summary>
        /// Scopes every repository query and task lookup in this class; the constructor does not
        /// set it, so callers assign it.
        /// </summary>
        public int CompanyId { get; set; }


        /// <summary>
        /// Gateway for every drive listing, download, upload, label update and deletion here; its
        /// CommunicationSuspended flag gates the queuing methods.
        /// </summary>
        private ISmfDrive drive {get; set;}

        /// <summary>
        /// Zdarzenie automatycznego importu dokumentów
        /// </summary>
        public event ActionEventHandler AutomaticFilesImport;

        /// <summary>
        /// Runs the parameterless AutomaticFilesImport delegate through
        /// SynchroContextTool.InvokeAction, and only when a handler is attached.
        /// </summary>
        internal void RunAutomaticFileImportNotification()
        {
            if (this.AutomaticFilesImport != null)
            {
                SynchroContextTool.InvokeAction (delegate()
                                       {
                                           this.AutomaticFilesImport();
                                       });
            }
        }

 /// <summary>
 /// Chains to the private constructor, then stores the collaborators. CompanyId and EdsInfo stay
 /// unset here.
 /// </summary>
 internal DocumentService(ConfigInfo configInfo
                               , string moduleName
                               , TasksManager tasksManager
                               , ISdFileRepository fileRepository
                               , IPwfTaskRepository taskRepository
                               , IImportedDocuments importedDocuments
                               , ILogRepository logRepository
                               , ISmfDrive drive
                               , SecurityService securityService)
            : this()
        {
            this.Config = configInfo;
            this.tasksManager = tasksManager;
            this.sdFileRepository = fileRepository;
            this.drive = drive;
            this.securityService = securityService;
            // The null-conditional call keeps a null module name null instead of throwing.
            this.moduleName = moduleName?.ToUpper();
            this.logRepository = logRepository;
            this.pwTaskRepository = taskRepository;
            importedDocumentsRepository = importedDocuments;
        }

        private DocumentService()
        {
        }

        public EdsCredentials EdsInfo { get; set; }

        /// <summary>
        /// Iterator, so nothing runs until the caller enumerates. The drive is queried with the
        /// filter's creation-date range and the interpreter's MostValuableTagValue label, which
        /// narrows the listing on the drive side; each remaining newest version must then pass
        /// DoesItComplayTheFilter. filter, RecordFrom and RecordTo are dereferenced and must not be
        /// null.
        /// </summary>
        public IEnumerable<IFile> GetSDFileRecordListEx(SDFileRecordFilter filter)
        {
            var fInterpreter = new SDFilterInterpreter(filter);
            // Built before the interpreter's label and match checks are used below.
            fInterpreter.BuildPredicat();

            //usuwanie dubli
            var result = from f in drive.GetFiles(fromDate: filter.RecordFrom.FileCreationDate,
                                                  toDate: filter.RecordTo.FileCreationDate,
                                                  label: fInterpreter.MostValuableTagValue).OrderByDescending(f => f.Version)
                         group f by f.OriginalName
                             into n
                             select n.FirstOrDefault();
            // The listing is sorted by Version descending before grouping by OriginalName, so each
            // group's first element is its newest version; versions 1, 3 and 2 of one name yield
            // only version 3.
            foreach (var f in result)
            {
                if (fInterpreter.DoesItComplayTheFilter(f))
                {
                    yield return f;
                }
            }
        }

        /// <summary>
        /// The control pulls its rows from GetExistingFilesToImport, and marking rows as accepted
        /// in it calls OnReceivedMark, which writes AcceptedVersion back to the repository.
        /// </summary>
        public PrilaDex.PWF.UI.UserControls.FileListImportControl GetFilesToImportControl()
        {
            var control = new FileListImportControl(logRepository, Config.SDriveConfig.Company.CompanyVATNumber)
                       {
                           GetDataMethodEx = GetExistingFilesToImport
                       };
            control.MarkAccepted += OnReceivedMark;
            return control;
        }

        /// <summary>
        /// Counts records in the Imported state whose downloaded file is present under
        /// Config.LocalFolder; a null result from the repository counts as 0.
        /// </summary>
        public int FilesReadyToImportCount()
        {
            var notConvertedFilesRecords = this.sdFileRepository.GetRecords(CompanyId, (short)InternalState.Imported);

            return notConvertedFilesRecords != null
                       ? notConvertedFilesRecords.Where(x => x.ExistsFileToImport(Config.LocalFolder)).Count()
                       : 0;
        }

        /// <summary>
        /// Complement of FilesReadyToImportCount: Imported records whose local file is absent,
        /// leaving out Cancelled and Draft records, which have no downloaded file. A null
        /// repository result gives an empty list.
        /// </summary>
        internal List<SdFileRecord> GetMissingFiles()
        {
            var notConvertedFilesRecords = sdFileRepository.GetRecords(CompanyId, (short) InternalState.Imported);

            return notConvertedFilesRecords != null
                       ? notConvertedFilesRecords.Where(x => (x.State != (short) DocumentState.Cancelled 
                                                             && x.State != (short) DocumentState.Draft
                                                             && !x.ExistsFileToImport(Config.LocalFolder))).ToList()
                       : new List<SdFileRecord>();
        }

        /// <summary>
        /// Builds the drive-mode list. Rows come from GetSDFileRecordRecordsListEx, and the
        /// DownloadFiles command is bound to DowloadFilesFromSdExecute, with
        /// DownloadFilesFromSdCanExecute as its guard.
        /// </summary>
        public FileListImportControl GetFilesOnSageDriveControl()
        {
            return new FileListImportControl(logRepository, Config.SDriveConfig.Company.CompanyVATNumber, true)
                       {
                           IsInSdMode = true,
                           CommandBindings =
                               {
                                   new System.Windows.Input.CommandBinding(
                                       SdFileListCommands.DownloadFiles,
                                       DowloadFilesFromSdExecute,
                                       DownloadFilesFromSdCanExecute) 
                               },
                           GetDataMethodEx = GetSDFileRecordRecordsListEx //files filtered by condition
                       };
        }

        /// <summary>
        /// Merges the drive listing with local records into UI rows. Drive files are materialized
        /// once with ToArray. Local records come from the repository and are joined on name, so
        /// every row starts from a drive file and local-only records never appear. The row count
        /// and elapsed seconds are logged at the end.
        /// </summary>
        IEnumerable<SDFileRecordUI> GetSDFileRecordRecordsListEx(SDFileRecordFilter filter = null)
        {
            var start = DateTime.Now.Ticks;
            var sdFiles = GetFileListFromSd(filter).ToArray() ;
            IEnumerable<SDFileRecordUI> localFiles = null;
            // A null filter also takes this branch and reaches the repository as null.
            if (filter == null || filter.CommonCardIndex != (short)CardIndexState.None)
            {
                localFiles = sdFileRepository.GetRecordsComplyingFilter(CompanyId, filter).Select(r => new SDFileRecordUI(r));
            }
            else //można wykryć dokumenty zarchiwizowane zmieniając filtr
            {
                // For the None card-index filter the local records are read with a copy of the
                // filter whose CommonCardIndex is Archived, and the join below then keeps only
                // drive files with no match among them.
                var localrecords = sdFileRepository.GetRecordsComplyingFilter(CompanyId,
                                                                           new SDFileRecordFilter(filter)
                                                                               {
                                                                                   CommonCardIndex = (short)CardIndexState.Archived
                                                                               });
                localFiles = localrecords.Select(r => new SDFileRecordUI(r));
            }
            
            // Three modes. Read or Added keeps drive files that have a local record; None keeps
            // those without one; any other value, and a null filter, keeps all. For example,
            // filter None with drive files A and B and a local record for A yields only B.
            var existingFilterOnly = filter != null && (filter.CommonCardIndex == (short)CardIndexState.Read || filter.CommonCardIndex == (short)CardIndexState.Added);
            var notExistingFilterOnly = filter != null && filter.CommonCardIndex == (short)CardIndexState.None;
            var all = !(existingFilterOnly || notExistingFilterOnly);
            // Left outer join: DefaultIfEmpty gives a null local side for drive-only files. If
            // several local records share a file name, the drive file appears once for each of
            // them.
            var joinedFiles = from sdFile in sdFiles
                              join local in localFiles
                              on sdFile.OriginalName equals local.FileName into fullOuterLeftJoin
                              from local in fullOuterLeftJoin.DefaultIfEmpty()
                              where  all || (existingFilterOnly && local != null) || (notExistingFilterOnly && local == null)
                              select new {sd = sdFile, local = local};

            var files = new List<SDFileRecordUI>();
            foreach (var jf in joinedFiles)
            {
                var rec = new SdFileRecord();

                // A drive-only row is built from the drive file's data; a row with a local record
                // takes the local data instead, once that record passes the calculated-status
                // check.
                if (jf.local == null)
                {
                    rec.CopyFrom(jf.sd);
                }
                else
                {
                    if (!SdFileCalculatedStatusesComplayFilter(jf.local, filter))
                    { //jak nie chce pokazywać tego pliku ze względu na filtr to zaniechuję i przechodzę dalej
                        continue;
                    }
                    rec.CopyFrom(jf.local);
                }
                
                // Stamped on every row, whichever side it was copied from.
                rec.CompanyId = CompanyId;
                // Drive-only rows get CardIndexState None. ArchiveGuid comes from the drive, or
                // Guid.Empty when the drive has none; it later travels to UnzipFiles as the
                // record's ArchiveGuid, where Empty means download by generated file name.
                var fUI = new SDFileRecordUI(rec)
                              {
                                  CardIndexState = jf.local == null ? CardIndexState.None : jf.local.CardIndexState,
                                  ArchiveGuid = jf.sd.ArchiveUUID ?? Guid.Empty
                              };

                // Checked again on the finished row, which now also covers drive-only rows with
                // their None state.
                if (SdFileCalculatedStatusesComplayFilter(fUI, filter))
                {
                    files.Add(fUI);
                }
            }
            var stop = DateTime.Now.Ticks;
            // The tick difference is in 100-nanosecond units; 25,000,000 ticks are logged as 2.5
            // seconds.
            logRepository.SaveMessage(string.Format("Odczyt {0} dokumentów: {1} sekund", files.Count, new TimeSpan(stop - start).TotalSeconds));
            return files;
        }

        /// <summary>
        /// Returns an empty array when no imported-documents repository was supplied; otherwise
        /// materializes the repository's result for the filter.
        /// </summary>
        private IEnumerable<ImportedDocument> GetDocumentsImported2App(SDFileRecordFilter filter)
        {
            if (importedDocumentsRepository != null)
            {
                return importedDocumentsRepository.GetDocuments(filter).ToArray();
            }
            return new ImportedDocument[]{};
        }


        /// <summary>
        /// Zwraca listę plików zarejestrowanych do zaimportowania
        /// </summary>
        private IEnumerable<SDFileRecordUI> GetExistingFilesToImport(SDFileRecordFilter filter)
        {

            // Mirror of GetMissingFiles: keeps records whose local file exists, and also keeps
            // Draft records alongside Cancelled ones, since neither has a downloaded file.
            return GetFilesToImport(filter)
                .Where(x => x.ExistsFileToImport(Config.LocalFolder)
                || x.State == (short)DocumentState.Cancelled
                || x.State == (short)DocumentState.Draft);//otrzymane dokumenty anulowane też można importować, mimo, że ich plik nie istnieje
        }

        /// <summary>
        /// SynchronizeInDB runs first when the imported-documents repository exists, and the
        /// records are read after it. Each record is wrapped as a UI row and checked against the
        /// calculated statuses; ToArray makes the query run once here rather than on every
        /// enumeration. A null repository result gives an empty array.
        /// </summary>
        private IEnumerable<SDFileRecordUI> GetFilesToImport(SDFileRecordFilter filter)
        {
            if (importedDocumentsRepository != null)
            {
                importedDocumentsRepository.SynchronizeInDB();
            }
            var fileRecords = sdFileRepository.GetRecordsComplyingFilter(CompanyId, filter);
            return fileRecords == null ? new SDFileRecordUI[] { } :
                   fileRecords.Select(r => new SDFileRecordUI(r))
                              .Where(f => SdFileCalculatedStatusesComplayFilter(f, filter)).ToArray();
        }

        /// <summary>
        /// A null filter accepts every row. CardIndexState Archived and AcquireState Read in the
        /// filter act as wildcards; any other value must equal the row's. For example, {Archived,
        /// Read} accepts everything, while {Added, Read} accepts only rows whose CardIndexState is
        /// Added.
        /// </summary>
        private bool SdFileCalculatedStatusesComplayFilter(SDFileRecordUI fUI, SDFileRecordFilter filter)
        {
            if (filter == null)
            {
                return true;
            }
            return (filter.CommonCardIndex == (short)CardIndexState.Archived
                    || filter.CommonCardIndex == (short)fUI.CardIndexState)
                   && (filter.CommonAcquireState == AcquireState.Read
                       || filter.CommonAcquireState == fUI.AcquireState);
        }

        /// <summary>
        /// możliwość pobrania plików z sage drive pozwalam tylko wtedy, gdy nie trwa pobranie dokumentów z SdMessenger.ws
        /// </summary>
        private void DownloadFilesFromSdCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            // Without a task repository CanExecute is never assigned and keeps its default.
            if (pwTaskRepository != null)
            {
                // A quick existence query comes first. Only then are the tasks started in the last
                // 6 hours loaded, and a Synchronize task in progress blocks downloads only if it
                // was updated within the last 90 seconds. A task last updated 2 minutes ago counts
                // as stale, and downloads are allowed.
                if (pwTaskRepository.ExistsRecordByType(CompanyId, (short)TypeTask.Synchronize, (short)TaskState.InProgress))
                {
                    var iList = pwTaskRepository.GetRecordsStartedAfterDate(CompanyId, DateTime.Now - TimeSpan.FromHours(6));
                    if (iList != null)
                    {
                        if (iList.Any(x => x.TypeTask == (short)TypeTask.Synchronize
                                           && x.State == (short)TaskState.InProgress 
                                           && (DateTime.Now - x.UpdateDate).TotalSeconds < 90 ))
                        {
                            // The box is shown once per blocked stretch rather than on every
                            // CanExecute query.
                            if (!synchronizationMessageShown)
                            {
                                synchronizationMessageShown = true;
                                System.Windows.MessageBox.Show(
                                    "Trwa synchronizacja danych. Pobranie plików nie jest możliwe do czasu zakończenia synchronizacji.", "",
                                    System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                            }
                            // Returning here skips the flag reset below, so the box stays
                            // suppressed while synchronization is live.
                            e.CanExecute = false;
                            return;
                        }
                    }
                    synchronizationMessageShown = false;
                    e.CanExecute = true;
                }
                else
                {
                    synchronizationMessageShown = false;
                    e.CanExecute = true;
                }
            }
        }

        /// <summary>
        /// Without a filter, lists all of the group's files and keeps the newest version per
        /// OriginalName, as GetSDFileRecordListEx does; with a filter, delegates to that method.
        /// GetAllFilesForGroup is called while the query is built, inside the try, whereas
        /// GetSDFileRecordListEx is an iterator whose body runs only when the caller enumerates. A
        /// caught exception is logged and yields an empty array.
        /// </summary>
        internal IEnumerable<IFile> GetFileListFromSd(SDFileRecordFilter sdFilter = null)
        {
            try
            {
                if ( sdFilter == null)
                {
                    //usuwanie dubli
                    return from f in drive.GetAllFilesForGroup().OrderByDescending(f => f.Version)
                           group f by f.OriginalName
                           into n
                           select n.FirstOrDefault();
                }
                else
                {
                    return GetSDFileRecordListEx(sdFilter);
                }
                
            }
            catch (Exception ex)
            {
                logRepository.SaveException(ex);
                return new IFile[] { };
            }
        }

        private void DowloadFilesFromSdExecute(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // The check is called with false, unlike the needNotWrite:true calls elsewhere; on
            // denial a box is shown and nothing is saved or queued.
            if (!securityService.CheckPermisions(false))
            {
                System.Windows.MessageBox.Show("Brak uprawnień do odbioru dokumentów.", "Brak uprawnień",
                                       System.Windows.MessageBoxButton.OK,
                                       System.Windows.MessageBoxImage.Hand);
                return;
            }

            //pobranie parametrów polecenia
            var paramList = e.Parameter as List<SdFileRecord>;
            // The command parameter must be a List<SdFileRecord>; any other type or null does
            // nothing.
            if (paramList != null)
            {
                var taskList = new List<Tuple<ITaskAction, ITaskAdequacy>>();
                foreach (var param in paramList)
                {
                    // An existing local record is reused: its ArchiveGuid is always replaced with
                    // the drive's, and its descriptive fields and SynchronizationDate are
                    // refreshed only when the version differs. A file unknown locally is saved
                    // from the parameter record itself.
                    var fileRecord = sdFileRepository.GetRecord(CompanyId, param.FileName);
                    if ( fileRecord != null)
                    {
                        fileRecord.ArchiveGuid = param.ArchiveGuid;
                        if (param.Version != fileRecord.Version)
                        {
                            fileRecord.DocumentDate = param.DocumentDate;
                            fileRecord.DocumentKind = param.DocumentKind;
                            fileRecord.DocumentNumber = param.DocumentNumber;
                            fileRecord.RealName = param.RealName;
                            fileRecord.FileUpdateDate = param.FileUpdateDate;
                            fileRecord.HasElectronicForm = param.HasElectronicForm;
                            fileRecord.State = param.State;
                            fileRecord.SynchronizationDate = DateTime.Now;
                            fileRecord.Version = param.Version;
                        }
                    }
                    else
                    {
                        fileRecord = param;
                    }

                    // Draft records are handled like Cancelled ones and become Imported at once.
                    if (fileRecord.State == (short)DocumentState.Cancelled
                        || fileRecord.State == (short)DocumentState.Draft)
                    //otrzymane dokumenty anulowane nie będzie pobierane, od razu można importować
                    {
                        fileRecord.InternalState = (short) InternalState.Imported;
                    }
                    else
                    {
                        fileRecord.InternalState = (short) InternalState.Downloading;
                    }
                    // The record is saved and announced before any task is queued, so listeners
                    // already see Downloading while the task waits.
                    sdFileRepository.SaveRecord(fileRecord); //zapis
                    RunEventFileStateChange(fileRecord.FileName);

                    if (fileRecord.InternalState == (short)InternalState.Downloading)
                    {
                        var f = fileRecord;
                        // Each task downloads and unzips the record and then calls
                        // ChangeInternalState with Imported.
                        taskList.Add(new Tuple<ITaskAction, ITaskAdequacy>(
                                         new SdFileTaskAction(f, InternalState.Imported,
                                                              DownloadAndUnzipFiles, ChangeInternalState)
                                         , new SdFileTaskAdequacy(sdFileRepository, f)));
                        // The test runs after each add and uses >, so full batches hold 101 tasks;
                        // 250 downloads register as 101, 101 and a final 48.
                        if (taskList.Count > 100) //nie co zatykać systemu więcej niż 100 elementów na raz
                        {
                            tasksManager.RegisterTasks(TypeTask.GetFile, taskList.ToArray());
                            taskList.Clear();
                        }
                    }
                }
                // Registers the remainder that did not fill a batch.
                if (taskList.Count > 0)
                {
                    tasksManager.RegisterTasks(TypeTask.GetFile, taskList.ToArray());
                }
                
            }
        }

        /// <summary>
        /// Takes every record GetFilesToImport returns for an empty filter, sets its state back to
        /// Downloading and removes the local files of versions 1 through Version. Failures are
        /// logged per record and the loop goes on. One FileRemoved with an empty name follows at
        /// the end.
        /// </summary>
        internal void DeleteDownloadedDocuments()
        {
           foreach (var file in GetFilesToImport(new SDFileRecordFilter()))
            {
                try
                {
                    sdFileRepository.UpdateInternalState(file.Id, (short)InternalState.Downloading);
                    //wyczyszczenie dysku lokalnego
                    DeleteLocalFiles(Config.LocalFolder, file.FileName, file.Version);
                }
                catch (Exception ex)
                {
                    logRepository.SaveException(ex);
                }
            }
           RunDocFileEvent(FileRemoved, string.Empty);
        }

        /// <summary>
        /// For each name, copies Version into AcceptedVersion, saves the record and raises
        /// FileStatusChanged. A missing record or a failed save is logged for that file only, and
        /// the rest are still processed.
        /// </summary>
        private void OnReceivedMark(IEnumerable<string> files)
        {
            foreach (var fName in files)
            {
                try
                {
                    var fileRecord = sdFileRepository.GetRecord(CompanyId, fName);
                    fileRecord.AcceptedVersion = fileRecord.Version;
                    sdFileRepository.SaveRecord(fileRecord);
                    RunEventFileStateChange(fName);
                }
                catch (Exception ex)
                {
                    logRepository.SaveException(ex);
                }
            }
        }

        /// <summary>
        /// Opens a modal WPF window listing Imported records whose Version differs from
        /// AcceptedVersion, that is versions not yet accepted; the control's filter argument is
        /// ignored.
        /// </summary>
        public void GetFileListControl(IntPtr parent)
        {
            var win = new System.Windows.Window();
            var helper = new System.Windows.Interop.WindowInteropHelper(win);
            // Owner is set to the native parent handle, so the dialog is owned by that window.
            helper.Owner = parent;
            var control = new FileListImportControl(logRepository, Config.SDriveConfig.Company.CompanyVATNumber, true) { GetDataMethodEx = filter => (from x in sdFileRepository.GetRecords(CompanyId)
                   where x.InternalState == (short)InternalState.Imported && x.Version != x.AcceptedVersion
                   select new SDFileRecordUI(x)).ToList()};
            win.Content = control;
            win.SizeToContent = System.Windows.SizeToContent.WidthAndHeight;
            // Width is the primary screen width less 20 pixels; on a 1920-pixel screen the window
            // is 1900 wide.
            win.Width = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width - 20;
            win.ShowDialog();
        }
        /// <summary>
        /// Queues a GetFile task that runs DownloadAndUnzipFiles and then ChangeInternalState with
        /// Imported; ChangeInternalState also calls this when a record moves to Downloading.
        /// </summary>
        public void DownloadFile(string fileName)
        {
            if (drive.CommunicationSuspended)
            {
                return;
            }
            var r = sdFileRepository.GetRecord(CompanyId, fileName);
            tasksManager.RegisterTask(TypeTask.GetFile, new SdFileTaskAction(r, InternalState.Imported, DownloadAndUnzipFiles, ChangeInternalState), new SdFileTaskAdequacy(sdFileRepository, r));
        }

        /// <summary>
        /// Queues an UploadFile task that runs ExportFileToSD and then ChangeInternalState with
        /// Uploaded.
        /// </summary>
        public void ExportFile(string fileName)
        {
            if (drive.CommunicationSuspended)
            {
                return;
            }
            var r = sdFileRepository.GetRecord(CompanyId, fileName);
            tasksManager.RegisterTask(TypeTask.UploadFile, new SdFileTaskAction(r, InternalState.Uploaded, ExportFileToSD, ChangeInternalState), new SdFileTaskAdequacy(sdFileRepository, r));
        }

        /// <summary>
        /// Rebuilds the record's local attachments folder from the given files and then queues the
        /// same upload as ExportFile. A null or empty list leaves any existing folder untouched.
        /// </summary>
        public void ExportFileWithAttachments(string fileName, IEnumerable<string> attachmentsFileNames)
        {
            if (drive.CommunicationSuspended)
            {
                return;
            }
            var r = sdFileRepository.GetRecord(CompanyId, fileName);
            //copying attachments to attachments folder
            var attachmentsLocalFolder = GetAttachmentsLocalFolder(r);

            if (attachmentsFileNames!=null && attachmentsFileNames.Count() > 0)
            {
                // The old folder is removed first, so the folder ends up holding exactly this
                // call's files.
                if (Directory.Exists(attachmentsLocalFolder))
                {
                    Directory.Delete(attachmentsLocalFolder, true);
                }
                Directory.CreateDirectory(attachmentsLocalFolder);

                foreach (var filePath in attachmentsFileNames)
                {
                    var fileName2 = Path.Combine(attachmentsLocalFolder, Path.GetFileName(filePath));
                    // A name clash within the list gets the first free numbered suffix: two files
                    // called a.pdf become a.pdf and a (1).pdf.
                    if (File.Exists(fileName2))
                    {
                        var ext = Path.GetExtension(fileName2);
                        var pathWithoutExt = Path.ChangeExtension(fileName2, null);
                        for (int i = 1; i < 100000; i++)
                        {
                            var path = string.Format("{0} ({1}){2}", pathWithoutExt, i, ext);
                            if (!File.Exists(path))
                            {
                                fileName2 = path;
                                break;
                            }
                        }
                    }
                    File.Copy(filePath, fileName2);
                }
            }

            tasksManager.RegisterTask(TypeTask.UploadFile, new SdFileTaskAction(r, InternalState.Uploaded, ExportFileToSD, ChangeInternalState), new SdFileTaskAdequacy(sdFileRepository, r));
        }

        /// <summary>
        /// Queues a DeleteFile task with no adequacy object; the UniqueTaskAction gets the file
        /// name and a lambda that deletes the file on the drive.
        /// </summary>
        public void DeleteFile(string fileName)
        {
            if (drive.CommunicationSuspended)
            {
                return;
            }
            tasksManager.RegisterTask(TypeTask.DeleteFile, new UniqueTaskAction(fileName, n => {drive.DeleteFile(fileName);}), null);
        }

        /// <summary>
        /// Same as the name-based overload, but the drive deletes by the IFile object, and the
        /// file's FileName is given to the UniqueTaskAction.
        /// </summary>
        public void DeleteFile(IFile iFile)
        {
            if (drive.CommunicationSuspended)
            {
                return;
            }
            tasksManager.RegisterTask(TypeTask.DeleteFile, new UniqueTaskAction(iFile.FileName, n => { drive.DeleteFile(iFile); }), null);
        }

        /// <summary>
        /// Looks up the local record by name; an unknown name queues nothing.
        /// </summary>
        public void ChangeFileStateOnDrive(string fileName)
        {
            if (drive.CommunicationSuspended)
            {
                return;
            }
            var fileRecord = sdFileRepository.GetRecord(CompanyId, fileName);
            if (fileRecord != null)
            {
                this.ChangeFileStateOnSD(fileRecord);
            }
        }

        /// <summary>
        /// Passes the caller's IFile through, so the queued task checks it against the record
        /// instead of looking the file up on the drive.
        /// </summary>
        public void ChangeFileStateOnDrive(SdFileRecord sdFileRecord, IFile iFile)
        {
            if (drive.CommunicationSuspended)
            {
                return;
            }
            this.ChangeFileStateOnSD(sdFileRecord, iFile);
        }

        /// <summary>
        /// Queues an evidence-number label update for a known record; an unknown name does nothing.
        /// </summary>
        public void ChangeEvidenceNoOnDrive(string fileName)
        {
            if (drive.CommunicationSuspended)
            {
                return;
            }
            var fileRecord = sdFileRepository.GetRecord(CompanyId, fileName);
            if (fileRecord != null)
            {
                this.ChangeEvidenceNoOnSD(fileRecord);
            }
        }

        /// <summary>
        /// Repeats the suspension check for internal callers and queues
        /// UpdateAcceptedVersionOnDrive under the UploadFile task type.
        /// </summary>
        internal  void ChangeFileStateOnSD(SdFileRecord fileRecord)
        {
            if (drive.CommunicationSuspended)
            {
                return;
            }
            // The task's target state is Uploaded when the accepted version equals the current one,
            // otherwise Downloading. For example, Version 3 with AcceptedVersion 2 gives
            // Downloading, and ChangeInternalState then queues a fresh download.
            var internalState = fileRecord.AcceptedVersion == fileRecord.Version
                                    ? InternalState.Uploaded
                                    : InternalState.Downloading;
            tasksManager.RegisterTask(TypeTask.UploadFile,
                                      new SdFileTaskAction(fileRecord, internalState,
                                                           UpdateAcceptedVersionOnDrive, ChangeInternalState),
                                      new SdFileTaskAdequacy(sdFileRepository, fileRecord));
     }

        /// <summary>
        /// Same as the record-only overload, but through SdFileIFileTaskAction and
        /// UpdateAcceptedVersionOnDriveEx, which reject an IFile that IsCopiedFrom does not match
        /// to the record.
        /// </summary>
        internal void ChangeFileStateOnSD(SdFileRecord fileRecord, IFile iFile)
        {
            if (drive.CommunicationSuspended)
            {
                return;
            }
            var internalState = fileRecord.AcceptedVersion == fileRecord.Version
                                    ? InternalState.Uploaded
                                    : InternalState.Downloading;
            tasksManager.RegisterTask(TypeTask.UploadFile,
                                      new SdFileIFileTaskAction(fileRecord, iFile, internalState,
                                                           UpdateAcceptedVersionOnDriveEx, ChangeInternalState),
                                      new SdFileTaskAdequacy(sdFileRepository, fileRecord));
        }

        /// <summary>
        /// Uses the two-argument SdFileTaskAction, which is given no target state and no
        /// ChangeInternalState callback.
        /// </summary>
        internal void ChangeEvidenceNoOnSD(SdFileRecord fileRecord)
        {
            if (drive.CommunicationSuspended)
            {
                return;
            }
            tasksManager.RegisterTask(TypeTask.UpdateLabel,
                                      new SdFileTaskAction(fileRecord, UpdateEvidenceNoOnDrive),
                                      new SdFileTaskAdequacy(sdFileRepository, fileRecord));
        }

        /// <summary>
        /// Passes a null IFile, so the Ex method looks the file up on the drive.
        /// </summary>
        private void UpdateAcceptedVersionOnDrive(SdFileRecord fileRecord, System.Threading.CancellationToken cancellationToken)
        {
            UpdateAcceptedVersionOnDriveEx(fileRecord, null, cancellationToken);
        }

        /// <summary>
        /// Uses the given IFile or finds the drive file by its generated name and document-number
        /// label, then replaces the label with the SdAcceptedVersion prefix only when the drive's
        /// AcceptedVersion differs. Every exception, including cancellation and the mismatch
        /// ArgumentException, is logged here and the method returns normally. Cancellation is
        /// checked only once, before the drive is touched.
        /// </summary>
        private void UpdateAcceptedVersionOnDriveEx(SdFileRecord fileRecord, IFile iFile, System.Threading.CancellationToken cancellationToken)
        {
            var sdFileRecord = fileRecord;
            try
            {
                if (sdFileRepository != null)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    if (sdFileRecord != null)
                    {
                        if (iFile == null)
                        {
                            iFile = drive.GetFile(fileRecord.GenerateSmfFileName(), Labels.SdDocNumber + fileRecord.DocumentNumber);
                        }
                        else
                        {
                            if (!fileRecord.IsCopiedFrom(iFile))
                            {
                                throw new ArgumentException("Argumenty fileRecord i iFile reprezentują inne dokumenty");
                            }
                        }
                        if (iFile != null && iFile.AcceptedVersion != sdFileRecord.AcceptedVersion)
                        {
                            // Also updates the IFile object the caller passed in.
                            iFile.AcceptedVersion = sdFileRecord.AcceptedVersion;

                            // The new label is the prefix followed by the number; AcceptedVersion
                            // 3 gives Labels.SdAcceptedVersion + "3", which replaces whatever
                            // label on that file carries the prefix.
                            var acceptedVisibleTag = Labels.SdAcceptedVersion + sdFileRecord.AcceptedVersion.ToString();
                            drive.UpdateLabelByPrefix(sdFileRecord.GenerateSmfFileName(), Labels.SdDocNumber + fileRecord.DocumentNumber, Labels.SdAcceptedVersion, acceptedVisibleTag);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logRepository.SaveException(ex);
            }
        }

        /// <summary>
        /// Same pattern as UpdateAcceptedVersionOnDriveEx for EvidenceNumberFK: the file is always
        /// fetched from the drive, and the prefixed label is replaced only when the values differ;
        /// every exception is logged and the method returns normally.
        /// </summary>
        private void UpdateEvidenceNoOnDrive(SdFileRecord fileRecord, System.Threading.CancellationToken cancellationToken)
        {
            var sdFileRecord = fileRecord;
            try
            {
                if (sdFileRepository != null)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    if (sdFileRecord != null)
                    {
                        var iFile = drive.GetFile(fileRecord.GenerateSmfFileName(), Labels.SdDocNumber + fileRecord.DocumentNumber);
                        if (iFile != null && iFile.EvidenceNumberFK != sdFileRecord.EvidenceNumberFK)
                        {
                            var evidenceNoFKVisibleTag = Labels.SdEvidenceNumberFK + sdFileRecord.EvidenceNumberFK;
                            drive.UpdateLabelByPrefix(sdFileRecord.GenerateSmfFileName(), Labels.SdDocNumber + fileRecord.DocumentNumber, Labels.SdEvidenceNumberFK, evidenceNoFKVisibleTag);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logRepository.SaveException(ex);
            }
        }

        /// <summary>
        /// Logs any exception thrown while the event is handed off, so the download and mark loops
        /// that call it keep going.
        /// </summary>
        internal void RunEventFileStateChange(string fileName)
        {
            try
            {
                RunDocFileEvent(FileStatusChanged, fileName);
            }
            catch (Exception ex)
            {
                logRepository.SaveException(ex);
            }
        }

        /// <summary>
        /// Returns silently when communication is suspended or the permission check with
        /// needNotWrite:true fails. The queued action ignores its record and token arguments and
        /// imports by the RealName and contractor captured now; afterwards ChangeInternalState
        /// receives EDSDocumentImported.
        /// </summary>
        public void ImportFileToEDS(string fileName, Guid contractorId)
        {
            if (drive.CommunicationSuspended || securityService.CheckPermisions(needNotWrite:true)==false)
            {
                return;
            }
            var fileRecord = sdFileRepository.GetRecord(CompanyId, fileName);
            tasksManager.RegisterTask(TypeTask.ImportElectronicForm, new SdFileTaskAction(fileRecord, InternalState.EDSDocumentImported, (f, c) => this.ImportElectronicForm(fileRecord.RealName, contractorId), ChangeInternalState), new SdFileTaskAdequacy(sdFileRepository, fileRecord));
        }

        /// <summary>
        /// Reads the record to learn its version, then removes the local files of every version
        /// from 1 up to it. ChangeInternalState uses this once a document reaches ImportedDocument.
        /// </summary>
        public void DeleteLocalFiles(string fileName)
        {
            var fileRecord = sdFileRepository.GetRecord(CompanyId, fileName);
            DeleteLocalFiles(Config.LocalFolder, fileName, fileRecord.Version);
        }

        /// <summary>
        /// Returns the full paths in the fileName + "_Files" folder, sorted by file name, so that
        /// GetAttachmentsXML numbers them in a stable order and marks the first as primary. A
        /// missing folder gives an empty list.
        /// </summary>
        public List<string> GetAttachmentsList(string fileName)
        {
            var attachmentsList = new List<string>();
            var attachmentsFolder = GetFilesDirName(fileName);
            if (Directory.Exists(attachmentsFolder))
            {
                var di = new DirectoryInfo(attachmentsFolder);
                foreach (var fi in di.GetFiles("*.*").OrderBy(i =>i.Name))
                {
                    attachmentsList.Add(fi.FullName);
                }
            }
            return attachmentsList;
        }

        /// <summary>
        /// For RealName "doc" this is Config.LocalFolder combined with "doc.txt_Files".
        /// </summary>
        public string GetAttachmentsLocalFolder(SdFileRecord fileRecord)
        {
            return Path.Combine(Config.LocalFolder,GetFilesDirName(string.Format("{0}.txt", fileRecord.RealName)));
        }

        /// <summary>
        /// Works on bare names and full paths alike: "C:\d\a.1.txt" becomes "C:\d\a.1.txt_Files".
        /// </summary>
        public static string GetFilesDirName(string fileName)
        {
            return fileName + "_Files";
        }

        /// <summary>
        /// Builds an XML document whose SdFileRecord root carries the record's properties as
        /// attributes and has one Attachment child per local attachment. An unknown id throws.
        /// </summary>
        public string GetFileSdXML(Guid fileId)
        {
            var fileRecord = sdFileRepository.GetRecord(fileId);
            if( fileRecord == null )
            {
                throw new Exception("Brak wskazanego rekordu.");
            }
            var xmlDoc = new System.Xml.XmlDocument();
            this.GetRecordXML(xmlDoc, fileRecord);
            this.GetAttachmentsXML(xmlDoc, fileRecord);
            return xmlDoc.OuterXml;
        }
        /// <summary>
        /// Usunięcie danych dokumentu (plik zdrv, mały podgląd, załączniki)
        /// </summary>
        /// <param name="fileName"></param>
        public void DeleteDocumentData(string fileName)
        {
            try
            {
                File.Delete(fileName);
            }
            catch (Exception ex)
            {
                logRepository.SaveException(ex);
            }
            try
            {
                var attachmentsFolder = GetFilesDirName(fileName);
                if (Directory.Exists(attachmentsFolder))
                {
                    Directory.Delete(attachmentsFolder, true);
                }
            }
            catch (Exception ex)
            {
                logRepository.SaveException(ex);
            }
        }

        internal ConfigInfo Config { get; set; }

        /// <summary>
        /// Called by queued task actions with their target state. The state is stored by company
        /// and file name first, and the reactions follow. ImportedDocument removes local copies and
        /// raises FileRemoved and then FileStatusChanged. Downloading queues a new download through
        /// DownloadFile, which is how a Downloading target from ChangeFileStateOnSD turns into a
        /// fresh download. Imported raises FileReadyToImport. Any other state is only stored.
        /// </summary>
        internal void ChangeInternalState(string fileName, InternalState newInternalState)
        {
            sdFileRepository.UpdateInternalState(CompanyId, fileName, (short)newInternalState);
            
            if (newInternalState == InternalState.ImportedDocument)
            { //wyczyszczenie dysku lokalnego
                DeleteLocalFiles(fileName);
                //wystąpienie zdarzenia usunięcia pliku lokalnego
                RunDocFileEvent(FileRemoved, fileName);
                //wystąpienie zdarzenia zmiany stanu pliku (np w przypadku sd otwartego przez użytkownika)
                RunDocFileEvent(FileStatusChanged, fileName);
            }
            if (newInternalState == InternalState.Downloading)
            { //start pobierania w przypadku kilku nieudanych prób
                DownloadFile(fileName);
            }
            if (newInternalState == InternalState.Imported)
            { //wystąpienie zdarzenia zaimportowania plików
                RunDocFileEvent(FileReadyToImport, fileName);
            }
        }

        /// <summary>
        /// Packs a document and its attachments into a .drv zip in a fresh temp directory and
        /// uploads it. The permission check and the local-folder check both run before anything is
        /// created. For FileName F and Version 2, the archive holds F.2.txt and, under
        /// /F.2.txt_Files, the local attachments, and is written as F.2.drv; the previous name is
        /// generated for version 1. Any failure propagates to the task, after the finally block has
        /// cleaned up.
        /// </summary>
        private void ExportFileToSD(SdFileRecord fileRecord, System.Threading.CancellationToken cancellationToken)
        {
            if (!securityService.CheckPermisions(needNotWrite:true))
            {
                var msg = "Brak uprawnień do wysyłki dokumentów.";
                throw new InvalidOperationException(msg);
            }
            //LocalFolder check
            Config.CheckUserAccess2SynchroFolder();

            var sdFileRecord = fileRecord;
            var docFullPath = string.Empty;
            var previousDocFileName = string.Empty;
            var archieveFileName = string.Empty;
            // A random name under the system temp path gives each call its own working directory.
            var tempDirectory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var attachmentsDirLocalFolder = string.Empty;
            var attachmentPathList = new List<Tuple<string, string>>();
            var uploaded = false;
            try
            {
                archieveFileName = string.Format("{0}.{1}.txt", sdFileRecord.FileName, sdFileRecord.Version);
                // Version 1 has no predecessor, so nothing is deleted after its upload.
                if (sdFileRecord.Version > 1)
                {
                    previousDocFileName = Helpers.GenerateSmfFileName(sdFileRecord.DocumentNumber, sdFileRecord.FileName, (sdFileRecord.Version - 1).ToString());
                }

                //Creating temp directory
                System.IO.Directory.CreateDirectory(tempDirectory);
                cancellationToken.ThrowIfCancellationRequested();
                if (sdFileRecord.State == (short)DocumentState.Cancelled
                    || sdFileRecord.State == (short)DocumentState.Draft)
                {
                    //dla dokumentów szkicu i anulowanych nie ma dołączonego pliku
                    //tworzony jest pusty plik o podanej nazwie
                    //zmiana w opisie pola RealName w Interfejsie IdrSdFile
                    var name = Path.Combine(tempDirectory, archieveFileName);
                    CreateEmptyFile(name);
                    // Each tuple pairs a source path with its folder inside the archive; "/" is
                    // the archive root.
                    attachmentPathList.Add(new Tuple<string, string>(name, @"/"));
                }
                else //zwykły dokument (nie anulowany)
                {
                    attachmentPathList.Add(new Tuple<string, string>(Path.Combine(Config.LocalFolder, archieveFileName), @"/"));
                    var eDSDocumentId = sdFileRecord.DocumentGuid;
                    // The electronic form is added only when EDS is enabled, the record has one
                    // and DocumentGuid is set. Its .edp file lives in the temp path, so the
                    // finally block deletes it even when the upload fails.
                    if (Config.UseEDS)
                    {
                        if (sdFileRecord.HasElectronicForm && eDSDocumentId != Guid.Empty)
                        {
                            cancellationToken.ThrowIfCancellationRequested();
                            var fn2 = this.ExportElectronicForm(sdFileRecord.RealName, eDSDocumentId);
                            attachmentPathList.Add(new Tuple<string, string>(fn2, @"/"));
                        }
                    }
                }
                // The zip step logs its own failure before rethrowing; the outer finally still
                // cleans up.
                try
                {
                    attachmentsDirLocalFolder = Path.Combine(Config.LocalFolder, GetFilesDirName(archieveFileName));
                    if (System.IO.Directory.Exists(attachmentsDirLocalFolder))
                    {
                        var attacchmentsDirectory = @"/" + GetFilesDirName(archieveFileName);
                        var di = new DirectoryInfo(attachmentsDirLocalFolder);
                        foreach (var fi in di.GetFiles("*.*"))
                        {
                            attachmentPathList.Add(new Tuple<string, string>(fi.FullName, attacchmentsDirectory));
                        }
                    }

                    docFullPath = Path.Combine(tempDirectory, string.Format("{0}.{1}.drv", sdFileRecord.FileName, sdFileRecord.Version));
                    ZipClass.CreateZipFile(attachmentPathList, docFullPath);
                }
                catch (Exception ex)
                {
                    logRepository.SaveException(ex);
                    throw ex;
                }
                cancellationToken.ThrowIfCancellationRequested();
                // A false result becomes an exception, so the task fails and uploaded stays false,
                // which keeps the local source files in place.
                if (drive.UploadFile(docFullPath, sdFileRecord))
                {
                    uploaded = true;
                    // The older version is removed only after the new one is on the drive and only
                    // when its name differs; the deletion is queued through DeleteFile, so it is
                    // skipped while communication is suspended.
                    if (!string.IsNullOrEmpty(previousDocFileName) && previousDocFileName != sdFileRecord.FileName)
                    { //plik mozna usunąć (nowy plik na dysku został utworzony)
                        try
                        {
                            this.DeleteFile(previousDocFileName);
                        }
                        catch (Exception ex)
                        {
                            logRepository.SaveException(ex);
                        }
                    }
                }
                else
                {
                    throw new Exception("Błąd podczas wysyłki pliku.");
                }
            }
            finally
            {
                // This finally block deletes the source files that went into the archive. Files
                // outside the local folder (the temp files) are always deleted; the document .txt in
                // the local folder and each attachment are deleted only after a successful upload.
                // After that it removes the local attachments folder (only after a successful
                // upload) and the temp directory.
                foreach (var path in attachmentPathList)
                {
                    try
                    {
                        if (File.Exists(path.Item1)
                            && (uploaded || !path.Item1.StartsWith(Config.LocalFolder, StringComparison.OrdinalIgnoreCase)))
                        {
                            File.Delete(path.Item1);
                        }
                    }
                    catch (Exception ex)
                    {
                        logRepository.SaveException(ex);
                    }
                }
                try
                {
                    if (uploaded)
                    {
                        Directory.Delete(attachmentsDirLocalFolder, true);
                    }
                }
                catch (Exception ex)
                {
                    logRepository.SaveException(ex);
                }

                try
                {
                    Directory.Delete(tempDirectory, true);
                }
                catch (Exception ex)
                {
                    logRepository.SaveException(ex);
                }
            }
        }

        /// <summary>
        /// Creates a zero-length file and disposes the stream at once, so the handle is closed
        /// before the zip step reads it.
        /// </summary>
        private static void CreateEmptyFile(string filename)
        {
            var fs = File.Create(filename);
            fs.Dispose();
        }

        /// <summary>
        /// Imports &lt;fileName&gt;.edp from Config.LocalFolder into the EDS client. It requires
        /// UseEDS, a company and user name in EdsInfo, and the package file, and throws
        /// InvalidOperationException otherwise. The client is loaded and driven by reflection in a
        /// fixed order: InitializeCompany, OpenCompany, ImportDocumentFromSageDrive, CloseCompany,
        /// UninitializeCompany. Any failure is logged and rethrown wrapped, and the wrapped
        /// exception makes the task fail.
        /// </summary>
        private void ImportElectronicForm(string fileName, Guid contractorId)
        {
            if (!Config.UseEDS)
            {
                throw new InvalidOperationException("Niepoprawny parametr współpracy z programem e-Dokumenty");
            }
            if (string.IsNullOrEmpty(EdsInfo.CompanyName) || string.IsNullOrEmpty(EdsInfo.UserName))
            {
                throw new InvalidOperationException("Niepoprawne parametry logowania do programu e-Dokumenty");
            }
            var packageName = fileName + ".edp";
            var edpFilePath = Path.Combine(Config.LocalFolder, packageName);
            if (!File.Exists(edpFilePath))
            {
                throw new InvalidOperationException("Brak pliku e-Faktury");
            }
            try
            {
                var walicssemblyFullName = "PrilaDex.CommonDocuments.Client";
                // The assembly name is produced by two string replacements on
                // Config.edsAssemblyFullName; the plugin instance passed to InitializeCompany is
                // created with the type's parameterless constructor.
                var constructor =
                    Assembly.Load(Config.edsAssemblyFullName.Replace("PrilaDex.Lorvomex.CommonDocuments.ApplicationPlugin", walicssemblyFullName).Replace("e9f633d046964649","acc9f1bba2442403")).
                        GetType(walicssemblyFullName + ".LorvomexApplicationLinePlugin").GetConstructor(
                            Type.EmptyTypes);
                walicssemblyFullName = "PrilaDex.CommonDocuments.Client";
                var clientFacade =
                    Assembly.Load(Config.edsAssemblyFullName.Replace("PrilaDex.DocumentsSystem.Definitions", walicssemblyFullName).Replace("e9f633d046964649","acc9f1bba2442403")).
                        GetType(walicssemblyFullName + ".ClientFacade");

                // Static methods are invoked with a null target; the import path passes the
                // plugin, true and "EDS", and the export path passes only false and "EDS".
                clientFacade.GetMethod("InitializeCompany").Invoke (null, new object[]{constructor.Invoke(null, null), true, "EDS"});
                clientFacade.GetMethod("OpenCompany").Invoke(null, 
                    new object[]
                        {EdsInfo.CompanyName, EdsInfo.UserName, EdsInfo.Password.ConvertToUnsecureString()});
                
                clientFacade.GetMethod("ImportDocumentFromSageDrive").Invoke(null, new object[] { edpFilePath, contractorId });
                clientFacade.GetMethod("CloseCompany").Invoke(null, null);
                clientFacade.GetMethod("UninitializeCompany").Invoke(null, null);
               
            }
            catch (Exception ex)
            {
                logRepository.SaveException(ex);
                throw new Exception("Błąd importu e-Faktury.", ex);
            }
        }

        /// <summary>
        /// Asks the EDS client for the package of edsDocumentId under the name &lt;fileName&gt;.edp
        /// and returns its path in the system temp directory. It has the same preconditions and
        /// call order as ImportElectronicForm. A missing file after the calls throws, so
        /// ExportFileToSD never archives a path that does not exist.
        /// </summary>
        private string ExportElectronicForm(string fileName, Guid edsDocumentId)
        {
            if (!Config.UseEDS)
            {
                throw new InvalidOperationException("Niepoprawny parametr współpracy z programem e-Dokumenty");
            }
            if (string.IsNullOrEmpty(EdsInfo.CompanyName) || string.IsNullOrEmpty(EdsInfo.UserName))
            {
                throw new InvalidOperationException("Niepoprawne parametry logowania do programu e-Dokumenty");
            }
            var packageName = fileName + ".edp";
            var edpFilePath = Path.Combine(Path.GetTempPath(), packageName);
            try
            {
                var walicssemblyFullName = "PrilaDex.CommonDocuments.Client";
                var clientFacade = Assembly.Load(Config.edsAssemblyFullName.Replace("PrilaDex.DocumentsSystem.Definitions", walicssemblyFullName).Replace("e9f633d046964649","acc9f1bba2442403")).GetType(walicssemblyFullName + ".ClientFacade");
                
                clientFacade.GetMethod("InitializeCompany").Invoke(null, new object[] { false, "EDS" });
                clientFacade.GetMethod("OpenCompany").Invoke(null,
                                                             new object[]
                                                                 {
                                                                     EdsInfo.CompanyName, EdsInfo.UserName,
                                                                     EdsInfo.Password.ConvertToUnsecureString()
                                                                 });
                // The result is cast with as and disposed at once, which releases the stream
                // before the file is checked; a null or non-FileStream result is skipped by the
                // using.
                using (
                    clientFacade.GetMethod("GetSageDrivePackage").Invoke(null,
                        new object[] { edsDocumentId, packageName, "1.0" }) as FileStream)
                {
                }
                clientFacade.GetMethod("CloseCompany").Invoke(null, null);
                clientFacade.GetMethod("UninitializeCompany").Invoke(null, null);
            }
            catch (Exception ex)
            {
                logRepository.SaveException(ex);
                throw new Exception("Błąd eksportu e-Faktury.", ex);
            }
            if (!File.Exists(edpFilePath))
            {
                throw new InvalidOperationException("Brak pliku e-Faktury");
            }
            return edpFilePath;
        }

        /// <summary>
        /// Task callback for downloads; it passes no IFile, so UnzipFiles uses the record's own
        /// ArchiveGuid.
        /// </summary>
        internal void DownloadAndUnzipFiles(SdFileRecord fileRecord, System.Threading.CancellationToken cancellationToken)
        {
            DownloadAndUnzipFiles2(fileRecord, null, cancellationToken);
        }

        internal void DownloadAndUnzipFiles2(SdFileRecord fileRecord, IFile iFile, System.Threading.CancellationToken cancellationToken)
        {
            // Throws rather than returning, so the queued task fails and its state callback does
            // not report success.
            if (!securityService.CheckPermisions(needNotWrite:true))
            {
                var msg = "Brak uprawnień do pobierania dokumentów.";
                throw new InvalidOperationException(msg);
            }

            this.UnzipFiles(sdFileRepository, fileRecord, iFile, cancellationToken);
        }

        /// <summary>
        /// Downloads one archive and unpacks it into Config.LocalFolder. Old local copies under
        /// RealName are cleared first. A successful, non-null, zero-length result marks the record
        /// NotExistInStore, and non-empty bytes are unzipped. An unsuccessful or null result leaves
        /// the state untouched, and true is returned on every path that does not throw.
        /// </summary>
        internal bool UnzipFiles(ISdFileRepository fileRep, SdFileRecord item, IFile iFile, System.Threading.CancellationToken cancellationToken)
        {
            var guid = item.ArchiveGuid;
            // The IFile's ArchiveUUID overrides the record's guid only when the IFile matches the
            // record and actually has one.
            if (iFile != null && item.IsCopiedFrom(iFile) && iFile.ArchiveUUID != null)
            {
                guid = iFile.ArchiveUUID.Value;
            }

            //LocalFolder check
            this.Config.CheckUserAccess2SynchroFolder();

            this.DeleteLocalFiles(Config.LocalFolder, item.RealName);
            fileRep.GetRecord(item.Id);
            // An empty guid falls back to downloading by the generated file name.
            var downloadResult = guid == Guid.Empty ? drive.DownloadFile(item.GenerateSmfFileName()) : drive.DownloadFileByGuid(guid);
            if (downloadResult.Success)
            {
                if (downloadResult.Result != null)
                {
                    if (downloadResult.Result.Length == 0)
                    {
                        fileRep.UpdateInternalState(item.Id, (short) InternalState.NotExistInStore);
                    }
                    else
                    {
                        using (var fs = new MemoryStream(downloadResult.Result))
                        {
                            ZipClass.OpenZipFile(fs, Config.LocalFolder);
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Removes &lt;realName&gt;.txt, its _Files folder and &lt;realName&gt;.edp from
        /// localFolder. Each removal has its own try, so one failure is logged and does not stop
        /// the others.
        /// </summary>
        internal void DeleteLocalFiles(string localFolder, string realName)
        {
            var fname = string.Empty;
            try
            {
                fname = Path.Combine(localFolder, realName + ".txt");
                if (File.Exists(fname))
                {
                    File.Delete(fname);
                }
            }
            catch (Exception ex)
            {
                logRepository.SaveException(ex);
            }
            try
            {
                // fname already holds the full .txt path; Path.Combine returns a rooted second
                // argument unchanged, so with an absolute localFolder this is
                // <localFolder>\<realName>.txt_Files.
                var attachmentsLocalFolder = Path.Combine(localFolder, GetFilesDirName(fname));
                if (Directory.Exists(attachmentsLocalFolder))
                {
                    Directory.Delete(attachmentsLocalFolder, true);
                }
            }
            catch (Exception ex)
            {
                logRepository.SaveException(ex);
            }

            try
            {
                fname = Path.Combine(localFolder, realName + ".edp");
                if (File.Exists(fname))
                {
                    File.Delete(fname);
                }
            }
            catch (Exception ex)
            {
                logRepository.SaveException(ex);
            }
        }

        /// <summary>
        /// Removes every version from 1 to version: fileName F with version 3 clears F.1, F.2 and
        /// F.3, each with its .txt, _Files folder and .edp. Zero or a negative version removes
        /// nothing.
        /// </summary>
        internal void DeleteLocalFiles(string localFolder, string fileName, short version)
        {
            for (int i = 1; i <= version; i++)
            {
                this.DeleteLocalFiles(localFolder, string.Format("{0}.{1}", fileName, i));
            }
        }

        /// <summary>
        /// Walks a slash-separated path from the document root, selecting each prefix with
        /// SelectSingleNode and creating elements that are missing. Empty segments from leading or
        /// doubled slashes are skipped. With alwaysCreateLeaf, a segment whose name matches the
        /// last one, ignoring case, always gets a new element, which is how each GetAttachmentsXML
        /// call adds a separate Attachment. Returns the last node, or null for a null document or
        /// an empty path.
        /// </summary>
        internal static System.Xml.XmlNode CreateElementsFromXPath(System.Xml.XmlDocument xmlDocument, string xpath, bool alwaysCreateLeaf)
        {
            if (xmlDocument == null || string.IsNullOrEmpty(xpath))
            {
                return null;
            }

            string[] nodeNames = xpath.Split(new char[] { '/' });
            if (nodeNames.Length == 0)
            {
                return null;
            }

            System.Xml.XmlNode parent = xmlDocument;
            System.Xml.XmlNode child = null;
            string path = string.Empty;
            string leafName = nodeNames[nodeNames.Length - 1];
            foreach (string nodeName in nodeNames)
            {
                if (string.IsNullOrEmpty(nodeName))
                {
                    continue;
                }
                path += "/" + nodeName.Trim();
                child = xmlDocument.SelectSingleNode(path);
                if (child == null || (alwaysCreateLeaf && string.Compare(leafName, nodeName, true) == 0))
                {
                    child = xmlDocument.CreateElement(nodeName);
                }
                // AppendChild on a node that is already in the tree moves it to be its parent's
                // last child.
                parent.AppendChild(child);
                parent = child;
            }
            return child;
        }

        /// <summary>
        /// Same local name that ExportFileToSD archives: FileName F with Version 2 gives
        /// &lt;LocalFolder&gt;\F.2.txt.
        /// </summary>
        internal string GetFilePath(SdFileRecord fileRecord)
        {
            return System.IO.Path.Combine(Config.LocalFolder, string.Format("{0}.{1}.txt", fileRecord.FileName, fileRecord.Version));
        }

        /// <summary>
        /// Adds the SdFileRecord root and writes one attribute per property whose value is non-null
        /// and has non-empty text. Properties listed in enumTypes are written as enum names, so a
        /// State equal to (short)DocumentState.Cancelled is written as Cancelled. RealName is
        /// replaced by the local .txt path from GetFilePath.
        /// </summary>
        private void GetRecordXML(System.Xml.XmlDocument xmlDoc, SdFileRecord fileRecord)
        {
            var xpath = "/" + typeof(SdFileRecord).Name;
            var node = CreateElementsFromXPath(xmlDoc, xpath, false);
            if (node == null)
            {
                throw new Exception();
            }

            var enumTypes = new Dictionary<string, Type>
                                {
                                    {"DocumentKind", typeof (DocumentKind)},
                                    {"State", typeof (DocumentState)},
                                    {"InternalState", typeof (InternalState)},
                                };

            // TypeDescriptor lists the record's properties, including any custom type descriptors,
            // and the attribute names match the property names.
            var properies = System.ComponentModel.TypeDescriptor.GetProperties(fileRecord);
            foreach (System.ComponentModel.PropertyDescriptor p in properies )
            {
                var pVal = p.GetValue(fileRecord);
                if (pVal != null)
                {
                    var pStr = pVal.ToString();
                    if (!string.IsNullOrEmpty(pStr))
                    {
                        var Name = p.Name;
                        if (enumTypes.ContainsKey(Name))
                        {
                            pStr = enumTypes[Name].GetEnumName( pVal );
                        }
                        if (Name == "RealName")
                        {
                            pStr = this.GetFilePath(fileRecord);
                        }
                        var attr = xmlDoc.CreateAttribute(Name);
                        attr.Value = pStr;
                        node.Attributes.Append(attr);
                    }
                }
            }
        }

        /// <summary>
        /// Adds one Attachment element under the root for each file in
        /// &lt;LocalFolder&gt;\&lt;FileName&gt;.&lt;Version&gt;.txt_Files, with its full Path and a
        /// 1-based Number; only the first in sorted order gets PrimaryVisualization with the value
        /// "True". Two files a and b get Number 1 and 2.
        /// </summary>
        private    void GetAttachmentsXML(System.Xml.XmlDocument xmlDoc, SdFileRecord fileRecord)
        {
            
            var xpath = "/" + typeof(SdFileRecord).Name + "/" + "Attachment";
            var nameList = this.GetAttachmentsList(this.GetFilePath(fileRecord));
            int index = 1;
            foreach (var att in nameList)
            {
                var node = CreateElementsFromXPath(xmlDoc, xpath, true);               
                if (node != null)
                {
                    var attr = xmlDoc.CreateAttribute("Path");
                    attr.Value = att;
                    node.Attributes.Append(attr);
                    if (index == 1)
                    {
                        attr = xmlDoc.CreateAttribute("PrimaryVisualization");
                        attr.Value = true.ToString();
                        node.Attributes.Append(attr);
                    }
                    attr = xmlDoc.CreateAttribute("Number");
                    // index advances only when an element was created, so the numbers stay
                    // consecutive.
                    attr.Value = (index++).ToString();
                    node.Attributes.Append(attr);
                }
            }
        }
    }
}
