/*
 * Drives document-flow company sessions through Pwf against a local cloud service. It covers
 * sending a document and receiving it in another folder, a refused upload, the stored expiration
 * period, permission checks, the task manager, the task-grid collections and the cleanup of
 * expired drive files. xUnit builds a new class instance per test, so each test gets its own
 * CloudStandIn, temporary folder and XDG_CONFIG_HOME setting, and Dispose tears them down. Session
 * wraps Pwf with file, task and config repositories kept in one folder, so reopening a folder
 * reuses what earlier sessions stored. Session.Wait and Until poll because the work runs on the
 * task manager's threads and the collections' timers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using PrilaDex.Puchatek.AppClient.Company;
using PrilaDex.PWF.ApplicationLayer;
using PrilaDex.PWF.ApplicationLayer.TasksManagement;
using PrilaDex.PWF.Defs;
using PrilaDex.SDrive.Defs;
using PrilaDex.SmfDrive;
using PrilaDexHost;
using Xunit;

namespace PrilaDex.Tests
{
    /// <summary>
    /// 012 PrilaDex.PWF.ApplicationLayer: company sessions of the document flow as the accounting program
    /// opens them (Pwf with the host example's repositories in a folder), against the cloud stand-in. The
    /// drive's address comes from the module's own server file (sdconfig.cfg under the application data,
    /// here a folder of the test's), the internet check opens the stand-in. WPF's message box is the
    /// placeholder of stubs/WpfPlaceholders.
    /// </summary>
    public class PWFApplicationLayerTests : IDisposable
    {
        /// <summary>
        /// Per test instance; its Url feeds the server file and the internet check, and Restart
        /// lets a test rewrite its state between sessions.
        /// </summary>
        readonly CloudStandIn cloud = new CloudStandIn();
        /// <summary>
        /// Root of every repository folder, every exchange folder and the config home for this
        /// test.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "pwf-" + Guid.NewGuid().ToString("N"));
        readonly EnvironmentVariable configHome;

        /// <summary>
        /// Runs once for this class, before any of its tests, so the placeholders are installed and
        /// the handler attached a single time.
        /// </summary>
        static PWFApplicationLayerTests()
        {
            WpfPlaceholders.Wpf.Install();
            // Pwf attaches to NetworkChange.NetworkAvailabilityChanged and Deinitialize detaches. When the last handler goes,
            // Mono closes its netlink socket, and that socket's handle closes the same number again when finalized: the file
            // or socket that has the number by then (the WinForms wake socket, an HTTP connection, a file being written)
            // breaks. A handler of the tests' own stays attached, so Mono never closes that socket during the run.
            NetworkChange.NetworkAvailabilityChanged += (sender, e) => { };
        }

        public PWFApplicationLayerTests()
        {
            // Points the application data at the test folder, so the module reads its server file
            // from there. Dispose undoes this before the folder goes.
            configHome = new EnvironmentVariable("XDG_CONFIG_HOME", folder);
            Directory.CreateDirectory(Path.Combine(folder, "Sage", "Config", "SD"));
            // Only the Url field is written; it is the drive address the sessions connect to.
            File.WriteAllText(Path.Combine(folder, "Sage", "Config", "SD", "sdconfig.cfg"), "{\"Url\": \"" + cloud.Url + "\"}");
            // Sends the connectivity check to this test's cloud instead of an outside address.
            NetworkTools.InternetCheckUrl = cloud.Url + "/checkConnection";
        }

        public void Dispose()
        {
            // Environment variable first, then the cloud, and last the folder that held the config
            // file and the repositories.
            configHome.Dispose();
            cloud.Dispose();
            Directory.Delete(folder, true);
        }

        /// <summary>A session of the sales module (sender) or the bookkeeping (receiver), signed in as the user given.</summary>
        sealed class Session : IDisposable
        {
            public readonly Pwf Pwf;
            public readonly SdFileRepository Files;
            public readonly PwfTaskRepository Tasks;
            /// <summary>
            /// Documents to send are placed here under their RealName plus .txt, and received
            /// documents land here.
            /// </summary>
            public readonly string Exchange;

            /// <summary>
            /// Opening a second Session on the same folder reuses its stored records; the first
            /// test reopens the sender this way.
            /// </summary>
            public Session(string folder, bool sender, string user = "a@alfa.example", string password = "pa")
            {
                Exchange = Path.Combine(folder, "exchange");
                Directory.CreateDirectory(Exchange);
                Files = new SdFileRepository(folder);
                Tasks = new PwfTaskRepository(folder);
                var configs = new PwfConfigRepository(folder);
                // A config is written only when a user is given and company 1 has none. A null
                // user therefore leaves the folder unconfigured or with a config the test stored
                // beforehand, and a reopened folder keeps its first config.
                if (user != null && configs.GetRecordByCompanyId(1) == null)
                {
                    var config = new ConfigInfo(SeatTypes.Inherit);
                    config.SDriveConfig.Company = new SDCompany { CompanyName = "Alfa", CompanyVATNumber = "1000000001" };
                    // The same account serves as both sender and receiver.
                    config.SDriveConfig.SmfSenderUser = config.SDriveConfig.SmfReceiverUser = user;
                    config.SDriveConfig.SmfSenderPassword = config.SDriveConfig.SmfReceiverPassword = password;
                    configs.SaveRecord(new PwfConfigRecord { CompanyId = 1, Configuration = ConfigInfo.ToXML(config) });
                }
                // Session 1 as module HM for the sender and session 2 as FK for the receiver, both
                // for company 1.
                Pwf = new Pwf(new SessionParameters { SessionId = sender ? 1 : 2, ModuleName = sender ? "HM" : "FK", CompanyId = 1, ExchangeFilesDirectory = Exchange, UserRights = true }, null);
                // The file repository is also handed to ImportedDocuments, so both work on the
                // same records.
                Pwf.Initialize(Tasks, configs, Files, new ImportedDocuments(folder, Files), new LogRepository(), string.Empty, false);
            }

            public void Wait()
            {
                // Polls every 50 ms, for up to a minute, while the session has an active task. On
                // timeout it returns quietly and the caller's assertions report the failure.
                var until = DateTime.Now.AddMinutes(1);
                while (Pwf.TasksManager.CurrenSessionActiveTaskExists && DateTime.Now < until) Thread.Sleep(50);
            }

            public void Dispose() => Pwf.Dispose();
        }

        string Folder(string name) => Path.Combine(folder, name);

        [Fact]
        public void SentDocument_IsDownloadedByTheReceiversSynchronization_AndItsAcceptanceReachesTheSender()
        {
            // The attachment lies outside the exchange folder and is handed to the export by its
            // path.
            var attachment = Path.Combine(folder, "skan.pdf");
            File.WriteAllText(attachment, "skan");
            using (var sender = new Session(Folder("sender"), true))
            {
                // The text file is named after the record's RealName plus .txt; the receiver later
                // expects the same name and content.
                File.WriteAllText(Path.Combine(sender.Exchange, "FV_7.1.txt"), "faktura");
                // ToBeImported in both state fields marks the record as ready to send; a
                // successful upload turns InternalState into Uploaded.
                sender.Files.SaveRecord(new SdFileRecord { CompanyId = 1, FileName = "FV_7", RealName = "FV_7.1", Version = 1, DocumentNumber = "FV/7",
                    InternalState = (short)InternalState.ToBeImported, State = (short)InternalState.ToBeImported });
                // Queues the upload as a task; Wait lets it finish before the session is disposed.
                sender.Pwf.DocumentService.ExportFileWithAttachments("FV_7", new[] { attachment });
                sender.Wait();
                Assert.Equal((short)InternalState.Uploaded, sender.Files.GetRecord(1, "FV_7").InternalState);
            }

            // A separate folder, so the receiver has its own repositories and shares only the
            // cloud with the sender.
            using (var receiver = new Session(Folder("receiver"), false))
            {
                var ready = new List<string>();
                // Subscribed before synchronizing, so the event for FV_7 cannot be missed.
                receiver.Pwf.DocumentService.FileReadyToImport += (s, e) => ready.Add(e.FileName);
                receiver.Pwf.SynchronizeNow();
                receiver.Wait();

                Assert.Equal(new[] { "FV_7" }, ready);
                Assert.Equal(1, receiver.Pwf.DocumentService.FilesReadyToImportCount());
                Assert.Equal("faktura", File.ReadAllText(Path.Combine(receiver.Exchange, "FV_7.1.txt")));
                var record = receiver.Files.GetRecord(1, "FV_7");
                // The document's XML lists the attachment under the text file's _Files folder and
                // marks it as the primary visualization.
                Assert.Contains("FV_7.1.txt_Files/skan.pdf\" PrimaryVisualization=\"True\"", receiver.Pwf.DocumentService.GetFileSdXML(record.DocumentGuid));

                // Accepting means copying Version (1) into AcceptedVersion, saving the record and
                // then pushing the new state to the drive.
                record.AcceptedVersion = record.Version;
                receiver.Files.SaveRecord(record);
                receiver.Pwf.DocumentService.ChangeFileStateOnDrive("FV_7");
                receiver.Wait();
            }

            // Reopening the sender's folder finds its stored config and records; synchronizing
            // then brings in the receiver's acceptance.
            using (var sender = new Session(Folder("sender"), true))
            {
                sender.Pwf.SynchronizeNow();
                sender.Wait();
                Assert.Equal(1, sender.Files.GetRecord(1, "FV_7").AcceptedVersion);
            }
        }

        [Fact]
        public void ADocumentTheDriveRefuses_StaysInTheExchangeFolderWithItsAttachment()
        {
            using (var sender = new Session(Folder("sender"), true))
            {
                // Company Alfa's archive holds 10 kB; the package of this document is larger.
                var bytes = new byte[20000];
                // A fixed seed gives the same bytes on every run; 20000 bytes become 26668 base64
                // characters, well past the 10 kB archive.
                new Random(8).NextBytes(bytes);
                var text = Path.Combine(sender.Exchange, "FV_8.1.txt");
                File.WriteAllText(text, Convert.ToBase64String(bytes));
                // The attachment sits in FV_8.1.txt_Files beside the text, the layout the first
                // test saw in the drive XML. The export itself gets an empty attachment list.
                var attachment = Path.Combine(sender.Exchange, "FV_8.1.txt_Files", "skan.pdf");
                Directory.CreateDirectory(Path.GetDirectoryName(attachment));
                File.WriteAllText(attachment, "skan");
                sender.Files.SaveRecord(new SdFileRecord { CompanyId = 1, FileName = "FV_8", RealName = "FV_8.1", Version = 1, DocumentNumber = "FV/8",
                    InternalState = (short)InternalState.ToBeImported, State = (short)InternalState.ToBeImported });
                sender.Pwf.DocumentService.ExportFileWithAttachments("FV_8", new string[0]);
                sender.Wait();

                // The refusal is expected to leave the record short of Uploaded and both files in
                // place.
                Assert.NotEqual((short)InternalState.Uploaded, sender.Files.GetRecord(1, "FV_8").InternalState);
                Assert.True(File.Exists(text));
                Assert.True(File.Exists(attachment));
            }
        }

        [Fact]
        public void ASession_KeepsTheExpirationPeriodOfItsStoredConfiguration()
        {
            Directory.CreateDirectory(Folder("period"));
            // The config is stored before the Session opens. With a null user the Session writes
            // none of its own, so the stored period of 90 is the one it loads.
            var config = new ConfigInfo(SeatTypes.Inherit);
            config.SDriveConfig.FilesExpirationPeriod = 90;
            new PwfConfigRepository(Folder("period")).SaveRecord(new PwfConfigRecord { CompanyId = 1, Configuration = ConfigInfo.ToXML(config) });

            using (var session = new Session(Folder("period"), false, user: null))
                Assert.Equal(90, session.Pwf.ConfigurationInfo.SDriveConfig.FilesExpirationPeriod);
        }

        [Fact]
        public void SecurityService_RefusesAnUnconfiguredSession_AndAUserWithoutTheDrivesRights()
        {
            // A fresh folder and no user leave company 1 without a config, so both checks fail.
            using (var unconfigured = new Session(Folder("none"), false, user: null))
            {
                Assert.False(unconfigured.Pwf.SecurityService.IsSdConfigured());
                Assert.False(unconfigured.Pwf.SecurityService.CheckPermisions(false));
            }

            // The default account passes the permission check.
            using (var allowed = new Session(Folder("a"), false))
                Assert.True(allowed.Pwf.SecurityService.CheckPermisions(false));

            var shown = new List<string>();
            // Kept so finally can restore it, because the placeholder is static and later tests
            // use it.
            var show = WpfPlaceholders.Wpf.ShowMessage;
            // Collects every message text instead of showing it, and answers 1.
            WpfPlaceholders.Wpf.ShowMessage = (text, caption, button, image) => { shown.Add(text); return 1; };
            try
            {
                // This account is configured but refused, whether or not write access is needed.
                using (var clerk = new Session(Folder("clerk"), false, "clerk@alfa.example", "pk"))
                {
                    Assert.True(clerk.Pwf.SecurityService.IsSdConfigured());
                    Assert.False(clerk.Pwf.SecurityService.CheckPermisions(false));
                    Assert.False(clerk.Pwf.SecurityService.CheckPermisions(needNotWrite: true));
                    // Synchronizing without rights shows exactly one message and never records a
                    // Synchronize task.
                    clerk.Pwf.SynchronizeNow();
                    Assert.Equal(new[] { "Brak uprawnień do synchronizacji danych" }, shown);
                    Assert.DoesNotContain(clerk.Tasks.GetRecords(1), t => t.TypeTask == (short)TypeTask.Synchronize);
                }
            }
            finally
            {
                WpfPlaceholders.Wpf.ShowMessage = show;
            }
        }

        [Fact]
        public void TasksManager_RunsARegisteredActionOnce_RecordingItsState_FailsAFaultyOne_AndSkipsOneWhoseFileIsGone()
        {
            // No user means no drive config, so the actions registered below are the only work the
            // manager runs.
            using (var session = new Session(Folder("tasks"), true, user: null))
            {
                var manager = session.Pwf.TasksManager;
                // Started and then paused, so every registration is stored as Created before
                // anything runs; the assertion before resuming checks this.
                manager.Run(session.Pwf);
                manager.IsManagerPaused = true;
                int runs = 0, uniqueRuns = 0, goneRuns = 0;
                var stateWhileRunning = false;
                // Records whether the repository shows this task as InProgress while its action is
                // running.
                manager.RegisterTask(TypeTask.Synchronize, new TaskAction(t =>
                {
                    runs++;
                    stateWhileRunning = session.Tasks.ExistsRecordByType(1, (short)TypeTask.Synchronize, (short)TaskState.InProgress);
                }), null);
                // Two unique actions share one key. Only one runs and only one record is expected,
                // so five registrations give four records.
                manager.RegisterTask(TypeTask.DeleteFile, new UniqueTaskAction("FV_1.1.drv", t => uniqueRuns++), null);
                manager.RegisterTask(TypeTask.DeleteFile, new UniqueTaskAction("FV_1.1.drv", t => uniqueRuns++), null);
                // This action throws, so its task is recorded as Faulted.
                manager.RegisterTask(TypeTask.UploadFile, new TaskAction(t => throw new InvalidOperationException("odmowa")), null);
                // Id 99 has no row in the session's file repository, so the adequacy check is
                // expected to cancel the task without running it.
                var gone = new SdFileRecord { Id = 99, FileName = "FV_9" };
                manager.RegisterTask(TypeTask.GetFile, new SdFileTaskAction(gone, (r, t) => goneRuns++), new SdFileTaskAdequacy(session.Files, gone));
                Assert.True(session.Tasks.GetRecords(1).All(r => r.State == (short)TaskStatus.Created));

                manager.IsManagerPaused = false;
                session.Wait();
                // Worked through: the synchronize action runs once, the unique pair once and the
                // missing-file task never. By Id, the states are completed, completed, faulted and
                // cancelled.
                Assert.Equal(new[] { 1, 1, 0 }, new[] { runs, uniqueRuns, goneRuns });
                Assert.True(stateWhileRunning);
                Assert.Equal(new[] { TaskStatus.RanToCompletion, TaskStatus.RanToCompletion, TaskStatus.Faulted, TaskStatus.Canceled },
                    session.Tasks.GetRecords(1).OrderBy(r => r.Id).Select(r => (TaskStatus)r.State).ToArray());
            }
        }

        /// <summary>
        /// The task grids' rows as Pwf hands them to the task controls (the collection the controls get;
        /// the controls themselves are WPF): the session's own tasks apart from another session's, merged
        /// as the repository changes; cancelling the selected rows reaches the task manager.
        /// </summary>
        [Fact]
        public void TaskGrids_ShowThisSessionsAndOtherSessionsTasks_AndCancelTheSelectedOnes()
        {
            // No user, so no drive work. Pausing right after Run keeps the three registrations
            // waiting while the collections fill.
            using (var session = new Session(Folder("grids"), true, user: null))
            {
                var manager = session.Pwf.TasksManager;
                manager.Run(session.Pwf);
                manager.IsManagerPaused = true;
                var document = new SdFileRecord { CompanyId = 1, FileName = "FV_3", DocumentNumber = "FV/3", Version = 1 };
                session.Files.SaveRecord(document);
                var running = new ManualResetEventSlim();
                var uploads = 0;
                // The action signals that it has started, blocks on the cancellation handle and
                // throws once cancelled, so only CancelTasks can end it, as Canceled.
                manager.RegisterTask(TypeTask.Synchronize, new TaskAction(t => { running.Set(); t.WaitHandle.WaitOne(); t.ThrowIfCancellationRequested(); }), null);
                manager.RegisterTask(TypeTask.UploadFile, new TaskAction(t => uploads++), null);
                // This task refers to the saved FV_3 record, whose DocumentNumber the grid row
                // should show.
                manager.RegisterTask(TypeTask.GetFile, new SdFileTaskAction(document, (r, t) => { }), new SdFileTaskAdequacy(session.Files, document));
                // A Running record of another session (7), written straight into the repository
                // and never run by this manager.
                session.Tasks.SaveRecord(new PwfTaskRecord { CompanyId = 1, SessionId = 7, TypeTask = (short)TypeTask.Synchronize, State = (short)TaskStatus.Running, UpdateDate = DateTime.Now });

                // false lists this session's tasks; true lists those of other sessions.
                var mine = new SessionTasksCollection(session.Pwf, false, null);
                var others = new SessionTasksCollection(session.Pwf, true, null);
                try
                {
                    // The three own tasks are waiting and none is completed; Until retries while
                    // the collection's timer has not merged them yet.
                    Assert.Equal(new[] { 3, 0 }, Until(() => new[] { mine.WaitingCount, mine.CompletedCount }, c => true));
                    Assert.Equal("FV/3", Until(() => mine.Single(p => p.TaskRecord.TypeTask == (short)TypeTask.GetFile).FileRecord.DocumentNumber, n => true));
                    Assert.Equal(7, Until(() => others.Single().TaskRecord.SessionId, n => true));

                    manager.IsManagerPaused = false;
                    // Resumes and waits up to 10 s for the synchronize action to be running before
                    // cancelling.
                    Assert.True(running.Wait(10000));
                    // Cancels the running synchronize task and the still waiting upload, leaving
                    // the GetFile task to complete; uploads stays 0.
                    mine.CancelTasks(Until(() => mine.Where(p => p.TaskRecord.TypeTask != (short)TypeTask.GetFile).ToArray(), a => true));
                    // Cancelling session 7's row is expected to leave its stored state Running,
                    // since this manager does not run it.
                    others.CancelTasks(Until(() => others.ToArray(), a => true));
                    // A session 8 record appears only after the collections exist, so the others
                    // list has to merge it in.
                    session.Tasks.SaveRecord(new PwfTaskRecord { CompanyId = 1, SessionId = 8, State = (short)TaskStatus.Created, UpdateDate = DateTime.Now });
                    session.Wait();

                    Assert.Equal(0, uploads);
                    Assert.Equal(new[] { TaskStatus.Canceled, TaskStatus.Canceled, TaskStatus.RanToCompletion, TaskStatus.Running, TaskStatus.Created },
                        session.Tasks.GetRecords(1).OrderBy(r => r.Id).Select(r => (TaskStatus)r.State).ToArray());
                    // Sorting by enum value puts RanToCompletion (5) before Canceled (6), so the
                    // awaited array is one completion followed by two cancellations.
                    var shown = Until(() => mine.Select(p => (TaskStatus)p.TaskRecord.State).OrderBy(s => s).ToArray(), a => a.Length == 3 && a[0] == TaskStatus.RanToCompletion);
                    Assert.Equal(new[] { TaskStatus.RanToCompletion, TaskStatus.Canceled, TaskStatus.Canceled }, shown);
                    // Cancelled tasks do not count as completed.
                    Assert.Equal(1, mine.CompletedCount);
                    Assert.Equal(new[] { 7, 8 }, Until(() => others.Select(p => p.TaskRecord.SessionId).OrderBy(i => i).ToArray(), a => a.Length == 2));
                }
                finally
                {
                    // Disposed even when an assertion fails, and before the session they read
                    // from.
                    mine.Dispose();
                    others.Dispose();
                }
            }
        }

        /// <summary>Reads the rows, which a timer merges meanwhile, until they are as expected (or 10 s pass).</summary>
        static T Until<T>(Func<T> read, Func<T, bool> done)
        {
            // The loop has no condition: only a return or an exception after the deadline leaves
            // it, with 50 ms between reads.
            for (var until = DateTime.Now.AddSeconds(10); ; Thread.Sleep(50))
            {
                // Exceptions while reading, such as Single on rows not merged yet, are swallowed
                // until the deadline and propagate after it.
                try
                {
                    var value = read();
                    // After 10 s the last value is returned whether or not it matches, and the
                    // caller's assertion reports it.
                    if (done(value) || DateTime.Now > until) return value;
                }
                catch (Exception) when (DateTime.Now < until) { }
            }
        }

        [Fact]
        public void ReduceExpiredData_DeletesOnTheDriveOnlyTheAcceptedFilesOlderThanThePeriod()
        {
            // Uploads straight through the drive client with the default account, outside any
            // session.
            using (var drive = new SmerfDrive("a@alfa.example", "pa", cloud.Url, new CurrentData(), new LogRepository()))
            {
                var package = Path.Combine(folder, "package.drv");
                File.WriteAllBytes(package, new byte[] { 1, 2, 3 });
                // Two old files, one accepted and one not, plus a new accepted file as the
                // control.
                foreach (var (name, accepted) in new[] { ("OLD_ACCEPTED", 1), ("OLD_OPEN", 0), ("NEW_ACCEPTED", 1) })
                    Assert.True(drive.UploadFile(package, new SdFileRecord { FileName = name, Version = 1, AcceptedVersion = (short)accepted }));
            }
            // The callback gets the path of the cloud's state file and dates the OLD_ archive
            // entries there 40 days back before the cloud serves again.
            cloud.Restart(state =>
            {
                var json = JObject.Parse(File.ReadAllText(state));
                foreach (var item in json["Companies"].SelectMany(c => c["Archive"]).Where(a => ((string)a["Name"]).StartsWith("OLD_")))
                    item["Created"] = DateTime.Now.AddDays(-40);
                File.WriteAllText(state, json.ToString());
            });

            // Opening the session and waiting for its tasks is enough for the cleanup to run; only
            // the accepted file older than the period is expected to go.
            using (var session = new Session(Folder("cleanup"), true))
            {
                session.Wait();
                // Sorted by name, so the comparison does not depend on the order the drive
                // returns.
                var left = session.Pwf.DocumentService.GetSDFileRecordListEx(new SDFileRecordFilter()).Select(f => f.OriginalName).OrderBy(n => n);
                Assert.Equal(new[] { "NEW_ACCEPTED", "OLD_OPEN" }, left);
            }
        }
    }
}
