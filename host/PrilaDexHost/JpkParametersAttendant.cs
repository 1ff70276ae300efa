using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using PrilaDex.JPK.ApplicationLayer.Domain;
using PrilaDex.JPK.ApplicationLayer.Helpers;
using PrilaDex.JPK.ApplicationLayer.Interface;

namespace PrilaDexHost
{
    /// <summary>
    /// The accounting module's side of the JPK parameters dialog, as the program hands it in: its
    /// tax offices, bank accounts, inventories and currencies (a few fixed ones here), the dialog's
    /// last choices kept in an XML file, and the sequence numbers of the company's files in the
    /// report repository. The host has no chart of accounts, so it announces no account; the
    /// declaration that the verb names is announced as the user's pick.
    /// </summary>
    class JpkParametersAttendant : IJpkParametersAttendant
    {
        readonly string settingsFile;
        readonly IJpkReportRepository repository;
        readonly string nip;

        public JpkParametersAttendant(string settingsFile, IJpkReportRepository repository, string nip)
        {
            this.settingsFile = settingsFile;
            this.repository = repository;
            this.nip = nip;
        }

        public event EventHandler<AnnounceAccountEventArgs> AnnounceAccount;

        public event EventHandler<SelectDeclarationEventArgs> DeclarationSelected;

        public void SelectDeclaration(int declarationId) => DeclarationSelected?.Invoke(this, new SelectDeclarationEventArgs { DeclarationId = declarationId });

        public bool UseRecentSchema() => false;

        public IEnumerable<Tuple<string, string>> GetTaxOffices() => new[]
        {
            Tuple.Create("1471", "Urząd Skarbowy Warszawa-Śródmieście"),
            Tuple.Create("1206", "Urząd Skarbowy Kraków-Krowodrza"),
            Tuple.Create("3021", "Urząd Skarbowy Poznań-Winogrady")
        };

        public IEnumerable<string> GetBankAccountNumbers() => new[] { "PL61109010140000071219812874" };

        public IEnumerable<Tuple<int, string>> GetInventories() => new[] { Tuple.Create(1, "MAG"), Tuple.Create(2, "HURT") };

        public void SaveSettings(ParamsViewSettings settings)
        {
            using (var stream = File.Create(settingsFile))
                new XmlSerializer(typeof(ParamsViewSettings)).Serialize(stream, settings);
        }

        public ParamsViewSettings LoadSettings()
        {
            if (!File.Exists(settingsFile))
                return new ParamsViewSettings();
            using (var stream = File.OpenRead(settingsFile))
                return (ParamsViewSettings)new XmlSerializer(typeof(ParamsViewSettings)).Deserialize(stream);
        }

        /// <summary>
        /// The form code of the files of a kind: JPK_V7 files are JPK_VAT forms.
        /// </summary>
        static string FormCode(ReportType reportType)
        {
            return reportType == ReportType.JPK_V7M || reportType == ReportType.JPK_V7D ? "JPK_VAT" : EnumHelper.GetSystemCode(reportType);
        }

        public bool CheckExistsSequence(DateTime fromDate, ReportType reportType, short sequence, bool creator)
        {
            return repository.CheckExistsSequence(fromDate, FormCode(reportType), sequence, nip);
        }

        public short GetNextSequence(DateTime fromDate, ReportType reportType, bool creator)
        {
            return repository.GetNextSequence(fromDate, FormCode(reportType), nip);
        }

        public bool ValidateAccount(string account) => !string.IsNullOrWhiteSpace(account);

        public IEnumerable<string> GetCurrencies(JpkExportParams exportParams) => new[] { "PLN" };
    }
}
