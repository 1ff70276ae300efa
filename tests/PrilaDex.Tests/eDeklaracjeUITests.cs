/*
 * These tests drive the e-declaration screens end to end. Each test writes declaration XML into
 * its own folder and adds or attaches it to the store under one repository and module. It then
 * opens the list or detail form through the dialog helper, whose handler acts on each form as it
 * appears. The last argument of each helper call selects the forms the test expects, and the test
 * asserts that the unexpected list stays empty. Tests that read the store's list first poll until
 * a load reports the wanted count.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using PrilaDex.eDeklaracje;
using PrilaDex.eDeklaracje.UI;
using PrilaDex.JPK.ApplicationLayer.Domain;
using Xunit;
using static PrilaDex.Tests.EDKCryptoTests;
using static PrilaDex.Tests.eDeklaracjeTests;

namespace PrilaDex.Tests
{
    /// <summary>
    /// The e-declarations screens (032's UI) as the program opens them: eDeklaracjeUI.ShowDeclarationList and
    /// ShowDeclaration over the store, answered as a user would.
    /// </summary>
    [Collection("e-declarations store")]
    public class eDeklaracjeUITests
    {
        const string Repo = "FIRMA1", Module = "FK";
        const string Person = "<OsobaFizyczna><NIP>5260000005</NIP><ImiePierwsze>JAN</ImiePierwsze><Nazwisko>KOWALSKI</Nazwisko><PESEL>80050112345</PESEL></OsobaFizyczna>";
        const string Company = "<OsobaNiefizyczna><NIP>1234563218</NIP><PelnaNazwa>FIRMA SP. Z O.O.</PelnaNazwa><REGON>123456785</REGON></OsobaNiefizyczna>";
        /// <summary>
        /// main is the store's own folder from the fixture. files is a fresh folder under the store
        /// root, so source files from different tests cannot collide.
        /// </summary>
        readonly string main, files;

        public eDeklaracjeUITests(EdkStore store)
        {
            main = store.NewMainFolder();
            // The "N" format gives 32 hex digits without hyphens, which makes a single plain
            // folder name.
            files = Directory.CreateDirectory(Path.Combine(store.Root, Guid.NewGuid().ToString("N"))).FullName;
        }

        /// <summary>A declaration of a taxpayer (Podmiot1 as Podatnik).</summary>
        string Declaration(string name, string taxpayer)
        {
            string file = Path.Combine(files, name + ".xml");
            // The form code is also the file name, so list rows and ShowDeclaration look it up by
            // that same name, such as "VAT-7".
            File.WriteAllText(file, "<Deklaracja xmlns=\"http://crd.gov.pl/wzor/2023/12/29/13064/\"><Naglowek><KodFormularza>" + name +
                "</KodFormularza><Rok>2024</Rok></Naglowek><Podmiot1 rola=\"Podatnik\">" + taxpayer + "</Podmiot1></Deklaracja>");
            return file;
        }

        /// <summary>
        /// The out value is dropped, and the test stops at once if the add is not reported as a
        /// success.
        /// </summary>
        void Add(string name, string taxpayer) => Assert.True(eDeklaracjeUI.AddDeclaration(Declaration(name, taxpayer), Repo, Module, out _).Success);

        /// <summary>The part finds the store's folders in the background: wait until a load lists them all.</summary>
        static void WaitForStore(int count)
        {
            var watch = Stopwatch.StartNew();
            var loader = new DeclarationLoader();
            var unexpected = new List<string>();
            // Each pass runs a fresh load with f => false, so any dialog the load raises is
            // recorded as unexpected. The loop stops once count is reached or after 10 seconds,
            // with no failure of its own on timeout. Sleep returns true only so it can sit in the
            // condition, pausing 100 ms between passes.
            do WithDialogs(() => { loader.LoadDeclarations(new ClientContext(Module, Repo), out _, out _, out _); return 0; }, null, unexpected, f => false);
            while ((loader.Declarations?.Length ?? 0) < count && watch.Elapsed.TotalSeconds < 10 && Sleep());
            Assert.Empty(unexpected);
        }

        static bool Sleep() { Thread.Sleep(100); return true; }

        /// <summary>
        /// Single throws unless exactly one tool-strip item carries this operation as its Tag.
        /// </summary>
        static ToolStripItem Operation(Form form, DeclarationOperationType operation) =>
            All(form).OfType<ToolStrip>().SelectMany(t => t.Items.Cast<ToolStripItem>()).Single(i => Equals(i.Tag, operation));

        /// <summary>
        /// Row texts are sorted, so the list view's own order does not affect comparisons.
        /// </summary>
        static string[] Rows(Form form) => All(form).OfType<ListView>().Single().Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(n => n).ToArray();

        [Fact]
        public void ShowDeclarationList_ListsTheStore_AndFiltersByTheFilterFormsNip()
        {
            Add("PIT-37", Person);
            Add("VAT-7", Company);
            WaitForStore(2);
            var rows = new List<string[]>();
            var unexpected = new List<string>();

            // BeginInvoke delays the reads until the list form's message loop runs. The Filter
            // click brings up the filter form, which the else branch fills in. The second read
            // comes after the click returns, and the test expects it to show the filtered rows.
            WithDialogs(() => { eDeklaracjeUI.ShowDeclarationList(null, Repo, Module); return 0; }, form =>
            {
                if (form is DeclarationsListForm)
                    form.BeginInvoke((Action)(() =>
                    {
                        rows.Add(Rows(form));
                        Operation(form, DeclarationOperationType.Filter).PerformClick();
                        rows.Add(Rows(form));
                        form.Close();
                    }));
                else
                {
                    // This is the company's NIP, so only VAT-7 should remain after the filter.
                    All(form).OfType<ComboBox>().Single(c => c.Name == "cbNip").Text = "1234563218";
                    Press(form, "OK");
                }
            }, unexpected, f => f is DeclarationsListForm || f is DeclarationFilterForm);

            Assert.Empty(unexpected);
            Assert.Equal(new[] { new[] { "PIT-37", "VAT-7" }, new[] { "VAT-7" } }, rows);
        }

        [Fact]
        public void AFilterByTaxpayerName_OrBySigner_KeepsOnlyTheirDeclarations()
        {
            Add("PIT-37", Person);
            Add("VAT-7", Company);
            // Signed elsewhere with the authorisation data of Anna Nowak, and attached with its side files.
            string file = Declaration("PIT-11", Person);
            string gate = Directory.CreateDirectory(Path.Combine(files, "Bramka")).FullName;
            // The signed side file is the declaration plus an authorisation block whose signer
            // differs from the taxpayer. It goes into the folder that is passed to
            // AttachDeclaration as the gate.
            File.WriteAllText(Path.Combine(gate, "PIT-11.xml.signed"), File.ReadAllText(file).Replace("</Deklaracja>",
                "<podp:DaneAutoryzujace xmlns:podp='http://e-deklaracje.mf.gov.pl/Repozytorium/Definicje/Podpis/'><podp:NIP>5260000005</podp:NIP>" +
                "<podp:ImiePierwsze>Anna</podp:ImiePierwsze><podp:Nazwisko>Nowak</podp:Nazwisko><podp:DataUrodzenia>1980-03-07</podp:DataUrodzenia>" +
                "<podp:Kwota>100</podp:Kwota></podp:DaneAutoryzujace></Deklaracja>"));
            Assert.True(eDeklaracjeUI.AttachDeclaration(file, gate, Repo, Module, out _).Success);
            WaitForStore(3);
            var loader = new DeclarationLoader();
            // A fresh loader supplies the declarations that the filters are matched against in
            // memory.
            WithDialogs(() => { loader.LoadDeclarations(new ClientContext(Module, Repo), out _, out _, out _); return 0; }, null, new List<string>(), f => false);

            // The test expects this lower-case name to match the upper-case PelnaNazwa written in
            // the file.
            Assert.Equal(new[] { "VAT-7" }, loader.Declarations.Where(new DeclarationFilter { TaxPayerName = "firma sp. z o.o." }.Match).Select(d => d.Name));
            // PIT-37 has the same taxpayer but no such signer, so only PIT-11 should match.
            Assert.Equal(new[] { "PIT-11" }, loader.Declarations.Where(new DeclarationFilter { SignedBy = "Anna Nowak" }.Match).Select(d => d.Name));
        }

        [Fact]
        public void ShowDeclaration_ShowsTheTaxpayerAndTheState()
        {
            // Signed, sent and confirmed elsewhere: attached with its side files.
            string file = Declaration("PIT-37", Person);
            string gate = Directory.CreateDirectory(Path.Combine(files, "Bramka")).FullName;
            // The status side file holds semicolon-separated fields. The test expects the form to
            // show the last two as "200 - Przyjęto".
            File.WriteAllText(Path.Combine(gate, "PIT-37.xml.status"), Repo + ";" + Module + ";2;200;Przyjęto");
            File.WriteAllText(Path.Combine(gate, "PIT-37.xml.signed"), File.ReadAllText(file));
            // The sent marker and the confirmation hold the same reference number.
            File.WriteAllText(Path.Combine(gate, "PIT-37.xml.sent"), "0123456789abcdef");
            File.WriteAllText(Path.Combine(gate, "PIT-37.upo.xml"), "<Potwierdzenie><NumerReferencyjny>0123456789abcdef</NumerReferencyjny></Potwierdzenie>");
            Assert.True(eDeklaracjeUI.AttachDeclaration(file, gate, Repo, Module, out _).Success);
            string[] taxpayer = null;
            string state = null;
            var unexpected = new List<string>();

            DeclarationStatus status = WithDialogs(() => eDeklaracjeUI.ShowDeclaration(null, "PIT-37", Repo, Module), form =>
            {
                // These are the person control's text boxes in control order, compared in full
                // against the expected array below.
                taxpayer = All(All(form).OfType<NaturalPersonControl>().Single()).OfType<TextBox>().Select(t => t.Text).ToArray();
                state = All(form).OfType<TextBox>().Single(t => t.Name == "txtStatus").Text;
                form.Close();
            }, unexpected, f => f is DeclarationForm);

            Assert.Empty(unexpected);
            Assert.Equal(new[] { "JAN", "KOWALSKI", "5260000005", "80050112345", "" }, taxpayer);
            Assert.Equal("200 - Przyjęto", state);
            // Attaching all four side files is expected to yield these four flags together.
            Assert.Equal(DeclarationStatus.Valid | DeclarationStatus.Signed | DeclarationStatus.Sent | DeclarationStatus.Confirmed, status);
        }

        [Fact]
        public void ShowDeclaration_DeletedInTheDetailsForm_ReportsDeleted()
        {
            Add("VAT-7", Company);
            var boxes = new List<string>();
            var unexpected = new List<string>();

            DeclarationStatus status = WithDialogs(() => eDeklaracjeUI.ShowDeclaration(null, "VAT-7", Repo, Module), form =>
            {
                if (form is DeclarationForm)
                    form.BeginInvoke((Action)(() => Operation(form, DeclarationOperationType.Delete).PerformClick()));
                else
                {
                    boxes.Add(form.Text);
                    Press(form, "Yes");
                }
            }, unexpected, f => true);

            Assert.Equal(new[] { "Usuń deklarację" }, boxes);
            Assert.Equal(DeclarationStatus.Deleted, status);
            // The declaration file must be gone from the store folder for this repository and
            // module.
            Assert.False(File.Exists(Path.Combine(main, Repo, Module, "VAT-7.xml")));
        }
    }
}
