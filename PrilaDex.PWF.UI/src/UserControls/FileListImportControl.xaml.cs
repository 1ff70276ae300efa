/*
 * Shows file records in a DevExpress grid and lets the user import, download, mark as received or
 * postpone them, with saved filters choosing which records are loaded. Loading goes through
 * LoadFilter2Grid: it shows the grid's loading panel, stores the filter as the repository's last
 * one, and calls GetDataMethodEx on a worker task. The result is posted back to the dispatcher,
 * where SetList rebinds the grid, writes the per-kind summary and hides the panel. While the panel
 * shows, CanITakeAnyAction is false, so the filter and download commands stay disabled. IsInSdMode
 * switches the buttons, title, icon and menu items between a download view and an import view, and
 * the chosen postpone time is kept in an ini file under the user's application data folder.
 */
using DevExpress.Data.Filtering;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.DateNavigator;
using DevExpress.Xpf.Grid;
using PrilaDex.Common.Tools;
using PrilaDex.PWF.Defs;
using PrilaDex.PWF.UI.Commands;
using PrilaDex.PWF.UI.Converters;
using PrilaDex.SDrive.Defs;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace PrilaDex.PWF.UI.UserControls
{
    /// <summary>
    /// Interaction logic for FileListImportControl.xaml
    /// </summary>
    public partial class FileListImportControl : UserControl
    {
        /// <summary>
        /// Starts with a backslash so it can be appended directly to the application data folder
        /// path; both the constructor and DelayMethod build the path this way.
        /// </summary>
        private static string postponeini = "\\pwf_postponetime.ini";

        #region Fields
        /// <summary>
        /// A clone is needed because the invariant culture's NumberFormat is read-only, and the
        /// constructor changes the separators on this copy.
        /// </summary>
        private System.Globalization.NumberFormatInfo actualDecimalFormat = (System.Globalization.NumberFormatInfo)System.Globalization.CultureInfo.InvariantCulture.NumberFormat.Clone();

        /// <summary>
        /// With the comma decimal and space group separators set in the constructor, 1234567.5 is
        /// shown as "1 234 567,50".
        /// </summary>
        private readonly string decimalFormat = "{0:#,##0.00}";

        /// <summary>
        /// Field name of the boolean electronic-form column, used both for its display text and for
        /// its filter popup.
        /// </summary>
        private readonly string ElectronicForm_FieldName = "ElectronicForm_FieldName";
        /// <summary>
        /// Display words for true and false in that column; the popup criteria compare against the
        /// same two words.
        /// </summary>
        private readonly string yes = "Tak";
        private readonly string no = "Nie";

        private readonly string bruttoFieldName = "Brutto";
        private readonly string nettoFieldName = "Netto";
        /// <summary>
        /// Set from the first and last entries of a date navigator selection in
        /// datenavigator_SelectedDatesChanged.
        /// </summary>
        private DateTime firstSelectedDate;
        private DateTime lastSelectedDate;

        /// <summary>
        /// Text of the grid's filter criteria taken when the date selection changes, or empty when
        /// the grid has no filter.
        /// </summary>
        private string oldcriteria;

        private bool isInSdMode = false;

        /// <summary>
        /// Backing list for the grid; SetList replaces it, and the popups, summary and received
        /// handler read it.
        /// </summary>
        private ObservableCollection<SdFileRecord> data;

        [Obsolete]
        public Func<IEnumerable<SdFileRecord>> GetDataMethod;

        /// <summary>
        /// Called on a worker task by LoadFilter2Grid with the filter to apply, which may be null;
        /// a null result leaves the grid unchanged.
        /// </summary>
        public Func<SDFileRecordFilter, IEnumerable<SDFileRecordUI>> GetDataMethodEx;

        private ObservableCollection<string> filterNames;

        /// <summary>
        /// Assigned at the end of the constructor and used to record exceptions from icon loading
        /// and background loads.
        /// </summary>
        private SDrive.Defs.ILogRepository logRepository;

        #endregion


        #region Konstruktory
        /// <summary>
        /// Builds the control without loading its XAML, creating a repository or reading the
        /// postpone setting.
        /// </summary>
        public FileListImportControl()
        {
        }

        /// <summary>
        /// Order matters here: the repository must exist before LoadLastFilter and SetCombobox read
        /// it, and InitializeComponent must run before any named element is touched.
        /// </summary>
        public FileListImportControl(SDrive.Defs.ILogRepository exRepo, string companyNip = null, bool isSaveMode = true)
        {
            actualDecimalFormat.NumberDecimalSeparator = ",";
            actualDecimalFormat.NumberGroupSeparator = " ";
            this.Repository = new SDFileFilterRepository(companyNip, isSaveMode);

            // The first line of the file is parsed as an integer and cast to PostponeTime; a line
            // that is not an integer makes int.Parse throw out of the constructor.
            string profile = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + postponeini;
            if (System.IO.File.Exists(profile))
            {
                System.IO.StreamReader file = new System.IO.StreamReader(profile);
                string line = file.ReadLine();
                SleepTime = (PostponeTime)int.Parse(line);
                file.Close();
            }
            else
            {
                SleepTime = PostponeTime.One_Hour;
            }

            InitializeComponent();

            // The postpone controls start hidden, and neither branch of IsInSdMode makes them
            // visible again.
            btnHangOn.Visibility = lblPostponeTime.Visibility = comboBox.Visibility = System.Windows.Visibility.Hidden;

            // Starts the asynchronous load right away, so the loading panel is showing when the
            // constructor returns.
            LoadLastFilter(isSaveMode);
            SetCombobox();

            logRepository = exRepo;
        }

        /// <summary>
        /// Runs on the dispatcher after a background load. The summary groups records by kind, one
        /// line per kind, for example "X: 1 dokument", "X: 3 dokumenty" or "X: 5 dokumentów".
        /// </summary>
        private void SetList(IEnumerable<SdFileRecord> list)
        {
            this.Data = new ObservableCollection<SdFileRecord>(list);

            this.fileGridControl.ItemsSource = Data;

            // The list is enumerated a second time here, after the ObservableCollection copy
            // above.
            var byTypes = list.GroupBy(x => x.DocumentKind).Select(g => new { g, count = g.Count() }).Select(d => new { Value = SDrive.Defs.EnumExtensions.GetAttribute<DocumentKindInfoAttribute>((DocumentKind)d.g.Key).Info, d.count });
            this.tbDocuments.Text = String.Join(Environment.NewLine, byTypes.Select(x => String.Format("{0}: {1} dokument{2}", x.Value, x.count, x.count == 1 ? string.Empty : GetSuffix(x.count))));


            // Ends the loading state begun in LoadFilter2Grid, which enables the commands gated by
            // CanITakeAnyAction and the filter dropdown.
            this.fileGridControl.ShowLoadingPanel = false;
            this.ddbFilterNames.IsEnabled = !this.fileGridControl.ShowLoadingPanel;
        }

        /// <summary>
        /// Rebuilds the saved-filter list from the repository as a new collection each time, then
        /// shows the last applied filter's name, or clears the box when there is none.
        /// </summary>
        private void SetCombobox()
        {
            this.FilterNames = new ObservableCollection<string>();
            foreach (string name in this.Repository.FilterNames)
            {
                this.FilterNames.Add(name);
            }

            lboxFilterNames.ItemsSource = this.FilterNames;

            this.tbFilterName.Text = this.Repository?.Last?.Name;
        }
        #endregion


        #region Właściwości
        public ObservableCollection<SdFileRecord> Data { get => data; set => data = value; }


        public PostponeTime SleepTime { get; set; }
        public ObservableCollection<string> FilterNames { get => filterNames; set => filterNames = value; }

        public string LastFilterName { get; set; }
        public SDFileFilterRepository Repository { get; set; }
        /// <summary>
        /// Switches between the download view (download button and filter dropdown shown) and the
        /// import view (read, cancel and break buttons shown). Icon load failures are logged
        /// instead of thrown.
        /// </summary>
        public bool IsInSdMode { get => isInSdMode; set {
                isInSdMode = value;

                if (isInSdMode )
                {
                    btnBreak.Visibility = btnCancel.Visibility = btnReadData.Visibility = btnHangOn.Visibility = lblPostponeTime.Visibility = comboBox.Visibility = System.Windows.Visibility.Hidden;
                    btnDownloadFiles.Visibility = System.Windows.Visibility.Visible;

                    this.ddbFilterNames.Visibility = Visibility.Visible;

                    titleLabel.Content = "Dokumenty do pobrania";
                    try
                    {
                        ContextIcon.Source = new BitmapImage(new Uri("pack://application:,,,/PrilaDex.PWF.UI;component/Icons/icon-cloud-download@4x.png"));
                    }
                    catch (Exception ex)
                    {
                        logRepository.SaveException(ex);
                    }
                    
                }
                else
                {
                    btnBreak.Visibility = btnCancel.Visibility = btnReadData.Visibility = Visibility.Visible;
                    btnDownloadFiles.Visibility = btnHangOn.Visibility = lblPostponeTime.Visibility = comboBox.Visibility = System.Windows.Visibility.Hidden;
                    this.ddbFilterNames.Visibility = Visibility.Hidden;

                    titleLabel.Content = "Dokumenty pobrane, do wczytania";
                    try
                    {
                        ContextIcon.Source = new BitmapImage(new Uri("pack://application:,,,/PrilaDex.PWF.UI;component/Icons/icon-credits-returns@4x.png"));
                    }
                    catch (Exception ex)
                    {
                        logRepository.SaveException(ex);
                    }
                }

                // The open-document and mark-as-received menu items only appear in the import
                // view.
                this.displayRowItem.IsVisible = this.receivedRowItem.IsVisible = !isInSdMode;
            }
        }
        #endregion

        #region Eventy
        public event DocumentEnterEventHandler DocumentEnter;
        public event FilesImportEventHandler FilesImport;
        public event ImportDelayEventHandler ImportDelay;
        public event MarkAcceptedEventHandler MarkAccepted;
        public event EventHandler Close;
        #endregion

        #region Metody

        #region Domyślne - programistyczne
        /// <summary>
        /// Returns a new filter on each read, covering document and file creation dates from eight
        /// days before today with no upper bound; if today is the 10th, records from the 2nd onward
        /// match.
        /// </summary>
        public static SDFileRecordFilter DefaultFilter
        {
            get
            {
                return new SDFileRecordFilter()
                {
                    RecordFrom = new SDFileRecordUI()
                    {
                        DocumentDate = DateTime.Now.Date.AddDays(-8),
                        FileCreationDate = DateTime.Now.Date.AddDays(-8)
                    },
                    RecordTo = new SDFileRecordUI() { DocumentDate = DateTime.MaxValue, FileCreationDate = DateTime.MaxValue },
                    Name = "Filtr domyślny - ostatni tydzień"
                };
            }
        }
        #endregion

        #region Hang on
        private void Hang_On_Click(object sender, RoutedEventArgs e)
        {
            DelayMethod();
        }

        /// <summary>
        /// Overwrites the ini file with the postpone time as an integer, which the next constructor
        /// reads back, then raises ImportDelay with the same value.
        /// </summary>
        private void DelayMethod()
        {
            var writer = new System.IO.StreamWriter(System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + postponeini, false);
            writer.WriteLine((int)SleepTime);
            writer.Close();

            ImportDelay?.Invoke((int)SleepTime);
        }
        #endregion

        #region Przycisk "odczytaj dane"
        /// <summary>
        /// Takes the selected rows and raises FilesImport with the file names of those that are
        /// neither cancelled nor deleted. For example, with three selected and one cancelled, the
        /// user sees the "will be skipped" message and two names are raised; when all are cancelled
        /// or deleted, the other message appears and no event fires.
        /// </summary>
        private void ReadDataMethod()
        {
            var items = this.fileGridControl.SelectedItems.Cast<SdFileRecord>().ToList();
            var failelist = new List<string>();
            // With nothing selected, only the prompt is shown and no event fires.
            if (items.Count == 0)
            {
                MessageBox.Show("Proszę zaznaczyć dokumenty.", "Informacja", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
            if (items.Any(x => (x.State == (short)DocumentState.Cancelled) || (x.State == (short)DocumentState.Deleted)))
            {
                failelist.AddRange(items.Where(x => (x.State != (short)DocumentState.Cancelled) && !(x.State == (short)DocumentState.Deleted)).Select(x => x.FileName));
                string message = string.Empty;
                if (failelist.Count > 0)
                {
                    message = "Dokumenty o statusie „anulowany” bądź „usunięty”, zostaną pominięte podczas importu." + Environment.NewLine + "W celu usunięcia informacji o nich z listy plików, wybierz opcję „oznacz jako odebrany” dostępną pod prawym przyciskiem myszy.";
                }
                else
                {
                    message = "Dokumenty o statusie „anulowany” bądź „usunięty”, są pomijane podczas importu." + Environment.NewLine + "W celu usunięcia informacji o nich z listy plików, wybierz opcję „oznacz jako odebrany” dostępną pod prawym przyciskiem myszy.";
                }
                MessageBox.Show(message, "Informacja", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            else
            {
                failelist.AddRange(items.Select(x => x.FileName));
            }


            if (FilesImport != null && failelist.Count > 0)
            {
                FilesImport.Invoke(new System.Collections.ObjectModel.Collection<string>(failelist));
            }
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            CloseUserControl();
        }

        /// <summary>
        /// Lets a host handle closing through the Close event; without a subscriber, the window
        /// containing the control is closed.
        /// </summary>
        private void CloseUserControl()
        {
            if (Close != null)
            {
                Close.Invoke(this, new EventArgs());
            }
            else
            {
                Window.GetWindow(this).Close();
            }
        }

        /// <summary>
        /// Works on the selected rows or, when none are selected, on the row under the context
        /// menu. Records are removed from Data only when MarkAccepted has a subscriber, after the
        /// event has received their file names.
        /// </summary>
        private void receivedDocument_ItemClick(object sender, ItemClickEventArgs e)
        {
            List<SdFileRecord> items = this.fileGridControl.SelectedItems.Cast<SdFileRecord>().ToList();
            if (items == null || items.Count == 0)
            {
                var menu = this.tableView.GridMenu.MenuInfo as GridCellMenuInfo;
                SdFileRecord row = fileGridControl.GetRow(menu.Row.RowHandle.Value) as SdFileRecord;
                if (row != null)
                {
                    items.Add(row);
                }
            }
            if (MarkAccepted != null)
            {
                if (items != null && items.Count > 0 )
                {
                    MarkAccepted.Invoke(new System.Collections.ObjectModel.Collection<string>(items.Select(x => x.FileName).ToList()));
                    foreach (var item in items)
                    {
                        data.Remove(item);
                    }
                }

            }
            // Rebinds and refreshes so the grid drops the removed records.
            fileGridControl.ItemsSource = Data;
            fileGridControl.RefreshData();
        }

        /// <summary>
        /// Opens only the row under the context menu, ignoring the selection, and does nothing when
        /// the menu has no row.
        /// </summary>
        private void displayDocument_ItemClick(object sender, ItemClickEventArgs e)
        {
            var menu = this.tableView.GridMenu.MenuInfo as GridCellMenuInfo;
            if (menu is null || menu.Row is null)
            {
                return;
            }
            SdFileRecord row = menu.Row.Row as SdFileRecord;
            if (DocumentEnter != null && row != null)
            {
                DocumentEnter.Invoke(row.FileName);
            }
        }
        #endregion

        #region Obsługa tabeli
        /// <summary>
        /// The electronic-form column shows the yes or no words. Brutto and Netto show nothing for
        /// null or zero and otherwise use the local decimal format, so 1234.5 becomes "1 234,50".
        /// </summary>
        private void gridControl_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            if (e.Column.FieldName.Equals(this.ElectronicForm_FieldName) && e.Value != null)
            {
                e.DisplayText = ((bool)e.Value) ? this.yes : this.no;
            }

            if (((e.Column.FieldName.Equals(this.bruttoFieldName)) || (e.Column.FieldName.Equals(this.nettoFieldName))))
            {
                if (e.Value == null || ((decimal)e.Value) == decimal.Zero)
                {
                    e.DisplayText = String.Empty;
                }
                else
                {
                    e.DisplayText = string.Format(this.actualDecimalFormat, this.decimalFormat, ((decimal)e.Value));
                }
            }
        }

        /// <summary>
        /// A double click outside any row gives an invalid handle, so no event is raised.
        /// </summary>
        private void gridControl_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            int rowHandle = fileGridControl.View.GetRowHandleByMouseEventArgs(e);
            if (rowHandle != GridControl.InvalidRowHandle)
            {
                SdFileRecord row = fileGridControl.GetRow(rowHandle) as SdFileRecord;
                if (DocumentEnter != null && row != null)
                {
                    DocumentEnter.Invoke(row.FileName);
                }
            }
        }
        /// <summary>
        /// Field name of the column whose filter popup was opened most recently.
        /// </summary>
        private string columnName;
        /// <summary>
        /// Replaces the popup items for several columns. Each list starts with "Wszystkie", whose
        /// edit value is an empty item rather than a criterion, followed by criteria built only
        /// from values present in Data, so a kind or state with no records gets no entry.
        /// </summary>
        private void TableView_ShowFilterPopup(object sender, FilterPopupEventArgs e)
        {
            columnName = e.Column.FieldName;
            if (e.Column.FieldName == "DocumentKind_FieldName")
            {
                List<object> allItems = new List<object>();
                allItems.Add(new CustomComboBoxItem() { DisplayValue = "Wszystkie", EditValue = new CustomComboBoxItem() });

                // Each distinct kind becomes one entry whose criterion compares the column with
                // the kind's description text, for example "[DocumentKind_FieldName] == 'D'" for a
                // kind described as D.
                var bytype = data.GroupBy(x => x.DocumentKind).Select(g => new { g, count = g.Count() }).Select(d => new { Value = SDrive.Defs.Helpers.GetDesctiption((DocumentKind)d.g.Key), d.count, d.g.Key});
                foreach(var kind in bytype)
                {
                    allItems.Add(new CustomComboBoxItem() { DisplayValue = kind.Value, EditValue = CriteriaOperator.Parse(String.Format("[DocumentKind_FieldName] == '{0}'", kind.Value)) });
                }

                (e.ComboBoxEdit as LookUpEditBase).ItemsSource = allItems;
            }
            else if (e.Column.FieldName.Equals("State_FieldName"))
            {
                List<object> allItems = new List<object>();
                allItems.Add(new CustomComboBoxItem() { DisplayValue = "Wszystkie", EditValue = new CustomComboBoxItem() });

                var bytype = data.GroupBy(x => x.State).Select(g => new { g, count = g.Count() }).Select(d => new { Value = SDrive.Defs.Helpers.GetDesctiption((DocumentState)d.g.Key), d.count, d.g.Key});
                foreach (var kind in bytype)
                {
                    allItems.Add(new CustomComboBoxItem() { DisplayValue = kind.Value, EditValue = CriteriaOperator.Parse(String.Format("[State_FieldName] == '{0}'", kind.Value)) });
                }

                (e.ComboBoxEdit as LookUpEditBase).ItemsSource = allItems;
            }
            else if (e.Column.FieldName.Equals("DocumentDate_FieldName"))
            {
                (e.ComboBoxEdit as LookUpEditBase).ItemsSource = CreateDateFilter("DocumentDate_FieldName");
            }
            else if (e.Column.FieldName.Equals("FileCreationDate_FieldName"))
            {
                (e.ComboBoxEdit as LookUpEditBase).ItemsSource = CreateDateFilter("FileCreationDate_FieldName");
            }
            else if (e.Column.FieldName.Equals(ElectronicForm_FieldName))
            {
                List<object> allItems = new List<object>();
                allItems.Add(new CustomComboBoxItem() { DisplayValue = "Wszystkie", EditValue = new CustomComboBoxItem() });

                // An option is added only when at least one record has that value, so a list where
                // every record has an electronic form offers only "all" and the "has" option.
                if (data.Any(x => x.HasElectronicForm))
                {
                    allItems.Add(new CustomComboBoxItem()
                    {
                        DisplayValue = "Posiada formę elektroniczną",
                        EditValue = CriteriaOperator.Parse(String.Format("[ElectronicForm_FieldName] == 'Tak'"))
                    });
                }
                if (data.Any(x => !x.HasElectronicForm))
                {
                    allItems.Add(new CustomComboBoxItem() { DisplayValue = "Nie posiada formy elektronicznej", EditValue = CriteriaOperator.Parse(String.Format("[ElectronicForm_FieldName] == 'Nie'")) });
                }

                (e.ComboBoxEdit as LookUpEditBase).ItemsSource = allItems;
            }
            else if (e.Column.FieldName.Equals("Received_FieldName"))
            {
                List<object> allItems = new List<object>();
                allItems.Add(new CustomComboBoxItem() { DisplayValue = "Wszystkie", EditValue = new CustomComboBoxItem() });

                // A record counts as received when its accepted version equals its current
                // version.
                if (data.Any(item => item.AcceptedVersion == item.Version))
                {
                    allItems.Add(new CustomComboBoxItem()
                    {
                        DisplayValue = "Odebrane",
                        EditValue = CriteriaOperator.Parse(String.Format("[Received_FieldName] == 'Tak'"))
                    });
                }
                if (data.Any(item => item.Version != item.AcceptedVersion))
                {
                    allItems.Add(new CustomComboBoxItem()
                    {
                        DisplayValue = "Nieodebrane",
                        EditValue = CriteriaOperator.Parse(String.Format("[Received_FieldName] == 'Nie'"))
                    });
                }

                (e.ComboBoxEdit as LookUpEditBase).ItemsSource = allItems;
            }
        }

        /// <summary>
        /// Builds the date popup entries for the given column. Day entries compare with today's or
        /// yesterday's short date; week and month entries bound the column between the first and
        /// last day of the period. Dates are written with the current culture's short date format.
        /// </summary>
        private List<object> CreateDateFilter(string column)
        {
            List<object> allItems = new List<object>(){
                        new CustomComboBoxItem()
                        {
                            DisplayValue = "Wszystkie",
                            EditValue = new CustomComboBoxItem()
                        }
                    };

            allItems.Add(new CustomComboBoxItem()
            {
                DisplayValue = "Dzisiaj",
                EditValue = CriteriaOperator.Parse(String.Format("[{0}] == '{1}'", column, DateTime.Today.ToShortDateString(), (DateTime.Today.AddDays(1)).ToString("MM/dd/yyyy HH:mm:ss")))
            });
            allItems.Add(new CustomComboBoxItem()
            {
                DisplayValue = "Wczoraj",
                EditValue = CriteriaOperator.Parse(String.Format("[{0}] == '{1}'", column, DateTime.Today.AddDays(-1).ToShortDateString(), (DateTime.Today).ToString("MM/dd/yyyy HH:mm:ss")))
            });

            // With Monday as the culture's first day and today a Wednesday, this covers the Monday
            // before through the Sunday after.
            allItems.Add(new CustomComboBoxItem() { DisplayValue = "Bieżący tydzień", EditValue = CriteriaOperator.Parse(String.Format("[{0}] <= '{1}' AND [{0}] >= '{2}'", column, GetLastDayOfWeek(DateTime.Today).ToShortDateString(), GetFirstDayOfWeek(DateTime.Today).ToShortDateString())) });
            allItems.Add(new CustomComboBoxItem() { DisplayValue = "Bieżący miesiąc", EditValue = CriteriaOperator.Parse(String.Format("[{0}] <= '{1}' AND [{0}] >= '{2}'", column, GetLastDayOfMonth(DateTime.Today).ToShortDateString(), GetFirstDayOfMonth(DateTime.Today).ToShortDateString())) });

            // The same week range, taken for the day seven days back, gives the previous calendar
            // week rather than the last seven days.
            allItems.Add(new CustomComboBoxItem() { DisplayValue = "Ostatni tydzień", EditValue = CriteriaOperator.Parse(String.Format("[{0}] <= '{1}' AND [{0}] >= '{2}'", column, GetLastDayOfWeek(DateTime.Today.AddDays(-7)).ToShortDateString(), GetFirstDayOfWeek(DateTime.Today.AddDays(-7)).ToShortDateString())) });
            allItems.Add(new CustomComboBoxItem() { DisplayValue = "Ostatni miesiąc", EditValue = CriteriaOperator.Parse(String.Format("[{0}] <= '{1}' AND [{0}] >= '{2}'", column, GetLastDayOfMonth(DateTime.Today.AddMonths(-1)).ToShortDateString(), GetFirstDayOfMonth(DateTime.Today.AddMonths(-1)).ToShortDateString())) });
            return allItems;
        }


        /// <summary>
        /// Builds a one-month navigator that allows several dates, starts with today selected and
        /// reports changes to datenavigator_SelectedDatesChanged.
        /// </summary>
        private DateNavigator GetDateNavigator()
        {
            DateNavigator dateNavigator = new DateNavigator();

            dateNavigator.ColumnCount = 1;
            dateNavigator.RowCount = 1;
            dateNavigator.HighlightSpecialDates = true;
            dateNavigator.ShowTodayButton = false;
            dateNavigator.IsMultiSelect = true;
            dateNavigator.SelectedDates.Add(DateTime.Today);
            dateNavigator.SelectedDatesChanged += datenavigator_SelectedDatesChanged;

            return dateNavigator;
        }
        /// <summary>
        /// Uses the selection's first and last entries as the range ends and keeps the grid's
        /// current filter text.
        /// </summary>
        private void datenavigator_SelectedDatesChanged(object sender, EventArgs e)
        {
            var ed = sender as DateNavigator;

            this.firstSelectedDate = ed.SelectedDates[0];
            this.lastSelectedDate = ed.SelectedDates[ed.SelectedDates.Count - 1];
            oldcriteria = (this.fileGridControl.FilterCriteria == null) ? String.Empty : this.fileGridControl.FilterCriteria.ToString();

        }
        private void fileGridControl_FilterChanged(object sender, RoutedEventArgs e)
        {
            UpdateDescriptionLabel();
        }

        /// <summary>
        /// Recomputes the per-kind summary from the rows the filter leaves visible. Each visible
        /// row's document number is looked up in Data, and every record with that number is
        /// counted, so records are matched by number rather than by row object.
        /// </summary>
        private void UpdateDescriptionLabel()
        {
            List<SdFileRecord> items = new List<SdFileRecord>();
            for (int i = 0; i < this.fileGridControl.VisibleRowCount; i++)
            {
                var number = this.fileGridControl.GetCellValue(this.fileGridControl.GetRowHandleByVisibleIndex(i), this.fileGridControl.Columns["DocumentNumber_FieldName"]) as string;
                var visibleItems = data.Where(x => x.DocumentNumber.Equals(number)).ToList();
                items.AddRange(visibleItems);

            }


            var byTypes = items.GroupBy(x => x.DocumentKind).Select(g => new { g, count = g.Count() }).Select(d => new { Value = SDrive.Defs.EnumExtensions.GetAttribute<DocumentKindInfoAttribute>((DocumentKind)d.g.Key).Info, d.count });
            this.tbDocuments.Text = String.Join(Environment.NewLine, byTypes.Select(x => String.Format("{0}: {1} dokument{2}", x.Value, x.count, x.count == 1 ? string.Empty : GetSuffix(x.count))));
        }

        /// <summary>
        /// Gives the Polish plural ending for counts other than one: "y" when the last digit is 2
        /// to 4 and the count is not 10 to 20, otherwise "ów". For example, 3 and 23 give "y",
        /// while 12 and 25 give "ów".
        /// </summary>
        private string GetSuffix(int count)
        {
            if (!(count >= 10 && count <= 20))
            {
                if (count % 10 >= 2 && count % 10 <= 4)
                {
                    return "y";
                }
            }
            return "ów";
        }

        /// <summary>
        /// Walks back from the given day until it reaches the current culture's first day of the
        /// week, at most six steps. In a Sunday-first culture, a Saturday goes back to the Sunday
        /// six days earlier.
        /// </summary>
        private static DateTime GetFirstDayOfWeek(DateTime day)
        {
            var firstDayOfWeek = DateTimeFormatInfo.CurrentInfo.FirstDayOfWeek;
            for (DateTime result = day.Date; ; result = result.AddDays(-1))
            {
                if (result.DayOfWeek == firstDayOfWeek)
                    return result;
            }
        }

        /// <summary>
        /// The loop ends within seven steps because any seven consecutive days include the first
        /// day of the week.
        /// </summary>
        private static DateTime GetLastDayOfWeek(DateTime day)
        {
            var firstDayOfWeek = DateTimeFormatInfo.CurrentInfo.FirstDayOfWeek;
            for (DateTime result = day.Date.AddDays(1); ; result = result.AddDays(1))
            {
                // Moves forward from tomorrow to the next first day of the week and steps one day
                // back, so a day that is the first of its week gets that week's last day.
                if (result.DayOfWeek == firstDayOfWeek)
                    return result.AddDays(-1);
            }
        }
        /// <summary>
        /// DaysInMonth accounts for leap years, so February gives the 29th in a leap year.
        /// </summary>
        private static DateTime GetLastDayOfMonth(DateTime day)
        {
            return new DateTime(day.Year, day.Month, DateTime.DaysInMonth(day.Year, day.Month));
        }

        private static DateTime GetFirstDayOfMonth(DateTime day)
        {
            return new DateTime(day.Year, day.Month, 1);
        }
        /// <summary>
        /// Document numbers are compared as strings, so "10" sorts before "9". The two state
        /// columns hold description text, which is turned back into its enum value so the dedicated
        /// comparers decide the order.
        /// </summary>
        private void fileGridControl_CustomColumnSort(object sender, CustomColumnSortEventArgs e)
        {
            if (e.Column.FieldName.Equals("DocumentNumber_FieldName"))
            {
                e.Handled = true;

                string arg1 = e.Value1.ToString();
                string arg2 = e.Value2.ToString();

                e.Result = Comparer.Default.Compare(arg1, arg2);

            }
            if (e.Column.FieldName.Equals("AcquireStateDescription_FieldName"))
            {
                e.Handled = true;

                AcquireState arg1 = EnumConverter.GetValueFromDescription<AcquireState>(e.Value1.ToString());
                AcquireState arg2 = EnumConverter.GetValueFromDescription<AcquireState>(e.Value2.ToString());

                e.Result = new AcquireStateComparer().Compare(arg1, arg2);
            }
            if (e.Column.FieldName.Equals("CardIndexStateDescription_FieldName"))
            {
                e.Handled = true;

                CardIndexState arg1 = EnumConverter.GetValueFromDescription<CardIndexState>(e.Value1.ToString());
                CardIndexState arg2 = EnumConverter.GetValueFromDescription<CardIndexState>(e.Value2.ToString());

                e.Result = new CardIndexStateComparer().Compare(arg1, arg2);
            }
        }
        #endregion

        private void Abort_Click(object sender, RoutedEventArgs e)
        {

        }
        #endregion

        #region Komendy

        /// <summary>
        /// Download needs at least one selected row and no load in progress.
        /// </summary>
        private void DownloadFilesCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.fileGridControl.SelectedItems.Count > 0 && CanITakeAnyAction;
        }

        private void ShowFilterControlCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanITakeAnyAction;
        }

        /// <summary>
        /// Opens the filter editor as a modal window for a new filter in the current mode. The grid
        /// reloads only if the editor reports a filter as applied and returns a non-null one.
        /// </summary>
        private void ShowFilterControlExecute(object sender, ExecutedRoutedEventArgs e)
        {
            if (SdFileListCommands.CreateFilter.CanExecute(null, null))
            {

                FileListImportFilterControl ucIF = new FileListImportFilterControl(Repository, null, isInSdMode);
                Window aWindow = new Window()
                {
                    Content = ucIF,
                    SizeToContent = SizeToContent.WidthAndHeight,
                    WindowStartupLocation = WindowStartupLocation.CenterScreen,
                    ResizeMode = ResizeMode.NoResize
                };

                aWindow.ShowDialog();
                if (ucIF.ViewModel.IsFilterApplied)
                {
                    SDFileRecordFilter filter2Apply = ucIF.ViewModel.RecordFilter;
                    if (filter2Apply != null)
                    {
                        LoadFilter2Grid(filter2Apply);
                    }
                }
            }

        }

        /// <summary>
        /// Clearing the filter is offered only when a filter is currently stored as last.
        /// </summary>
        private void NoFilterControlCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = Repository.Last != null && CanITakeAnyAction;
        }

        private void NoFilterControlExecute(object sender, ExecutedRoutedEventArgs e)
        {
            if (SdFileListCommands.NoFilter.CanExecute(null, null))
            {
                // Loading with null also stores null as the repository's last filter.
                LoadFilter2Grid(null);
            }
        }

        /// <summary>
        /// The combo refresh and the data load run as separate tasks that post their UI work back
        /// at DataBind priority. When called on the UI thread, the posted SetCombobox cannot run
        /// until this method returns, so it shows the Last value set below.
        /// </summary>
        private void LoadFilter2Grid(SDFileRecordFilter filter2Apply)
        {
            this.fileGridControl.ShowLoadingPanel = true;
            this.ddbFilterNames.IsEnabled = !this.fileGridControl.ShowLoadingPanel;


            Task.Factory.StartNew(() =>
            {
                try
                {
                    this.Dispatcher.BeginInvoke(
                       System.Windows.Threading.DispatcherPriority.DataBind,
                       new Action(delegate ()
                       {
                           this.SetCombobox();

                       }));
                }
                catch (Exception ex)
                {
                    logRepository.SaveException(ex);
                }
             
            }).ContinueWith((t) =>
            {
                t.Exception.Handle((x) =>
                {
                    return true;
                });
            }, TaskContinuationOptions.OnlyOnFaulted);

            // Stored before the data arrives, so the saved last filter changes even while the load
            // is still running.
            Repository.Last = filter2Apply;

            Task.Factory.StartNew(() =>
            {
                if (GetDataMethodEx != null)
                {
                    // Runs on the worker thread, so the delegate must not touch the UI. When the
                    // delegate is unset or returns null, nothing is posted and the loading panel
                    // stays as set above.
                    var list = GetDataMethodEx.Invoke(filter2Apply);

                    if (list != null)
                    {
                        try
                        {
                            this.Dispatcher.BeginInvoke(
                               System.Windows.Threading.DispatcherPriority.DataBind,
                               new Action(delegate ()
                               {
                                   this.SetList(list);
                               }));
                        }
                        catch (Exception ex)
                        {
                            logRepository.SaveException(ex);
                        }
                    }
                }
            }).ContinueWith((t) =>
            {
                // A load that failed ends the loading panel, so the commands are enabled again,
                // and its exception is logged.
                this.Dispatcher.BeginInvoke(new Action(delegate ()
                {
                    this.fileGridControl.ShowLoadingPanel = false;
                    this.ddbFilterNames.IsEnabled = !this.fileGridControl.ShowLoadingPanel;
                }));
                t.Exception.Handle((x) =>
                {
                    logRepository.SaveException(x);
                    return true;
                });
            }, TaskContinuationOptions.OnlyOnFaulted);
        }

        /// <summary>
        /// After the user confirms, the selected records go to the routed DownloadFiles command and
        /// the control closes the same way CloseUserControl does.
        /// </summary>
        private void DownloadFilesExecute(object sender, ExecutedRoutedEventArgs e)
        {
            if (SdFileListCommands.DownloadFiles.CanExecute(null, null))
            {

                if (MessageBox.Show("Po pobraniu, dokumenty pojawią się na liście dokumentów do importu.\r\nCzy chcesz kontynuować?", "", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    var items = this.fileGridControl.SelectedItems.Cast<SdFileRecord>().ToList();

                    SdFileListCommands.DownloadFiles.Execute(items, null);

                    if (Close != null)
                    {
                        Close.Invoke(this, new EventArgs());
                    }
                    else
                    {
                        Window.GetWindow(this).Close();
                    }
                }


            }

        }

        /// <summary>
        /// False while the loading panel is showing and before the grid exists, which gates
        /// commands during loads.
        /// </summary>
        private bool CanITakeAnyAction
        {
            get
            {
                return (fileGridControl != null) && !this.fileGridControl.ShowLoadingPanel;
            }
        }

        private void ImportDataToFKExecute(object sender, ExecutedRoutedEventArgs e)
        {
            ReadDataMethod();
        }

        #endregion

        #region Zdarzenia interfejsu
        /// <summary>
        /// When Alt is held, WPF reports Key.System and puts the real key in SystemKey, so both are
        /// checked. The modifiers must be exactly Alt: Alt+A closes, Alt+W imports or downloads
        /// depending on the mode, and Alt+O postpones only in the import view.
        /// </summary>
        private void fileListImportControl_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.A || e.SystemKey == Key.A)
            {
                if (Keyboard.Modifiers == ModifierKeys.Alt)
                {
                    CloseUserControl();
                }
            }
            if (e.Key == Key.W || e.SystemKey == Key.W)
            {
                if (Keyboard.Modifiers == ModifierKeys.Alt)
                {
                    if (!isInSdMode)
                    {
                        if (SdFileListCommands.ImportDataToFK.CanExecute(null, null))
                        {
                            SdFileListCommands.ImportDataToFK.Execute(null, null);
                        }
                    }
                    else
                    {
                        if (SdFileListCommands.DownloadFilesInternal.CanExecute(null, null))
                        {
                            SdFileListCommands.DownloadFilesInternal.Execute(null, null);
                        }
                    }

                    
                }
            }
            if (!isInSdMode)
            {
                if (e.Key == Key.O || e.SystemKey == Key.O)
                {
                    if (Keyboard.Modifiers == ModifierKeys.Alt)
                    {
                        DelayMethod();
                    }
                }
            }
        }


        /// <summary>
        /// Hides the group-by-column and group-box entries so users cannot group the grid from the
        /// column menu.
        /// </summary>
        private void tableView_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            foreach (var item in e.Items.Where(x => x.Name.Equals("ItemGroupColumn") || x.Name.Equals("ItemGroupBox")).ToList())
            {
                item.IsVisible = false;
            }
        }

        /// <summary>
        /// Reloads with whatever filter is stored as last, null included, once the view is loaded.
        /// </summary>
        private void tableView_Loaded(object sender, RoutedEventArgs e)
        {
            LoadFilter2Grid(Repository.Last);
        }

        private void HotKeysCancelExecute(object sender, ExecutedRoutedEventArgs e)
        {
            CloseUserControl();
        }

        private void HotKeysDelayExecute(object sender, ExecutedRoutedEventArgs e)
        {
            DelayMethod();
        }

        /// <summary>
        /// Shares the mode choice with the Alt+W key handler: import in the import view, internal
        /// download in the download view.
        /// </summary>
        private void HotKeysImportToFKExecute(object sender, ExecutedRoutedEventArgs e)
        {
            if (!isInSdMode)
            {

                if (SdFileListCommands.ImportDataToFK.CanExecute(null, null))
                {
                    SdFileListCommands.ImportDataToFK.Execute(null, null);
                }
            }
            else
            {
                if (SdFileListCommands.DownloadFilesInternal.CanExecute(null, null))
                {
                    SdFileListCommands.DownloadFilesInternal.Execute(null, null);
                }
            }
        }

        /// <summary>
        /// The selected item's text is used as the filter name, and a name the repository does not
        /// resolve leaves the grid unchanged.
        /// </summary>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string selected = (sender as ComboBox).SelectedItem.ToString();
            var filter2apply = Repository.GetFilter(selected);
            if (filter2apply != null)
            {
                LoadFilter2Grid(filter2apply);
            }
        }

        private void ComboBoxEdit_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {

        }
        /// <summary>
        /// DataContext is dynamic, so which GetFilter overload runs is decided at run time from its
        /// actual type. The editor opens on the existing filter in save mode, and the grid reloads
        /// only on an applied, non-null result.
        /// </summary>
        private void ImageEdit_MouseDown(object sender, MouseButtonEventArgs e)
        {
            dynamic source = (sender as System.Windows.Controls.Image).DataContext;
            SDFileRecordFilter filter = Repository.GetFilter(source);

            if (filter != null)
            {
                FileListImportFilterControl ucIF = new FileListImportFilterControl(Repository, filter, true);
                Window aWindow = new Window()
                {
                    Content = ucIF,
                    SizeToContent = SizeToContent.WidthAndHeight,
                    WindowStartupLocation = WindowStartupLocation.CenterScreen,
                    ResizeMode = ResizeMode.NoResize
                };

                aWindow.ShowDialog();
                if (ucIF.ViewModel.IsFilterApplied)
                {
                    SDFileRecordFilter filter2Apply = ucIF.ViewModel.RecordFilter;
                    if (filter2Apply != null)
                    {
                        LoadFilter2Grid(filter2Apply);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the filter bound to the clicked icon, then rebuilds the name list so it
        /// disappears from the dropdown.
        /// </summary>
        private void ImageDelete_MouseDown(object sender, MouseButtonEventArgs e)
        {
            dynamic source = (sender as System.Windows.Controls.Image).DataContext;

            Repository.DeleteFilter(source);

            SetCombobox();
        }


        /// <summary>
        /// Unlike the combo box and edit handlers, a null lookup result is passed on, which loads
        /// with no filter.
        /// </summary>
        private void Label_MouseDown(object sender, MouseButtonEventArgs e)
        {

            dynamic source = (sender as System.Windows.Controls.Label).DataContext;
            SDFileRecordFilter filter2apply = Repository.GetFilter(source);

            LoadFilter2Grid(filter2apply);

        }
        /// <summary>
        /// Falls back to the default last-week filter only in save mode when no last filter exists;
        /// otherwise the stored last filter is used, even when it is null.
        /// </summary>
        private void LoadLastFilter(bool isSaveMode)
        {
            if (Repository?.Last is null && isSaveMode)
            {
                LoadFilter2Grid(DefaultFilter);
            }
            else
            {
                LoadFilter2Grid(Repository.Last);
            }
        }

        /// <summary>
        /// Saves the recent filter whenever visibility changes, whether the grid is being shown or
        /// hidden.
        /// </summary>
        private void MainGrid_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            Repository.SaveRecentFilter();
        }
        #endregion



        /// <summary>
        /// Starts with the state column for the current mode sorted descending: acquire state in
        /// the download view and card index state in the import view.
        /// </summary>
        private void fileGridControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (isInSdMode)
            {
                fileGridControl.SortBy(fileGridControl.Columns.Where(x => x.FieldName.Equals("AcquireStateDescription_FieldName")).FirstOrDefault(), DevExpress.Data.ColumnSortOrder.Descending);
            }
            else
            {
                fileGridControl.SortBy(fileGridControl.Columns.Where(x => x.FieldName.Equals("CardIndexStateDescription_FieldName")).FirstOrDefault(), DevExpress.Data.ColumnSortOrder.Descending);
            }
        }
    }
}
