using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using DevExpress.Mvvm.UI.Interactivity;
using PrilaDex.Common.Styles.Generic.Behaviors;
using PrilaDex.Common.Styles.Generic.Commons;
using PrilaDex.PWF.ApplicationLayer;
using PrilaDex.PWF.Defs;
using PrilaDex.SDrive.Defs;

namespace PrilaDexHost
{
    /// <summary>
    /// A company session of the accounting program with the document flow (012 Pwf), as the program
    /// opens it: the sender is the sales module (HM) of the company, the receiver its bookkeeping (FK);
    /// each has its own database (a folder beside the host, seeded with the configuration that the
    /// account wizard would write: the company on the drive, the sender's and the receiver's users from
    /// App.config) and its own exchange folder, and signs in to the drive as its user. No e-Documents
    /// system is named, so the module's calls to it stay off.
    /// </summary>
    sealed class DriveSession : IDisposable
    {
        public const string Sender = "sender", Receiver = "receiver";
        const int CompanyId = 1;

        public readonly string Role, Folder;
        public readonly Pwf Pwf;
        public readonly SdFileRepository Files;
        public readonly ImportedDocuments Imported;
        readonly PwfTaskRepository tasks;
        readonly DateTime opened = DateTime.Now;

        public static string DatabaseFolder(string role) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "pwf", role);

        public DriveSession(string role)
        {
            WpfPlaceholders.Wpf.Install();
            Role = role;
            var database = DatabaseFolder(role);
            Folder = Path.Combine(database, "exchange");
            Directory.CreateDirectory(Folder);
            tasks = new PwfTaskRepository(database);
            var configs = new PwfConfigRepository(database);
            Files = new SdFileRepository(database);
            Imported = new ImportedDocuments(database, Files);
            if (configs.GetRecordByCompanyId(CompanyId) == null)
                configs.SaveRecord(new PwfConfigRecord { CompanyId = CompanyId, Configuration = ConfigInfo.ToXML(Configuration()) });

            Pwf = new Pwf(new SessionParameters
            {
                SessionId = role == Sender ? 1 : 2,
                ModuleName = role == Sender ? "HM" : "FK",
                CompanyId = CompanyId,
                CompanyName = "Firma A sp. z o.o.",
                CompanyVATNumber = "5250000001",
                CompanyCity = "Warszawa",
                CompanyPostCode = "00-001",
                CompanyStreet = "Prosta",
                CompanyStreetNo = "1",
                UserLogin = "Admin",
                UserRights = true,
                ExchangeFilesDirectory = Folder
            }, SynchronizationContext.Current);
            Pwf.StateSdConnectionChanged += state => Console.WriteLine($"{Role}: connection {state}");
            Pwf.Initialize(tasks, configs, Files, Imported, new LogRepository(), string.Empty, false);
            Pwf.DocumentService.FileStatusChanged += (s, e) => Console.WriteLine($"{Role}: state changed {e.FileName}");
            Pwf.DocumentService.FileReadyToImport += (s, e) => Console.WriteLine($"{Role}: ready to import {e.FileName}");
            Pwf.DocumentService.FileRemoved += (s, e) => Console.WriteLine($"{Role}: removed {e.FileName}");
        }

        static ConfigInfo Configuration()
        {
            var config = new ConfigInfo(SeatTypes.Inherit);
            var drive = config.SDriveConfig;
            drive.Company = new SDCompany { CompanyName = "Firma A sp. z o.o.", CompanyVATNumber = "5250000001" };
            drive.SmfAdminUser = drive.SmfSenderUser = ConfigurationManager.AppSettings["driveSenderLogin"];
            drive.SmfSenderPassword = ConfigurationManager.AppSettings["driveSenderPassword"];
            drive.SmfReceiverUser = ConfigurationManager.AppSettings["driveReceiverLogin"];
            drive.SmfReceiverPassword = ConfigurationManager.AppSettings["driveReceiverPassword"];
            return config;
        }

        public SdFileRecord Record(string name) => Files.GetRecord(CompanyId, name);

        /// <summary>Waits for the background tasks of the session, then prints them.</summary>
        public void Wait()
        {
            var until = DateTime.Now.AddMinutes(2);
            while (Pwf.TasksManager.CurrenSessionActiveTaskExists && !Pwf.TasksManager.IsManagerPaused && DateTime.Now < until)
                Thread.Sleep(100);
            if (Pwf.TasksManager.CurrenSessionActiveTaskExists)
                Console.WriteLine($"{Role}: tasks still waiting (the drive is not connected)");
            foreach (var task in tasks.GetRecords(CompanyId).Where(t => t.CreationDate >= opened).OrderBy(t => t.Id))
                Console.WriteLine($"{Role}: task {(TypeTask)task.TypeTask} {(TaskStatus)task.State}");
        }

        public void Print(SdFileRecord r) =>
            Console.WriteLine($"{Role}: {r.FileName} version {r.Version} (accepted {r.AcceptedVersion}) {((InternalState)r.InternalState).GetDesctiption()}"
                + $"{(r.ExistsFileToImport(Folder) ? ", files " + r.RealName + ".txt" : "")}{Pwf.DocumentService.GetAttachmentsList(Path.Combine(Folder, r.RealName + ".txt")).Select(a => " + " + Path.GetFileName(a)).Aggregate("", string.Concat)}  {r.DocumentGuid}");

        public void Dispose() => Pwf.Dispose();
    }

    /// <summary>
    /// The document flow over the drive (012 Pwf and its DocumentService) as the accounting program uses
    /// it, in two sessions against one drive (the cloud stand-in): what the sender sends, the receiver
    /// downloads. Each verb opens a session, acts, waits for its background tasks and closes it.
    /// </summary>
    static class DriveVerbs
    {
        [Verb("drive-send", "FILE [ATTACHMENT...]")]
        static int Send(string[] args)
        {
            using (var session = new DriveSession(DriveSession.Sender))
            {
                // The program writes the document's next version into the exchange folder and registers it to be sent.
                var name = Path.GetFileNameWithoutExtension(args[0]);
                var record = session.Record(name) ?? new SdFileRecord { CompanyId = 1, FileName = name, DocumentNumber = name, DocumentKind = (short)DocumentKind.Invoice };
                record.Version++;
                record.RealName = $"{name}.{record.Version}";
                record.DocumentDate = DateTime.Today;
                record.FileCreationDate = record.FileUpdateDate = DateTime.Now;
                record.InternalState = record.State = (short)InternalState.ToBeImported;
                File.Copy(args[0], Path.Combine(session.Folder, record.RealName + ".txt"), true);
                session.Files.SaveRecord(record);

                session.Pwf.DocumentService.ExportFileWithAttachments(name, args.Skip(1).Select(Path.GetFullPath).ToList());
                session.Wait();
                record = session.Record(name);
                session.Print(record);
                return record.InternalState == (short)InternalState.Uploaded ? 0 : 1;
            }
        }

        [Verb("drive-sync", "[sender|receiver]")]
        static int Sync(string[] args)
        {
            if (args.Length > 1 || args.Length == 1 && args[0] != DriveSession.Sender && args[0] != DriveSession.Receiver)
            {
                Console.Error.WriteLine("usage: drive-sync [sender|receiver]");
                return 2;
            }
            foreach (var role in args.Length > 0 ? args : new[] { DriveSession.Sender, DriveSession.Receiver })
                using (var session = new DriveSession(role))
                {
                    try
                    {
                        session.Pwf.SynchronizeNow();
                    }
                    catch (SmfException e)
                    {
                        Console.WriteLine($"{role}: {e.Message}");
                        return 1;
                    }
                    session.Wait();
                    foreach (var record in session.Files.GetRecords(1)) session.Print(record);
                }
            return 0;
        }

        [Verb("drive-download", "NAME")]
        static int Download(string[] args)
        {
            using (var session = new DriveSession(DriveSession.Receiver))
            {
                if (session.Record(args[0]) == null) return Unknown(session, args[0]);
                session.Pwf.DocumentService.DownloadFile(args[0]);
                session.Wait();
                var record = session.Record(args[0]);
                session.Print(record);
                return record.ExistsFileToImport(session.Folder) ? 0 : 1;
            }
        }

        /// <summary>The documents downloaded and waiting for import (those that the program's import list shows).</summary>
        [Verb("drive-list", "")]
        static int List(string[] args)
        {
            using (var session = new DriveSession(DriveSession.Receiver))
            {
                Console.WriteLine($"receiver: {session.Pwf.DocumentService.FilesReadyToImportCount()} document(s) ready to import");
                foreach (var record in session.Files.GetRecords(1, (short)InternalState.Imported).Where(r => r.ExistsFileToImport(session.Folder)))
                    session.Print(record);
                return 0;
            }
        }

        /// <summary>
        /// The program has taken the document into its books: it records the document and the accepted
        /// version, and the module marks the version accepted on the drive.
        /// </summary>
        [Verb("drive-accept", "NAME")]
        static int Accept(string[] args)
        {
            using (var session = new DriveSession(DriveSession.Receiver))
            {
                var record = session.Record(args[0]);
                if (record == null) return Unknown(session, args[0]);
                record.AcceptedVersion = record.Version;
                session.Files.SaveRecord(record);
                session.Imported.Add(new ImportedDocument { DocumentGuid = record.DocumentGuid, Repository = "rejestr VAT", CompanyId = record.CompanyId, DocumentNumber = record.DocumentNumber, FileName = record.FileName });
                session.Pwf.DocumentService.ChangeFileStateOnDrive(record.FileName);
                session.Wait();
                session.Print(session.Record(args[0]));
                return 0;
            }
        }

        /// <summary>The sender deletes the document's current version on the drive.</summary>
        [Verb("drive-delete", "NAME")]
        static int Delete(string[] args)
        {
            using (var session = new DriveSession(DriveSession.Sender))
            {
                var record = session.Record(args[0]);
                if (record == null) return Unknown(session, args[0]);
                session.Pwf.DocumentService.DeleteFile(record.GenerateSmfFileName());
                session.Wait();
                return 0;
            }
        }

        /// <summary>The document's metadata XML for the program (GUID as drive-send and drive-list print it).</summary>
        [Verb("drive-metadata", "GUID")]
        static int Metadata(string[] args)
        {
            var guid = Guid.Parse(args[0]);
            var role = new[] { DriveSession.Receiver, DriveSession.Sender }.FirstOrDefault(r => new SdFileRepository(DriveSession.DatabaseFolder(r)).GetRecord(guid) != null);
            if (role == null)
            {
                Console.WriteLine("no document " + guid);
                return 1;
            }
            using (var session = new DriveSession(role))
                Console.WriteLine(session.Pwf.DocumentService.GetFileSdXML(guid));
            return 0;
        }

        [Verb("drive-test", "")]
        static int Test(string[] args)
        {
            foreach (var role in new[] { DriveSession.Sender, DriveSession.Receiver })
                using (var session = new DriveSession(role))
                    session.Pwf.TestConnection();
            return 0;
        }

        [Verb("drive-config", "")]
        static int Config(string[] args) => ShowScreen("drive-config", "The configuration page", pwf => ShowDialog(pwf.GetConfigControl(true), "Connect"));

        /// <summary>The task grid of the sender's session (with "all": also the company's other sessions), to watch and cancel its tasks.</summary>
        [Verb("drive-tasks", "[all]")]
        static int Tasks(string[] args) => ShowScreen("drive-tasks", "The task screen",
            pwf => args.Length > 0 && args[0] == "all" ? ShowDialog(pwf.GetTasksAllSessionsControl(), "Zadania") : ShowDialog(pwf.GetTasksControl(), "Zadania"));

        static int ShowScreen(string verb, string screen, Func<Pwf, int> show)
        {
            using (var session = new DriveSession(DriveSession.Sender))
            {
                try
                {
                    return show(session.Pwf);
                }
                catch (Exception e) when (e is FileNotFoundException || e is TypeLoadException)
                {
                    Console.Error.WriteLine(verb + ": WPF is missing in this runtime (" + e.Message + ")."
                        + " " + screen + " is a WPF screen: it needs the .NET Framework on Windows; Mono has no WPF.");
                    return 1;
                }
            }
        }

        // Kept apart, its WPF types out of its signature: the runtime loads WPF when it compiles a method that
        // names them, and when the verbs are looked up.
        [MethodImpl(MethodImplOptions.NoInlining)]
        static int ShowDialog(object screen, string title)
        {
            var control = (System.Windows.Controls.UserControl)screen;
            WpfInterop.StartWinFormsInterop("pack://application:,,,/PrilaDex.Common.Styles.Generic;component/All.xaml");
            try
            {
                Interaction.GetBehaviors(control).Add(new DialogBehavior { Title = title });
                DialogProvider.ShowDialog(control);
                return 0;
            }
            finally
            {
                WpfInterop.StopWinFormsInterop();
            }
        }

        static int Unknown(DriveSession session, string name)
        {
            Console.WriteLine($"{session.Role}: no document {name} (drive-sync registers the drive's documents)");
            return 1;
        }
    }
}
