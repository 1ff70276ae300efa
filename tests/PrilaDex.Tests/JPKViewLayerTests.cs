using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PrilaDex.JPK.ApplicationLayer.Domain;
using PrilaDex.JPK.ApplicationLayer.Interface;
using PrilaDex.JPK.ViewLayer.ViewModels;
using Xunit;

namespace PrilaDex.Tests
{
    /// <summary>
    /// 025 PrilaDex.JPK.ViewLayer: the view-model logic that runs without WPF (Mono has none; a method
    /// that names a WPF type does not compile there): the parameters dialog's model as
    /// JpkParametersUIService builds it, over a module's attendant as the program hands it in, and the
    /// used-paths list saved through the settings service.
    /// </summary>
    public class JPKViewLayerTests : IDisposable
    {
        readonly string root = Path.Combine(Path.GetTempPath(), "vl-" + Guid.NewGuid().ToString("N"));

        public JPKViewLayerTests() { Directory.CreateDirectory(root); }

        public void Dispose() { Directory.Delete(root, true); }

        /// <summary>The module's side of the dialog: its lists, its stored choices, its sequence numbers.</summary>
        class Attendant : IJpkParametersAttendant
        {
            public ParamsViewSettings Saved = new ParamsViewSettings();
            public bool RecentSchema;
            public short NextSequence;
            public readonly List<string> Asked = new List<string>();

            public event EventHandler<AnnounceAccountEventArgs> AnnounceAccount;
            public event EventHandler<SelectDeclarationEventArgs> DeclarationSelected;

            public void Select(int declarationId) => DeclarationSelected?.Invoke(this, new SelectDeclarationEventArgs { DeclarationId = declarationId });
            public void Announce(string account) => AnnounceAccount?.Invoke(this, new AnnounceAccountEventArgs { Account = account });

            public bool UseRecentSchema() => RecentSchema;
            public IEnumerable<Tuple<string, string>> GetTaxOffices() => new[] { Tuple.Create("1471", "US Warszawa"), Tuple.Create("1206", "US Kraków") };
            public IEnumerable<string> GetBankAccountNumbers() => new[] { "PL61109010140000071219812874" };
            public IEnumerable<Tuple<int, string>> GetInventories() => new[] { Tuple.Create(1, "MAG"), Tuple.Create(2, "HURT") };
            public void SaveSettings(ParamsViewSettings settings) => Saved = settings;
            public ParamsViewSettings LoadSettings() => Saved;
            public bool CheckExistsSequence(DateTime fromDate, ReportType reportType, short sequence, bool creator) => false;

            public short GetNextSequence(DateTime fromDate, ReportType reportType, bool creator)
            {
                Asked.Add($"{fromDate:yyyy-MM-dd} {reportType} {creator}");
                return NextSequence;
            }

            public bool ValidateAccount(string account) => true;
            public IEnumerable<string> GetCurrencies(JpkExportParams exportParams) => new[] { "PLN" };
        }

        class Subject : IJpkSubjectRepository
        {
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

        class Declarations : Dictionary<int, Declaration>, IDeclarationRepository
        {
            public Declaration GetDeclaration(int id) => TryGetValue(id, out Declaration d) ? d : null;
        }

        /// <summary>The dialog as a module opens it: the kinds it offers, one to preselect, the months of a year.</summary>
        JpkParamsViewModel Dialog(ReportTypeToShow show, ReportType type, int year, Attendant attendant, IDeclarationRepository declarations = null)
        {
            var args = new JpkParamsViewArgs
            {
                path = root,
                show = show,
                type = type,
                period = new DatePeriod(year.ToString(), new DateTime(year, 1, 1), new DateTime(year + 1, 12, 31)),
                helpParams = new HelpParams { ProductLine = "ERP" },
                systemName = "Test"
            };
            return new JpkParamsViewModel(args, attendant, new Subject(), declarations);
        }

        static DatePeriod Month(JpkParamsViewModel model, string name) => model.DatePeriods.Single(p => p.Name == name);

        [Fact]
        public void Params_OfferTheKindsOfTheCallersGroups_AndAPreselectedKindTakesItsControlType()
        {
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
            Assert.Equal(ControlType.OnRequestJpkTransmission, model.SelectedControlType.Key);
        }

        [Fact]
        public void Params_LoadTheModulesLastChoices_FillingTheContactFromTheCompany()
        {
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
            model.LoadSettingsCommand.Execute(null);

            Assert.Equal(ReportType.JPK_V7M, model.SelectedReportType.Key);
            Assert.Equal("1206", model.SelectedTaxOffice.Item1);
            Assert.Equal(new[] { "HURT" }, model.SelectedInventories.Cast<Tuple<int, string>>().Select(i => i.Item2));
            // An account not in the module's list stays as typed text.
            Assert.Null(model.SelectedBankAccountNumber);
            Assert.Equal("DE89370400440532013000", model.BankAccountNumbersEditValue);
            Assert.Equal(ControlType.CyclicJpkTransmission, model.SelectedControlType.Key);
            Assert.Equal("2021-07", model.StartSelectedDatePeriod.Name);
            Assert.Equal(new DateTime(2021, 7, 31), model.EndDate);
            Assert.Equal(root, model.DirectoryPath);
            Assert.Equal("500100200", model.Telephone);
            Assert.Equal("jan@firma.example", model.Email);
            Assert.True(model.IsNaturalPerson);
            // A monthly JPK_V7 that corrects nothing carries both parts; from July 2021 without MPP.
            Assert.True(model.IncludeDeclarationData);
            Assert.True(model.IncludeEvidenceData);
            Assert.True(model.OmitMPP);

            attendant.Announce("201-1");
            Assert.Equal("201-1", model.SelectedAccountancyAccount);
        }

        [Fact]
        public void Params_ACorrectionTakesTheNextNumber_OnlyWhereTheSchemaOfThePeriodNumbersCorrections()
        {
            var attendant = new Attendant { NextSequence = 1204 };
            var model = Dialog(ReportTypeToShow.Creator, ReportType.JPK_VAT, 2017, attendant);
            model.LoadSettingsCommand.Execute(null);

            model.StartSelectedDatePeriod = Month(model, "2018-03");
            Assert.True(model.IsSequenceRequired());
            model.Correction = true;
            Assert.Equal((short)999, model.Sequence);
            Assert.Equal(new[] { "2018-03-01 JPK_VAT True" }, attendant.Asked);
            model.Correction = false;
            Assert.Equal((short)0, model.Sequence);

            // JPK_VAT(2) of 2017 says only "correction"; the module's recent schema numbers it all the same.
            model.StartSelectedDatePeriod = Month(model, "2017-05");
            Assert.False(model.IsSequenceRequired());
            model.Correction = true;
            Assert.Equal((short)1, model.Sequence);
            Assert.Single(attendant.Asked);

            attendant.RecentSchema = true;
            Assert.True(Dialog(ReportTypeToShow.Creator, ReportType.JPK_VAT, 2017, attendant).IsSequenceRequired());
        }

        [Fact]
        public void Params_QuarterlyV7_CarriesTheDeclarationInTheQuartersLastMonth_AndKeepsOnlyADeclarationOfItsQuarter()
        {
            var attendant = new Attendant();
            var declarations = new Declarations { [7] = new Declaration { Period = new DateTime(2021, 4, 1) } };
            var model = Dialog(ReportTypeToShow.Creator, ReportType.JPK_V7D, 2021, attendant, declarations);

            model.StartSelectedDatePeriod = Month(model, "2021-05");
            Assert.False(model.IncludeDeclarationData);
            model.StartSelectedDatePeriod = Month(model, "2021-06");
            Assert.True(model.IncludeDeclarationData);
            Assert.False(model.OmitMPP);

            attendant.Select(7);
            Assert.Equal(7, model.DeclarationId);
            Assert.Equal("Deklaracja VAT za 2021-04", model.DeclarationName);

            // Another period drops it; a declaration of another quarter is not taken.
            model.StartSelectedDatePeriod = Month(model, "2021-07");
            Assert.Equal(0, model.DeclarationId);
            Assert.True(model.OmitMPP);
            attendant.Select(7);
            Assert.Equal(0, model.DeclarationId);
            Assert.Null(model.DeclarationName);
        }

        [Fact]
        public void UsedPaths_SaveWritesTheEditedListThroughTheSettingsService()
        {
            var settingsService = new JpkSettingsService(Path.Combine(root, "cfg"));
            settingsService.SaveSettings(new SendJpkSettings
            {
                DocumentsPath = root,
                DocumentsPathsArchivalList = new List<ArchivalPath> { new ArchivalPath { Path = Path.Combine(root, "2020"), Active = 1 } }
            });
            var model = new UsedPathsViewModel(new JpkArchivalPathSettings(settingsService));

            model.UsedPathsList[0].Active = 0;
            Assert.Equal(1, settingsService.ReadSettings().DocumentsPathsArchivalList[0].Active);
            model.SaveCommand.Execute(null);
            Assert.Equal(0, settingsService.ReadSettings().DocumentsPathsArchivalList.Single().Active);
        }
    }
}
