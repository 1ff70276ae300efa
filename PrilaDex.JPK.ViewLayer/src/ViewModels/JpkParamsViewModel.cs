/*
 * Holds and validates the parameters for generating one JPK report, bound to a WPF form through
 * INotifyPropertyChanged and IDataErrorInfo. The constructor builds the offered report types from
 * the ReportTypeToShow flags and an optional month range. LoadSettingsCommand then fills the form
 * from the settings the attendant stored. Property setters cascade into each other: a start date
 * snaps to its month period and sets the end date, and a report type change sets the control type,
 * date types and sequence. SaveSettingsCommand re-checks the declaration and runs Validate, which
 * queries the indexer for every public read/write property and may show confirmation boxes. Only
 * when that passes does it detach from the attendant's events and hand a ParamsViewSettings to the
 * attendant.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Forms;
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using PrilaDex.JPK.ApplicationLayer.Domain;
using PrilaDex.JPK.ApplicationLayer.Extensions;
using PrilaDex.JPK.ApplicationLayer.Helpers;
using PrilaDex.JPK.ApplicationLayer.Interface;
using PrilaDex.JPK.ApplicationLayer.Serializers;
using PrilaDex.JPK.ApplicationLayer.Serializers.Models;

namespace PrilaDex.JPK.ViewLayer.ViewModels
{
    public class JpkParamsViewModel : INotifyPropertyChanged, IDataErrorInfo
    {
        /// <summary>
        /// Cutoff used by IsItDurationOfMppLegalChange. A period whose start date is on or after
        /// this value counts as one where the MPP attribute is omitted. This drives both the
        /// automatic OmitMPP value and the confirmation boxes in Validate.
        /// </summary>
        private static DateTime OmitMPPLegalChangeStartDate = new DateTime(2021, 7, 1);

        /// <summary>
        /// Confirmation text that Validate shows for a JPK_V7M/JPK_V7D report with evidence data
        /// when the start date is at or after the cutoff but OmitMPP is false. Answering No makes
        /// validation fail.
        /// </summary>
        private static string WarningMPP =
            "W plikach JPK_V7 składanych za okres od 1 lipca 2021 nie należy wykazywać\r\n" +
            "atrybutu MPP, w związku ze zmianami wprowadzonymi do "+"\"Rozporządzenia\r\nw sprawie szczegółowego zakresu danych zawartych w deklaracjach\r\n" +
            "podatkowych i w ewidencji w zakresie podatku od towarów i usług\"." +
            "\r\n                            " +
            "\r\nParametr \"Pomijaj atrybut MPP\" nie został zaznaczony.\r\n" +
            "Czy kontynuować generowanie raportu?";
        /// <summary>
        /// Confirmation text for the opposite mismatch: the start date is before the cutoff while
        /// OmitMPP is true. Answering No makes validation fail.
        /// </summary>
        private static string WarningNoMPP =
            "W plikach JPK_V7 składanych za okres do 30 czerwca 2021 należy " +
            "\r\nwykazywać atrybut MPP, zgodnie z " + "\"Rozporządzeniem w sprawie" +
            "\r\nszczegółowego zakresu danych zawartych w deklaracjach podatkowych\r\n" +
            "i w ewidencji w zakresie podatku od towarów i usług\"." +
            "\r\n                           " +
            "\r\nParametr \"Pomijaj atrybut MPP\" został zaznaczony.\r\n" +
            "Czy kontynuować generowanie raportu?";

        /// <summary>
        /// Parameterless notification. It is forwarded from the attendant's own DeclarationSelected
        /// event before FetchDeclaration runs.
        /// </summary>
        public delegate void DeclarationSelectedEventHandler();
        /// <summary>
        /// Handlers run before FetchDeclaration, so DeclarationId and DeclarationName still hold
        /// the previous values when they are called.
        /// </summary>
        public event DeclarationSelectedEventHandler DeclarationSelected;

        /// <summary>
        /// The attendant supplies the lookup lists, settings persistence, sequence numbers and
        /// account validation. The setter only swaps the field; the event handlers attached in the
        /// constructor stay on the instance passed to the constructor.
        /// </summary>
        public IJpkParametersAttendant ParametersAttendant
        {
            get { return parametersAttendant; }
            set { parametersAttendant = value; }
        }

        /// <summary>
        /// Filled once by the constructor from the ReportTypeToShow flags. The key is the report
        /// enum and the value is its GetStringValue display text, which the SelectedReportType
        /// setter compares.
        /// </summary>
        public Dictionary<ReportType, string> ReportTypes
        {
            get { return reportTypes; }
            set { reportTypes = value; }
        }

        /// <summary>
        /// Loaded lazily: the first read after the field is null asks the attendant. Assigning null
        /// therefore makes the next read reload the list. The setter compares by reference.
        /// </summary>
        public IEnumerable<Tuple<string, string>> TaxOffices
        {
            get
            {
                if (taxOffices == null)
                    taxOffices = parametersAttendant.GetTaxOffices();
                return taxOffices;
            }
            set
            {
                if (taxOffices != value)
                {
                    taxOffices = value;
                    OnPropertyChanged(nameof(TaxOffices));
                }
            }
        }

        /// <summary>
        /// Same lazy pattern as TaxOffices. LoadSettingsCommandExecute reads this list to decide
        /// whether a saved account number is a list entry or free text.
        /// </summary>
        public IEnumerable<string> BankAccountNumbers
        {
            get
            {
                if (bankAccountNumbers == null)
                    bankAccountNumbers = parametersAttendant.GetBankAccountNumbers();
                return bankAccountNumbers;
            }
            set
            {
                if (bankAccountNumbers != value)
                {
                    bankAccountNumbers = value;
                    OnPropertyChanged(nameof(BankAccountNumbers));
                }
            }
        }

        /// <summary>
        /// Same lazy pattern. Items are (id, name) tuples, and only the name is saved and later
        /// matched when settings are loaded.
        /// </summary>
        public IEnumerable<Tuple<int, string>> Inventories
        {
            get
            {
                if (inventories == null)
                    inventories = parametersAttendant.GetInventories();
                return inventories;
            }
            set
            {
                if (inventories != value)
                {
                    inventories = value;
                    OnPropertyChanged(nameof(Inventories));
                }
            }
        }

        /// <summary>
        /// Month periods generated only when the constructor receives a complete range. Otherwise
        /// the list stays empty, FindDatePeriods always returns null, and the period selectors stay
        /// null.
        /// </summary>
        public List<DatePeriod> DatePeriods
        {
            get { return datePeriods; }
            set
            {
                if (datePeriods != value)
                {
                    datePeriods = value;
                    OnPropertyChanged(nameof(DatePeriods));
                }
            }
        }

        /// <summary>
        /// The same dictionary instance is cleared and refilled when the report type switches to
        /// FAS or FAZ. For any other type it keeps its previous contents. The setter raises no
        /// change notification.
        /// </summary>
        public Dictionary<DateType, string> DateTypes
        {
            get { return dateTypes; }
            set { dateTypes = value; }
        }

        public string DirectoryPath
        {
            get { return directoryPath; }
            set
            {
                if (directoryPath != value)
                {
                    directoryPath = value;
                    OnPropertyChanged(nameof(DirectoryPath));
                }
            }
        }

        /// <summary>
        /// Snaps the end date to the period containing it. Assigning EndSelectedDatePeriod sets
        /// EndDate back to that period's EndDate and re-enters this setter once. The second lookup
        /// finds the same instance, so the reference check stops the loop. Example: with generated
        /// periods, an end date on the 10th becomes the last day of that month. With no matching
        /// period the selector becomes null and the date is kept as typed.
        /// </summary>
        public DateTime EndDate
        {
            get { return endDate; }
            set
            {
                if (endDate != value)
                {
                    endDate = value;
                    EndSelectedDatePeriod = FindDatePeriods(endDate);
                    OnPropertyChanged(nameof(EndDate));
                }
            }
        }

        /// <summary>
        /// A start date change moves the end date to the last day of the same month and then
        /// selects the containing period. That selection can re-enter this setter with the period's
        /// first day, so the 20th becomes the 1st. Sequence and SelectedTaxOffice are re-announced
        /// afterwards because AdjustSequence and IsTaxOfficeRequired depend on the schema version
        /// read for startDate.
        /// </summary>
        public DateTime StartDate
        {
            get { return startDate; }
            set
            {
                if (startDate != value)
                {
                    startDate = value;
                    // A MinValue start is treated as empty and leaves the end date untouched.
                    if (startDate != DateTime.MinValue)
                        EndDate = startDate.GetLastDayOfMonth();
                    StartSelectedDatePeriod = FindDatePeriods(startDate);
                    OnPropertyChanged(nameof(StartDate));
                    // AdjustSequence runs after the new date is stored, because the JPK_VAT schema
                    // version it reads comes from startDate.
                    AdjustSequence();
                    OnPropertyChanged(nameof(Sequence));
                    OnPropertyChanged(nameof(SelectedTaxOffice));
                }
            }
        }

        public bool IncludeBufferData
        {
            get { return includeBufferData; }
            set
            {
                if (includeBufferData != value)
                {
                    includeBufferData = value;
                    OnPropertyChanged(nameof(IncludeBufferData));
                }
            }
        }

        public string SelectedAccountancyAccount
        {
            get { return selectedAccountancyAccount; }
            set
            {
                if (selectedAccountancyAccount != value)
                {
                    selectedAccountancyAccount = value;
                    OnPropertyChanged(nameof(SelectedAccountancyAccount));
                }
            }
        }

        public string SelectedBankAccountNumber
        {
            get { return selectedBankAccountNumber; }
            set
            {
                if (selectedBankAccountNumber != value)
                {
                    selectedBankAccountNumber = value;
                    OnPropertyChanged(nameof(SelectedBankAccountNumber));
                }
            }
        }

        /// <summary>
        /// Free text typed into the account box. The SelectedBankAccountNumber check accepts either
        /// this text or the selection, so it is re-announced here to refresh its error.
        /// </summary>
        public string BankAccountNumbersEditValue
        {
            get { return bankAccountNumbersEditValue; }
            set
            {
                if (bankAccountNumbersEditValue != value)
                {
                    bankAccountNumbersEditValue = value;
                    OnPropertyChanged(nameof(BankAccountNumbersEditValue));
                    // Re-raised so the bound control re-queries the indexer entry for
                    // SelectedBankAccountNumber.
                    OnPropertyChanged(nameof(SelectedBankAccountNumber));
                }
            }
        }

        /// <summary>
        /// Holds Tuple&lt;int, string&gt; items taken from Inventories, typed as object for the
        /// multi-select editor. SaveSettingsCommandExecute casts each item back to Tuple&lt;int,
        /// string&gt; and keeps Item2.
        /// </summary>
        public List<object> SelectedInventories
        {
            get { return selectedInventories; }
            set
            {
                if (selectedInventories != value)
                {
                    selectedInventories = value;
                    OnPropertyChanged(nameof(SelectedInventories));
                }
            }
        }

        /// <summary>
        /// Item1 is what gets saved and matched on load. The validation checks only that Item2 is
        /// not empty.
        /// </summary>
        public Tuple<string, string> SelectedTaxOffice
        {
            get { return selectedTaxOffice; }
            set
            {
                if (selectedTaxOffice != value)
                {
                    selectedTaxOffice = value;
                    OnPropertyChanged(nameof(SelectedTaxOffice));
                }
            }
        }

        /// <summary>
        /// Two-way link with StartDate: a non-null period sets StartDate to the period's first day,
        /// which may cascade into EndDate and EndSelectedDatePeriod. A null period leaves the dates
        /// alone. ProcessDependentProperties then runs, and for V7 types it clears the chosen
        /// declaration.
        /// </summary>
        public DatePeriod StartSelectedDatePeriod
        {
            get { return startSelectedDatePeriod; }
            set
            {
                if (startSelectedDatePeriod != value)
                {
                    startSelectedDatePeriod = value;
                    if (startSelectedDatePeriod != null)
                        StartDate = startSelectedDatePeriod.StartDate;
                    OnPropertyChanged(nameof(StartSelectedDatePeriod));
                    ProcessDependentProperties(nameof(StartSelectedDatePeriod));
                }
            }
        }

        /// <summary>
        /// Mirror of StartSelectedDatePeriod for the end date, but it has no dependent-property
        /// processing.
        /// </summary>
        public DatePeriod EndSelectedDatePeriod
        {
            get { return endSelectedDatePeriod; }
            set
            {
                if (endSelectedDatePeriod != value)
                {
                    endSelectedDatePeriod = value;
                    if (endSelectedDatePeriod != null)
                        EndDate = endSelectedDatePeriod.EndDate;
                    OnPropertyChanged(nameof(EndSelectedDatePeriod));
                }
            }
        }

        /// <summary>
        /// The change check compares display strings, not keys. Two default pairs, which both have
        /// a null Value, count as equal, so assigning a type missing from ReportTypes is a no-op.
        /// </summary>
        public KeyValuePair<ReportType, string> SelectedReportType
        {
            get { return selectedReportType; }
            set
            {
                if (selectedReportType.Value != value.Value)
                {
                    // The field is written before the cascades below, because SelectedDateType,
                    // AdjustSequence and ProcessDependentProperties all read the new
                    // selectedReportType.
                    selectedReportType = value;

                    // JPK_NST and JPK_ST take control type OnRequestJpkTransmission. Every other report
                    // type takes CyclicJpkTransmission.
                    if (selectedReportType.Key == ReportType.JPK_NST || selectedReportType.Key == ReportType.JPK_ST)
                        SelectedControlType = new KeyValuePair<ControlType, string>(ControlType.OnRequestJpkTransmission, ControlType.OnRequestJpkTransmission.GetStringValue());
                    else
                        SelectedControlType = new KeyValuePair<ControlType, string>(ControlType.CyclicJpkTransmission, ControlType.CyclicJpkTransmission.GetStringValue());

                    // Period-based types re-apply the selected periods' bounds, so dates left as
                    // arbitrary days by another type snap back to whole months. Setters skip
                    // values that are already equal.
                    if (selectedReportType.Key == ReportType.FASRA || selectedReportType.Key == ReportType.JPK_VAT
                        || selectedReportType.Key == ReportType.JPK_NST || selectedReportType.Key == ReportType.JPK_ST)
                    {
                        if (startSelectedDatePeriod != null)
                            StartDate = startSelectedDatePeriod.StartDate;
                        if (endSelectedDatePeriod != null)
                            EndDate = endSelectedDatePeriod.EndDate;
                    }

                    // FAS and FAZ each get their own three date-type choices. The same dictionary
                    // is rebuilt in place.
                    if (selectedReportType.Key == ReportType.FAS)
                    {
                        dateTypes.Clear();
                        dateTypes.Add(DateType.OperationDate, DateType.OperationDate.GetStringValue());
                        dateTypes.Add(DateType.IssueDate, DateType.IssueDate.GetStringValue());
                        dateTypes.Add(DateType.SaleDate, DateType.SaleDate.GetStringValue());
                    }
                    else if (selectedReportType.Key == ReportType.FAZ)
                    {
                        dateTypes.Clear();
                        dateTypes.Add(DateType.OperationDate, DateType.OperationDate.GetStringValue());
                        dateTypes.Add(DateType.ReceiptDate, DateType.ReceiptDate.GetStringValue());
                        dateTypes.Add(DateType.RegistrationDate, DateType.RegistrationDate.GetStringValue());
                    }

                    OnPropertyChanged(nameof(SelectedReportType));
                    // The sequence requirement depends on the report type, so the sequence is
                    // re-normalised here.
                    AdjustSequence();
                    OnPropertyChanged(nameof(Sequence));
                    ProcessDependentProperties(nameof(SelectedReportType));
                }
            }
        }

        /// <summary>
        /// True for months 3, 6, 9 and 12. For example, month 6 gives 6 % 3 == 0, while month 5
        /// gives 2. JPK_V7D uses it to decide whether declaration data belongs to the chosen month.
        /// </summary>
        private bool IsLastMonthOfQuarter
        {
            get { return startDate.Month % 3 == 0; }
        }

        /// <summary>
        /// Toggling correction re-normalises the sequence and re-applies the V7 rules for
        /// declaration and evidence data. Example with a type that needs no schema-based sequence:
        /// turning correction on with sequence 0 gives 1, and turning it off with sequence 3 gives
        /// 0.
        /// </summary>
        public bool Correction
        {
            get { return correction; }
            set
            {
                if (correction != value)
                {
                    correction = value;
                    OnPropertyChanged(nameof(Correction));
                    AdjustSequence();
                    OnPropertyChanged(nameof(Sequence));
                    ProcessDependentProperties(nameof(Correction));
                }
            }
        }

        /// <summary>
        /// Nullable so that an emptied field can be reported as missing when IsSequenceRequired is
        /// true.
        /// </summary>
        public short? Sequence
        {
            get { return sequence; }
            set
            {
                if (sequence != value)
                {
                    sequence = value;
                    OnPropertyChanged(nameof(Sequence));
                }
            }
        }

        /// <summary>
        /// FAS and FAZ keep separate selections, so switching between them restores each type's own
        /// choice. Every other type reads (None, "") and ignores writes.
        /// </summary>
        public KeyValuePair<DateType, string> SelectedDateType
        {
            get
            {
                if (selectedReportType.Key == ReportType.FAS)
                    return selectedDateType_FAS;
                if (selectedReportType.Key == ReportType.FAZ)
                    return selectedDateType_FAZ;
                return new KeyValuePair<DateType, string>(DateType.None, "");
            }
            set
            {
                if (selectedReportType.Key == ReportType.FAS)
                {
                    if (selectedDateType_FAS.Value != value.Value)
                    {
                        selectedDateType_FAS = value;
                        OnPropertyChanged(nameof(SelectedDateType));
                    }
                }
                else if (selectedReportType.Key == ReportType.FAZ && selectedDateType_FAZ.Value != value.Value)
                {
                    selectedDateType_FAZ = value;
                    OnPropertyChanged(nameof(SelectedDateType));
                }
            }
        }

        /// <summary>
        /// Filled in the constructor with two entries, cyclic first. LoadSettingsCommandExecute
        /// falls back to the first enumerated entry.
        /// </summary>
        public Dictionary<ControlType, string> ControlTypes { get; set; }

        /// <summary>
        /// The change check compares keys. The display text of an equal key is not replaced.
        /// </summary>
        public KeyValuePair<ControlType, string> SelectedControlType
        {
            get { return selectedControlType; }
            set
            {
                if (selectedControlType.Key != value.Key)
                {
                    selectedControlType = value;
                    OnPropertyChanged(nameof(SelectedControlType));
                }
            }
        }

        /// <summary>
        /// Created by CreateCommands at the end of the constructor, so they are null until
        /// construction completes.
        /// </summary>
        public DelegateCommand BrowseDirectoryCommand { get; private set; }
        public DelegateCommand SaveSettingsCommand { get; private set; }
        public DelegateCommand LoadSettingsCommand { get; private set; }
        public DelegateCommand<bool> ValidateCommand { get; private set; }

        /// <summary>
        /// Holds the outcome of the last Validate run, which writes the field directly.
        /// </summary>
        public bool IsValid
        {
            get { return isValid; }
            set { isValid = value; }
        }

        /// <summary>
        /// Taken from the constructor args. Its ProductLine decides whether an undefined control
        /// type is an error.
        /// </summary>
        public HelpParams HelpParams
        {
            get { return helpParams; }
            set { helpParams = value; }
        }

        /// <summary>
        /// Flags from the constructor args. They choose the offered report types and tell the
        /// attendant whether sequence lookups are for the Creator.
        /// </summary>
        public ReportTypeToShow ReportTypeToShow
        {
            get { return reportTypeToShow; }
        }

        public string SystemName
        {
            get { return systemName; }
            set { systemName = value; }
        }

        /// <summary>
        /// Zero means no declaration is linked. FetchDeclaration sets it, and period, type and
        /// correction changes for V7 types clear it.
        /// </summary>
        public int DeclarationId { get; set; }

        /// <summary>
        /// Both names are raised because the indexer checks DeclarationName and
        /// IncludeDeclarationData in one shared case.
        /// </summary>
        public string DeclarationName
        {
            get { return declarationName; }
            set
            {
                declarationName = value;
                OnPropertyChanged(nameof(DeclarationName));
                OnPropertyChanged(nameof(IncludeDeclarationData));
            }
        }

        /// <summary>
        /// Clearing the flag also drops the linked declaration, so a stale id cannot be saved with
        /// the flag off.
        /// </summary>
        public bool IncludeDeclarationData
        {
            get { return includeDeclarationData; }
            set
            {
                includeDeclarationData = value;
                if (!includeDeclarationData)
                {
                    DeclarationId = 0;
                    DeclarationName = null;
                }
                OnPropertyChanged(nameof(IncludeDeclarationData));
            }
        }

        /// <summary>
        /// Every write recomputes OmitMPP, which overwrites any value the user set by hand.
        /// </summary>
        public bool IncludeEvidenceData
        {
            get { return includeEvidenceData; }
            set
            {
                includeEvidenceData = value;
                UpdateOmitMPP();
                OnPropertyChanged(nameof(IncludeEvidenceData));
            }
        }

        /// <summary>
        /// Set by UpdateOmitMPP and editable by the user. Validate compares it with the start date
        /// against the cutoff.
        /// </summary>
        public bool OmitMPP
        {
            get { return omitMPP; }
            set
            {
                omitMPP = value;
                OnPropertyChanged(nameof(OmitMPP));
            }
        }

        /// <summary>
        /// Not validated; the indexer returns null for it. It is filled from saved settings or
        /// subject data.
        /// </summary>
        public string Telephone { get; set; }

        public string Email
        {
            get { return email; }
            set
            {
                email = value;
                OnPropertyChanged(nameof(Email));
            }
        }

        /// <summary>
        /// The natural-person fields come from the subject repository in LoadSettingsCommandExecute
        /// and are validated only for JPK_V7M/JPK_V7D.
        /// </summary>
        public bool IsNaturalPerson { get; set; }
        public string NaturalPersonFirstName { get; set; }
        public string NaturalPersonSurname { get; set; }
        public DateTime NaturalPersonBirthDate { get; set; }
        /// <summary>
        /// Read-only, so Validate's reflection loop, which needs CanWrite, never checks it.
        /// </summary>
        public string NaturalPersonBirthDateStr => NaturalPersonBirthDate.ToShortDateString();

        /// <summary>
        /// Until the first Validate call the indexer reports no errors at all. Nothing resets it,
        /// so errors stay visible after the first save attempt.
        /// </summary>
        private bool showErrors;
        /// <summary>
        /// Allows the create-directory prompt only while Validate's property loop runs. Checks
        /// triggered by bindings outside that loop just report a missing directory.
        /// </summary>
        private bool validateDirectory;

        /// <summary>
        /// Passed to JpkSchemaParams when reading the JPK_VAT schema version.
        /// </summary>
        private bool useRecentSchema = true;
        private ParamsViewSettings settings = new ParamsViewSettings();

        /// <summary>
        /// Bounds of the range given to the constructor, left at MinValue when none was given. Only
        /// the JPK_KR_PD date checks use them.
        /// </summary>
        private DateTime startDatePeriod = DateTime.MinValue;
        private DateTime endDatePeriod = DateTime.MinValue;

        private IJpkParametersAttendant parametersAttendant;
        private IJpkSubjectRepository jpkSubjectRepository;
        private IDeclarationRepository declarationRepository;
        private Dictionary<ReportType, string> reportTypes;
        private IEnumerable<Tuple<string, string>> taxOffices;
        private IEnumerable<string> bankAccountNumbers;
        private IEnumerable<Tuple<int, string>> inventories;
        private List<DatePeriod> datePeriods;
        private Dictionary<DateType, string> dateTypes;
        private string directoryPath;
        private DateTime endDate;
        private DateTime startDate;
        private bool includeBufferData;
        private string selectedAccountancyAccount;
        private string selectedBankAccountNumber;
        private string bankAccountNumbersEditValue;
        private List<object> selectedInventories;
        private Tuple<string, string> selectedTaxOffice;
        private DatePeriod startSelectedDatePeriod;
        private DatePeriod endSelectedDatePeriod;

        /// <summary>
        /// The display value of this pair is what the SelectedReportType setter compares.
        /// </summary>
        private KeyValuePair<ReportType, string> selectedReportType;
        /// <summary>
        /// Separate stored choices per invoice type, saved together as one string by
        /// DateTypeToString.
        /// </summary>
        private KeyValuePair<DateType, string> selectedDateType_FAZ;
        private KeyValuePair<DateType, string> selectedDateType_FAS;
        private bool correction;
        private short? sequence;
        private KeyValuePair<ControlType, string> selectedControlType;
        private bool isValid;
        private HelpParams helpParams;
        private ReportTypeToShow reportTypeToShow;
        private string systemName;
        private string declarationName;
        private bool includeDeclarationData;
        private bool includeEvidenceData;
        private bool omitMPP;
        private string email;

        /// <summary>
        /// Fields are written directly here so the setter cascades do not run before the lists
        /// exist. The one exception is SelectedReportType, which is assigned once the report types
        /// are known.
        /// </summary>
        public JpkParamsViewModel(JpkParamsViewArgs args, IJpkParametersAttendant attendant,
            IJpkSubjectRepository jpkSubjectRepository, IDeclarationRepository declarationRepository)
        {
            this.parametersAttendant = attendant;
            this.jpkSubjectRepository = jpkSubjectRepository;
            this.declarationRepository = declarationRepository;
            // These subscriptions are removed only in SaveSettingsCommandExecute after validation
            // succeeds.
            this.parametersAttendant.AnnounceAccount += ParametersAttendant_AnnounceAccount;
            this.parametersAttendant.DeclarationSelected += ParametersAttendant_DeclarationSelected;

            useRecentSchema = parametersAttendant.UseRecentSchema();
            this.directoryPath = args.path;
            this.reportTypeToShow = args.show;
            this.reportTypes = new Dictionary<ReportType, string>();
            this.datePeriods = new List<DatePeriod>();
            this.dateTypes = new Dictionary<DateType, string>();
            this.systemName = string.Empty;
            this.helpParams = args.helpParams;

            // The range is used only when both ends are real. A MaxValue end counts as open and
            // falls through to the current month.
            if (args.period != null && args.period.StartDate != DateTime.MinValue && args.period.EndDate != DateTime.MaxValue)
            {
                startDatePeriod = args.period.StartDate;
                endDatePeriod = args.period.EndDate;

                this.datePeriods = GenerateDatePeriods(startDatePeriod, endDatePeriod);
                this.startDate = args.period.StartDate;
                // The end date is the last day of the first month, not the end of the range. Both
                // selectors therefore start on the same single month.
                this.endDate = args.period.StartDate.GetLastDayOfMonth();

                this.startSelectedDatePeriod = this.endSelectedDatePeriod = FindDatePeriods(startDate);
            }
            else
            {
                // Without a range DatePeriods stays empty, so the period selectors remain null and
                // the form works with raw dates.
                this.startDate = DateTime.Now.GetFirstDayOfMonth();
                this.endDate = DateTime.Now.GetLastDayOfMonth();
            }
              
            // The declarations editor offers FAS, FAZ and JPK_MAG, or only the requested one of
            // them. Any other requested type adds nothing in this block.
            if (reportTypeToShow.Has(ReportTypeToShow.DeclarationsEditor))
            {
                if (args.type == ReportType.None)
                {
                    reportTypes.Add(ReportType.FAS, ReportType.FAS.GetStringValue());

                    reportTypes.Add(ReportType.FAZ, ReportType.FAZ.GetStringValue());

                    reportTypes.Add(ReportType.JPK_MAG, ReportType.JPK_MAG.GetStringValue());
                }
                else if (args.type == ReportType.FAS || args.type == ReportType.FAZ || args.type == ReportType.JPK_MAG)
                {
                    reportTypes.Add(args.type, args.type.GetStringValue());
                }
            }

            // The Creator flag offers the VAT family, or only the requested type if it is one of
            // them.
            if (reportTypeToShow.Has(ReportTypeToShow.Creator))
            {
                switch (args.type)
                {
                    case ReportType.None:

                        reportTypes.Add(ReportType.JPK_VAT, ReportType.JPK_VAT.GetStringValue());
                        reportTypes.Add(ReportType.JPK_V7M, ReportType.JPK_V7M.GetStringValue());
                        reportTypes.Add(ReportType.JPK_V7D, ReportType.JPK_V7D.GetStringValue());
                        reportTypes.Add(ReportType.JPK_ST, ReportType.JPK_ST.GetStringValue());
                        reportTypes.Add(ReportType.JPK_NST, ReportType.JPK_NST.GetStringValue());

                        break;
                    case ReportType.JPK_VAT:
                    case ReportType.JPK_ST:
                    case ReportType.JPK_NST:
                    case ReportType.JPK_V7M:
                    case ReportType.JPK_V7D:
                        reportTypes.Add(args.type, args.type.GetStringValue());
                        break;
                }
            }

            // FASRA and JPK_KR_PD are always added. The ContainsKey guards keep Dictionary.Add
            // from throwing when the Creator block already added the V7 types.
            if (reportTypeToShow.Has(ReportTypeToShow.ReportsCreator))
            {
                reportTypes.Add(ReportType.FASRA, ReportType.FASRA.GetStringValue());
                if (!reportTypes.ContainsKey(ReportType.JPK_VAT))
                    reportTypes.Add(ReportType.JPK_VAT, ReportType.JPK_VAT.GetStringValue());
                if (!reportTypes.ContainsKey(ReportType.JPK_V7M))
                    reportTypes.Add(ReportType.JPK_V7M, ReportType.JPK_V7M.GetStringValue());
                if (!reportTypes.ContainsKey(ReportType.JPK_V7D))
                    reportTypes.Add(ReportType.JPK_V7D, ReportType.JPK_V7D.GetStringValue());
                reportTypes.Add(ReportType.JPK_KR_PD, ReportType.JPK_KR_PD.GetStringValue());
            }

            // If args.type is not in the list, FirstOrDefault returns a default pair with a null
            // Value. That equals the current default, so nothing changes.
            if (args.type != ReportType.None)
                this.SelectedReportType = reportTypes.FirstOrDefault(x => x.Key == args.type);

            ControlTypes = new Dictionary<ControlType, string>();
            this.ControlTypes.Add(ControlType.CyclicJpkTransmission, ControlType.CyclicJpkTransmission.GetStringValue());
            this.ControlTypes.Add(ControlType.OnRequestJpkTransmission, ControlType.OnRequestJpkTransmission.GetStringValue());

            this.CreateCommands();
        }
        /// <summary>
        /// The attendant pushes an account chosen elsewhere. Going through the property raises the
        /// change for the bound field.
        /// </summary>
        private void ParametersAttendant_AnnounceAccount(object sender, AnnounceAccountEventArgs e)
        {
            SelectedAccountancyAccount = e.Account;
        }
        /// <summary>
        /// Forwards the notification first, then links the declaration only if its period fits the
        /// current start date.
        /// </summary>
        private void ParametersAttendant_DeclarationSelected(object sender, SelectDeclarationEventArgs e)
        {
            DeclarationSelected?.Invoke();

            FetchDeclaration(e.DeclarationId);
        }

        /// <summary>
        /// Re-applies V7 rules after a change. Outside correction, JPK_V7M always needs both data
        /// parts. JPK_V7D needs declaration data only in the last month of a quarter. For either V7
        /// type, changes of period, type or correction unlink the declaration and recompute
        /// OmitMPP. LoadSettingsCommandExecute passes null, so only the first part runs and the
        /// declaration it just fetched survives.
        /// </summary>
        private void ProcessDependentProperties(string propertyName)
        {
            ReportType reportType = selectedReportType.Key;

            if (!Correction)
            {
                switch (reportType)
                {
                    case ReportType.JPK_V7M:
                        IncludeDeclarationData = true;
                        IncludeEvidenceData = true;
                        break;
                    case ReportType.JPK_V7D:
                        IncludeDeclarationData = IsLastMonthOfQuarter;
                        IncludeEvidenceData = true;
                        break;
                }
            }

            // A declaration is tied to one period and report kind, so it is dropped whenever any
            // of these three inputs changes.
            if (reportType == ReportType.JPK_V7M || reportType == ReportType.JPK_V7D)
            {
                if (propertyName == nameof(StartSelectedDatePeriod)
                    || propertyName == nameof(SelectedReportType)
                    || propertyName == nameof(Correction))
                {
                    DeclarationId = 0;
                    DeclarationName = null;
                    UpdateOmitMPP();
                }
            }
        }

        /// <summary>
        /// True only when a period is selected, evidence data is included and that period starts at
        /// or after the cutoff. With empty DatePeriods it is therefore always false.
        /// </summary>
        private void UpdateOmitMPP()
        {
            OmitMPP = StartSelectedDatePeriod != null && IncludeEvidenceData && IsItDurationOfMppLegalChange(StartSelectedDatePeriod.StartDate);
        }

        private void CreateCommands()
        {
            this.BrowseDirectoryCommand = new DelegateCommand(BrowseDirectoryCommandExecute);
            this.SaveSettingsCommand = new DelegateCommand(SaveSettingsCommandExecute);
            this.LoadSettingsCommand = new DelegateCommand(LoadSettingsCommandExecute);
        }

        /// <summary>
        /// The dialog opens at the current path. Any result other than OK leaves the path as it
        /// was.
        /// </summary>
        private void BrowseDirectoryCommandExecute()
        {
            var browser = new FolderBrowserDialog();
            browser.SelectedPath = DirectoryPath;

            if (DialogResult.OK == browser.ShowDialog())
            {
                this.DirectoryPath = browser.SelectedPath;
            }
        }

        /// <summary>
        /// Links a declaration only if it fits the current start date: same year and same month,
        /// or, for JPK_V7D, the same GetQuarter value. Example: a start in month 5 and a
        /// declaration for month 6 of the same year are rejected for JPK_V7M. For JPK_V7D they are
        /// kept if GetQuarter matches for both. Every other outcome, including id 0 or a missing
        /// repository, clears the link.
        /// </summary>
        public void FetchDeclaration(int declarationId)
        {
            Declaration declaration =  null;
            if (declarationRepository != null && declarationId != 0)
            {
                declaration = declarationRepository.GetDeclaration(declarationId);
            }

            if (declaration != null)
            {
                if (declaration.Period.Year == startDate.Year)
                {
                    if ((declaration.Period.Month == startDate.Month)
                        || (selectedReportType.Key == ReportType.JPK_V7D && declaration.Period.GetQuarter() == startDate.GetQuarter()))
                    {
                        DeclarationId = declarationId;
                        DeclarationName = DeclarationExtension.GetDescription(declaration);
                        return;
                    }
                }
            }

            DeclarationId = 0;
            DeclarationName = null;
        }

        /// <summary>
        /// Re-checks the linked declaration against the current start date before validating, so a
        /// declaration picked for another month is dropped first.
        /// </summary>
        private void SaveSettingsCommandExecute()
        {
            FetchDeclaration(DeclarationId);
            if (Validate())
            {
                // Only the inventory names (Item2) are persisted, and loading matches them by
                // name.
                List<string> selectedInventoriesList = new List<string>();
                if(selectedInventories != null)
                foreach (Tuple<int, string> inv in selectedInventories)
                {
                    selectedInventoriesList.Add(inv.Item2);
                }

                // Going through the setter raises the change. A free-typed number stands in when
                // nothing is selected in the list.
                SelectedBankAccountNumber = !string.IsNullOrEmpty(selectedBankAccountNumber) ? selectedBankAccountNumber : bankAccountNumbersEditValue;
                ParamsViewSettings paramsViewSettings = new ParamsViewSettings()
                {
                    DirectoryPath = directoryPath,
                    EndDate = endDate,
                    StartDate = startDate,
                    IncludeBufferData = includeBufferData,
                    SelectedAccountancyAccount = selectedAccountancyAccount,
                    SelectedTaxOffice = selectedTaxOffice != null ? selectedTaxOffice.Item1 : null,
                    SelectedReportType = selectedReportType.Key,
                    SelectedInventories = selectedInventoriesList,
                    SelectedBankAccountNumber = selectedBankAccountNumber,
                    DateType = DateTypeToString(selectedDateType_FAS.Key, selectedDateType_FAZ.Key),
                    SelectedControlType = selectedControlType.Key,
                    Correction = correction,
                    Sequence = sequence.HasValue ? sequence.Value : (short)0,
                    DeclarationId = DeclarationId,
                    DeclarationName = DeclarationName,
                    IncludeDeclarationData = IncludeDeclarationData,
                    IncludeEvidenceData = IncludeEvidenceData,
                    Telephone = Telephone,
                    Email = Email
                };

                // Detached before saving, so later attendant events no longer reach this instance.
                // When validation fails the handlers stay attached.
                parametersAttendant.AnnounceAccount -= ParametersAttendant_AnnounceAccount;
                parametersAttendant.DeclarationSelected -= ParametersAttendant_DeclarationSelected;
                parametersAttendant.SaveSettings(paramsViewSettings);
            }           
        }

        /// <summary>
        /// Order matters here. The report type is set first so that later cascades use it. Dates
        /// are then written to fields or through period setters, and the sequence is normalised
        /// after correction and dates are known. The declaration is fetched against the loaded
        /// start date before the inclusion flags go through their setters. Subject data comes last,
        /// and ProcessDependentProperties(null) finishes without unlinking the declaration.
        /// </summary>
        private void LoadSettingsCommandExecute()
        {
            var settings = this.parametersAttendant.LoadSettings();

            // The saved type is used only when the constructor did not preselect one from args.
            if (selectedReportType.Value == null)
            {
                this.SelectedReportType = this.SelectedReportType = reportTypes.FirstOrDefault(x => x.Key == settings.SelectedReportType);
            }

            // This runs when the saved type is not offered in this mode, and falls back to the
            // first offered type.
            if (string.IsNullOrEmpty(this.SelectedReportType.Value))
                this.SelectedReportType = reportTypes.FirstOrDefault();

            // A path given in the constructor args wins. Otherwise the saved path is used, or else
            // a folder under the user's Personal folder.
            if (string.IsNullOrEmpty(this.directoryPath))
            {
                if (!string.IsNullOrEmpty(settings.DirectoryPath))
                    this.directoryPath = settings.DirectoryPath;
                else
                    this.directoryPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Contoso\\JPK");
            }
            // These fields are written directly, bypassing the setters, so no change events fire
            // and AdjustSequence does not run yet.
            this.includeBufferData = settings.IncludeBufferData;
            this.selectedAccountancyAccount = settings.SelectedAccountancyAccount;
            this.correction = settings.Correction;

            // A saved number that appears in the account list becomes the selection. Anything
            // else, including null, goes into the free-text value.
            if(BankAccountNumbers.Where(x => x == settings.SelectedBankAccountNumber).Count() > 0)
            {
                this.selectedBankAccountNumber = settings.SelectedBankAccountNumber;
            }
            else
            {
                this.BankAccountNumbersEditValue = settings.SelectedBankAccountNumber;
            }

            // If the saved office is no longer in the list, FirstOrDefault gives null and the
            // selection is cleared.
            if (settings.SelectedTaxOffice != null)
            {
                var selectedTaxOffice = TaxOffices.Where(x => x.Item1 == settings.SelectedTaxOffice).FirstOrDefault();
                this.SelectedTaxOffice = selectedTaxOffice;
            }

            // Saved inventory names no longer in Inventories are dropped silently. Items are added
            // after the setter's notification.
            if (settings.SelectedInventories != null)
            {                               
                this.SelectedInventories = new List<object>();
                foreach (string inventory in settings.SelectedInventories)
                {
                    Tuple<int, string> sameInventory = this.Inventories.Where(x => x.Item2 == inventory).FirstOrDefault();
                    if (sameInventory != null)
                        this.selectedInventories.Add(sameInventory);
                }
            }

            // An undefined saved control type falls back to the first entry of ControlTypes.
            if (settings.SelectedControlType != ControlType.ControlTypeUndefined)
            {
                var selectedControlType = ControlTypes.Where(x => x.Key == settings.SelectedControlType).FirstOrDefault();
                this.SelectedControlType = selectedControlType;
            }
            else
                this.SelectedControlType = ControlTypes.FirstOrDefault();

            // With generated periods, a saved start is accepted only if some period contains it.
            // The chained assignment sets EndSelectedDatePeriod first and then
            // StartSelectedDatePeriod, whose setter runs ProcessDependentProperties.
            if (datePeriods.Count > 0)
            {
                if (settings.StartDate != DateTime.MinValue)
                {
                    DatePeriod datePeriod = FindDatePeriods(settings.StartDate);
                    if (datePeriod != null)
                    {
                        startDate = settings.StartDate;
                        endDate = settings.StartDate.GetLastDayOfMonth();
                        StartSelectedDatePeriod = EndSelectedDatePeriod = datePeriod;
                    }
                }

                // A saved end is kept only when it is after the start and inside a period. It is
                // written to fields, so no change notification fires.
                if (settings.EndDate != DateTime.MinValue && settings.EndDate > startDate)
                {
                    DatePeriod datePeriod = FindDatePeriods(settings.EndDate);
                    if (datePeriod != null)
                    {
                        endDate = settings.EndDate;
                        endSelectedDatePeriod = datePeriod;
                    }
                }
            }
            else
            {
                // Without periods the saved dates are copied as they are, with no month snapping.
                if (settings.StartDate != DateTime.MinValue)
                {
                    startDate = settings.StartDate;
                }
                if (settings.EndDate != DateTime.MinValue)
                {
                    endDate = settings.EndDate;
                }
            }

            // The saved value is copied raw and then made consistent with the loaded correction
            // flag by AdjustSequence.
            this.sequence = settings.Sequence;

            this.AdjustSequence();

            DateType dateTypeFAS;
            DateType dateTypeFAZ;
            // Restores both stored choices from the single saved string, falling back to
            // OperationDate when the string is empty or malformed.
            GetSelectedDateType(settings.DateType, out dateTypeFAS, out dateTypeFAZ);

            this.selectedDateType_FAS = new KeyValuePair<DateType, string>(dateTypeFAS, dateTypeFAS.GetStringValue());
            this.selectedDateType_FAZ = new KeyValuePair<DateType, string>(dateTypeFAZ, dateTypeFAZ.GetStringValue());

            // Run before the flags so that IncludeDeclarationData = false can still unlink
            // whatever was fetched.
            FetchDeclaration(settings.DeclarationId);
            IncludeDeclarationData = settings.IncludeDeclarationData;
            IncludeEvidenceData = settings.IncludeEvidenceData;

            // Contact and natural-person data are read only when a repository and a subject record
            // exist. Non-blank saved phone and email take precedence over the subject's values.
            if (jpkSubjectRepository != null)
            {
                var jpkSubject = jpkSubjectRepository.GetJpkSubjectData();
                if (jpkSubject != null)
                {
                    Telephone = settings.Telephone;
                    if (string.IsNullOrWhiteSpace(Telephone))
                    {
                        Telephone = jpkSubject.Telephone;
                    }

                    Email = settings.Email;
                    if (string.IsNullOrWhiteSpace(Email))
                    {
                        Email = jpkSubject.Email;
                    }

                    IsNaturalPerson = jpkSubject.IsNaturalPerson;
                    NaturalPersonFirstName = jpkSubject.NaturalPersonFirstName;
                    NaturalPersonSurname = jpkSubject.NaturalPersonSurname;
                    NaturalPersonBirthDate = jpkSubject.NaturalPersonBirthDate;
                }
            }

            // A null name applies the V7 inclusion rules without matching any case that unlinks
            // the declaration.
            ProcessDependentProperties(null);
        }
        

        /// <summary>
        /// Produces one period per month from startDate up to endDate, labelled with the year, a
        /// hyphen and the two-digit month. Example: a start on day 1 of month 1 and an end on day
        /// 31 of month 3 give three periods ending "-01", "-02" and "-03", each spanning a full
        /// month. Either bound at MinValue yields an empty list.
        /// </summary>
        private List<DatePeriod> GenerateDatePeriods(DateTime startDate, DateTime endDate)
        {
            List<DatePeriod> datePeriods = new List<DatePeriod>();
            if (startDate != DateTime.MinValue && endDate != DateTime.MinValue)
            {
                for (DateTime date = startDate; date <= endDate; date = date.AddMonths(1))
                {
                    datePeriods.Add(new DatePeriod(date.Year.ToString() + "-" + date.Month.ToString("D2"), date.GetFirstDayOfMonth(), date.GetLastDayOfMonth()));
                }
            }
            return datePeriods;
        }
        /// <summary>
        /// Returns the first period whose inclusive range contains the date, or null when none
        /// does, which always happens with an empty list.
        /// </summary>
        private DatePeriod FindDatePeriods(DateTime date)
        {
            return datePeriods.Where(x => x.StartDate <= date && x.EndDate >= date).FirstOrDefault(); ;
        }
        /// <summary>
        /// Parses the DateTypeToString format. Splitting "FAS:(X); FAZ:(Y)" on parentheses gives
        /// "FAS:", "X", "; FAZ:", "Y" and "", so the FAS value is at index 1 and the FAZ value at
        /// index 3. A failed Enum.TryParse leaves the default enum value in the out parameter.
        /// </summary>
        private void GetSelectedDateType(string dateType, out DateType fas, out DateType faz)
        {
            if (!string.IsNullOrEmpty(dateType))
            {
                if (dateType.Split(new char[] { '(', ')' }).Length >= 4)
                {
                    Enum.TryParse(dateType.Split(new char[] { '(', ')' })[1], out fas);
                    Enum.TryParse(dateType.Split(new char[] { '(', ')' })[3], out faz);
                }
                else
                {
                    fas = faz = DateType.OperationDate;
                }
            }
            else
            {
                fas = faz = DateType.OperationDate;
            }
        }
        /// <summary>
        /// Persisted format read back by GetSelectedDateType. Both values are always written,
        /// whatever the selected report type.
        /// </summary>
        private string DateTypeToString(DateType FAS, DateType FAZ)
        {
            return $"FAS:({FAS}); FAZ:({FAZ})";
        }

        /// <summary>
        /// Inclusive: a date exactly equal to the cutoff counts as inside the change.
        /// </summary>
        private bool IsItDurationOfMppLegalChange(DateTime date)
        {
            return date >= OmitMPPLegalChangeStartDate;
        }

        #region INotifyPropertyChanged

        /// <summary>
        /// Public because Validate also raises it for each failing property, so bound controls
        /// re-query the indexer and show the error.
        /// </summary>
        public void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Validacja

        /// <summary>
        /// Turns on error reporting, then queries the indexer for each public read/write property.
        /// Read-only ones such as NaturalPersonBirthDateStr and ReportTypeToShow are skipped. Every
        /// property with an error is re-announced and marks the result invalid. Only if all pass
        /// does it ask the MPP and duplicate-sequence confirmations, where any No fails validation.
        /// </summary>
        private bool Validate()
        {
            showErrors = true;
            validateDirectory = true;

            isValid = true;

            // Properties with no case in the indexer, such as ReportTypes or ControlTypes, return
            // null and never fail. The DirectoryPath check may prompt and create a folder here
            // because validateDirectory is true.
            foreach (var prop in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (prop.CanWrite && prop.CanRead)
                {
                    if (this[prop.Name] != null)
                    {
                        OnPropertyChanged(prop.Name);
                        isValid = false;
                    }
                }
            }

            // Stops later binding-driven queries from prompting to create the directory again.
            validateDirectory = false;

            if (isValid)
            {
                // The MPP checks apply only to the V7 report types and only when evidence data is
                // included.
                if (this.selectedReportType.Key == ReportType.JPK_V7M || this.selectedReportType.Key == ReportType.JPK_V7D)
                {
                    if (IncludeEvidenceData)
                    {
                        if (this.IsItDurationOfMppLegalChange(startDate) && !this.omitMPP)
                        {
                            if (DXMessageBox.Show(WarningMPP, "Jednolity Plik Kontrolny", MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.No)
                                isValid = false;
                        }
                        else if (!this.IsItDurationOfMppLegalChange(startDate) && this.omitMPP)
                        {
                            if (DXMessageBox.Show(WarningNoMPP, "Jednolity Plik Kontrolny", MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.No)
                                isValid = false;
                        }
                    }
                }
            }

            // The attendant reports whether this period, type and sequence already exist. A
            // missing sequence is checked as 0. This runs only after all other checks pass.
            if (isValid && parametersAttendant.CheckExistsSequence(startDate, selectedReportType.Key, sequence.GetValueOrDefault(), reportTypeToShow.Has(ReportTypeToShow.Creator)))
            {
                if (DXMessageBox.Show($"Raport {selectedReportType.Key.GetXslPrefix()} za okres sprawozdawczy "
                    + startDate.ToString("yyyy-MM") + $"\no numerze kolejnym {sequence.GetValueOrDefault()} już istnieje.\n\nCzy kontynuować generowanie raportu o tym samym numerze?", "Jednolity Plik Kontrolny", MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.No)
                    isValid = false;
            }

            return this.isValid;

        }

        /// <summary>
        /// Always null: no object-level error is reported, only per-property messages through the
        /// indexer.
        /// </summary>
        public string Error
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Only JPK_VAT with schema version 3 or later drops the tax office requirement. Every
        /// other report type requires it. Each call reads the template afresh for the current
        /// startDate.
        /// </summary>
        private bool IsTaxOfficeRequired()
        {
            if (selectedReportType.Key == ReportType.JPK_VAT)
            {
                var schemaVersion = new JpkTemplateReader(new JpkSchemaParams(startDate, useRecentSchema), "JpkVatTemplate", "JPK_VAT", false).SchemaVersion;
                if (schemaVersion >= 3)
                    return false;
                return true;
            }

            return true;
        }

        /// <summary>
        /// Only JPK_VAT with schema version 3 or later requires a sequence number. All other types
        /// return false.
        /// </summary>
        public bool IsSequenceRequired()
        {
            if (selectedReportType.Key == ReportType.JPK_VAT)
            {
                var schemaVersion = new JpkTemplateReader(new JpkSchemaParams(startDate, useRecentSchema), "JpkVatTemplate", "JPK_VAT", false).SchemaVersion;
                if (schemaVersion >= 3)
                    return true;
                return false;
            }

            return false;
        }

        /// <summary>
        /// Normalises the sequence against the correction flag. When correction needs a
        /// schema-based sequence, the next number comes from the attendant, capped at 999; for
        /// example 1200 becomes 999. A correction left at 0 becomes 1, and a non-correction above 0
        /// becomes 0. A null sequence stays null unless the attendant branch runs, because
        /// comparisons with null are false.
        /// </summary>
        private void AdjustSequence()
        {
            if (correction && IsSequenceRequired())
            {
                sequence = parametersAttendant.GetNextSequence(startDate, selectedReportType.Key, reportTypeToShow.Has(ReportTypeToShow.Creator));
                if (sequence > 999)
                    sequence = 999;
            }

            if (correction && sequence == 0)
                sequence = 1;

            if (!correction && sequence > 0)
                sequence = 0;
        }

        /// <summary>
        /// Returns the error text for a property name, or null when it is valid or before the first
        /// Validate. Each case checks only the report types it applies to.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                if (showErrors)
                {
                    ReportType reportType = selectedReportType.Key;
                    // JPK_V7M and JPK_V7D share the declaration, evidence, email and
                    // natural-person rules below.
                    bool isForReportsCreator = reportType == ReportType.JPK_V7D || reportType == ReportType.JPK_V7M;

                    switch (columnName)
                    {
                        case nameof(StartDate):
                            // Date checks apply to the free-date report types. The range check
                            // against the constructor range produces a message only for JPK_KR_PD.
                            if (selectedReportType.Key == ReportType.FAS
                                || selectedReportType.Key == ReportType.JPK_MAG
                                || selectedReportType.Key == ReportType.JPK_KR_PD
                                || selectedReportType.Key == ReportType.FAZ)
                            {
                                if (startDate.Date == DateTime.MinValue.Date)
                                    return "Data nie może być pusta";

                                else if (startDatePeriod != DateTime.MinValue)
                                {
                                    if (startDatePeriod > startDate || endDatePeriod < startDate)
                                    {
                                        if (selectedReportType.Key == ReportType.JPK_KR_PD)
                                            return "Data rozpoczęcia jest poza zakresem wybranego roku finansowego";
                                    }
                                }
                            }
                            return null;

                        // Same report types as StartDate, adding an order check: an end before the
                        // start is rejected before the range test.
                        case nameof(EndDate):
                            if (selectedReportType.Key == ReportType.FAS
                                || selectedReportType.Key == ReportType.JPK_MAG
                                || selectedReportType.Key == ReportType.JPK_KR_PD
                                || selectedReportType.Key == ReportType.FAZ)
                            {
                                if (endDate == DateTime.MinValue.Date)
                                    return "Data nie może być pusta";
                                else if (startDate.Date > endDate.Date)
                                    return "Data zakończenia nie może być wcześniejsza niż data początku";
                                else if (endDatePeriod != DateTime.MinValue)
                                {
                                    if (endDatePeriod < endDate || startDatePeriod > endDate)
                                    {
                                        if (selectedReportType.Key == ReportType.JPK_KR_PD)
                                            return "Data zakończenia jest poza zakresem wybranego roku finansowego";
                                    }
                                }
                            }
                            return null;

                        // JPK_KR_PD needs an account, which the attendant must accept as valid.
                        case nameof(SelectedAccountancyAccount):
                            if (this.selectedReportType.Key == ReportType.JPK_KR_PD)
                            {
                                if (string.IsNullOrEmpty(this.selectedAccountancyAccount))
                                    return "Konto księgowe nie może być puste";
                                else if (!parametersAttendant.ValidateAccount(this.selectedAccountancyAccount))
                                    return "Niepoprawny numer konta";
                            }
                            return null;

                        // Either the selected number or the typed text may satisfy the rule. The
                        // first non-empty one that matches the pattern wins.
                        case nameof(SelectedBankAccountNumber):
                            if (this.selectedReportType.Key == ReportType.JPK_KR_PD)
                            {
                                if (string.IsNullOrEmpty(this.selectedBankAccountNumber) && string.IsNullOrEmpty(this.bankAccountNumbersEditValue))
                                    return "Numer rachunku bankowego nie może być pusty";
                                else
                                {
                                    // The pattern is unanchored, so it succeeds if any part of the
                                    // text has two uppercase letters, two digits, then 10 to 30
                                    // digits or uppercase letters. A lowercase country code does
                                    // not match.
                                    var regexIBAN = new Regex("[A-Z]{2}[0-9]{2}[0-9A-Z]{10,30}");

                                    if (!string.IsNullOrEmpty(this.selectedBankAccountNumber) && regexIBAN.Match(this.selectedBankAccountNumber).Success)
                                        return null;

                                    else if (!string.IsNullOrEmpty(this.bankAccountNumbersEditValue) && regexIBAN.Match(this.bankAccountNumbersEditValue).Success)
                                        return null;

                                    else
                                        return "Wprowadź numer rachunku bankowego w formacie IBAN";
                                }
                            }
                            return null;

                        // JPK_MAG needs at least one inventory selected.
                        case nameof(SelectedInventories):
                            if (this.selectedReportType.Key == ReportType.JPK_MAG)
                            {
                                if (selectedInventories == null || selectedInventories.ToList().Count == 0)
                                    return "Magazyn nie może być pusty";
                            }
                            return null;

                        case nameof(SelectedTaxOffice):
                            // The requirement depends on the report type and, for JPK_VAT, on the
                            // schema version for the start date.
                            if (this.IsTaxOfficeRequired())
                            {
                                if (selectedTaxOffice == null || string.IsNullOrEmpty(selectedTaxOffice.Item2))
                                    return "Urząd Skarbowy nie może być pusty";
                            }
                            return null;

                        // Period-based report types need a start period, which is null whenever
                        // DatePeriods is empty.
                        case nameof(StartSelectedDatePeriod):
                            if (selectedReportType.Key == ReportType.FASRA || selectedReportType.Key == ReportType.JPK_VAT || selectedReportType.Key == ReportType.JPK_NST || selectedReportType.Key == ReportType.JPK_ST)
                            {
                                if (startSelectedDatePeriod == null)
                                    return "Okres nie może być pusty";
                            }
                            return null;

                        case nameof(EndSelectedDatePeriod):
                            if (selectedReportType.Key == ReportType.FASRA || selectedReportType.Key == ReportType.JPK_VAT || selectedReportType.Key == ReportType.JPK_NST || selectedReportType.Key == ReportType.JPK_ST)
                            {
                                // Periods are compared by their end dates, so picking the same
                                // period for both ends passes.
                                if (endSelectedDatePeriod == null)
                                    return "Okres nie może być pusty";
                                else if (startSelectedDatePeriod != null && startSelectedDatePeriod.EndDate > endSelectedDatePeriod.EndDate)
                                    return "Okres zakończenia nie może być wcześniejszy od okresu początku";

                            }
                            return null;

                        case nameof(SelectedControlType):
                            // An undefined control type is an error only for the "ERP" product
                            // line.
                            if (helpParams.ProductLine == "ERP" && selectedControlType.Key == ControlType.ControlTypeUndefined)
                                return "Typ kontroli nie może być pusty";
                            return null;

                        case nameof(Sequence):
                            // Enforces the same rules AdjustSequence applies. A correction needs 1
                            // to 999 and an original submission needs exactly 0. All of this
                            // applies only when IsSequenceRequired is true.
                            if (IsSequenceRequired())
                            {
                                if (!sequence.HasValue)
                                    return "Numer kolejny raportu nie może być pusty";

                                if (correction)
                                {
                                    if (sequence == 0)
                                        return "Numer kolejny raportu w przypadku korekty musi być większy od zera";
                                }

                                if (correction)
                                {
                                    if (sequence > 999)
                                        return "Numer kolejny raportu w przypadku korekty nie może być większy od 999";
                                }

                                if (!correction)
                                {
                                    if (sequence > 0)
                                        return "Numer kolejny raportu w przypadku złożenia musi być równy zero";
                                }
                            }
                            return null;

                        // The path checks run in order: the path must not be empty, must parse,
                        // must exist or be created, and must accept a new file. The first failure
                        // returns its message.
                        case nameof(DirectoryPath):
                            if (string.IsNullOrEmpty(directoryPath))
                            {
                                return "Lokalizacja pliku nie może być pusta";
                            }
                            else
                            {
                                try
                                {
                                    // Only the constructor's exceptions matter here. The FileInfo
                                    // constructor rejects malformed or overlong paths, and the
                                    // result itself is not used.
                                    var testDir = new FileInfo(directoryPath).Directory;
                                }
                                catch (ArgumentException)
                                {
                                    return "Ścieżka ma niedozwolony format";
                                }
                                catch (PathTooLongException)
                                {
                                    return "Ścieżka jest za długa";
                                }
                                catch (NotSupportedException)
                                {
                                    return "Ścieżka ma niedozwolony format";
                                }
                                catch (UnauthorizedAccessException)
                                {
                                    return "Nie można uzyskać dostępu do katalogu";
                                }
                                catch (System.Security.SecurityException)
                                {
                                    return "Nie można uzyskać dostępu do katalogu";
                                }

                                // A missing directory is acceptable only when it is rooted and,
                                // during Validate, the user agrees to create it. A refusal also
                                // clears validateDirectory so the prompt is not repeated in this
                                // run.
                                if (!Directory.Exists(directoryPath))
                                {
                                    if (!Path.IsPathRooted(directoryPath))
                                    {
                                        return "Ścieżka ma niedozwolony format";
                                    }

                                    if (validateDirectory && DXMessageBox.Show("Podany katalog nie istnieje. Czy utworzyć katalog w podanej lokalizacji?", "Jednolity Plik Kontrolny", MessageBoxButton.YesNo,
                                        MessageBoxImage.Exclamation) == MessageBoxResult.Yes)
                                    {
                                        try
                                        {
                                            System.IO.Directory.CreateDirectory(directoryPath);
                                            // Re-announced so the binding drops the error now that
                                            // the folder exists.
                                            this.OnPropertyChanged("DirectoryPath");
                                        }
                                        catch
                                        {
                                            DXMessageBox.Show("Nie można utworzyć katalogu w podanej lokalizacji", "Jednolity Plik Kontrolny", MessageBoxButton.OK,
                                                MessageBoxImage.Hand);
                                            return "Nie można utworzyć katalogu w podanej lokalizacji";
                                        }
                                    }
                                    else
                                    {
                                        validateDirectory = false;
                                        return "Podany katalog nie istnieje";
                                    }
                                }

                                // Proves write access by creating an empty file with a random name
                                // in the directory.
                                var probePath = System.IO.Path.Combine(directoryPath, System.IO.Path.GetRandomFileName());
                                try
                                {
                                    using (var strm = File.Create(probePath)) { }
                                }
                                catch (UnauthorizedAccessException)
                                {
                                    return "Brak uprawnień do zapisu w wybranym katalogu";
                                }
                                catch (Exception)
                                {
                                    return "Ścieżka ma niedozwolony format";
                                }
                                finally
                                {
                                    // The probe file is removed whether creation succeeded or
                                    // threw part-way.
                                    if (System.IO.File.Exists(probePath))
                                        System.IO.File.Delete(probePath);
                                }
                            }
                            return null;

                        // A V7 correction must include at least one of declaration or evidence
                        // data.
                        case nameof(Correction):
                            if (Correction)
                                if (isForReportsCreator && !IncludeDeclarationData && !IncludeEvidenceData)
                                    return Resources.CorrectedDataNotIndicated;
                            return null;

                        // Both names share one check because the flag and the linked declaration
                        // are validated together.
                        case nameof(DeclarationName):
                        case nameof(IncludeDeclarationData):
                            if (isForReportsCreator)
                            {
                                // Declaration data requested without a linked declaration (id 0)
                                // is an error in both modes.
                                if (IncludeDeclarationData && DeclarationId == 0)
                                    return Resources.DeclarationWasNotIndicated;

                                if (!Correction)
                                {
                                    switch (reportType)
                                    {
                                        case ReportType.JPK_V7M:
                                            if (!IncludeDeclarationData)
                                                return Resources.DeclarationDataAreRequired;
                                            break;
                                        // For JPK_V7D outside correction, declaration data is
                                        // required in months 3, 6, 9 and 12 and not allowed in any
                                        // other month.
                                        case ReportType.JPK_V7D:
                                            if (IsLastMonthOfQuarter && !IncludeDeclarationData)
                                                return Resources.DeclarationDataAreRequired;
                                            else if (!IsLastMonthOfQuarter && IncludeDeclarationData)
                                                return Resources.DeclarationDataAreNotPossibleInMonth;
                                            break;
                                    }
                                }
                            }
                            return null;

                        // Evidence data is mandatory for V7 reports unless the report is a
                        // correction.
                        case nameof(IncludeEvidenceData):
                            if (isForReportsCreator)
                            {
                                if (!IncludeEvidenceData && !Correction)
                                    return Resources.EvidenceDataAreRequired;
                            }
                            return null;

                        case nameof(Telephone):
                            return null;

                        // For V7 reports the email must pass EmailValidator.IsEmailValid.
                        case nameof(Email):
                            if (isForReportsCreator && !PrilaDex.JPK.ApplicationLayer.Helpers.EmailValidator.IsEmailValid(Email))
                                return Resources.EmailIsInvalid;
                            return null;

                        case nameof(NaturalPersonFirstName):
                            if (isForReportsCreator && IsNaturalPerson && string.IsNullOrWhiteSpace(NaturalPersonFirstName))
                                return Resources.FirstNameIsRequired;
                            return null;

                        case nameof(NaturalPersonSurname):
                            if (isForReportsCreator && IsNaturalPerson && string.IsNullOrWhiteSpace(NaturalPersonSurname))
                                return Resources.SurnameIsRequired;
                            return null;

                        // For V7 natural persons the birth date must fall between year 1800 and
                        // now. An unset DateTime has year 1, so it fails.
                        case nameof(NaturalPersonBirthDate):
                            if (isForReportsCreator && IsNaturalPerson)
                            {
                                if (NaturalPersonBirthDate.Year < 1800 || NaturalPersonBirthDate > DateTime.Now)
                                    return Resources.BirthDateIsInvalid;
                            }
                            return null;

                    }
                }

                // Reached when errors are not yet shown or the property has no case, meaning no
                // error.
                return null;
            }
        }
        #endregion
    }
}
