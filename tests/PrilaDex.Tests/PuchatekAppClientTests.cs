/*
 * Drives the Puchatek client against CloudServer.Server, which listens on a loopback port inside
 * the test process and is loaded from an accounts file with four companies. CloudStandIn owns one
 * server and its temporary folder, and builds clients for its URL. Its static helpers turn the
 * event-based upload and download calls into blocking ones: each attaches a completion handler
 * that sets a ManualResetEvent, starts the call, and fails the test if no completion comes within
 * 30 seconds. Each test makes its own CloudStandIn in a using block, so the server, its data and
 * its port last only for that test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using PrilaDex.Puchatek.AppClient;
using PrilaDex.Puchatek.AppClient.Archives;
using PrilaDex.Puchatek.AppClient.Groups;
using PrilaDex.Puchatek.AppClient.Users;
using Xunit;

namespace PrilaDex.Tests
{
    /// <summary>The cloud stand-in (stubs/CloudServer) on a free loopback port, with four companies.</summary>
    sealed class CloudStandIn : IDisposable
    {
        /// <summary>
        /// The JSON is written with single quotes so it needs no escaping, and the constructor
        /// turns them into double quotes before writing, so no value here may contain an
        /// apostrophe. Alfa has an admin login, a second login with one permission, a contract and
        /// a small archive limit. Beta has a contract, Gamma has none, and Delta sets no document
        /// count.
        /// </summary>
        const string Accounts = @"[
 { 'NIP': '1000000001', 'Name': 'Alfa', 'Email': 'biuro@alfa.example', 'City': 'Gdańsk', 'Contract': true, 'Documents': 10, 'ArchiveMB': 0.01, 'External': true,
   'Logins': [ { 'Email': 'a@alfa.example', 'Password': 'pa', 'Admin': true }, { 'Email': 'clerk@alfa.example', 'Password': 'pk', 'Permissions': [ 'canDownloadDocument' ] } ] },
 { 'NIP': '1000000002', 'Name': 'Beta', 'Contract': true, 'Documents': 10, 'ArchiveMB': 1, 'Logins': [ { 'Email': 'b@beta.example', 'Password': 'pb', 'Admin': true } ] },
 { 'NIP': '1000000003', 'Name': 'Gamma', 'Contract': false, 'Documents': 10, 'Logins': [ { 'Email': 'c@gamma.example', 'Password': 'pc', 'Admin': true } ] },
 { 'NIP': '1000000004', 'Name': 'Delta', 'Contract': true, 'Logins': [ { 'Email': 'd@delta.example', 'Password': 'pd', 'Admin': true } ] }
]";
        /// <summary>
        /// The folder holds accounts.json and the data folder the server writes into, and Dispose
        /// deletes both.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "cloud-" + Guid.NewGuid().ToString("N"));
        CloudServer.Server server;
        public readonly string Url;
        /// <summary>
        /// The port is fixed at construction, so every Start, Restart and client uses the same URL.
        /// </summary>
        readonly int port;

        public CloudStandIn(bool start = true)
        {
            // Port 0 asks the system for a free port. The listener is stopped at once so the
            // server can bind the port that was reported.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://127.0.0.1:" + port;
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "accounts.json"), Accounts.Replace('\'', '"'));
            // With start false, a test can make clients and start workers before anything listens,
            // and call Start later.
            if (start) Start();
        }

        public void Start()
        {
            // Each Start makes a new server on the same port, accounts file and data folder, which
            // is what lets Restart carry the state across.
            server = new CloudServer.Server(port, Path.Combine(folder, "accounts.json"), Path.Combine(folder, "data"));
            server.Start();
        }

        /// <summary>Stops the server, lets the caller change the state it keeps (the state.json given), and starts it again.</summary>
        public void Restart(Action<string> changeState)
        {
            server.Stop();
            // changeState runs while the server is stopped, so the state file is not being served
            // while it changes.
            changeState(Path.Combine(folder, "data", "state.json"));
            Start();
        }

        /// <summary>The client as the host makes it: its endpoint (the stand-in's, or the one given), a configuration store (a new one,
        /// or the one given), the login with the SHA-2 of its password.</summary>
        public IPuchatekService Client(string login, string password, ICallbackHandler config = null, string url = null)
        {
            // Passing the same config to two clients lets the second load what the first saved.
            var client = PuchatekService.Create(url ?? Url, config ?? new MemoryConfig());
            client.SetAuthenticationCredentials(login, CloudServer.Server.Sha256(password));
            return client;
        }

        public IPuchatekService Alfa() => Client("a@alfa.example", "pa");
        public IPuchatekService Beta() => Client("b@beta.example", "pb");

        public void Dispose()
        {
            // server is still null if the instance was made with start false and never started.
            server?.Stop();
            Directory.Delete(folder, true);
        }

        internal class MemoryConfig : ICallbackHandler
        {
            /// <summary>
            /// config stays null until SaveConfig is first called, and LoadConfig returns it as
            /// stored.
            /// </summary>
            IDictionary<string, string> config;
            public IDictionary<string, string> LoadConfig() => config;
            /// <summary>
            /// The dictionary is copied, so later changes to the client's own instance do not alter
            /// what was saved.
            /// </summary>
            public void SaveConfig(IDictionary<string, string> config) => this.config = new Dictionary<string, string>(config);
            /// <summary>
            /// No local contractors are offered to the client.
            /// </summary>
            public List<ContractorRequest> GetAllContractors() => new List<ContractorRequest>();
        }

        /// <summary>
        /// Blocks on the task's Result. The friendly name is built from the NIP.
        /// </summary>
        public static ContractorResponse Contractor(IPuchatekService client, string nip) =>
            client.CheckContractor(new ContractorRequest { NIP = nip, FriendlyName = "Kontrahent " + nip }).Result;

        /// <summary>Uploads through UploadDocumentAsync (to a contractor, or to an e-mail address) and waits for its completion event.</summary>
        public static AsyncCompletedEventArgs<DocumentMetadata> Send(IPuchatekService client, Guid recipient, string name, byte[] content, List<int> progress = null, string email = null)
        {
            AsyncCompletedEventArgs<DocumentMetadata> completed = null;
            var done = new ManualResetEvent(false);
            // Progress percentages are collected only when a list is given.
            client.UploadDocumentProgressChanged += (s, e) => progress?.Add(e.ProgressPercentage);
            // completed is set before done, so the caller can read it as soon as WaitOne returns.
            client.UploadDocumentAsyncCompleted += (s, e) => { completed = e; done.Set(); };
            // Without an e-mail, the Guid overload sends to a registered contractor. With one, the
            // recipient Guid is unused and the document goes to that address under a fixed
            // recipient name.
            if (email == null) client.UploadDocumentAsync(recipient, name, "uwagi", new MemoryStream(content), content.Length, new object());
            else client.UploadDocumentAsync(email, "Odbiorca", name, "uwagi", new MemoryStream(content), content.Length, new object());
            // A completion that never comes fails the test after 30 seconds instead of blocking
            // it.
            Assert.True(done.WaitOne(30000));
            return completed;
        }

        /// <summary>
        /// Looks Beta up by its NIP through Alfa's contractor check, and returns the uploaded
        /// metadata from the completion's operation result.
        /// </summary>
        public static DocumentMetadata SendToBeta(IPuchatekService alfa, string name, byte[] content) =>
            Send(alfa, Contractor(alfa, "1000000002").ID.Value, name, content).Result.Result;

        /// <summary>Downloads through DownloadDocumentAsync and waits for its completion event.</summary>
        public static PrilaDex.Puchatek.Core.IOperationResult Download(IPuchatekService client, Guid document, Stream output)
        {
            // Same pattern as Send: the handler stores the arguments, then sets the event the
            // caller waits on.
            var done = new ManualResetEvent(false);
            AsyncCompletedEventArgs completed = null;
            client.DownloadDocumentAsyncCompleted += (s, e) => { completed = e; done.Set(); };
            client.DownloadDocumentAsync(document, output, new object());
            Assert.True(done.WaitOne(30000));
            // Returns the completion's operation result, whose Success and ErrorCode the tests
            // check.
            return completed.Result;
        }

        public static string Archive(IPuchatekService client, string name, byte[] content, params string[] labels)
        {
            // The archive request takes a file path, so the bytes go to a temp file first, and the
            // finally block deletes it whether or not the upload throws.
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            File.WriteAllBytes(path, content);
            try
            {
                var result = client.UploadFileToArchive(new PutArchiveRequest { Name = name, Size = content.Length, FilePath = path, Labels = labels.ToList(), Groups = new List<int>() });
                // Null means success, so tests assert null and see the error code in the failure
                // when it is not.
                return result.Success ? null : result.ErrorCode;
            }
            finally { File.Delete(path); }
        }
    }

    public class PuchatekAppClientTests
    {
        [Fact]
        public void CheckConnection_TakesTheAccountsCredentials_AndRefusesAWrongPassword()
        {
            using (var cloud = new CloudStandIn())
            {
                // A correct password hash passes, and a wrong one fails with AUTHENTICATION_ERROR.
                Assert.True(cloud.Alfa().CheckConnection(true).Success);
                Assert.Equal("AUTHENTICATION_ERROR", cloud.Client("a@alfa.example", "wrong").CheckConnection(true).ErrorCode);
            }
        }

        [Fact]
        public void Contractors_AnUnknownOneIsRegistered_ACompanyShowsItsContract_AndInvitationsGo()
        {
            using (var cloud = new CloudStandIn())
            {
                var alfa = cloud.Alfa();
                // Beta is a company in the accounts file with a contract, so Alfa may work with
                // it.
                var beta = CloudStandIn.Contractor(alfa, "1000000002");
                Assert.True(beta.CanInteractWithContractor);
                // An unknown NIP gets no ID and no valid contract, yet the listing below shows it
                // kept as Alfa's contractor after Beta.
                var unknown = CloudStandIn.Contractor(alfa, "9999999999");
                Assert.Null(unknown.ID);
                Assert.False(unknown.HasValidContract);

                var all = alfa.GetAllContractors(true, false).Result;
                Assert.Equal(new[] { "1000000002", "9999999999" }, all.Select(c => c.NIP));
                // RegisteredAtUuid of Beta's entry is the ID the contractor check returned.
                Assert.Equal(beta.ID.ToString(), all[0].RegisteredAtUuid);
                Assert.True(alfa.SendInvitations(new List<string> { "nowy@firma.example" }).Success);
            }
        }

        [Fact]
        public void Blacklist_ABlockedContractorCannotExchangeDocuments_UntilRemoved()
        {
            using (var cloud = new CloudStandIn())
            {
                var alfa = cloud.Alfa();
                var beta = CloudStandIn.Contractor(alfa, "1000000002").ID.Value;
                // Once Alfa blocks Beta, each side sees the block from its own view: Alfa has
                // blocked Beta, and Beta is blocked by Alfa.
                Assert.True(alfa.AddToBlacklist(beta).Success);
                Assert.Equal(beta, alfa.GetBlacklist().Result.Single().ContracteeUUID);
                Assert.True(CloudStandIn.Contractor(alfa, "1000000002").HasBlockedHim);
                Assert.True(CloudStandIn.Contractor(cloud.Beta(), "1000000001").HasBlockedMe);
                // A send to a blocked contractor fails with INVALID_DOCUMENT_OPERATION.
                Assert.Equal("INVALID_DOCUMENT_OPERATION", CloudStandIn.Send(alfa, beta, "f.pdf", new byte[3]).Result.ErrorCode);

                Assert.True(alfa.RemoveFromBlacklist(beta).Success);
                Assert.Empty(alfa.GetBlacklist().Result);
                // After removal, the list is empty and the two may work together again.
                Assert.True(CloudStandIn.Contractor(alfa, "1000000002").CanInteractWithContractor);
            }
        }

        [Fact]
        public void SendAndReceive_TheRecipientDownloadsWhatWasSent_AndItsRejectionShowsInTheSendersHistory()
        {
            using (var cloud = new CloudStandIn())
            {
                var alfa = cloud.Alfa();
                // With 150000 bytes, the upload has room to report progress in steps, and the last
                // report must be 100.
                var content = Encoding.UTF8.GetBytes(new string('x', 150000));
                var progress = new List<int>();
                var sent = CloudStandIn.Send(alfa, CloudStandIn.Contractor(alfa, "1000000002").ID.Value, "faktura.pdf", content, progress).Result.Result;
                Assert.Equal(100, progress.Last());
                Assert.Equal(DocumentStatus.Uploaded, sent.Status);

                var beta = cloud.Beta();
                // The one document waiting for Beta is the one sent, with Alfa's name as its
                // sender.
                var waiting = beta.GetAvailableDocuments(false).Result.Single();
                Assert.Equal(sent.UUID, waiting.UUID);
                Assert.Equal("Alfa", waiting.SenderFriendlyName);
                var received = new MemoryStream();
                Assert.True(CloudStandIn.Download(beta, sent.UUID, received).Success);
                Assert.Equal(content, received.ToArray());
                // Confirming the download takes the document off Beta's waiting list, and
                // rejecting it afterwards is still allowed.
                Assert.True(beta.ConfirmSuccessfulDocumentDownload(sent.UUID).Success);
                Assert.Empty(beta.GetAvailableDocuments(false).Result);
                Assert.True(beta.RejectDocument(sent.UUID, "zła kwota").Success);

                // Alfa sees the rejection with its reason. The history has three entries in order:
                // upload, download, and the acceptation state the rejection set.
                var seen = alfa.GetDocument(sent.UUID).Result;
                Assert.Equal(DocumentStatus.Rejected, seen.Status);
                Assert.Equal("zła kwota", seen.RejectionReason);
                Assert.Equal(new[] { DocumentHistoryEntryType.DocumentUploaded, DocumentHistoryEntryType.DocumentDownloaded, DocumentHistoryEntryType.AcceptationStateSet },
                    seen.History.Select(h => h.EntryType).ToArray());
            }
        }

        [Fact]
        public void Download_AConnectionClosedBeforeTheContentsLength_EndsAsAConnectionError()
        {
            using (var cloud = new CloudStandIn())
            {
                // A 100-byte document, so the header below can promise exactly that length.
                var sent = CloudStandIn.SendToBeta(cloud.Alfa(), "faktura.pdf", new byte[100]);
                // The recipient's session, configured and authorised, goes on with a server that sends 10 of the 100 bytes.
                var config = new CloudStandIn.MemoryConfig();
                var beta = cloud.Client("b@beta.example", "pb", config);
                Assert.Equal(sent.UUID, beta.GetAvailableDocuments(false).Result.Single().UUID);
                var cut = new TcpListener(IPAddress.Loopback, 0);
                cut.Start();
                // The thread accepts one connection, reads the request once, and answers with a
                // Content-Length of 100 but only a 10-byte body. It closes the connection when the
                // using ends. As a background thread, it cannot keep the test process alive.
                new Thread(() =>
                {
                    using (var client = cut.AcceptTcpClient())
                    {
                        var stream = client.GetStream();
                        stream.Read(new byte[4096], 0, 4096);
                        var answer = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 100\r\n\r\n0123456789");
                        stream.Write(answer, 0, answer.Length);
                    }
                }) { IsBackground = true }.Start();
                // This session shares config with the authorised Beta client but points at the
                // listener above instead of the server.
                var session = cloud.Client("b@beta.example", "pb", config, "http://127.0.0.1:" + ((IPEndPoint)cut.LocalEndpoint).Port);

                // The short body must end as CONNECTION_ERROR rather than as a partial success.
                Assert.Equal("CONNECTION_ERROR", CloudStandIn.Download(session, sent.UUID, new MemoryStream()).ErrorCode);
                cut.Stop();
            }
        }

        [Fact]
        public void Decisions_AcceptArchiveAndCancel_ChangeWhatEachSideSees()
        {
            using (var cloud = new CloudStandIn())
            {
                var alfa = cloud.Alfa();
                var beta = cloud.Beta();
                // Two documents go to Beta: one to accept and archive, and one that Alfa will
                // withdraw.
                var kept = CloudStandIn.SendToBeta(alfa, "a.pdf", new byte[] { 1 });
                var withdrawn = CloudStandIn.SendToBeta(alfa, "b.pdf", new byte[] { 2 });

                Assert.True(beta.AcceptDocument(kept.UUID).Success);
                Assert.True(beta.ArchiveDocument(kept.UUID).Success);
                Assert.True(alfa.CancelDocument(withdrawn.UUID).Success);

                // The sender sees the recipient's acceptance.
                Assert.Equal(DocumentStatus.Accepted, alfa.GetDocument(kept.UUID).Result.Status);
                // The archive is searched from midnight today to a minute ahead, which covers the
                // archiving just done, with both remaining filters left null.
                Assert.Equal(kept.UUID, beta.GetArchivedDocuments(DateTime.Today, DateTime.Now.AddMinutes(1), null, null).Result.Single().UUID);
                // The recipient sees the withdrawal as Cancelled, and neither document waits for
                // Beta any longer.
                Assert.Equal(DocumentStatus.Cancelled, beta.GetDocument(withdrawn.UUID).Result.Status);
                Assert.Empty(beta.GetAvailableDocuments(true).Result);
            }
        }

        [Fact]
        public void Archive_AFileIsFoundByNameAndLabel_ReadBack_AndGoneOnceDeleted()
        {
            using (var cloud = new CloudStandIn())
            {
                var beta = cloud.Beta();
                var content = Encoding.UTF8.GetBytes("umowa najmu");
                // The first file gets two labels and the second none.
                Assert.Null(CloudStandIn.Archive(beta, "umowa.txt", content, "umowy", "2024"));
                Assert.Null(CloudStandIn.Archive(beta, "inne.txt", new byte[] { 7 }));

                // The phrase "UMOW" finds only the first file, so the search ignores case and
                // matches part of a word.
                var item = beta.GetArchiveItems(new ArchiveRequest { Phrase = new Phrase { Text = "UMOW" } }).Data.Single();
                Assert.Equal("umowa.txt", item.fileName);
                // Labels come back in the order they were given.
                Assert.Equal(new[] { "umowy", "2024" }, item.TagLabels.Select(l => l.Name));
                Assert.Equal(item.ArchiveUUID, beta.GetArchiveItems(new ArchiveRequest { LabelText = "2024" }).Data.Single().ArchiveUUID);
                Assert.Equal(new[] { "umowy", "2024" }, beta.GetArchiveLabels().Select(l => l.Text));
                Assert.True(beta.CheckIfFileExists("umowa.txt"));
                // Content can be read by archive UUID or by file name.
                Assert.Equal(content, beta.GetFileContent(item.ArchiveUUID));
                Assert.Equal(content, beta.GetFileContent("umowa.txt"));
                string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
                // GetFile writes the file into the given folder under its own name.
                Assert.True(beta.GetFile(item, folder));
                Assert.Equal(content, File.ReadAllBytes(Path.Combine(folder, "umowa.txt")));
                Directory.Delete(folder, true);
                // UpdateLabels replaces the labels, so only the new one is left.
                Assert.True(beta.UpdateLabels(new List<Guid> { item.ArchiveUUID }, new List<string> { "archiwalne" }));
                Assert.Equal("archiwalne", beta.GetArchiveItems(new ArchiveRequest { FileName = "umowa.txt" }).Data.Single().TagLabels.Single().Name);

                // After deletion, the name no longer exists, content by UUID is an empty array,
                // and one record remains: the unlabelled file.
                Assert.True(beta.DeleteFile(item.ArchiveUUID));
                Assert.False(beta.CheckIfFileExists("umowa.txt"));
                Assert.Empty(beta.GetFileContent(item.ArchiveUUID));
                Assert.Equal(1, beta.GetArchiveItems(new ArchiveRequest()).Records);
            }
        }

        [Fact]
        public void LoginsAndGroups_ANewLoginJoinsAGroup_AndIsListed()
        {
            using (var cloud = new CloudStandIn())
            {
                var beta = cloud.Beta();
                // The address is free before the login is made and taken afterwards.
                Assert.True(beta.IsLoginUnique("nowy@beta.example"));
                // A group with no members and no rules becomes Beta's only group.
                Assert.True(beta.CreateGroup(new GroupRequest { Name = "Księgowość", Members = new List<int>(), Rules = new List<GroupRuleDef>() }));
                var group = beta.GetAllGroupsForContractor().Single();
                // The new login gets one permission and joins the group through its id.
                var login = beta.CreateLogin("nowy@beta.example", new List<Permission> { Permission.canDownloadDocument }, new[] { group.Id });
                Assert.False(beta.IsLoginUnique("nowy@beta.example"));

                Assert.Equal(new[] { "b@beta.example", "nowy@beta.example" }, beta.GetAllLogins().Select(l => l.Email));
                Assert.Equal("Księgowość", beta.GetLogin(login.Id).Groups.Single().Name);
                // The group lists the new login as its one member, showing membership from both
                // sides.
                Assert.Equal("nowy@beta.example", beta.GetAllGroupsForContractor().Single().Members.Single().Name);

                // Editing replaces the permissions, and with an empty group list it takes the
                // login out of the group.
                var edited = beta.EditLogin(login.Id, new List<Permission> { Permission.canArchiveDocument }, new long[0]);
                Assert.Equal(Permission.canArchiveDocument, edited.Permissions.Single());
                Assert.Empty(beta.GetAllGroupsForContractor().Single().Members);
                // Group data is fetched, renamed and sent back whole through ModifyGroup.
                var data = beta.GetGroupData(group.Id);
                data.Name = "Kadry";
                Assert.True(beta.ModifyGroup(group.Id, data));
                Assert.Equal("Kadry", beta.GetAllGroupsForContractor().Single().Name);
            }
        }

        [Fact]
        public void Account_CompanyLoginPackagesAndRegistrationUrls_ComeFromTheAccount()
        {
            using (var cloud = new CloudStandIn())
            {
                var alfa = cloud.Alfa();
                // The company data is read from Alfa's account in the accounts file.
                var company = alfa.GetCompanyData().CurrentData;
                Assert.Equal("1000000001", company.NIP);
                Assert.Equal("a@alfa.example", alfa.GetLoginInfo().Login);
                // Alfa's login is marked admin in the accounts file.
                Assert.True(alfa.GetNotifications().IsAdmin);
                // The one payment package limits documents to 10, the Documents value of Alfa's
                // account.
                Assert.Equal(10, alfa.GetPaymentPackages().Result.Single().DocumentsLimit);
                Assert.True(alfa.GetArchivisationEnabled().Result);
                // The registration URL starts from the server's own URL.
                Assert.StartsWith(cloud.Url + "/www/registration?", alfa.GetRegistrationURL(company));
                // The city from the accounts file goes into the modification URL, percent-encoded
                // as UTF-8 with lower-case hex.
                Assert.Contains("crm_application_registration[city]=Gda%c5%84sk", alfa.GetDataModificationURL(company));
            }
        }

        [Fact]
        public void BackgroundWorker_SurvivesAServerDownAtTheFirstPoll_AndRaisesDocumentHistoryChanged()
        {
            // The server is not started, so the worker's first poll finds nothing listening.
            using (var cloud = new CloudStandIn(start: false))
            {
                var alfa = cloud.Alfa();
                var errors = new List<string>();
                var changed = new List<DocumentMetadata>();
                var seen = new ManualResetEvent(false);
                // The handlers collect error codes and changed documents, and seen is set on the
                // first change.
                alfa.BackgroundError += (s, e) => errors.Add(e.OperationResult.ErrorCode);
                alfa.DocumentHistoryChanged += (s, e) => { changed.Add(e.DocumentMetadata); seen.Set(); };
                alfa.StartBackgroundWorker();
                // The worker is stopped in the finally block even when an assert fails.
                try
                {
                    // The worker gets half a second to poll while the server is down, before the
                    // server starts.
                    Thread.Sleep(500);
                    cloud.Start();
                    // The send goes through another Alfa client, so the change reaches the
                    // worker's client only through its polling.
                    var sent = CloudStandIn.SendToBeta(cloud.Alfa(), "f.pdf", new byte[] { 1 });
                    Assert.True(seen.WaitOne(30000));
                    // The error from the poll made while the server was down was reported, and the
                    // worker then went on to report the new document once.
                    Assert.Contains("CONNECTION_ERROR", errors);
                    Assert.Equal(sent.UUID, changed.Single().UUID);
                }
                finally { alfa.StopBackgroundWorker(); }
            }
        }
    }
}
