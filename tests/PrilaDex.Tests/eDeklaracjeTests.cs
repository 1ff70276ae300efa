/*
 * Tests the e-declarations store through eDeklaracjeUI, DeclarationInFiles, DeclarationLoader and
 * DeclarationOperationInvoker over a temporary installation. EdkStore is a collection fixture: it
 * writes install.ini under a temp root, points APP_RUNING_PATH there, and restores and deletes
 * everything at the end. Each test instance calls NewMainFolder, so every test works in a fresh
 * main folder saved into the settings. Declarations are files validated against a small local
 * schema. Their state lives in side files in a Bramka folder (.status, .signed, .sent, .upo.xml),
 * which tests write to simulate a declaration's history before reading its status flags back.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using PrilaDex.EDK.Activation;
using PrilaDex.EDK.Definition;
using PrilaDex.eDeklaracje;
using PrilaDex.eDeklaracje.UI;
using PrilaDex.JPK.ApplicationLayer.Domain;
using Xunit;
using static PrilaDex.Tests.EDKCryptoTests;

namespace PrilaDex.Tests
{
    /// <summary>
    /// The e-declarations store's settings as an installation gives them: install.ini (read through the
    /// kernel32 stand-in from AppSymbols.APP_RUNING_PATH) names the settings folder and no database folder.
    /// The part keeps the settings path for the process, so every test of the store shares this one.
    /// </summary>
    public sealed class EdkStore : IDisposable
    {
        /// <summary>
        /// A unique folder per fixture; the N format gives 32 hex digits with no dashes, safe in a
        /// path.
        /// </summary>
        public readonly string Root = Path.Combine(Path.GetTempPath(), "edk-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Kept so Dispose can restore the process-wide value that the constructor overwrites.
        /// </summary>
        readonly string runningPath = AppSymbols.APP_RUNING_PATH;

        public EdkStore()
        {
            Directory.CreateDirectory(Root);
            // One EDK section whose AppSettings key names the config folder; SettingsFile shows
            // where the settings land under it.
            File.WriteAllText(Path.Combine(Root, "install.ini"), "[EDK]\r\nAppSettings=" + Path.Combine(Root, "config") + "\r\n");
            AppSymbols.APP_RUNING_PATH = Root;
        }

        public string SettingsFile => Path.Combine(Root, "config", "EDK", "EDKDPSET.xml");

        /// <summary>A new main folder in the settings, as the settings screen saves it.</summary>
        public string NewMainFolder()
        {
            // Also called in Dispose, so eDeklaracjeUI starts anew over the settings saved here
            // rather than what an earlier test left.
            eDeklaracjeUI.Deinitialize();
            string main = Path.Combine(Root, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(main);
            // The saved settings name main as the declarations folder; tests then find added files
            // under main/register/module.
            Assert.True(new DeclarationsSettings(main).Save());
            return main;
        }

        public void Dispose()
        {
            eDeklaracjeUI.Deinitialize();
            AppSymbols.APP_RUNING_PATH = runningPath;
            // Recursive delete of everything the tests made under Root, main folders and
            // declaration files included.
            Directory.Delete(Root, true);
        }
    }

    /// <summary>
    /// xUnit builds one EdkStore for all classes in this collection and runs those classes one at a
    /// time, which the shared APP_RUNING_PATH and settings file require.
    /// </summary>
    [CollectionDefinition("e-declarations store")]
    public class EdkStoreCollection : ICollectionFixture<EdkStore> { }

    [Collection("e-declarations store")]
    public class eDeklaracjeTests
    {
        /// <summary>
        /// Added declarations land in main/FIRMA1/FK, with their side files in its Bramka
        /// subfolder.
        /// </summary>
        internal const string Repo = "FIRMA1", Module = "FK";
        readonly EdkStore store;
        readonly string main, files;

        /// <summary>
        /// xUnit makes a new instance for every test, so each test gets its own main folder and
        /// files folder.
        /// </summary>
        public eDeklaracjeTests(EdkStore store)
        {
            this.store = store;
            main = store.NewMainFolder();
            files = Path.Combine(store.Root, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(files);
        }

        /// <summary>A declaration (EDKServiceSignatureTests') naming a schema in a local file by xsi:schemaLocation.</summary>
        internal string Declaration(string name, string nip = "5260000005", string schema = "deklaracja.xsd", string folder = null)
        {
            // Shared by the schema's targetNamespace and the declaration's root, so the schema
            // applies to it.
            const string ns = "http://crd.gov.pl/wzor/2023/12/29/13064/";
            // Rewritten on every call: Naglowek accepts anything unchecked, and Podmiot1 needs a
            // NIP of exactly ten digits.
            File.WriteAllText(Path.Combine(files, "deklaracja.xsd"),
                "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='" + ns + "' elementFormDefault='qualified'><xs:element name='Deklaracja'><xs:complexType><xs:sequence>" +
                "<xs:element name='Naglowek'><xs:complexType><xs:sequence><xs:any processContents='skip' maxOccurs='unbounded'/></xs:sequence></xs:complexType></xs:element>" +
                "<xs:element name='Podmiot1'><xs:complexType><xs:sequence><xs:element name='NIP'><xs:simpleType><xs:restriction base='xs:string'><xs:pattern value='\\d{10}'/></xs:restriction></xs:simpleType></xs:element></xs:sequence></xs:complexType></xs:element>" +
                "</xs:sequence></xs:complexType></xs:element></xs:schema>");
            string file = Path.Combine(folder ?? files, name + ".xml");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            // Adds an xsi:schemaLocation that pairs the namespace with the file URI of schema in
            // the files folder, so missing.xsd points at nothing. Every occurrence of the default
            // NIP is replaced.
            File.WriteAllText(file, EDKServiceSignatureTests.Declaration
                .Replace("<Deklaracja xmlns=\"" + ns + "\"", "<Deklaracja xmlns=\"" + ns + "\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:schemaLocation=\"" + ns + " " + new Uri(Path.Combine(files, schema)).AbsoluteUri + "\"")
                .Replace("5260000005", nip));
            return file;
        }

        internal string Add(string name)
        {
            // The id given back is the file name without .xml.
            Assert.True(eDeklaracjeUI.AddDeclaration(Declaration(name), Repo, Module, out string id).Success);
            Assert.Equal(name, id);
            return id;
        }

        static DeclarationStatus Status(string name)
        {
            // On failure the assertion shows the result's message.
            IResult result = eDeklaracjeUI.GetDeclarationStatus(name, Repo, Module, out DeclarationStatus status);
            Assert.True(result.Success, result.Message);
            return status;
        }

        /// <summary>
        /// A minimal confirmation; the reference number read back is NumerReferencyjny's text.
        /// </summary>
        const string Upo = "<Potwierdzenie><NumerReferencyjny>0123456789abcdef</NumerReferencyjny><DataWplyniecia>2024-01-15T10:00:00</DataWplyniecia></Potwierdzenie>";

        /// <summary>A declaration signed, sent and confirmed elsewhere, with its side files in a gate folder of its own.</summary>
        internal string Confirmed(string name, out string gate)
        {
            // Written under history, with its Bramka gate folder beside it, away from the main
            // folder.
            string file = Declaration(name, folder: Path.Combine(files, "history"));
            gate = Directory.CreateDirectory(Path.Combine(files, "history", "Bramka")).FullName;
            File.WriteAllText(Path.Combine(gate, name + ".xml.signed"), File.ReadAllText(file));
            File.WriteAllText(Path.Combine(gate, name + ".xml.sent"), "0123456789abcdef");
            // Register;module;number;code;text. The code and text are what the details screen
            // shows as "200 - Przyjęto".
            File.WriteAllText(Path.Combine(gate, name + ".xml.status"), Repo + ";" + Module + ";1;200;Przyjęto");
            File.WriteAllText(Path.Combine(gate, name + ".upo.xml"), Upo);
            return file;
        }

        [Fact]
        public void FirstInitialize_WithNoSettings_AsksAndWritesTheDefaults()
        {
            // Deinitialized with no settings file, so Initialize has to ask and write the
            // defaults.
            eDeklaracjeUI.Deinitialize();
            File.Delete(store.SettingsFile);
            string defaultMain = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "eDeklaracje");
            // Recorded so the finally block deletes the default folder only if this test created
            // it.
            bool existed = Directory.Exists(defaultMain);
            var asked = new List<string>();
            var unexpected = new List<string>();
            try
            {
                // The filter passes every form to the handler, which records the caption and
                // answers Yes; exactly one question is expected.
                IResult result = WithDialogs(() => eDeklaracjeUI.Initialize(Repo, Module), box =>
                {
                    asked.Add(box.Text);
                    Press(box, "Yes");
                }, unexpected, f => true);

                Assert.True(result.Success, result.Message);
                Assert.Equal(new[] { "e-Deklaracje" }, asked);
                IDeclarationsSettings settings = DeclarationsSettings.Load();
                Assert.Equal(defaultMain, settings.DeclarationsPath);
                // The defaults are the eDeklaracje folder under Personal and the GateOfficialJpk
                // gate, with a Bramka folder made inside.
                Assert.Equal(GateType.GateOfficialJpk, settings.Gate);
                Assert.True(File.Exists(store.SettingsFile));
                Assert.True(Directory.Exists(Path.Combine(defaultMain, "Bramka")));
            }
            finally
            {
                eDeklaracjeUI.Deinitialize();
                if (!existed && Directory.Exists(defaultMain)) Directory.Delete(defaultMain, true);
            }
        }

        [Fact]
        public void AddDeclaration_IsUnknown_UntilTheListsValidationMakesItValid()
        {
            string id = Add("VAT-7_2024_01");
            Assert.Equal(DeclarationStatus.Unknown, Status(id));
            // Adding alone leaves the status Unknown but already writes the status side file.
            Assert.True(File.Exists(Path.Combine(main, Repo, Module, "Bramka", id + ".xml.status")));

            var declaration = new DeclarationInFiles();
            Assert.True(declaration.GetInfo(id, Repo, Module).Success);
            var boxes = new List<string>();
            var unexpected = new List<string>();
            // Validates through the list's operation invoker; one box reports the result and is
            // answered OK, after which the status reads Valid.
            IResult result = WithDialogs(() => new DeclarationOperationInvoker().DoDeclarationOperation(null, DeclarationOperationType.Validate, new IDeclaration[] { declaration }, out _),
                box => { boxes.Add(box.Text); Press(box, "OK"); }, unexpected, f => true);

            Assert.True(result.Success, result.Message);
            Assert.Equal(new[] { "Weryfikacja deklaracji w bramce ministerstwa" }, boxes);
            Assert.Equal(DeclarationStatus.Valid, Status(id));
        }

        [Fact]
        public void Validate_AgainstTheLocalSchema_MarksAnInvalidDeclaration_AndOneWhoseSchemaIsMissing()
        {
            var invalid = new DeclarationInFiles();
            // Loaded by path alone. Letters in the NIP break the ten-digit pattern, and
            // missing.xsd leaves the other with no schema file.
            Assert.True(invalid.GetInfo(Declaration("NIP-letters", nip: "52600000AB")).Success);
            var noSchema = new DeclarationInFiles();
            Assert.True(noSchema.GetInfo(Declaration("no-schema", schema: "missing.xsd")).Success);

            // Validate succeeds as an operation even when the declaration fails; the outcome is in
            // Valid, StatusDescription and StatusCode.
            Assert.True(invalid.Validate().Success);
            Assert.True(noSchema.Validate().Success);

            Assert.False(invalid.Valid);
            Assert.Contains("NIP", invalid.StatusDescription);
            Assert.Equal((int)InternalDeclarationStatus.Invalid, invalid.StatusCode);
            Assert.False(noSchema.Valid);
        }

        [Fact]
        public void GetDeclarationReferenceNumber_ReadsTheUposSideFile()
        {
            string id = Add("PIT-37");
            // Before any .upo.xml exists, the call still succeeds and gives a null number.
            Assert.True(eDeklaracjeUI.GetDeclarationReferenceNumber(id, Repo, Module, out string none).Success);
            Assert.Null(none);

            File.WriteAllText(Path.Combine(main, Repo, Module, "Bramka", id + ".upo.xml"), Upo);
            Assert.True(eDeklaracjeUI.GetDeclarationReferenceNumber(id, Repo, Module, out string number).Success);
            Assert.Equal("0123456789abcdef", number);
        }

        [Fact]
        public void ADeclarationSignedWithAuthorisationData_ReadsItsAmountBack()
        {
            string file = Confirmed("PIT-37", out string gate);
            // The signed side file gets authorisation data with Kwota 1234.56, which
            // GetAutorizationData reads back as AmountOfIncome.
            File.WriteAllText(Path.Combine(gate, "PIT-37.xml.signed"), File.ReadAllText(file).Replace("</Deklaracja>",
                "<podp:DaneAutoryzujace xmlns:podp='http://e-deklaracje.mf.gov.pl/Repozytorium/Definicje/Podpis/'><podp:NIP>5260000005</podp:NIP>" +
                "<podp:ImiePierwsze>Jan</podp:ImiePierwsze><podp:Nazwisko>Kowalski</podp:Nazwisko><podp:DataUrodzenia>1980-03-07</podp:DataUrodzenia>" +
                "<podp:Kwota>1234.56</podp:Kwota></podp:DaneAutoryzujace></Deklaracja>"));
            // Attaching takes the side files from gate along with the declaration.
            Assert.True(eDeklaracjeUI.AttachDeclaration(file, gate, Repo, Module, out string id).Success);

            var declaration = new DeclarationInFiles();
            Assert.True(declaration.GetInfo(id, Repo, Module).Success);
            Assert.True(declaration.GetAutorizationData(out SAutorizationData data).Success);
            Assert.Equal(1234.56, data.AmountOfIncome);
        }

        [Fact]
        public void AttachDeclaration_CarriesItsHistory_TheUpoIncluded()
        {
            string file = Confirmed("VAT-UE", out string gate);

            Assert.True(eDeklaracjeUI.AttachDeclaration(file, gate, Repo, Module, out string id).Success);

            Assert.Equal("VAT-UE", id);
            // Status is a flags value; the side files of a confirmed declaration set all four
            // flags at once.
            Assert.Equal(DeclarationStatus.Valid | DeclarationStatus.Signed | DeclarationStatus.Sent | DeclarationStatus.Confirmed, Status(id));
            Assert.True(eDeklaracjeUI.GetDeclarationReferenceNumber(id, Repo, Module, out string number).Success);
            Assert.Equal("0123456789abcdef", number);
        }

        [Fact]
        public void DeclarationExists_ForAnAddedOne_NotForAnUnknownName()
        {
            string id = Add("CIT-8");

            Assert.True(eDeklaracjeUI.DeclarationExists(id, Repo, Module, out bool exists).Success);
            Assert.True(exists);
            // Lookup is per register: the same name under FIRMA2 succeeds and reports false.
            Assert.True(eDeklaracjeUI.DeclarationExists("CIT-8", "FIRMA2", Module, out bool elsewhere).Success);
            Assert.False(elsewhere);
        }

        [Fact]
        public void DeleteDeclaration_IsRefusedForAConfirmedOne_AndDoneForANewOne()
        {
            string file = Confirmed("VAT-7K", out string gate);
            Assert.True(eDeklaracjeUI.AttachDeclaration(file, gate, Repo, Module, out string confirmed).Success);
            string fresh = Add("VAT-7");

            IResult refused = eDeklaracjeUI.DeleteDeclaration(confirmed, Repo, Module);
            IResult done = eDeklaracjeUI.DeleteDeclaration(fresh, Repo, Module);

            // A declaration with a UPO cannot be deleted: Error is set, the message names it, and
            // its file stays.
            Assert.True(refused.Error);
            Assert.Equal("Nie można usunąć deklaracji VAT-7K, która została potwierdzona (UPO).", refused.Message);
            Assert.True(File.Exists(Path.Combine(main, Repo, Module, "VAT-7K.xml")));
            // A new one is deleted together with its status side file and is then no longer known.
            Assert.True(done.Success, done.Message);
            Assert.False(File.Exists(Path.Combine(main, Repo, Module, "VAT-7.xml")));
            Assert.False(File.Exists(Path.Combine(main, Repo, Module, "Bramka", "VAT-7.xml.status")));
            Assert.True(eDeklaracjeUI.DeclarationExists(fresh, Repo, Module, out bool exists).Success);
            Assert.False(exists);
        }

        /// <summary>
        /// The list of a register and module: one declaration copied into the store and one registered where it
        /// lies, in a folder whose name says nothing, found through its status file. The part loads the folders
        /// in the background, so the list is read until it holds both.
        /// </summary>
        [Fact]
        public void DeclarationLoader_ListsWhatWasAdded_InTheStoreAndInPlace()
        {
            Add("PIT-11");
            string inPlace = Declaration("PIT-4R", folder: Path.Combine(files, "elsewhere"));
            // The ClientContext overload registers the file where it lies and makes a Bramka
            // folder beside it, instead of copying it into the store.
            Assert.True(eDeklaracjeUI.AddDeclaration(inPlace, new ClientContext(Module, Repo), out string id).Success);
            Assert.Equal("PIT-4R", id);
            Assert.True(Directory.Exists(Path.Combine(files, "elsewhere", "Bramka")));

            var loader = new DeclarationLoader();
            List<string> repositories = null, modules = null;
            var unexpected = new List<string>();
            var watch = Stopwatch.StartNew();
            string[] names;
            // Reloads until both names appear or ten seconds pass. Sleep returns true so it can
            // sit in the condition, and short-circuiting means it pauses 100 ms only when another
            // round follows.
            do
            {
                // A failure to list would show a message box: it is closed and recorded.
                WithDialogs(() => { loader.LoadDeclarations(new ClientContext(Module, Repo), out repositories, out modules, out _); return 0; }, null, unexpected, f => false);
                // Declarations may still be null before the background load has run; it counts as
                // an empty list.
                names = (loader.Declarations ?? new IDeclaration[0]).Select(d => d.Name).OrderBy(n => n).ToArray();
            }
            while (names.Length < 2 && watch.Elapsed.TotalSeconds < 10 && Sleep());

            Assert.Empty(unexpected);
            Assert.Equal(new[] { "PIT-11", "PIT-4R" }, names);
            // Only the one register and module used here should be listed.
            Assert.Equal(new[] { Repo }, repositories);
            Assert.Equal(new[] { Module }, modules);
        }

        static bool Sleep() { Thread.Sleep(100); return true; }

        /// <summary>Mono's message box: its buttons are known by their text.</summary>
        internal static void Press(Form box, string button) => All(box).OfType<Button>().Single(b => b.Text == button).PerformClick();
    }
}
