using System;
using System.Collections.Generic;
using PrilaDex.JPK.ApplicationLayer.Domain;

namespace PrilaDex.JPK.ApplicationLayer.Interface
{
    /// <summary>
    /// The module's side of the parameters dialog: its lists, its stored choices, the sequence
    /// numbers of its reports, and the account and declaration that its user picks meanwhile.
    /// </summary>
    public interface IJpkParametersAttendant
    {
        event EventHandler<AnnounceAccountEventArgs> AnnounceAccount;

        event EventHandler<SelectDeclarationEventArgs> DeclarationSelected;

        bool UseRecentSchema();

        /// <summary>
        /// Code and name of each tax office.
        /// </summary>
        IEnumerable<Tuple<string, string>> GetTaxOffices();

        IEnumerable<string> GetBankAccountNumbers();

        /// <summary>
        /// Id and name of each inventory.
        /// </summary>
        IEnumerable<Tuple<int, string>> GetInventories();

        void SaveSettings(ParamsViewSettings settings);

        ParamsViewSettings LoadSettings();

        bool CheckExistsSequence(DateTime fromDate, ReportType reportType, short sequence, bool creator);

        short GetNextSequence(DateTime fromDate, ReportType reportType, bool creator);

        bool ValidateAccount(string account);

        IEnumerable<string> GetCurrencies(JpkExportParams exportParams);
    }
}
