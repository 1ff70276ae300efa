using System;
using System.Collections.Generic;

namespace PrilaDex.JPK.ApplicationLayer.Domain
{
    /// <summary>
    /// A named stretch of days, such as the month "2021-07".
    /// </summary>
    public class DatePeriod
    {
        public DatePeriod(string name, DateTime start, DateTime end)
        {
            Name = name;
            StartDate = start;
            EndDate = end;
        }

        public string Name { get; }

        public DateTime StartDate { get; }

        public DateTime EndDate { get; }

        public override string ToString()
        {
            return Name;
        }
    }

    public class HelpParams
    {
        /// <summary>
        /// The calling product line, such as "ERP".
        /// </summary>
        public string ProductLine { get; set; }
    }

    /// <summary>
    /// What a module hands to the parameters dialog: the output folder, the report kinds it offers
    /// (and one to preselect), the period the dates may take (an unbounded one for none) and the
    /// name of the system that writes the file.
    /// </summary>
    public class JpkParamsViewArgs
    {
        public string path;
        public ReportTypeToShow show;
        public DatePeriod period;
        public HelpParams helpParams;
        public ReportType type;
        public string systemName;
    }

    /// <summary>
    /// The parameters dialog's last choices, which the module keeps. DateType holds the JPK_FA
    /// date types as "FAS:(name); FAZ:(name)".
    /// </summary>
    public class ParamsViewSettings
    {
        public string DirectoryPath { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public bool IncludeBufferData { get; set; }
        public string SelectedAccountancyAccount { get; set; }
        public string SelectedTaxOffice { get; set; }
        public string SelectedBankAccountNumber { get; set; }
        public string DateType { get; set; }
        public ReportType SelectedReportType { get; set; }
        public List<string> SelectedInventories { get; set; }
        public ControlType SelectedControlType { get; set; }
        public bool Correction { get; set; }
        public short Sequence { get; set; }
        public int DeclarationId { get; set; }
        public string DeclarationName { get; set; }
        public bool IncludeDeclarationData { get; set; }
        public bool IncludeEvidenceData { get; set; }
        public string Telephone { get; set; }
        public string Email { get; set; }
    }

    /// <summary>
    /// A VAT declaration that a JPK_V7 file may carry.
    /// </summary>
    public class Declaration
    {
        /// <summary>
        /// The first day of the declaration's month.
        /// </summary>
        public DateTime Period { get; set; }
    }

    /// <summary>
    /// One JPK file to write: kind, period, tax office, folder and the kind's own choices.
    /// </summary>
    public class JpkExportParams
    {
        public ReportType Type { get; set; }
        public bool Bufor { get; set; }
        public bool Korekta { get; set; }
        public bool ShowGUI { get; set; }
        public DateTime DataOd { get; set; }
        public DateTime DataDo { get; set; }
        public string KodUrzedu { get; set; }
        public string Folder { get; set; }
        public string NazwaSystemu { get; set; }
        public string Magazyn { get; set; }
        public int MagazynId { get; set; }
        public string KontoRachunku { get; set; }
        public string NumerRachunku { get; set; }
        public string Waluta { get; set; }
        public ControlType ControlType { get; set; }
        public short NumerKolejny { get; set; }
        public DateType DateType { get; set; }
    }

    /// <summary>
    /// A JPK_V7 file to write: with the declaration part, the records part, the contact and the
    /// natural person's data.
    /// </summary>
    public class JpkV7ExportParams : JpkExportParams
    {
        public bool IncludeDeclarationData { get; set; }
        public bool IncludeEvidenceData { get; set; }
        public int DeclarationId { get; set; }
        public string DeclarationName { get; set; }
        public string Telephone { get; set; }
        public string Email { get; set; }
        public bool IsNaturalPerson { get; set; }
        public string NaturalPersonFirstName { get; set; }
        public string NaturalPersonSurname { get; set; }
        public DateTime NaturalPersonBirthDate { get; set; }
        public bool CutMPPAttribute { get; set; }
    }

    public class AnnounceAccountEventArgs : EventArgs
    {
        public string Account { get; set; }
    }

    public class SelectDeclarationEventArgs : EventArgs
    {
        public int DeclarationId { get; set; }
    }
}
