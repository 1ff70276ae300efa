/*
 * Drives SendManager end to end against JpkGateway.Gateway on a free loopback port, with
 * certificates made on the SoftHSM2 token fixture. The test class is itself the manager's
 * IAuthorizationDataProvider. Its handlers record each event as a short line in events and, on
 * ProgresInfo, write file states into the repository. Run selects the named records, resets the
 * log and the finished signal, starts an operation and blocks until Finalize fires. SendSigned
 * chains metadata generation, per-file signing with eSignature and SendWithEpuap. Assertions
 * compare the last operation's event lines, the reloaded records and the gateway's folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Xml;
using PrilaDex.EDK.Definition;
using PrilaDex.EDK.Service.Signature;
using PrilaDex.JPK.ApplicationLayer.Domain;
using PrilaDex.JPK.ApplicationLayer.Interface;
using PrilaDex.JPK.ApplicationLayer.Upload;
using PrilaDex.JPK.Infrastructure;
using Xunit;
using static PrilaDex.Tests.JPKInfrastructureTests;

namespace PrilaDex.Tests
{
    /// <summary>
    /// Sending JPK files (033 SendManager) to the gateway stand-in (stubs/JpkGateway) on a free port,
    /// the test gate of the settings. The send screen (025, WPF) refuses the production gate with the
    /// licence stand-in; these tests start where it calls SendManager, with the files of 013's
    /// repository, and do with the events what it does: a file's state goes to the repository. The
    /// manager's signing is refused there too, so the files go with the metadata the user signed.
    /// </summary>
    [Collection("SoftHSM2 token")]
    public class JPKApplicationLayerUploadTests : IDisposable, IAuthorizationDataProvider
    {
        /// <summary>
        /// Fixture of the "SoftHSM2 token" collection. xUnit runs the tests of one collection one
        /// after another, so the token is never used concurrently.
        /// </summary>
        readonly SoftHsmToken card;
        readonly string root = Path.Combine(Path.GetTempPath(), "jpk-send-" + Guid.NewGuid().ToString("N"));
        readonly string folder;
        readonly JpkSettingsService settingsService;
        readonly JpkGateway.Gateway gateway;
        readonly SendManager manager;
        /// <summary>
        /// Stays null until Records first saves the settings, so the repository is built only after
        /// a test has written its files.
        /// </summary>
        JpkFileRepository repository;
        readonly List<string> events = new List<string>();
        readonly List<IDokument> seen = new List<IDokument>();
        readonly List<IAuthorizationData> asked = new List<IAuthorizationData>();
        /// <summary>
        /// Set by the Finalize handler and reset at the start of each Run.
        /// </summary>
        readonly ManualResetEventSlim finished = new ManualResetEventSlim();
        /// <summary>
        /// The records of the current Run, which the SendSendingReport handler searches by status
        /// Id.
        /// </summary>
        JpkReportRecord[] running;
        /// <summary>
        /// No event Count equals -1, so nothing is cancelled unless a test sets this.
        /// </summary>
        int cancelAt = -1;

        public JPKApplicationLayerUploadTests(SoftHsmToken card)
        {
            this.card = card;
            folder = Path.Combine(root, "JPK", "R1", "FK");
            settingsService = new JpkSettingsService(Path.Combine(root, "cfg"));
            // Port 0 lets the system choose a free port. The listener is stopped at once so the
            // gateway can bind that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            gateway = new JpkGateway.Gateway(port, Path.Combine(root, "bramka"), TimeSpan.FromSeconds(2));
            gateway.Start();
            // Static address, set before the manager is constructed, that points the test gate at
            // this instance's gateway.
            SendManager.TestGatewayUrl = "http://127.0.0.1:" + port + "/";
            manager = new SendManager(settingsService, this);
            manager.BeginOperation += (s, e) => Log("begin");
            manager.SendSendingReport += (s, e) =>
            {
                // Logs "before <state>", adding " queued" while the manager still queues that
                // record. Single throws if the status Id is not one of running.
                Log("before " + e.Status.InternalState + (manager.IsJpkReportRecordInQueue(running.Single(r => r.Id == e.Status.Id)) ? " queued" : ""));
                // Cancels only when Count reaches cancelAt and the event carries the sending
                // caption.
                e.Cancel = e.Count == cancelAt && e.Info == "Wysyłanie plików JPK";
            };
            manager.ProgresInfo += (s, e) =>
            {
                // A null status is a progress-only event and is logged as its percentage.
                if (e.Status == null)
                {
                    Log(e.PercentageProgress + "%");
                    return;
                }
                Log(e.Status.InternalState + (e.SendError ? " error" : ""));
                if (e.Status.InternalState != JpkStatus.OperationCompleted || e.SendError)
                    repository.UpdateState(e.Status);
            };
            manager.Finalize += (s, e) =>
            {
                Log("end " + e.Status);
                finished.Set();
            };
            // The event is static, so Dispose clears it and no later test calls into this disposed
            // instance.
            eSignature.ShowDeclaration += Confirm;
        }

        public void Dispose()
        {
            eSignature.ClearShowDeclarationEvent();
            gateway.Stop();
            Directory.Delete(root, true);
        }

        void Log(string line)
        {
            // The manager raises events from its own threads, so appends are serialized.
            lock (events)
                events.Add(line);
        }

        void Confirm(object sender, IDokument metadata, out bool iHaveSeenDeclaration)
        {
            seen.Add(metadata);
            iHaveSeenDeclaration = true;
        }

        /// <summary>The user completes the data: a birth date and the income; for "inny" another NIP, "pominiety" is left out.</summary>
        public bool? CompleteAuthorizationData(string purpose, IAuthorizationData authorizationData)
        {
            // A copy is taken before editing, so asked keeps the data exactly as the manager
            // passed it in.
            asked.Add(new AuthorizationData(authorizationData));
            authorizationData.DateOfBirth = new DateTime(1970, 5, 1);
            authorizationData.AmountOfIncome = 12345.5;
            if (purpose == "inny")
                authorizationData.Identifier = "9999999999";
            return purpose != "pominiety";
        }

        /// <summary>The repository's list, as the send screen loads it; the settings are saved once the files are written.</summary>
        List<JpkReportRecord> Records()
        {
            if (repository == null)
            {
                settingsService.SaveSettings(new SendJpkSettings
                {
                    DocumentsPath = Path.Combine(root, "JPK"),
                    GateType = GateType.GateTest,
                    MetadataDocumentsPath = Path.Combine(root, "metadane"),
                    SignedMetadataDocumentsPath = Path.Combine(root, "podpisane")
                });
                repository = new JpkFileRepository(settingsService);
            }
            // An empty module and repository load every folder of the tree.
            JpkReportsPathCache.LoadPaths("", "", settingsService.ReadSettings());
            return repository.GetRecords().OrderBy(r => r.FileName).ToList();
        }

        /// <summary>Starts an operation on the named files and waits for its end.</summary>
        JpkReportRecord[] Run(Action<JpkReportRecord[]> start, params string[] names)
        {
            // Sorted by position in names, so operations go through the files in the order asked;
            // cancelAt relies on "a" coming before "b".
            running = Records().Where(r => names.Contains(r.FileName)).OrderBy(r => Array.IndexOf(names, r.FileName)).ToArray();
            finished.Reset();
            // Only the last Run's events remain, so after SendSigned the log holds the send, not
            // the metadata generation.
            events.Clear();
            start(running);
            // Fails the test if Finalize does not fire within a minute.
            Assert.True(finished.Wait(TimeSpan.FromSeconds(60)));
            return running;
        }

        /// <summary>
        /// MakePfx creates a PFX for the given name on the token, and it is loaded with the shared
        /// password.
        /// </summary>
        X509Certificate2 Pfx(string name) => new X509Certificate2(File.ReadAllBytes(EDKServiceCertificateTests.MakePfx(card, name)), EDKServiceCertificateTests.PfxPassword);

        static string V7(string nip) => $@"<JPK xmlns=""http://crd.gov.pl/wzor/2021/12/27/11148/"" xmlns:etd=""http://crd.gov.pl/xml/schematy/dziedzinowe/mf/2021/06/08/eD/DefinicjeTypy/"">
  <Naglowek><KodFormularza kodSystemowy=""JPK_V7M (2)"" wersjaSchemy=""1-0E"">JPK_VAT</KodFormularza><CelZlozenia poz=""P_7"">1</CelZlozenia><Rok>2022</Rok><Miesiac>3</Miesiac></Naglowek>
  <Podmiot1 rola=""Podatnik""><OsobaFizyczna><etd:NIP>{nip}</etd:NIP><etd:ImiePierwsze>Jan</etd:ImiePierwsze><etd:Nazwisko>Nowak</etd:Nazwisko></OsobaFizyczna></Podmiot1>
  <Ewidencja/>
</JPK>";

        /// <summary>
        /// Sends the named files as the program allows behind the licence check: the metadata that
        /// GenerateMetadataEpuap writes, signed by the user through 024's signer, sent with SendWithEpuap.
        /// </summary>
        JpkReportRecord[] SendSigned(X509Certificate2 certificate, params string[] names)
        {
            Run(records => manager.GenerateMetadataEpuap(records), names);
            string signed = Path.Combine(root, "podpisane");
            Directory.CreateDirectory(signed);
            foreach (JpkReportRecord record in running)
            {
                var signer = new eSignature();
                Assert.False(signer.Sign(new SDokument(File.ReadAllText(record.MetadataFilename)), new SCert(certificate)).Error);
                File.WriteAllBytes(Path.Combine(signed, record.FileName + ".metadata.xml.xades"), signer.SigXMLDok.SignedDocumentData);
            }
            return SendWithEpuap(names);
        }

        /// <summary>Sends the named files with SendWithEpuap, each with the signed metadata the screen finds for it.</summary>
        JpkReportRecord[] SendWithEpuap(params string[] names)
        {
            return Run(records =>
            {
                foreach (JpkReportRecord record in records)
                    record.SignedMetadataFilename = SendService.FindSignedMetadataFilename(record.GetPossibleMetadataFilenameList(Path.Combine(root, "podpisane")));
                manager.SendWithEpuap(records);
            }, names);
        }

        [Fact]
        public void Send_AndSendWithAuthorizationData_AreRefusedByTheLicenceCheck_AndNothingReachesTheGate()
        {
            JpkVat(folder, "vat", "2018-01-01", 0, "1111111111");
            foreach (string name in new[] { "v7", "pominiety" })
                Write(folder, name, V7("2222222222"));

            X509Certificate2 certificate = Pfx("Licencja");

            // The module installed, as the program finds it, with no serial number.
            EDKActivationTests.WithInstallIni("", () =>
            {
                Run(records => manager.Send(records, certificate), "vat");
                Assert.Equal(new[] { "begin", "before Signed queued", "0%", "Sending", "ErrorWhileSending error", "end Complete" }, events);
                // The provider is asked once for each of the two V7 files before any signing.
                Run(records => manager.SendWithAuthorizationData(records), "v7", "pominiety");
            });

            // The NIP and the names come from the file and are not to be edited; the user adds the rest before the signing.
            Assert.Equal(2, asked.Count);
            // The data as handed over: NIP and names taken from the file, and
            // HasDataFromDeclaration true.
            Assert.All(asked, a => Assert.Equal((IdentifierType.NIP, "2222222222", "Jan", "Nowak", true),
                (a.IdentifierType, a.Identifier, a.FirstName, a.LastName, a.HasDataFromDeclaration)));
            List<JpkReportRecord> records = Records();
            Assert.Equal(JpkStatus.Signed, records.Single(r => r.FileName == "pominiety").InternalState);
            // Both refused files end with the same error description and no reference number.
            Assert.All(records.Where(r => r.FileName != "pominiety"), r => Assert.Equal((JpkStatus.ErrorWhileSending, "Błąd podczas inicjalizacji obiektów zabezpieczeń (errcode = 1).", null),
                (r.InternalState, r.Description, r.ReferenceNumber)));
            Assert.Empty(seen);
            Assert.Empty(Directory.GetFileSystemEntries(Path.Combine(root, "bramka")));
        }

        [Fact]
        public void SendWithEpuap_GivesAReferenceNumber_AndTheStatusBringsTheUpoIntoTheRepository()
        {
            JpkVat(folder, "vat", "2018-01-01", 0, "1111111111");

            JpkReportRecord record = SendSigned(Pfx("Wysylka"), "vat").Single();

            Assert.Equal(new[] { "begin", "before Signed queued", "0%", "Sending", "Sent", "end Complete" }, events);
            // When the operation ends, the record has left the manager's queue.
            Assert.False(manager.IsJpkReportRecordInQueue(record));
            // The declaration shown before signing is the generated metadata.
            Assert.Contains("<Metadane>", seen.Single().Dokument);
            JpkReportRecord sent = Records().Single();
            Assert.Equal((JpkStatus.Sent, AuthorizationType.AuthProfile, (short)301), (sent.InternalState, sent.Authorization, sent.Code));
            // The gateway answers with a reference number of 32 lower-case hex digits.
            Assert.Matches("^[0-9a-f]{32}$", sent.ReferenceNumber);
            Assert.NotNull(sent.SentDate);

            // Asked again until processed; then the screen stores the receipt with the state Accepted.
            Status status = manager.GetStatus(sent.ReferenceNumber);
            Assert.Equal(("301", null), (status.Code, status.Upo));
            // Polls up to 50 times, 200 ms apart (about 10 seconds), until the code becomes "200".
            for (int i = 0; i < 50 && status.Code != "200"; i++)
            {
                Thread.Sleep(200);
                status = manager.GetStatus(sent.ReferenceNumber);
            }
            Assert.Equal("200", status.Code);
            repository.UpdateState(sent.Id, (short)JpkStatus.Accepted, status.Upo);
            var upo = new XmlDocument();
            upo.LoadXml(repository.GetUpo(sent.Id));
            Assert.Equal(sent.ReferenceNumber, upo.GetElementsByTagName("NumerReferencyjny").Cast<XmlNode>().Single().InnerText);
            Assert.Equal(JpkStatus.Accepted, Records().Single().InternalState);
            // A reference number the gateway never issued gives "404".
            Assert.Equal("404", manager.GetStatus("0123456789abcdef0123456789abcdef").Code);
        }

        [Fact]
        public void AMalformedFile_EndsWithTheGatesCodeInItsState()
        {
            // Replacing the empty element with an unclosed tag makes the file not well-formed.
            Write(folder, "zly", V7("2222222222").Replace("<Ewidencja/>", "<Ewidencja>"));

            SendSigned(Pfx("Zly"), "zly");

            JpkReportRecord record = Records().Single();
            // The state, code and description all come from the gateway's answer.
            Assert.Equal((JpkStatus.XsdErrors, (short)406, "Plik nie jest poprawnym dokumentem XML"), (record.InternalState, record.Code, record.Description));
            Assert.Equal("406", manager.GetStatus(record.ReferenceNumber).Code);
            Assert.Equal(new[] { "begin", "before Signed queued", "0%", "Sending", "XsdErrors error", "end Complete" }, events);
        }

        [Fact]
        public void GenerateMetadataEpuap_ThenSendWithEpuap_SendsTheMetadataTheUserSigned()
        {
            JpkVat(folder, "profil", "2018-01-01", 0, "1111111111");
            JpkVat(folder, "bez-podpisu", "2018-01-01", 0, "1111111111");

            Run(records => manager.GenerateMetadataEpuap(records), "profil", "bez-podpisu");

            List<JpkReportRecord> generated = Records();
            Assert.Equal(new[] { Path.Combine(root, "metadane", "bez-podpisu.metadata.xml"), Path.Combine(root, "metadane", "profil.metadata.xml") },
                generated.Select(r => r.MetadataFilename));
            Assert.All(generated, r => Assert.Equal((JpkStatus.Signed, AuthorizationType.AuthProfile), (r.InternalState, r.Authorization)));
            // The user signs one with the trusted profile (here a certificate through 024's signer); the other is copied unsigned.
            Directory.CreateDirectory(Path.Combine(root, "podpisane"));
            var signer = new eSignature();
            Assert.False(signer.Sign(new SDokument(File.ReadAllText(generated[1].MetadataFilename)), new SCert(Pfx("Profil"))).Error);
            File.WriteAllBytes(Path.Combine(root, "podpisane", "profil.metadata.xml.xades"), signer.SigXMLDok.SignedDocumentData);
            File.Copy(generated[0].MetadataFilename, Path.Combine(root, "podpisane", "bez-podpisu.metadata.xades"));

            SendWithEpuap("profil", "bez-podpisu");

            List<JpkReportRecord> sent = Records();
            Assert.Equal((JpkStatus.Sent, AuthorizationType.AuthProfile), (sent[1].InternalState, sent[1].Authorization));
            Assert.Equal((JpkStatus.OperationCompleted, (short)401), (sent[0].InternalState, sent[0].Code));
        }

        [Fact]
        public void AnOperation_StopsWhenTheScreenCancels_AndAGateNotReachedIsAConnectionInterrupt()
        {
            JpkVat(folder, "a", "2018-01-01", 0, "1111111111");
            JpkVat(folder, "b", "2018-01-01", 0, "1111111111");
            X509Certificate2 certificate = Pfx("Przerwanie");
            // The second file's sending report has Count 1 and is cancelled.
            cancelAt = 1;

            SendSigned(certificate, "a", "b");

            // "a" is sent; the cancel comes at "b"'s before event, so "b" stays Signed and the
            // operation ends with Cancel.
            Assert.Equal(new[] { "begin", "before Signed queued", "0%", "Sending", "Sent", "before Signed queued", "end Cancel" }, events);
            Assert.Equal(new[] { JpkStatus.Sent, JpkStatus.Signed }, Records().Select(r => r.InternalState).ToArray());

            // With the gateway stopped, resending "b" ends in ServerConnectionInterrupt. Dispose's
            // later Stop then runs on a gateway already stopped.
            gateway.Stop();
            SendSigned(certificate, "b");

            Assert.Equal(new[] { "begin", "before Signed queued", "0%", "Sending", "ServerConnectionInterrupt error", "end Complete" }, events);
            Assert.Equal(JpkStatus.ServerConnectionInterrupt, Records()[1].InternalState);
        }
    }
}
