/*
 * Tests JpkFileRepository and JpkSettingsService on a tree that each test writes under its own
 * temp root. A report's state is an XML-serialised JpkReportState file, and its UPO sits beside
 * the report. The static helpers write report and state files directly, so tests can build cases
 * the repository itself would not write, and ReadState reads a state file back to check what the
 * repository stored. JpkReportsPathCache is reached through static members, so its contents are
 * shared by all tests in the process, and each unique root keeps their paths apart. Record ids
 * belong to the repository instance that read the files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using PrilaDex.JPK.ApplicationLayer.Domain;
using PrilaDex.JPK.Infrastructure;
using Xunit;

namespace PrilaDex.Tests
{
    /// <summary>
    /// The JPK report files of 013 on a folder tree that each test writes: main folder\register\module,
    /// the side files in each folder's "Bramka", settings in a folder of the test.
    /// </summary>
    public class JPKInfrastructureTests : IDisposable
    {
        /// <summary>
        /// The GUID in "N" form gives each test instance its own root.
        /// </summary>
        readonly string root = Path.Combine(Path.GetTempPath(), "jpk-" + Guid.NewGuid().ToString("N"));
        readonly string docs;
        /// <summary>
        /// The cfg folder is not made here. Until something is saved, ReadSettings returns null, as
        /// the settings test checks first.
        /// </summary>
        readonly JpkSettingsService settingsService;

        public JPKInfrastructureTests()
        {
            docs = Path.Combine(root, "JPK");
            Directory.CreateDirectory(docs);
            settingsService = new JpkSettingsService(Path.Combine(root, "cfg"));
        }

        public void Dispose() { Directory.Delete(root, true); }

        /// <summary>Saved once the tree is written: the path cache loads a folder when the settings first name it.</summary>
        void Settings(params ArchivalPath[] archival)
        {
            // With no arguments the archival list is empty, so only DocumentsPath names a folder.
            settingsService.SaveSettings(new SendJpkSettings { DocumentsPath = docs, DocumentsPathsArchivalList = archival.ToList() });
        }

        /// <summary>A JPK_VAT(3) file: the period's first day, the purpose (0 or a correction's number), the NIP.</summary>
        internal static string JpkVat(string folder, string name, string from, int purpose, string nip)
        {
            // The Podmiot1 NIP and full name are what the listing reads as the taxpayer. The sale
            // row carries a NIP of its own, which the expected values show is not taken. The
            // system code "JPK_VAT (3)" is listed as "JPK_VAT", and CelZlozenia gives the
            // sequence, 0 for an original and the correction's number otherwise.
            return Write(folder, name, $@"<tns:JPK xmlns:tns=""http://jpk.mf.gov.pl/wzor/2017/11/13/1113/"">
  <tns:Naglowek>
    <tns:KodFormularza kodSystemowy=""JPK_VAT (3)"" wersjaSchemy=""1-1"">JPK_VAT</tns:KodFormularza>
    <tns:WariantFormularza>3</tns:WariantFormularza>
    <tns:CelZlozenia>{purpose}</tns:CelZlozenia>
    <tns:DataOd>{from}</tns:DataOd>
  </tns:Naglowek>
  <tns:Podmiot1><tns:NIP>{nip}</tns:NIP><tns:PelnaNazwa>Firma {nip}</tns:PelnaNazwa></tns:Podmiot1>
  <tns:SprzedazWiersz><tns:NIP>0000000000</tns:NIP></tns:SprzedazWiersz>
</tns:JPK>");
        }

        internal static string Write(string folder, string name, string xml)
        {
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, name + ".xml");
            // The XML declaration goes in front of the given body, and the returned .xml path is
            // what SaveRecord takes.
            File.WriteAllText(path, "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" + xml);
            return path;
        }

        internal static void State(string folder, string name, JpkReportState state)
        {
            // State files go in Bramka as name.xml.state, the form the repository reads, and
            // Bramka is made when first needed.
            Directory.CreateDirectory(Path.Combine(folder, "Bramka"));
            using (var writer = new StreamWriter(Path.Combine(folder, "Bramka", name + ".xml.state")))
                new XmlSerializer(typeof(JpkReportState)).Serialize(writer, state);
        }

        static JpkReportState ReadState(JpkReportRecord record)
        {
            // Reads from the path the record names, so it checks the stored file and not the
            // record in memory.
            using (var reader = new StreamReader(record.GetStateFilePath()))
                return (JpkReportState)new XmlSerializer(typeof(JpkReportState)).Deserialize(reader);
        }

        /// <summary>As the send list does: the repository of the client's context, its folders loaded, then the list.</summary>
        List<JpkReportRecord> List(string module, string repository, out JpkFileRepository jpkRepository)
        {
            // Each call makes a new repository, as a new session would. The caller gets it back
            // through out, because the ids in the list refer to that instance's reading of the
            // files.
            jpkRepository = new JpkFileRepository(settingsService, new ClientContext(module, repository));
            JpkReportsPathCache.LoadPaths(module, repository, settingsService.ReadSettings());
            return jpkRepository.GetRecords().ToList();
        }

        [Fact]
        public void ListsTheReportsOfAModule_WithTheirStatesAndHeaders()
        {
            // fk and kd lie under the main folder and old lies outside it, so old only reaches the
            // list through the archival list and its own state file.
            string fk = Path.Combine(docs, "R1", "FK"), kd = Path.Combine(docs, "R2", "KD"), old = Path.Combine(root, "old");
            JpkVat(fk, "vat", "2018-01-01", 0, "1111111111");
            // This state sets no InternalState, and the listing expects Signed for it.
            State(fk, "vat", new JpkReportState { Module = "FK", Repository = "R1", Control = ControlType.CyclicJpkTransmission });
            // A JPK_V7M(2) file in a default namespace. Its NIP is in the etd namespace inside
            // OsobaFizyczna, and its period is given as Rok and Miesiac, which the listing must
            // turn into 1 March 2022.
            Write(fk, "v7", @"<JPK xmlns=""http://crd.gov.pl/wzor/2021/12/27/11148/"" xmlns:etd=""http://crd.gov.pl/xml/schematy/dziedzinowe/mf/2021/06/08/eD/DefinicjeTypy/"">
  <Naglowek><KodFormularza kodSystemowy=""JPK_V7M (2)"" wersjaSchemy=""1-0E"">JPK_VAT</KodFormularza><CelZlozenia poz=""P_7"">1</CelZlozenia><Rok>2022</Rok><Miesiac>3</Miesiac></Naglowek>
  <Podmiot1 rola=""Podatnik""><OsobaFizyczna><etd:NIP>2222222222</etd:NIP><etd:ImiePierwsze>Jan</etd:ImiePierwsze><etd:Nazwisko>Nowak</etd:Nazwisko></OsobaFizyczna></Podmiot1>
  <Ewidencja/>
</JPK>");
            // Repository "r1" is lower case, and the record must still be listed under R1.
            State(fk, "v7", new JpkReportState { Module = "FK", Repository = "r1", InternalState = JpkStatus.Accepted, ReferenceNumber = "ref-7", Code = 200 });
            File.WriteAllText(Path.Combine(fk, "v7.upo.xml"), "<Potwierdzenie/>");
            // notes has a KodFormularza but is no JPK document, and broken.xml is not well-formed
            // XML. Neither may be listed, nor may either stop the listing.
            Write(fk, "notes", "<Notatki><KodFormularza>JPK_VAT</KodFormularza></Notatki>");
            File.WriteAllText(Path.Combine(fk, "broken.xml"), "<JPK><Naglowek>");
            JpkVat(kd, "kd", "2018-01-01", 0, "1111111111");
            // kd belongs to KD in R2, so it stays out of the FK list.
            State(kd, "kd", new JpkReportState { Module = "KD", Repository = "R2" });
            // A folder used before and now switched off in the settings.
            JpkVat(old, "old", "2017-01-01", 0, "1111111111");
            State(old, "old", new JpkReportState { Module = "FK", Repository = "R1" });
            // The settings are saved after the tree, with old switched off by Active 0.
            Settings(new ArchivalPath { Path = old, Active = 0 });

            List<JpkReportRecord> records = List("FK", "R1", out _);

            // Only v7 and vat are listed: kd is another module, old is inactive, and notes and
            // broken are not reports.
            Assert.Equal(new[] { "v7", "vat" }, records.Select(r => r.FileName).OrderBy(n => n));
            // Every record must get its own id.
            Assert.Equal(records.Count, records.Select(r => r.Id).Distinct().Count());
            JpkReportRecord vat = records.Single(r => r.FileName == "vat"), v7 = records.Single(r => r.FileName == "v7");
            Assert.Equal(JpkStatus.Signed, vat.InternalState);
            Assert.Equal(ControlType.CyclicJpkTransmission, vat.Control);
            // vat's header gives sequence 0 from CelZlozenia, the taxpayer from Podmiot1, and no
            // natural person.
            Assert.Equal(("JPK_VAT", "JPK_VAT", new DateTime(2018, 1, 1), (short?)0, "1111111111", "Firma 1111111111", false),
                (vat.SystemCode, vat.FormCode, vat.FromDate, vat.Sequence, vat.TaxPayerNip, vat.TaxPayerName, vat.OsobaFizyczna));
            // v7 takes its state, reference number and code from its state file.
            Assert.Equal((JpkStatus.Accepted, "ref-7", (short)200), (v7.InternalState, v7.ReferenceNumber, v7.Code));
            Assert.Equal(("JPK_V7M", new DateTime(2022, 3, 1), "2222222222", "Jan Nowak", true),
                (v7.SystemCode, v7.FromDate, v7.TaxPayerNip, v7.TaxPayerName, v7.OsobaFizyczna));
            // GetFilePath joins the report's folder and its name with .xml.
            Assert.Equal(Path.Combine(fk, "v7.xml"), v7.GetFilePath());

            // The whole tree, for a client with no context; the switched-off folder comes back when it is active again.
            Assert.Equal(new[] { "kd", "v7", "vat" }, List("", "", out _).Select(r => r.FileName).OrderBy(n => n));
            SendJpkSettings settings = settingsService.ReadSettings();
            // Active is a number, 1 for on. Saving the changed settings is enough for the next
            // List to read old again.
            settings.DocumentsPathsArchivalList[0].Active = 1;
            settingsService.SaveSettings(settings);
            Assert.Contains("old", List("FK", "R1", out _).Select(r => r.FileName));
        }

        [Fact]
        public void RegistersANewReportFile_UnderTheClientsModule()
        {
            // elsewhere lies outside the main folder, so registering it must add a folder of its
            // own to the settings.
            string fk = Path.Combine(docs, "R1", "FK"), elsewhere = Path.Combine(root, "elsewhere");
            Settings();
            var jpkRepository = new JpkFileRepository(settingsService, new ClientContext("FK", "R1"));
            // SaveRecord takes the report's path and a control type, and writes the state with
            // module and repository taken from the client context.
            jpkRepository.SaveRecord(JpkVat(fk, "new", "2018-01-01", 0, "1111111111"), ControlType.OnRequestJpkTransmission);
            jpkRepository.SaveRecord(JpkVat(elsewhere, "other", "2018-01-01", 0, "1111111111"), ControlType.CyclicJpkTransmission);

            JpkReportState state = (JpkReportState)new XmlSerializer(typeof(JpkReportState)).Deserialize(File.OpenRead(Path.Combine(fk, "Bramka", "new.xml.state")));
            // A newly registered report starts as Signed with the control it was given.
            Assert.Equal(("FK", "R1", ControlType.OnRequestJpkTransmission, JpkStatus.Signed), (state.Module, state.Repository, state.Control, state.InternalState));
            // A folder under the main one is kept as the main folder, another one as itself.
            Assert.Equal(new[] { docs, elsewhere }.OrderBy(p => p, StringComparer.Ordinal),
                settingsService.ReadSettings().DocumentsPathsArchivalList.Where(a => a.Active == 1).Select(a => a.Path).OrderBy(p => p, StringComparer.Ordinal));
            // SaveRecord also puts the module folder into the path cache under FK and R1 at once,
            // without a LoadPaths call.
            Assert.Contains(fk, JpkReportsPathCache.Set.Get("FK", "R1"));

            // The next session lists both under the module.
            List<JpkReportRecord> records = List("FK", "R1", out _);
            // other lies outside the tree, so its module and repository can only come from the
            // state SaveRecord wrote. The file saved as on request keeps that control.
            Assert.Equal(new[] { "new", "other" }, records.Select(r => r.FileName).OrderBy(n => n));
            Assert.Equal(ControlType.OnRequestJpkTransmission, records.Single(r => r.FileName == "new").Control);
        }

        [Fact]
        public void DeletesAReport_WithItsStateAndUpo()
        {
            string fk = Path.Combine(docs, "R1", "FK");
            Settings();
            var jpkRepository = new JpkFileRepository(settingsService, new ClientContext("FK", "R1"));
            jpkRepository.SaveRecord(JpkVat(fk, "gone", "2018-01-01", 0, "1111111111"), ControlType.CyclicJpkTransmission);
            jpkRepository.SaveRecord(JpkVat(fk, "kept", "2018-02-01", 0, "1111111111"), ControlType.CyclicJpkTransmission);
            // The record comes from a fresh listing, and jpkRepository is replaced by the instance
            // that made it, whose ids RemoveRecord expects.
            JpkReportRecord gone = List("FK", "R1", out jpkRepository).Single(r => r.FileName == "gone");
            // The UPO is written where the record says it lives, so removal is checked on that
            // same path.
            File.WriteAllText(gone.GetUpoFilePath(), "<Potwierdzenie/>");

            jpkRepository.RemoveRecord(gone.Id);

            // All three files of the report must be gone.
            Assert.False(File.Exists(gone.GetFilePath()) || File.Exists(gone.GetStateFilePath()) || File.Exists(gone.GetUpoFilePath()));
            // kept remains, so removal touches only the record with that id.
            Assert.Equal(new[] { "kept" }, List("FK", "R1", out _).Select(r => r.FileName));
        }

        [Fact]
        public void StoresTheSendingStateAndUpo_AndReadsTheUpoBack()
        {
            string fk = Path.Combine(docs, "R1", "FK");
            Settings();
            // The report is registered through one repository and read back through the one List
            // returns.
            new JpkFileRepository(settingsService, new ClientContext("FK", "R1")).SaveRecord(JpkVat(fk, "sent", "2018-01-01", 0, "1111111111"), ControlType.CyclicJpkTransmission);
            JpkReportRecord record = List("FK", "R1", out JpkFileRepository jpkRepository).Single();

            // As the sender reports a file on its way, then the status answer with its UPO.
            jpkRepository.UpdateState(new JpkReportState(record) { InternalState = JpkStatus.Sending, ReferenceNumber = "ref-1", StartSendingDate = DateTime.Now });
            // After the Sending update, which carries the reference number and start time, the UPO
            // text is stored through the id form of UpdateState, which takes the status as a
            // short.
            string upo = "<Potwierdzenie><NumerReferencyjny>ref-1</NumerReferencyjny></Potwierdzenie>";
            jpkRepository.UpdateState(record.Id, (short)JpkStatus.Accepted, upo);
            // The state file read back already shows Accepted.
            Assert.Equal(JpkStatus.Accepted, ReadState(record).InternalState);
            // This state is built from the record as first listed and sets only a code and a
            // description. The reload still expects ref-1 and module FK.
            jpkRepository.UpdateState(new JpkReportState(record) { InternalState = JpkStatus.Accepted, Code = 200, Description = "Przetwarzanie zakończone" });

            JpkReportRecord reloaded = List("FK", "R1", out jpkRepository).Single();
            Assert.Equal((JpkStatus.Accepted, "ref-1", (short)200, "FK"), (reloaded.InternalState, reloaded.ReferenceNumber, reloaded.Code, reloaded.Module));
            // GetUpo returns the stored text, and an id with no record gives null.
            Assert.Equal(upo, jpkRepository.GetUpo(reloaded.Id));
            Assert.Null(jpkRepository.GetUpo(reloaded.Id + 1));
        }

        [Fact]
        public void AReportWithNoStateFileYet_TakesItsUpoAndState_AndStaysListedUnderTheModule()
        {
            string fk = Path.Combine(docs, "R1", "FK");
            Settings();
            // Registered with no control type: neither a state file nor its Bramka folder is written.
            var jpkRepository = new JpkFileRepository(settingsService, new ClientContext("FK", "R1"));
            jpkRepository.SaveRecord(JpkVat(fk, "new", "2018-01-01", 0, "1111111111"), ControlType.ControlTypeUndefined);
            Assert.False(Directory.Exists(Path.Combine(fk, "Bramka")));

            // The first file the repository read has id 0.
            jpkRepository.UpdateState(0, (short)JpkStatus.Accepted, "<Potwierdzenie/>");

            // Updating by id creates the missing state with module and repository from the
            // repository's client context, so the report is listed under FK and R1 as Accepted.
            JpkReportRecord listed = List("FK", "R1", out jpkRepository).Single();
            Assert.Equal((JpkStatus.Accepted, "FK", "R1"), (listed.InternalState, listed.Module, listed.Repository));
            Assert.Equal("<Potwierdzenie/>", jpkRepository.GetUpo(listed.Id));
        }

        [Fact]
        public void ASendQueuedOverAnHour_FailsOnReload_InItsOwnStateFile()
        {
            string fk = Path.Combine(docs, "R1", "FK");
            Settings();
            var jpkRepository = new JpkFileRepository(settingsService, new ClientContext("FK", "R1"));
            jpkRepository.SaveRecord(JpkVat(fk, "a", "2018-01-01", 0, "1111111111"), ControlType.CyclicJpkTransmission);
            jpkRepository.SaveRecord(JpkVat(fk, "b", "2018-02-01", 0, "1111111111"), ControlType.CyclicJpkTransmission);
            List<JpkReportRecord> records = List("FK", "R1", out jpkRepository);
            // Ids 0 and 1 follow the order in which the files were read, and the test relies on a
            // coming first.
            JpkReportRecord first = records.Single(r => r.Id == 0), second = records.Single(r => r.Id == 1);

            // The first is deleted, so the reload renumbers the second to 0; its send started two hours ago.
            jpkRepository.RemoveRecord(first.Id);
            // The state is built from second, so it is written to b's state file whatever id b has
            // after the removal.
            jpkRepository.UpdateState(new JpkReportState(second) { InternalState = JpkStatus.Sending, StartSendingDate = DateTime.Now.AddHours(-2) });
            // GetRecords reads the files again. A Sending state whose start is two hours old comes
            // back as ErrorWhileSending, and the check after it shows that status is written to
            // the state file too.
            JpkReportRecord reloaded = jpkRepository.GetRecords().Single();

            Assert.Equal(JpkStatus.ErrorWhileSending, reloaded.InternalState);
            Assert.Equal(JpkStatus.ErrorWhileSending, ReadState(second).InternalState);
            // first's state file went with its report.
            Assert.False(File.Exists(first.GetStateFilePath()));

            // A send started within the hour stays queued.
            jpkRepository.UpdateState(new JpkReportState(reloaded) { InternalState = JpkStatus.Sending, StartSendingDate = DateTime.Now.AddMinutes(-10) });
            // The test name puts the limit at an hour, and these checks bound it between ten
            // minutes and two hours.
            Assert.Equal(JpkStatus.Sending, jpkRepository.GetRecords().Single().InternalState);
        }

        [Fact]
        public void NextSequenceAndSequenceCheck_ForCorrections()
        {
            string fk = Path.Combine(docs, "R1", "FK");
            Settings();
            var jpkRepository = new JpkFileRepository(settingsService, new ClientContext("FK", "R1"));
            // july is the period that all the sequence questions below ask about.
            DateTime july = new DateTime(2019, 7, 1);
            // Five files: for July, sequences 0, 1 and 2 for one NIP and 0 for another; for
            // August, 4 for the first NIP.
            jpkRepository.SaveRecord(JpkVat(fk, "a0", "2019-07-01", 0, "3333333333"), ControlType.CyclicJpkTransmission);
            jpkRepository.SaveRecord(JpkVat(fk, "a1", "2019-07-01", 1, "3333333333"), ControlType.CyclicJpkTransmission);
            jpkRepository.SaveRecord(JpkVat(fk, "a2", "2019-07-01", 2, "3333333333"), ControlType.CyclicJpkTransmission);
            jpkRepository.SaveRecord(JpkVat(fk, "b0", "2019-07-01", 0, "4444444444"), ControlType.CyclicJpkTransmission);
            jpkRepository.SaveRecord(JpkVat(fk, "a-aug", "2019-08-01", 4, "3333333333"), ControlType.CyclicJpkTransmission);

            // A new session, as the parameters dialog asks through its module.
            jpkRepository = new JpkFileRepository(settingsService, new ClientContext("FK", "R1"));
            // GetNextSequence gives the highest sequence for that period, code and NIP, plus one:
            // 2 + 1 = 3 for the first NIP and 0 + 1 = 1 for the second. A null NIP looks at all
            // NIPs, so it also gives 3.
            Assert.Equal(3, jpkRepository.GetNextSequence(july, "JPK_VAT", "3333333333"));
            Assert.Equal(1, jpkRepository.GetNextSequence(july, "JPK_VAT", "4444444444"));
            Assert.Equal(3, jpkRepository.GetNextSequence(july, "JPK_VAT", null));
            // No file of that code, or none in September, gives 0, and August's 4 never counts for
            // July.
            Assert.Equal(0, jpkRepository.GetNextSequence(july, "JPK_FA", "3333333333"));
            Assert.Equal(0, jpkRepository.GetNextSequence(new DateTime(2019, 9, 1), "JPK_VAT", "3333333333"));
            // Sequence 2 exists for the first NIP but not for the second, and an empty NIP checks
            // all NIPs.
            Assert.True(jpkRepository.CheckExistsSequence(july, "JPK_VAT", 2, "3333333333"));
            Assert.False(jpkRepository.CheckExistsSequence(july, "JPK_VAT", 2, "4444444444"));
            Assert.True(jpkRepository.CheckExistsSequence(july, "JPK_VAT", 2, ""));
        }

        [Fact]
        public void CanExecute_ProbesWhetherFilesCanBeWrittenInAFolder()
        {
            var service = new CanExecuteService();
            // A file already in the folder lets the test check that the probe neither removes nor
            // overwrites it.
            File.WriteAllText(Path.Combine(docs, "test.txt"), "notatka");
            Assert.True(service.CanExecute(docs));
            // After CanExecute, only test.txt is in the folder, still with its own text.
            Assert.Equal(new[] { Path.Combine(docs, "test.txt") }, Directory.GetFileSystemEntries(docs));
            Assert.Equal("notatka", File.ReadAllText(Path.Combine(docs, "test.txt")));
            // /proc cannot be written and the gone folder does not exist, so both give false.
            Assert.False(service.CanExecute("/proc"));
            Assert.False(service.CanExecute(Path.Combine(root, "gone")));
        }

        [Fact]
        public void Settings_KeepTheFoldersUsed_AndCleanUpTheirList()
        {
            // Nothing has been saved yet, so there are no settings.
            Assert.Null(settingsService.ReadSettings());
            Settings();

            // Three paths are added. The one under the main folder is kept as docs itself, which
            // the lookup below finds. The other two are a folder a, and docs + "2", a sibling
            // whose name only starts like docs.
            settingsService.AddNewArchivalPath(Path.Combine(docs, "R1", "FK"));
            settingsService.AddNewArchivalPath(Path.Combine(root, "a"));
            settingsService.AddNewArchivalPath(docs + "2");
            SendJpkSettings settings = settingsService.ReadSettings();
            // The main folder is switched off, a folder under a is added as active, b is added as
            // inactive, and an authorization type is set, all saved together.
            settings.DocumentsPathsArchivalList.Single(p => p.Path == docs).Active = 0;
            settings.DocumentsPathsArchivalList.Add(new ArchivalPath { Path = Path.Combine(root, "a", "2020"), Active = 1 });
            settings.DocumentsPathsArchivalList.Add(new ArchivalPath { Path = Path.Combine(root, "b"), Active = 0 });
            settings.Authorization = AuthorizationType.AuthProfile;
            settingsService.SaveSettings(settings);
            // A folder is added under the now inactive main folder, and the cleaned list expects
            // docs active again.
            settingsService.AddNewArchivalPath(Path.Combine(docs, "2021"));

            // CleanupSettings gets settings just read, and the read after it shows its changes
            // saved.
            settingsService.CleanupSettings(settingsService.ReadSettings());

            settings = settingsService.ReadSettings();
            Assert.Equal(AuthorizationType.AuthProfile, settings.Authorization);
            // Compared as "Active Path" strings in ordinal order. The nested a/2020 is gone, b
            // stays inactive, docs2 stays apart from docs, and the authorization type survives the
            // cleanup.
            Assert.Equal(new[] { "1 " + Path.Combine(root, "a"), "1 " + docs, "1 " + docs + "2", "0 " + Path.Combine(root, "b") }.OrderBy(p => p, StringComparer.Ordinal),
                settings.DocumentsPathsArchivalList.Select(p => p.Active + " " + p.Path).OrderBy(p => p, StringComparer.Ordinal));
        }
    }
}
