/*
 * Runs the JPK view models without a window: each test builds a model over in-memory
 * implementations (an attendant, a subject repository, a declaration dictionary, a dialog service)
 * or over a settings service writing under a per-test temporary folder, then runs its commands and
 * checks its state and what was saved. Message boxes raised through the WPF placeholders are
 * recorded and answered from a queue the test fills beforehand, so every expected box needs
 * exactly one enqueued answer. Private members reached by reflection (the service's export list,
 * the send list's filters) are called the way the WPF controls would call them. The constructor
 * and Dispose swap the message hook, release any blocked send and delete the folder, so each test
 * starts from nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using DevExpress.Mvvm;
using PrilaDex.JPK.ApplicationLayer.Domain;
using PrilaDex.JPK.ApplicationLayer.Interface;
using PrilaDex.JPK.ApplicationLayer.Upload;
using PrilaDex.JPK.Infrastructure;
using PrilaDex.JPK.ViewLayer.Services;
using PrilaDex.JPK.ViewLayer.ViewModels;
using Xunit;
using static PrilaDex.Tests.JPKInfrastructureTests;

namespace PrilaDex.Tests
{
    /// <summary>
    /// 025 PrilaDex.JPK.ViewLayer: the view-model logic, without WPF: the parameters dialog's model as
    /// JpkParametersUIService builds it, over a module's attendant as the program hands it in, with its
    /// validation and the export list it leads to; the send list's filters on the repository's files;
    /// the settings pages and the used-paths list saved through the settings service. Mono has no WPF,
    /// and a method or class that names a WPF type does not load there: the WPF names these paths hold
    /// (message box, Visibility, Application, the control types of fields and commands) are given as
    /// placeholders (stubs/WpfPlaceholders), and the message boxes (DXMessageBox hands on to WPF's) are
    /// answered here. What takes a WPF control (the send list's commands take its grid, the service
    /// opens the dialog in one) is reached at the private member that the control's handler calls.
    /// </summary>
    public class JPKViewLayerTests : IDisposable, IAuthorizationDataProvider
    {
        /// <summary>
        /// xUnit creates one instance per test, so each test gets its own folder with a fresh GUID;
        /// Dispose deletes it recursively.
        /// </summary>
        readonly string root = Path.Combine(Path.GetTempPath(), "vl-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Field initializers run before the constructor body, so this captures the static hook as
        /// it was before the constructor replaces it, and Dispose puts it back.
        /// </summary>
        readonly Func<string, string, int, int, int> showBefore = WpfPlaceholders.Wpf.ShowMessage;
        /// <summary>
        /// Texts of every message box shown, in order; tests assert it is empty where no box may
        /// appear.
        /// </summary>
        readonly List<string> shown = new List<string>();
        /// <summary>
        /// Answers given as MessageBoxResult values cast to int; Dequeue throws
        /// InvalidOperationException when the queue is empty, which is how an unexpected box fails
        /// a test.
        /// </summary>
        readonly Queue<int> answers = new Queue<int>();
        /// <summary>
        /// Flags for reaching the private instance fields and methods of the service and the send
        /// list.
        /// </summary>
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// The static constructor runs once, before the first instance, so the placeholders are
        /// installed before any view-model type is touched.
        /// </summary>
        static JPKViewLayerTests() => WpfPlaceholders.Wpf.Install();

        public JPKViewLayerTests()
        {
            // The settings service, the repositories and the dialog's output folder all write
            // below this folder.
            Directory.CreateDirectory(root);
            // The user reads each message box and answers it as the test says; an unexpected one fails.
            WpfPlaceholders.Wpf.ShowMessage = (text, caption, button, image) =>
            {
                shown.Add(text);
                // The answer is taken in the order the boxes appear, so tests enqueue right before
                // the call that raises a box.
                return answers.Dequeue();
            };
        }

        public void Dispose()
        {
            // Restores the hook captured by the field initializer so a later test class sees the
            // earlier handler.
            WpfPlaceholders.Wpf.ShowMessage = showBefore;
            // Frees a send worker still blocked in CompleteAuthorizationData if a test ended
            // before releasing it; without this the worker would wait forever.
            released.Set();
            // Deletes recursively, including the settings and the state files written by the send
            // tests.
            Directory.Delete(root, true);
        }

        /// <summary>The module's side of the dialog: its lists, its stored choices, its sequence numbers.</summary>
        class Attendant : IJpkParametersAttendant
        {
            /// <summary>
            /// LoadSettings returns this same object and SaveSettings replaces it, so a test
            /// presets choices here and reads the saved ones after Generate; a SelectedReportType
            /// still at None shows nothing was saved.
            /// </summary>
            public ParamsViewSettings Saved = new ParamsViewSettings();
            /// <summary>
            /// Returned unchanged by UseRecentSchema and by CheckExistsSequence, whatever arguments
            /// those receive.
            /// </summary>
            public bool RecentSchema, SequenceExists;
            /// <summary>
            /// Returned for any export parameters; the export makes one set per currency for the
            /// kinds that ask.
            /// </summary>
            public string[] Currencies = { "PLN" };
            /// <summary>
            /// Returned by GetNextSequence for any date, kind and flag.
            /// </summary>
            public short NextSequence;
            /// <summary>
            /// Records each GetNextSequence and GetCurrencies call with its arguments, in call
            /// order, so tests can check whether and how the model asked.
            /// </summary>
            public readonly List<string> Asked = new List<string>();

            public event EventHandler<AnnounceAccountEventArgs> AnnounceAccount;
            public event EventHandler<SelectDeclarationEventArgs> DeclarationSelected;

            /// <summary>
            /// Raises the event the model listens to, as the module does when the user picks a
            /// declaration in its own window.
            /// </summary>
            public void Select(int declarationId) => DeclarationSelected?.Invoke(this, new SelectDeclarationEventArgs { DeclarationId = declarationId });
            /// <summary>
            /// Raises the account event, as the module does when the user picks an accountancy
            /// account.
            /// </summary>
            public void Announce(string account) => AnnounceAccount?.Invoke(this, new AnnounceAccountEventArgs { Account = account });

            public bool UseRecentSchema() => RecentSchema;
            /// <summary>
            /// The first office is "1471", which TaxOffices.First() picks in the tests below.
            /// </summary>
            public IEnumerable<Tuple<string, string>> GetTaxOffices() => new[] { Tuple.Create("1471", "US Warszawa"), Tuple.Create("1206", "US Kraków") };
            public IEnumerable<string> GetBankAccountNumbers() => new[] { "PL61109010140000071219812874" };
            /// <summary>
            /// A saved inventory name not found here is dropped when the choices are loaded.
            /// </summary>
            public IEnumerable<Tuple<int, string>> GetInventories() => new[] { Tuple.Create(1, "MAG"), Tuple.Create(2, "HURT") };
            public void SaveSettings(ParamsViewSettings settings) => Saved = settings;
            public ParamsViewSettings LoadSettings() => Saved;
            public bool CheckExistsSequence(DateTime fromDate, ReportType reportType, short sequence, bool creator) => SequenceExists;

            /// <summary>
            /// Records the date as yyyy-MM-dd, the kind and the creator flag, e.g. "2018-03-01
            /// JPK_VAT True".
            /// </summary>
            public short GetNextSequence(DateTime fromDate, ReportType reportType, bool creator)
            {
                Asked.Add($"{fromDate:yyyy-MM-dd} {reportType} {creator}");
                return NextSequence;
            }

            public bool ValidateAccount(string account) => true;
            public IEnumerable<string> GetCurrencies(JpkExportParams exportParams)
            {
                // The account is empty for kinds that have none, which gives the double space in
                // "currencies FAZ  ReceiptDate".
                Asked.Add($"currencies {exportParams.Type} {exportParams.KontoRachunku} {exportParams.DateType}");
                return Currencies;
            }
        }

        class Subject : IJpkSubjectRepository
        {
            /// <summary>
            /// Company data with a telephone and e-mail; the model uses them where the saved
            /// contact is blank, and the JPK_V7 export carries all these fields.
            /// </summary>
            public JpkSubjectData GetJpkSubjectData() => new JpkSubjectData
            {
                Telephone = "500100200",
                Email = "jan@firma.example",
                IsNaturalPerson = true,
                NaturalPersonFirstName = "Jan",
                NaturalPersonSurname = "Kowalski",
                NaturalPersonBirthDate = new DateTime(1970, 5, 1)
            };
        }

        /// <summary>
        /// A dictionary used as the declaration repository; an id not in it yields null.
        /// </summary>
        class Declarations : Dictionary<int, Declaration>, IDeclarationRepository
        {
            public Declaration GetDeclaration(int id) => TryGetValue(id, out Declaration d) ? d : null;
        }

        /// <summary>
        /// Kept from the last Dialog call so ExportList hands the service the same arguments the
        /// model was built with.
        /// </summary>
        JpkParamsViewArgs args;

        /// <summary>The dialog as a module opens it: the kinds it offers, one to preselect, the months of a year.</summary>
        JpkParamsViewModel Dialog(ReportTypeToShow show, ReportType type, int year, Attendant attendant, IDeclarationRepository declarations = null)
        {
            // The period runs from 1 January of the given year to 31 December of the next one; for
            // 2017 that is 2017-01-01 to 2018-12-31, which is why the month "2018-03" is offered
            // and an end date in 2023 is out of range for 2021.
            args = new JpkParamsViewArgs
            {
                path = root,
                show = show,
                type = type,
                period = new DatePeriod(year.ToString(), new DateTime(year, 1, 1), new DateTime(year + 1, 12, 31)),
                helpParams = new HelpParams { ProductLine = "ERP" },
                systemName = "Test"
            };
            // The declaration repository may be null; tests that select a declaration pass one.
            return new JpkParamsViewModel(args, attendant, new Subject(), declarations);
        }

        /// <summary>
        /// Single throws when no month or more than one has the name, so a month outside the period
        /// fails the test at once.
        /// </summary>
        static DatePeriod Month(JpkParamsViewModel model, string name) => model.DatePeriods.Single(p => p.Name == name);

        [Fact]
        public void Params_OfferTheKindsOfTheCallersGroups_AndAPreselectedKindTakesItsControlType()
        {
            // The group flags combine, and the kinds come in the order the model's dictionary
            // keeps them.
            var model = Dialog(ReportTypeToShow.Creator | ReportTypeToShow.ReportsCreator, ReportType.None, 2021, new Attendant());
            Assert.Equal(new[] { ReportType.JPK_VAT, ReportType.JPK_V7M, ReportType.JPK_V7D, ReportType.JPK_ST, ReportType.JPK_NST, ReportType.FASRA, ReportType.JPK_KR_PD },
                model.ReportTypes.Keys.ToArray());
            Assert.Equal(new[] { ReportType.FAS, ReportType.FAZ, ReportType.JPK_MAG },
                Dialog(ReportTypeToShow.DeclarationsEditor, ReportType.None, 2021, new Attendant()).ReportTypes.Keys.ToArray());

            // A kind outside the caller's group is not offered; one inside is the only one, and chosen.
            Assert.Empty(Dialog(ReportTypeToShow.DeclarationsEditor, ReportType.JPK_ST, 2021, new Attendant()).ReportTypes);
            model = Dialog(ReportTypeToShow.Creator, ReportType.JPK_ST, 2021, new Attendant());
            Assert.Equal(new[] { ReportType.JPK_ST }, model.ReportTypes.Keys.ToArray());
            Assert.Equal(ReportType.JPK_ST, model.SelectedReportType.Key);
            // The preselected kind sets the control type too, here to on-request transmission.
            Assert.Equal(ControlType.OnRequestJpkTransmission, model.SelectedControlType.Key);
        }

        [Fact]
        public void Params_LoadTheModulesLastChoices_FillingTheContactFromTheCompany()
        {
            // The saved choices include an inventory the module no longer lists, a foreign account
            // number, an empty telephone and a whitespace-only e-mail, to show how each is treated
            // on load.
            var attendant = new Attendant
            {
                Saved = new ParamsViewSettings
                {
                    SelectedReportType = ReportType.JPK_V7M,
                    SelectedTaxOffice = "1206",
                    SelectedInventories = new List<string> { "HURT", "closed down" },
                    SelectedBankAccountNumber = "DE89370400440532013000",
                    StartDate = new DateTime(2021, 7, 1),
                    Telephone = "",
                    Email = " "
                }
            };
            var model = Dialog(ReportTypeToShow.Creator, ReportType.None, 2021, attendant);
            // Loading reads the attendant's LoadSettings and applies each stored choice to the
            // model's lists.
            model.LoadSettingsCommand.Execute(null);

            Assert.Equal(ReportType.JPK_V7M, model.SelectedReportType.Key);
            Assert.Equal("1206", model.SelectedTaxOffice.Item1);
            // Only "HURT" matches an inventory the attendant lists; "closed down" is dropped.
            Assert.Equal(new[] { "HURT" }, model.SelectedInventories.Cast<Tuple<int, string>>().Select(i => i.Item2));
            // An account not in the module's list stays as typed text.
            Assert.Null(model.SelectedBankAccountNumber);
            Assert.Equal("DE89370400440532013000", model.BankAccountNumbersEditValue);
            // A saved JPK_V7M brings cyclic transmission as its control type.
            Assert.Equal(ControlType.CyclicJpkTransmission, model.SelectedControlType.Key);
            // The stored start date picks its month, and the end date follows as that month's last
            // day.
            Assert.Equal("2021-07", model.StartSelectedDatePeriod.Name);
            Assert.Equal(new DateTime(2021, 7, 31), model.EndDate);
            // The folder comes from the arguments' path, not from the saved choices.
            Assert.Equal(root, model.DirectoryPath);
            // The blank telephone and whitespace e-mail are replaced by the subject repository's
            // values.
            Assert.Equal("500100200", model.Telephone);
            Assert.Equal("jan@firma.example", model.Email);
            Assert.True(model.IsNaturalPerson);
            // A monthly JPK_V7 that corrects nothing carries both parts; from July 2021 without MPP.
            Assert.True(model.IncludeDeclarationData);
            Assert.True(model.IncludeEvidenceData);
            Assert.True(model.OmitMPP);

            // Announcing through the attendant's event reaches the model's account at once.
            attendant.Announce("201-1");
            Assert.Equal("201-1", model.SelectedAccountancyAccount);
        }

        [Fact]
        public void Params_ACorrectionTakesTheNextNumber_OnlyWhereTheSchemaOfThePeriodNumbersCorrections()
        {
            // The attendant offers 1204, yet the test expects the model to show 999 for the
            // correction.
            var attendant = new Attendant { NextSequence = 1204 };
            var model = Dialog(ReportTypeToShow.Creator, ReportType.JPK_VAT, 2017, attendant);
            model.LoadSettingsCommand.Execute(null);

            // March 2018 lies inside the two-year period opened for 2017.
            model.StartSelectedDatePeriod = Month(model, "2018-03");
            Assert.True(model.IsSequenceRequired());
            model.Correction = true;
            // Turning correction on asks the attendant once for the next number, with the first
            // day of the start month, the kind and creator true.
            Assert.Equal((short)999, model.Sequence);
            Assert.Equal(new[] { "2018-03-01 JPK_VAT True" }, attendant.Asked);
            model.Correction = false;
            // Turning correction off resets the number to 0.
            Assert.Equal((short)0, model.Sequence);

            // JPK_VAT(2) of 2017 says only "correction"; the module's recent schema numbers it all the same.
            model.StartSelectedDatePeriod = Month(model, "2017-05");
            // For May 2017 no number is required, and correction then gives 1 without asking the
            // attendant again, as the single entry in Asked shows.
            Assert.False(model.IsSequenceRequired());
            model.Correction = true;
            Assert.Equal((short)1, model.Sequence);
            Assert.Single(attendant.Asked);

            attendant.RecentSchema = true;
            // A fresh dialog over the same attendant reports a number as required once
            // UseRecentSchema returns true.
            Assert.True(Dialog(ReportTypeToShow.Creator, ReportType.JPK_VAT, 2017, attendant).IsSequenceRequired());
        }

        [Fact]
        public void Params_QuarterlyV7_CarriesTheDeclarationInTheQuartersLastMonth_AndKeepsOnlyADeclarationOfItsQuarter()
        {
            var attendant = new Attendant();
            // The declaration is for April 2021, the first month of the second quarter.
            var declarations = new Declarations { [7] = new Declaration { Period = new DateTime(2021, 4, 1) } };
            var model = Dialog(ReportTypeToShow.Creator, ReportType.JPK_V7D, 2021, attendant, declarations);

            // For the quarterly kind, declaration data is carried only in the quarter's last
            // month: not in May, but in June.
            model.StartSelectedDatePeriod = Month(model, "2021-05");
            Assert.False(model.IncludeDeclarationData);
            model.StartSelectedDatePeriod = Month(model, "2021-06");
            Assert.True(model.IncludeDeclarationData);
            // Before July 2021 the MPP attribute is kept, so OmitMPP is false.
            Assert.False(model.OmitMPP);

            attendant.Select(7);
            Assert.Equal(7, model.DeclarationId);
            // The declaration's name is built from its period month.
            Assert.Equal("Deklaracja VAT za 2021-04", model.DeclarationName);

            // Another period drops it; a declaration of another quarter is not taken.
            model.StartSelectedDatePeriod = Month(model, "2021-07");
            // Moving to July clears the chosen declaration and turns OmitMPP on.
            Assert.Equal(0, model.DeclarationId);
            Assert.True(model.OmitMPP);
            // A declaration of the second quarter is refused while the period is in the third,
            // leaving id and name empty.
            attendant.Select(7);
            Assert.Equal(0, model.DeclarationId);
            Assert.Null(model.DeclarationName);
        }

        [Fact]
        public void UsedPaths_SaveWritesTheEditedListThroughTheSettingsService()
        {
            // The settings live under "cfg" in the test folder, separate from the documents.
            var settingsService = new JpkSettingsService(Path.Combine(root, "cfg"));
            settingsService.SaveSettings(new SendJpkSettings
            {
                DocumentsPath = root,
                DocumentsPathsArchivalList = new List<ArchivalPath> { new ArchivalPath { Path = Path.Combine(root, "2020"), Active = 1 } }
            });
            var model = new UsedPathsViewModel(new JpkArchivalPathSettings(settingsService));

            // Edits in the list are not written until Save; the stored value is still 1.
            model.UsedPathsList[0].Active = 0;
            Assert.Equal(1, settingsService.ReadSettings().DocumentsPathsArchivalList[0].Active);
            model.SaveCommand.Execute(null);
            // Save writes the whole edited list back through the settings service.
            Assert.Equal(0, settingsService.ReadSettings().DocumentsPathsArchivalList.Single().Active);
        }

        /// <summary>"Generuj" of the dialog's control: the choices are validated and saved; the control closes when valid.</summary>
        static bool Generate(JpkParamsViewModel model)
        {
            // The save command validates first; IsValid is read afterwards to decide whether the
            // dialog would close.
            model.SaveSettingsCommand.Execute(null);
            return model.IsValid;
        }

        [Fact]
        public void Params_GenerateRefusesMissingFields_AndSavesTheChoicesOnceComplete()
        {
            var attendant = new Attendant();
            var model = Dialog(ReportTypeToShow.ReportsCreator, ReportType.JPK_KR_PD, 2021, attendant);
            model.LoadSettingsCommand.Execute(null);

            // With no account, bank number or tax office, Generate fails and the indexer returns
            // one message per empty field.
            Assert.False(Generate(model));
            Assert.Equal("Konto księgowe nie może być puste", model[nameof(model.SelectedAccountancyAccount)]);
            Assert.Equal("Numer rachunku bankowego nie może być pusty", model[nameof(model.SelectedBankAccountNumber)]);
            Assert.Equal("Urząd Skarbowy nie może być pusty", model[nameof(model.SelectedTaxOffice)]);
            // Nothing reached the attendant: its saved kind is still the default.
            Assert.Equal(ReportType.None, attendant.Saved.SelectedReportType);

            model.SelectedAccountancyAccount = "201-1";
            // Typed text that is not an IBAN fails the format check.
            model.BankAccountNumbersEditValue = "12 1090 1014";
            model.SelectedTaxOffice = model.TaxOffices.First();
            // 31 January 2023 lies after the period's end on 31 December 2022.
            model.EndDate = new DateTime(2023, 1, 31);
            Assert.False(Generate(model));
            Assert.Equal("Wprowadź numer rachunku bankowego w formacie IBAN", model[nameof(model.SelectedBankAccountNumber)]);
            Assert.Equal("Data zakończenia jest poza zakresem wybranego roku finansowego", model[nameof(model.EndDate)]);

            model.BankAccountNumbersEditValue = "PL61109010140000071219812874";
            model.EndDate = new DateTime(2021, 12, 31);
            // Once both are valid Generate succeeds and the bank number's error is cleared.
            Assert.True(Generate(model));
            Assert.Null(model[nameof(model.SelectedBankAccountNumber)]);
            // The typed number is saved as the selected account number, with the first office
            // "1471".
            Assert.Equal((ReportType.JPK_KR_PD, "201-1", "PL61109010140000071219812874", "1471", new DateTime(2021, 12, 31)),
                (attendant.Saved.SelectedReportType, attendant.Saved.SelectedAccountancyAccount, attendant.Saved.SelectedBankAccountNumber,
                attendant.Saved.SelectedTaxOffice, attendant.Saved.EndDate));
            // Validation alone never raises a message box.
            Assert.Empty(shown);
        }

        [Fact]
        public void Params_GenerateAsksAboutMppAgainstThePeriodAndAboutAnExistingNumber_NoStopsIt()
        {
            var attendant = new Attendant();
            // Declarations for June and July 2021, so each month tested has one to select.
            var declarations = new Declarations { [6] = new Declaration { Period = new DateTime(2021, 6, 1) }, [7] = new Declaration { Period = new DateTime(2021, 7, 1) } };
            var model = Dialog(ReportTypeToShow.Creator, ReportType.JPK_V7M, 2021, attendant, declarations);
            model.LoadSettingsCommand.Execute(null);
            model.SelectedTaxOffice = model.TaxOffices.First();
            model.StartSelectedDatePeriod = Month(model, "2021-07");
            // Before a declaration is selected Generate fails with an error on
            // IncludeDeclarationData.
            Assert.False(Generate(model));
            Assert.Equal("Nie oznaczono, czy dokument JPK zawiera dane deklaracyjne.", model[nameof(model.IncludeDeclarationData)]);

            // From July 2021 the MPP attribute is left out: keeping it is asked about.
            attendant.Select(7);
            // In July the MPP attribute is left out by default; clearing OmitMPP makes Generate
            // ask, and answering No keeps the dialog open.
            model.OmitMPP = false;
            answers.Enqueue((int)MessageBoxResult.No);
            Assert.False(Generate(model));
            Assert.Contains("Parametr \"Pomijaj atrybut MPP\" nie został zaznaczony.", shown.Single());

            // Before, it is kept: leaving it out is asked about.
            model.StartSelectedDatePeriod = Month(model, "2021-06");
            attendant.Select(6);
            // In June the attribute is kept by default; setting OmitMPP makes Generate ask the
            // opposite question.
            model.OmitMPP = true;
            answers.Enqueue((int)MessageBoxResult.No);
            Assert.False(Generate(model));
            Assert.Contains("Parametr \"Pomijaj atrybut MPP\" został zaznaczony.", shown.Last());

            // A number the module already has for the period is asked about.
            model.StartSelectedDatePeriod = Month(model, "2021-07");
            attendant.Select(7);
            attendant.SequenceExists = true;
            answers.Enqueue((int)MessageBoxResult.No);
            Assert.False(Generate(model));
            // The question names the kind, the period and the number, here 0 because no correction
            // is set.
            Assert.StartsWith("Raport JPK_V7M za okres sprawozdawczy 2021-07\no numerze kolejnym 0 już istnieje.", shown.Last());
            Assert.Equal(ReportType.None, attendant.Saved.SelectedReportType);

            // Answering Yes lets Generate finish and save; four boxes in all: two MPP questions
            // and the number question twice.
            answers.Enqueue((int)MessageBoxResult.Yes);
            Assert.True(Generate(model));
            Assert.Equal((ReportType.JPK_V7M, 7, new DateTime(2021, 7, 1)), (attendant.Saved.SelectedReportType, attendant.Saved.DeclarationId, attendant.Saved.StartDate));
            Assert.Equal(4, shown.Count);
        }

        /// <summary>
        /// What the dialog's service hands the export when the dialog closes valid (its GetExportParamsList,
        /// called from the dialog control's Closed; the control is WPF's, so the model is handed to the service
        /// as the control leaves it).
        /// </summary>
        List<JpkExportParams> ExportList(JpkParamsViewModel model, Attendant attendant)
        {
            // The service is built with a null first argument; its model and view arguments are
            // set by reflection, as the dialog would leave them, before GetExportParamsList is
            // invoked; exceptions arrive wrapped in TargetInvocationException.
            var service = new JpkParametersUIService(null, attendant, new Subject());
            typeof(JpkParametersUIService).GetField("model", Private).SetValue(service, model);
            typeof(JpkParametersUIService).GetField("viewArgs", Private).SetValue(service, args);
            return (List<JpkExportParams>)typeof(JpkParametersUIService).GetMethod("GetExportParamsList", Private).Invoke(service, null);
        }

        [Fact]
        public void Params_TheExportGetsOneSetPerInventoryOrCurrency_AndJpkV7ItsDeclarationAndContact()
        {
            // Two currencies, so kinds that ask the attendant get two export sets.
            var attendant = new Attendant { Currencies = new[] { "PLN", "EUR" } };
            var model = Dialog(ReportTypeToShow.DeclarationsEditor, ReportType.JPK_MAG, 2021, attendant);
            model.StartDate = new DateTime(2021, 3, 1);
            model.SelectedTaxOffice = model.TaxOffices.First();
            // Selecting both inventories gives one set each, with the end date at the start
            // month's last day and the first tax office.
            model.SelectedInventories = model.Inventories.Cast<object>().ToList();
            Assert.Equal(new[] { "1 MAG 2021-03-01 2021-03-31 1471", "2 HURT 2021-03-01 2021-03-31 1471" },
                ExportList(model, attendant).Select(p => $"{p.MagazynId} {p.Magazyn} {p.DataOd:yyyy-MM-dd} {p.DataDo:yyyy-MM-dd} {p.KodUrzedu}"));

            model = Dialog(ReportTypeToShow.DeclarationsEditor, ReportType.FAZ, 2021, attendant);
            model.SelectedDateType = model.DateTypes.Single(d => d.Key == DateType.ReceiptDate);
            // The attendant is asked for currencies, yet the invoice kind still yields a single
            // set with an empty currency.
            var invoices = ExportList(model, attendant).Single();
            Assert.Equal((ReportType.FAZ, DateType.ReceiptDate, ""), (invoices.Type, invoices.DateType, invoices.Waluta));

            model = Dialog(ReportTypeToShow.ReportsCreator, ReportType.JPK_KR_PD, 2021, attendant);
            model.SelectedAccountancyAccount = "201-1";
            model.SelectedBankAccountNumber = "PL61109010140000071219812874";
            model.IncludeBufferData = true;
            // The accounting-books kind yields one set per currency, each with the account, the
            // bank number and the buffer flag.
            Assert.Equal(new[] { "PLN 201-1 PL61109010140000071219812874 True", "EUR 201-1 PL61109010140000071219812874 True" },
                ExportList(model, attendant).Select(p => $"{p.Waluta} {p.KontoRachunku} {p.NumerRachunku} {p.Bufor}"));
            // Asked shows only the two currency calls, in order; the JPK_VAT correction below does
            // not ask for a number.
            Assert.Equal(new[] { "currencies FAZ  ReceiptDate", "currencies JPK_KR_PD 201-1 None" }, attendant.Asked);

            model = Dialog(ReportTypeToShow.Creator, ReportType.JPK_VAT, 2021, attendant);
            model.StartSelectedDatePeriod = Month(model, "2021-02");
            model.Correction = true;
            var vat = ExportList(model, attendant).Single();
            // A JPK_VAT gets the plain parameter type, not the JPK_V7 one.
            Assert.IsNotType<JpkV7ExportParams>(vat);
            // The correction number 1 comes without an attendant call; the system name and folder
            // come from the arguments.
            Assert.Equal((ReportType.JPK_VAT, true, (short)1, "Test", root, ControlType.CyclicJpkTransmission),
                (vat.Type, vat.Korekta, vat.NumerKolejny, vat.NazwaSystemu, vat.Folder, vat.ControlType));

            var declarations = new Declarations { [7] = new Declaration { Period = new DateTime(2021, 6, 1) } };
            model = Dialog(ReportTypeToShow.Creator, ReportType.JPK_V7D, 2021, attendant, declarations);
            model.LoadSettingsCommand.Execute(null);
            model.StartSelectedDatePeriod = Month(model, "2021-06");
            // The end month is set to August, but the export keeps only the start month: 1 to 30
            // June.
            model.EndSelectedDatePeriod = Month(model, "2021-08");
            attendant.Select(7);
            var v7 = (JpkV7ExportParams)ExportList(model, attendant).Single();
            Assert.Equal((new DateTime(2021, 6, 1), new DateTime(2021, 6, 30), true, 7, "Deklaracja VAT za 2021-06", true, false),
                (v7.DataOd, v7.DataDo, v7.IncludeDeclarationData, v7.DeclarationId, v7.DeclarationName, v7.IncludeEvidenceData, v7.CutMPPAttribute));
            // The contact fields come from the subject repository.
            Assert.Equal(("500100200", "jan@firma.example", true, "Jan", "Kowalski", new DateTime(1970, 5, 1)),
                (v7.Telephone, v7.Email, v7.IsNaturalPerson, v7.NaturalPersonFirstName, v7.NaturalPersonSurname, v7.NaturalPersonBirthDate));
        }

        /// <summary>The send list's dialogs as its view registers them: each question answered, with or without "don't ask again".</summary>
        class Dialogs : IDialogService, IMessageBoxService
        {
            /// <summary>
            /// Every question and message shown, in order.
            /// </summary>
            public readonly List<string> Shown = new List<string>();
            /// <summary>
            /// Stop picks the cancelling command; DontAskAgain ticks the question's check box
            /// before it returns.
            /// </summary>
            public bool Stop, DontAskAgain;

            public UICommand ShowDialog(IEnumerable<UICommand> dialogCommands, string title, object viewModel)
            {
                var question = (MessageBoxViewModel)viewModel;
                Shown.Add(question.Message);
                question.IsChecked = DontAskAgain;
                // Single throws unless exactly one command matches, so each question must offer
                // one cancelling and one other command.
                return dialogCommands.Single(c => c.IsCancel == Stop);
            }

            public MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult)
            {
                Shown.Add(messageBoxText);
                // A plain message box is always acknowledged with OK.
                return MessageBoxResult.OK;
            }
        }

        /// <summary>
        /// entered signals that a send reached the authorisation step; released holds it there
        /// until the test or Dispose sets it.
        /// </summary>
        readonly ManualResetEventSlim entered = new ManualResetEventSlim(), released = new ManualResetEventSlim();

        /// <summary>The user is asked for a file's authorisation data, and keeps the file (queued) until released; then leaves it out.</summary>
        public bool? CompleteAuthorizationData(string purpose, IAuthorizationData authorizationData)
        {
            // The SendManager receives this instance as its provider and calls here from its
            // worker, so the file stays in its queue while this waits.
            entered.Set();
            released.Wait();
            // False declines the authorisation data, so the file is left out once released.
            return false;
        }

        /// <summary>
        /// The send list over the repository of the main folder, as the program opens it, its files loaded by
        /// Refresh; the filters that its Send runs on the grid's selected files, which are all of them here.
        /// </summary>
        SendJpkViewModel SendList(SendManager manager, JpkSettingsService settings, Dialogs dialogs)
        {
            // The documents path points at the "JPK" folder under the test root, where the send
            // tests place their files.
            settings.SaveSettings(new SendJpkSettings { DocumentsPath = Path.Combine(root, "JPK"), GateType = GateType.GateTest });
            // The last constructor argument is null; the message box service is registered
            // afterwards under the name the view uses.
            var list = new SendJpkViewModel(new JpkFileRepository(settings), manager, settings, new CanExecuteService(), null);
            ((ISupportServices)list).ServiceContainer.RegisterService("MessageBoxService", dialogs);
            // Refresh loads asynchronously, so this polls up to 100 times 50 ms, five seconds,
            // until the list is idle and has records; on timeout the assertions fail later.
            list.RefreshCommand.Execute(null);
            for (int i = 0; i < 100 && (list.IsBusy || list.JpkRecords.Count == 0); i++)
                Thread.Sleep(50);
            return list;
        }

        static string[] Filter(SendJpkViewModel list, string filter, params object[] arguments)
        {
            // Sorting by file name makes the results comparable with fixed arrays.
            var records = list.JpkRecords.OrderBy(r => r.FileName).ToArray();
            var call = new object[] { new MessagesManager(), records }.Concat(arguments).ToArray();
            // The private filter takes a message manager, the records and any extra arguments;
            // Invoke copies by-ref arguments back into the array, so call[1] holds the records as
            // the filter left them.
            bool go = (bool)typeof(SendJpkViewModel).GetMethod(filter, Private).Invoke(list, call);
            // A false result means the user stopped the send, returned as null.
            return go ? ((JpkReportRecord[])call[1]).Select(r => r.FileName).ToArray() : null;
        }

        [Fact]
        public void SendList_LeavesOutFilesAlreadySent_AskingOnceWhenNotToAskAgain_AndStopsWhenTheUserDoes()
        {
            string folder = Path.Combine(root, "JPK", "R1", "FK");
            // One file per state; the start of sending five minutes ago is the same for all.
            foreach (var (name, state) in new[] { ("nowy", JpkStatus.Signed), ("odrzucony", JpkStatus.XsdErrors), ("przerwany", JpkStatus.ErrorWhileSending),
                ("przyjety", JpkStatus.Accepted), ("wyslany", JpkStatus.Sent), ("wysylany", JpkStatus.Sending) })
            {
                JpkVat(folder, name, "2018-01-01", 0, "1111111111");
                State(folder, name, new JpkReportState { InternalState = state, StartSendingDate = DateTime.Now.AddMinutes(-5) });
            }
            var settings = new JpkSettingsService(Path.Combine(root, "cfg"));
            var dialogs = new Dialogs();
            var list = SendList(new SendManager(settings, this), settings, dialogs);

            // Accepted, sent and sending files are left out, one question each; signed, rejected
            // and interrupted ones stay.
            Assert.Equal(new[] { "nowy", "odrzucony", "przerwany" }, Filter(list, "CheckIfNotSended"));
            Assert.Equal(new[] { "przyjety", "wyslany", "wysylany" }.Select(n => $"Plik JPK: '{n}'\nzostał już wysłany i zostanie pominięty.\n\nCzy kontynuować?"), dialogs.Shown);

            dialogs.Shown.Clear();
            // With the box ticked the first question is the only one, and the rest are left out
            // without asking.
            dialogs.DontAskAgain = true;
            Assert.Equal(3, Filter(list, "CheckIfNotSended").Length);
            Assert.Single(dialogs.Shown);

            dialogs.Stop = true;
            // Choosing the cancelling command stops the whole send.
            Assert.Null(Filter(list, "CheckIfNotSended"));
        }

        [Fact]
        public void SendList_LeavesOutFilesInAnotherOperation_AndFilesWhoseStateFolderCannotBeWritten()
        {
            foreach (string name in new[] { "a", "b" })
            {
                JpkVat(Path.Combine(root, "JPK", "R1", "FK"), "R1" + name, "2018-01-01", 0, "1111111111");
                JpkVat(Path.Combine(root, "JPK", "R2", "FK"), "R2" + name, "2018-01-01", 0, "1111111111");
            }
            // R1's state folder exists as a directory.
            Directory.CreateDirectory(Path.Combine(root, "JPK", "R1", "FK", "Bramka"));
            // The state files of R2's folder cannot be written: its Bramka is not a folder.
            File.WriteAllText(Path.Combine(root, "JPK", "R2", "FK", "Bramka"), "");
            var settings = new JpkSettingsService(Path.Combine(root, "cfg"));
            var manager = new SendManager(settings, this);
            var dialogs = new Dialogs();
            var list = SendList(manager, settings, dialogs);

            string unwritable = Path.Combine(root, "JPK", "R2", "FK", "Bramka");
            // R2's files are left out; the user is asked once, then told with a message box, both
            // recorded in Dialogs.
            Assert.Equal(new[] { "R1a", "R1b" }, Filter(list, "CheckRightsToFolders"));
            Assert.Equal(new[] { $"Brak uprawnień do zapisu pliku statusu w folderze '{unwritable}'.\n\nCzy kontynuować?",
                $"Brak uprawnień do zapisu pliku statusu w folderze '{unwritable}'." }, dialogs.Shown);

            // One file is being sent while the list sends again.
            JpkReportRecord sending = list.JpkRecords.Single(r => r.FileName == "R1b");
            // Sending R1b starts a worker that blocks in CompleteAuthorizationData, keeping R1b in
            // the manager's queue.
            manager.SendWithAuthorizationData(new[] { sending });
            // Waits up to ten seconds for the worker to reach the authorisation step.
            Assert.True(entered.Wait(TimeSpan.FromSeconds(10)));
            dialogs.Shown.Clear();
            // R1b is left out with one question; the other three pass.
            Assert.Equal(new[] { "R1a", "R2a", "R2b" }, Filter(list, "CheckIfNotInQueue"));
            Assert.Equal("Plik JPK: 'R1b'\njest w trakcie przetwarzania.\nKolejna operacja może być wywołana dopiero po jego zakończeniu. Plik ten zostanie pominięty.\n\nCzy kontynuować?",
                dialogs.Shown.Single());
            released.Set();
            // After release, polls up to five seconds until the manager no longer lists R1b as
            // queued.
            for (int i = 0; i < 100 && manager.IsJpkReportRecordInQueue(sending); i++)
                Thread.Sleep(50);
            // With the queue empty, all four files pass again.
            Assert.Equal(4, Filter(list, "CheckIfNotInQueue").Length);
        }

        /// <summary>A button of a settings page's dialog (its view model's DialogCommands); false when the page stays open.</summary>
        static bool Click(BaseSettingsViewModel page, string caption)
        {
            var args = new CancelEventArgs();
            // The command gets CancelEventArgs; a page that refuses to close sets Cancel.
            page.DialogCommands.Single(c => (string)c.Caption == caption).Command.Execute(args);
            return !args.Cancel;
        }

        [Fact]
        public void Settings_EachPageSavesItsChoiceThroughTheSettingsService_KeepingTheOthers()
        {
            var settings = new JpkSettingsService(Path.Combine(root, "cfg"));
            // Every field is set first so the test can show each page changes only its own choice.
            settings.SaveSettings(new SendJpkSettings { DocumentsPath = root, GateType = GateType.GateTest, ControlType = ControlType.CyclicJpkTransmission,
                StoreLocation = System.Security.Cryptography.X509Certificates.StoreLocation.CurrentUser,
                StoreName = System.Security.Cryptography.X509Certificates.StoreName.My,
                DocumentsPathsArchivalList = new List<ArchivalPath> { new ArchivalPath { Path = Path.Combine(root, "2020"), Active = 0 } } });

            var gate = new GateTypeSettingsViewModel(settings);
            gate.SelectedGateType = gate.GateTypes.Single(g => g.Key == GateType.GateOfficialJpk);
            // Each page writes its choice when its save button is clicked, and reports the dialog
            // may close.
            Assert.True(Click(gate, "Zapisz"));
            var control = new ControlTypeSettingsViewModel(settings);
            // A page reads the stored choice when built, here the cyclic control type saved above.
            Assert.Equal(ControlType.CyclicJpkTransmission, control.SelectedControlType.Key);
            control.SelectedControlType = control.ControlTypes.Single(c => c.Key == ControlType.OnRequestJpkTransmission);
            Assert.True(Click(control, "Zapisz"));
            var store = new CertificateStoreSettingsViewModel(settings);
            // Store location and name are chosen by their displayed keys and saved as the
            // certificate enums.
            store.SelectedStoreLocation = store.StoreLocations.Single(l => l.Key == "Lokalny komputer");
            store.SelectedStoreName = store.StoreNames.Single(n => n.Key == "Zaufane urzędy certyfikacji");
            Assert.True(Click(store, "Zapisz"));
            var sign = new JpkSignSettingsViewModel(settings);
            sign.SelectedAuthorization = sign.Authorizations.Single(a => a.Key == AuthorizationType.AuthProfile);
            Assert.True(Click(sign, "Zapisz"));

            SendJpkSettings saved = settings.ReadSettings();
            // Each page's choice survives the pages saved after it, and the documents path and
            // archival list stay untouched.
            Assert.Equal((GateType.GateOfficialJpk, ControlType.OnRequestJpkTransmission, AuthorizationType.AuthProfile, root, Path.Combine(root, "2020")),
                (saved.GateType, saved.ControlType, saved.Authorization, saved.DocumentsPath, saved.DocumentsPathsArchivalList.Single().Path));
            Assert.Equal((System.Security.Cryptography.X509Certificates.StoreLocation.LocalMachine, System.Security.Cryptography.X509Certificates.StoreName.Root),
                (saved.StoreLocation, saved.StoreName));
            // No page raised a message box.
            Assert.Empty(shown);
        }

        [Fact]
        public void Settings_TheOutputFolderMustBeAbsolute_AndAMissingOneIsCreatedAndSavedWhenTheUserAgrees()
        {
            var settings = new JpkSettingsService(Path.Combine(root, "cfg"));
            settings.SaveSettings(new SendJpkSettings { DocumentsPath = root });
            var folder = new JpkDirectorySettingsViewModel(settings);
            // The window's binding asks the page for the folder's error whenever it changes.
            folder.PropertyChanged += (s, e) => _ = folder[e.PropertyName];
            string missing = Path.Combine(root, "JPK 2021");

            // A relative path is refused with a format error and no box.
            folder.DocumentsPath = "JPK";
            Assert.False(Click(folder, "Zapisz"));
            Assert.Equal("Ścieżka ma niedozwolony format", folder["DocumentsPath"]);

            folder.DocumentsPath = missing;
            // For a folder that does not exist the page asks whether to create it; No keeps the
            // page open, creates nothing and saves nothing.
            answers.Enqueue((int)MessageBoxResult.No);
            Assert.False(Click(folder, "Zapisz"));
            Assert.Equal("Podany katalog nie istnieje", folder["DocumentsPath"]);
            Assert.False(Directory.Exists(missing));
            Assert.Equal(root, settings.ReadSettings().DocumentsPath);

            // Yes creates the folder and saves it as the documents path; the same question was
            // shown both times.
            answers.Enqueue((int)MessageBoxResult.Yes);
            Assert.True(Click(folder, "Zapisz"));
            Assert.True(Directory.Exists(missing));
            Assert.Equal(missing, settings.ReadSettings().DocumentsPath);
            Assert.Equal(Enumerable.Repeat("Podany katalog nie istnieje. Czy utworzyć katalog w podanej lokalizacji?", 2), shown);
        }
    }
}
