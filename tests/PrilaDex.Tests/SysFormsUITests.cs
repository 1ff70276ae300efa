/*
 * Drives the Sys.Forms UI screens in-process and checks them: the migration wizard stepped page by
 * page, the DevExpress report preview, and screens that veto their form's closing. CloseModal is
 * the shared tool. It lets a call that opens a message box or preview run without a user, and it
 * returns the caption of what appeared. WizardDialog hosts the wizard in a shown form, keeps the
 * caption of any box that Initialize raised, and records whether Finish fired. Tests then type
 * into fields by control Name and press wizard buttons by their captions.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.XtraReports.UI;
using PrilaDex.Sys.Forms.UI;
using Xunit;

namespace PrilaDex.Tests
{
    [Collection("WinForms")]
    public class SysFormsUITests
    {
        /// <summary>
        /// Press matches buttons by exact Text, so these must equal the wizard's captions character
        /// for character, ampersand mnemonics included.
        /// </summary>
        const string Next = "&Dalej >", Back = "< &Wróć", Finish = "&Wykonaj";

        /// <summary>Runs what opens a modal window (a message box, a preview) and closes the window; returns its
        /// caption, or null when none opened.</summary>
        static string CloseModal(Action open)
        {
            // Stays null unless a tick finds a modal form, which is how callers tell that no box
            // appeared.
            string caption = null;
            // A WinForms timer ticks through the message loop on the UI thread. A modal dialog
            // pumps its own loop, so ticks keep firing while open() is blocked inside it.
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    // Only a modal form is taken, so WizardDialog's host form, shown modelessly,
                    // is never closed here.
                    var modal = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                    if (modal == null) return;
                    // If several modal forms open one after another, the caption of the last one
                    // closed is returned.
                    caption = modal.Text;
                    modal.Close();
                };
                timer.Start();
                // Runs synchronously; if nothing modal opens, it returns at once and caption stays
                // null.
                open();
            }
            return caption;
        }

        /// <summary>The migration wizard in a form, as the host shows it.</summary>
        sealed class WizardDialog : IDisposable
        {
            /// <summary>
            /// Owned by the dialog and disposed in Dispose, which also disposes the wizard control
            /// it holds.
            /// </summary>
            readonly Form form = new Form();

            public WizardDialog(string xml)
            {
                form.ClientSize = Wizard.Size;
                form.Controls.Add(Wizard);
                // Hooked before any button press, so PressFinish can check that the wizard really
                // raised FinishClick.
                Wizard.wizardControl1.FinishClick += (s, e) => Finished = true;
                // Initialize runs under CloseModal because XML it cannot read makes it show a box;
                // that box's caption becomes ParseError, and null means the XML was accepted.
                ParseError = CloseModal(() => Wizard.Initialize(xml));
                form.Show();
            }

            /// <summary>
            /// The property initializer runs before the constructor body, so Wizard exists when the
            /// constructor sizes and wires it.
            /// </summary>
            public MyMigrationWizardUserControl Wizard { get; } = new MyMigrationWizardUserControl { Dock = DockStyle.Fill };
            public string ParseError { get; }
            public bool Finished { get; private set; }
            public string Page { get { return Wizard.wizardControl1.SelectedPage.Text; } }

            public void Type(string field, string text)
            {
                // Find with true searches nested controls by Name; Single throws if the name is
                // missing or not unique.
                Wizard.Controls.Find(field, true).Single().Text = text;
            }

            /// <summary>Presses a wizard button; returns the caption of the box that a page check shows, or null.</summary>
            public string Press(string button)
            {
                // Clicks the one Button child of wizardControl1 whose Text matches. A page check
                // that refuses the move shows a box, and its caption comes back.
                return CloseModal(() => Wizard.wizardControl1.Controls.OfType<Button>().Single(b => b.Text == button).PerformClick());
            }

            public XElement PressFinish()
            {
                // Finish must pass its check and raise FinishClick before the result XML is read
                // and parsed.
                Assert.Null(Press(Finish));
                Assert.True(Finished);
                return XDocument.Parse(Wizard.GetFinishXml()).Root;
            }

            public void Dispose()
            {
                form.Dispose();
            }
        }

        [Fact]
        public void MigrationWizard_SteppedToTheEnd_ReturnsTheChoicesItWasGiven()
        {
            // Advanced is 1, so every page is visited; Password is tajne, which the backup page
            // compares with what is typed into textEdit5.
            const string xml = "<MyMigrationWizardData><Convert>1</Convert><Advanced>1</Advanced>"
                + "<Source><AppName>Mała Księgowość</AppName><Version>2015.1</Version></Source>"
                + "<MySQL><Move>1</Move><DataLocation>localhost:3306</DataLocation><Database>firma2015</Database></MySQL>"
                + "<Backup><Store>1</Store><File>/tmp/firma.zip</File><Password>tajne</Password></Backup></MyMigrationWizardData>";
            using (var dialog = new WizardDialog(xml))
            {
                Assert.Null(dialog.ParseError);
                Assert.Null(dialog.Press(Next));
                Assert.Equal("Kopia bezpieczeństwa", dialog.Page);
                // The backup page refuses Next unless textEdit5 matches textEdit4, as the
                // page-check test shows; typing tajne makes them agree.
                dialog.Type("textEdit5", "tajne");
                Assert.Null(dialog.Press(Next));
                Assert.Equal("Format bazy danych", dialog.Page);
                Assert.Null(dialog.Press(Next));
                Assert.Equal("Potwierdzenie", dialog.Page);

                // Compared as an unformatted string, so every element, its order and its value
                // must come back exactly as given.
                Assert.Equal(xml, dialog.PressFinish().ToString(SaveOptions.DisableFormatting));
            }
        }

        [Fact]
        public void MigrationWizard_TypicalGoesStraightToTheEnd_AndWritesNoDataItWasToldNotToUse()
        {
            // Advanced is 0 and Move and Store are 0, yet the location, database, file and
            // password are filled.
            const string xml = "<MyMigrationWizardData><Convert>1</Convert><Advanced>0</Advanced>"
                + "<Source><AppName>A</AppName><Version>1</Version></Source>"
                + "<MySQL><Move>0</Move><DataLocation>localhost:3306</DataLocation><Database>firma</Database></MySQL>"
                + "<Backup><Store>0</Store><File>/tmp/firma.zip</File><Password>tajne</Password></Backup></MyMigrationWizardData>";
            using (var dialog = new WizardDialog(xml))
            {
                // With Advanced 0, one Next jumps from the first page straight to the confirmation
                // page, and Back returns there.
                dialog.Press(Next);
                Assert.Equal("Potwierdzenie", dialog.Page);
                dialog.Press(Back);
                Assert.Equal("Konieczna konwersja danych", dialog.Page);
                dialog.Press(Next);

                XElement data = dialog.PressFinish();
                Assert.Equal("0", data.Element("Advanced").Value);
                // The values of MySQL's then Backup's children, joined by '|': Move 0,
                // DataLocation empty, Database empty, Store 0, File empty, Password empty give
                // 0|||0||. Data for disabled steps is blanked rather than echoed.
                Assert.Equal("0|||0||", string.Join("|", data.Element("MySQL").Elements().Concat(data.Element("Backup").Elements()).Select(e => e.Value)));
            }
        }

        [Fact]
        public void MigrationWizard_PageChecks_KeepTheUserOnThePage()
        {
            // This XML lacks the structure Initialize reads, so a box with this caption opens and
            // the dialog is disposed at once.
            using (var dialog = new WizardDialog("<MyMigrationWizardData><Convert>1</Convert><AppName>A</AppName></MyMigrationWizardData>"))
                Assert.Equal("Błąd parsowania XML", dialog.ParseError);

            // Without a conversion the data is always moved, so a database name is needed.
            using (var dialog = new WizardDialog("<MyMigrationWizardData><Convert>0</Convert><Advanced>1</Advanced></MyMigrationWizardData>"))
            {
                dialog.Press(Next);
                // Refused because no backup path is set yet; the box is captioned like the page,
                // and the page stays.
                Assert.Equal("Kopia bezpieczeństwa", dialog.Press(Next));
                Assert.Equal("Kopia bezpieczeństwa", dialog.Page);

                dialog.Wizard.SetCurBckpPath("/tmp/kopia.zip");
                dialog.Type("textEdit4", "tajne");
                dialog.Type("textEdit5", "inne");
                // A path is now set, but the two password fields differ, so the page still
                // refuses.
                Assert.Equal("Kopia bezpieczeństwa", dialog.Press(Next));
                Assert.Equal("Kopia bezpieczeństwa", dialog.Page);

                dialog.Type("textEdit5", "tajne");
                Assert.Null(dialog.Press(Next));
                // Next passes the backup page, but the database page refuses while the database
                // name is empty.
                Assert.Equal("Format bazy danych", dialog.Press(Next));
                Assert.Equal("Format bazy danych", dialog.Page);

                dialog.Wizard.GetDbNameTextEdit().Text = "firma";
                Assert.Null(dialog.Press(Next));
                Assert.Equal("firma", dialog.PressFinish().Element("MySQL").Element("Database").Value);
            }
        }

        [Fact]
        public void Report_PrintsTheContext_InAPreviewWithLockedToolbars()
        {
            // Context fields that the report prints; the expected texts below show how they are
            // laid out.
            var context = new DxReportContext
            {
                Firma = new FirmaInfo { Nazwa = "Firma Test", NIP = "111-222-33-44", AdresLinia1 = "ul. Polna 1", AdresLinia2 = "00-001 Warszawa" },
                Program = new ProgramInfo { Nazwa = "Księgowość", Wersja = "2016.1" },
                Raport = new RaportInfo { Nazwa = "Zestawienie obrotów" }
            };
            using (var report = new DxReport(null, context))
            {
                var tool = new DxReportPrintTool(report);
                // ShowPreviewDialog blocks while the preview is open; a non-null caption proves a
                // modal preview was opened and closed.
                Assert.NotNull(CloseModal(tool.ShowPreviewDialog));

                // Non-empty texts of all band controls in band order. NIP gets a "NIP: " prefix,
                // the two address lines are joined by a space, and program name and version follow
                // "Druk: ".
                var texts = report.Bands.SelectMany(b => b.Controls).Select(c => c.Text).Where(t => t != "");
                Assert.Equal(new[] { "NIP: 111-222-33-44", "ul. Polna 1 00-001 Warszawa", "Firma Test", "Strona: 1 z 1", "Druk: Księgowość 2016.1", "Zestawienie obrotów" }, texts);
                var bars = tool.PreviewForm.PrintBarManager;
                // The preview's toolbars must be locked: no quick customization, no moving bars
                // and no toolbar popup, and no bar drawn with a drag border.
                Assert.False(bars.AllowQuickCustomization || bars.AllowMoveBarOnToolbar || bars.AllowShowToolbarsPopup);
                Assert.All(bars.Bars, bar => Assert.False(bar.OptionsBar.DrawDragBorder));
            }
        }

        /// <summary>
        /// OnClosing lets the form close only when Allow is set and the base also agrees. OnClosed
        /// records the reason for CommonUITests to read through IVetoingScreen.
        /// </summary>
        class Screen : SysDevExpresControl, IVetoingScreen
        {
            public bool Allow { get; set; }
            public CloseReason? Closed { get; private set; }
            public override bool OnClosing(CloseReason closeReason) { return Allow && base.OnClosing(closeReason); }
            protected override bool OnClosed(CloseReason closeReason) { Closed = closeReason; return true; }
        }

        /// <summary>
        /// The same test screen built on SysUserControl, so both base classes go through the same
        /// closing check.
        /// </summary>
        class PlainScreen : SysUserControl, IVetoingScreen
        {
            public bool Allow { get; set; }
            public CloseReason? Closed { get; private set; }
            public override bool OnClosing(CloseReason closeReason) { return Allow && base.OnClosing(closeReason); }
            protected override bool OnClosed(CloseReason closeReason) { Closed = closeReason; return true; }
        }

        [Fact]
        public void Screen_VetoesItsFormsClosing_AndHoldsItsComponents()
        {
            var screen = new Screen();
            var plain = new PlainScreen();
            var component = new Component();
            // Added with a name, the component is kept under that key; plain.Add without a name
            // still counts in Components.
            screen.Add(component, "timer");
            plain.Add(new Component());
            Assert.Same(component, screen.Components["timer"]);
            Assert.Single(plain.Components);
            // Remove takes the component out again, leaving the collection empty.
            screen.Remove(component);
            Assert.Empty(screen.Components);

            CommonUITests.AssertScreenVetoesClosing(screen);
            CommonUITests.AssertScreenVetoesClosing(plain);
        }
    }
}
