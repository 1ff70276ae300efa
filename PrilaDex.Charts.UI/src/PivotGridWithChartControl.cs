/*
 * Hosts a pivot grid and a chart inside one user control, where the chart takes the pivot grid as
 * its data source, so both show the same summarized data. ShowControlInFrame builds the hosting
 * form, wires the save, undo and title events, and binds the first table of the chart data. Two
 * change flags drive the undo button and the trailing "*" in the window title. Closing the form
 * can prompt to save the chart definition, and it writes UI settings to an XML file that the Load
 * handler reads back.
 */
namespace PrilaDex.Charts.UI
{
    using System;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml.Linq;
    using DevExpress.XtraBars;
    using DevExpress.LookAndFeel;
    using DevExpress.Skins;

    [eldelorHelpSettings(Namespace = "Eldelor.chm", HelpKeyWord = "170001")]
    public partial class PivotGridWithChartControl : DevExpress.XtraEditors.XtraUserControl, IkgwHelp
    {
        #region internal events

        // Event save chart definition
        internal event SaveChartDefinitionEventHandler<SaveChartDescriptionDataEventArgs> saveChartDescriptionData;

        // Event undo changes chart definition
        internal event UndoChangesChartDefinitionEventHandler<UndoChangesChartDataEventArgs> undoChangesChartDescriptionData;

        #endregion internal events

        # region internal properties
        
        /// <summary>
        /// Joins the application full name, the short firm name and the chart description name with
        /// " - ", e.g. "A", "B", "C" gives "A - B - C". It reads appSessionData and
        /// ChartDescription, so it needs the two-argument constructor to have run; after only the
        /// parameterless one both fields are null and reading this throws NullReferenceException.
        /// </summary>
        string chartName
        {
            get { return string.Format("{0} - {1} - {2}", appSessionData.AppFullName, appSessionData.ShortFirmName, ChartDescription.Name); }
        }

        /// <summary>
        /// Adds " *" when either change flag is set, e.g. "A - B - C *", and otherwise returns the
        /// plain name. ShowControlInFrame uses it for the initial form text, and its
        /// UpdateWindowName handler uses it to refresh the text after a flag change.
        /// </summary>
        internal string ChartWindowName
        {
            get
            {
                if (isPivotGridChanged || isChartChanged)
                {
                    return string.Format("{0} {1}", chartName, "*");
                }
                else return chartName;
            }
        }

        // Event UpdateWindowHeader
        internal event UpdateWindowNameEventHandler UpdateWindowName;

        /// <summary>
        /// Tracks unsaved pivot grid edits and keeps the undo button and the title in step with
        /// them. The backing field is assigned first so the combined check below already sees the
        /// new value.
        /// </summary>
        bool isPivotGridChanged
        {
            get { return pivotGridIsChanged; }
            set
            {
                pivotGridIsChanged = value;

                // The button is flipped when it disagrees with the combined state of both
                // flags. Whenever it flips, the window title is rebuilt so the
                // trailing "*" appears or disappears with it.
                if (barBtnUndoChanges.Enabled != (pivotGridIsChanged || isChartChanged))
                {
                    // This branch runs only when the button disagrees with the combined flags, so
                    // toggling the button gives the same result as assigning the combined value.
                    // Setting a flag to the value it already has fires no title update.
                    barBtnUndoChanges.Enabled = !barBtnUndoChanges.Enabled;

                    // ShowControlInFrame subscribes a handler that copies ChartWindowName into the
                    // form text. A control created any other way may have no subscriber, and the
                    // null check keeps the raise from throwing.
                    if (UpdateWindowName != null)
                        UpdateWindowName();
                }
            }
        }

        /// <summary>
        /// Same rule as isPivotGridChanged, for unsaved chart edits. The undo button stays enabled
        /// while either flag is true.
        /// </summary>
        bool isChartChanged
        {
            get { return chartIsChanged; }
            set
            {
                chartIsChanged = value;

                if (barBtnUndoChanges.Enabled != (chartIsChanged || isPivotGridChanged))
                {
                    barBtnUndoChanges.Enabled = !barBtnUndoChanges.Enabled;

                    if (UpdateWindowName != null)
                        UpdateWindowName();
                }
            }
        }

        /// <summary>
        /// Keeps no state of its own and reads and writes the pivot grid's negative-value format
        /// condition directly.
        /// </summary>
        bool emphasizeNegativeValues
        {
            get { return pivotGrid.FormatStyleConditions.EnabledNegativeValues; }
            set { pivotGrid.FormatStyleConditions.EnabledNegativeValues = value; }
        }

        #endregion internal properties

        #region Constructors
        /// <summary>
        /// InitializeComponent has to run first, because every later call here uses the
        /// designer-created components.
        /// </summary>
        public PivotGridWithChartControl()
        {
            InitializeComponent();

            initializeCompositeLinkAll();

            // These 27 view types, grouped as bars, lines, pies and areas in flat and 3D forms,
            // are the list handed to initializeChartTypeControl.
            DevExpress.XtraCharts.ViewType[] arrAvailableViewTypes = 
            { 
                // Bars
                DevExpress.XtraCharts.ViewType.Bar,
                DevExpress.XtraCharts.ViewType.StackedBar,
                DevExpress.XtraCharts.ViewType.FullStackedBar,
                // 3D Bars
                DevExpress.XtraCharts.ViewType.Bar3D,
                DevExpress.XtraCharts.ViewType.StackedBar3D, 
                DevExpress.XtraCharts.ViewType.FullStackedBar3D,
                // Points & Lines
                DevExpress.XtraCharts.ViewType.Point,
                DevExpress.XtraCharts.ViewType.Line,
                DevExpress.XtraCharts.ViewType.StackedLine,
                DevExpress.XtraCharts.ViewType.FullStackedLine,
                DevExpress.XtraCharts.ViewType.StepLine,
                // 3D Lines
                DevExpress.XtraCharts.ViewType.Line3D,
                DevExpress.XtraCharts.ViewType.StackedLine3D,
                DevExpress.XtraCharts.ViewType.FullStackedLine3D,
                DevExpress.XtraCharts.ViewType.StepLine3D,
                // Pie
                DevExpress.XtraCharts.ViewType.Pie,
                DevExpress.XtraCharts.ViewType.Doughnut,
                // 3D Pie
                DevExpress.XtraCharts.ViewType.Pie3D,
                DevExpress.XtraCharts.ViewType.Doughnut3D,
                // Areas
                DevExpress.XtraCharts.ViewType.Area,
                DevExpress.XtraCharts.ViewType.StackedArea,
                DevExpress.XtraCharts.ViewType.FullStackedArea,
                DevExpress.XtraCharts.ViewType.StepArea,
                // 3D Areas
                DevExpress.XtraCharts.ViewType.Area3D,
                DevExpress.XtraCharts.ViewType.StackedArea3D,
                DevExpress.XtraCharts.ViewType.FullStackedArea3D,
                DevExpress.XtraCharts.ViewType.StepArea3D
            };

            initializeChartTypeControl(arrAvailableViewTypes, true);

            initializeComboSummaryFieldControl();

            eldelorHelper.ApplyHelpSettings(this);
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the components and the chart type list exist
        /// before the session-dependent setup below. The chart description is wrapped in a new
        /// ChartDescriptionData built from cd.Description.
        /// </summary>
        public PivotGridWithChartControl(ChartData cd, AppSessionData asd)
            : this()
        {
            ChartDescription = new ChartDescriptionData(cd.Description);
            appSessionData = asd;

            // The skin changes only when the current default is "DevExpress Style". The custom
            // skin assembly is registered first so the name taken from AppLineName can be
            // resolved, and a user who picked another skin keeps it.
            if (DevExpress.LookAndFeel.UserLookAndFeel.Default.ActiveSkinName.Equals("DevExpress Style"))
            {
                DevExpress.Skins.SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.PrilaDex.PrilaDexSkin).Assembly);

                DevExpress.LookAndFeel.UserLookAndFeel.Default.SetSkinStyle(appSessionData.AppLineName);
            }

            initializePageHeaderFooter();

            // This call needs appSessionData, which is assigned above, because the export
            // directory name includes AppLineName.
            setDefaultExportDirectory();
            // Sprawdzenie czy miało miejsce próba otwarcia z podglądu dostępnego dla wszystkich, jeżeli tak to zapis definicji poprzez opcje zapisz jako.
            if (ChartDescription.BuildIn || ChartDescription.ReadOnly)
            {
                // Superusers keep direct saving even for built-in or read-only definitions. For
                // everyone else the drop-down save button gets the save-as handler in place of the
                // save handler, together with a matching caption and glyph.
                if (!appSessionData.IsSuperUser)
                {
                    // Zabezpieczenie przed wgraniem zmian do wbudowanego, monitroingu
                    barBtnDropSave.ItemClick -= barBtnSave_ItemClick;
                    barBtnDropSave.ItemClick += barBtnSaveAs_ItemClick;
                    barBtnDropSave.Caption = "Zapisz jako";
                    barBtnDropSave.LargeGlyph = PrilaDex.Charts.UI.Properties.Resources.save_as_24;
                }
            }
        }
        #endregion Constructors

        #region Window

        /// <summary>
        /// Show chart component in modal frame
        /// </summary>
        /// <param name="wnd">Parent window</param>
        /// <param name="eh">SaveChartDefinitionEventHandler delegate</param>
        /// <returns>Form pointer</returns>
        public static DevExpress.XtraEditors.XtraForm ShowControlInFrame(System.Windows.Forms.IWin32Window wnd, 
                                                                            ChartData cd, 
                                                                            SaveChartDefinitionEventHandler<SaveChartDescriptionDataEventArgs> eh,
                                                                            UndoChangesChartDefinitionEventHandler<UndoChangesChartDataEventArgs> undoChangesEventHandler,
                                                                            AppSessionData asd,
                                                                            System.Drawing.Icon appIcon)
        {
            // Builds a new form, creates the control from the chart data and session, wires the
            // caller's save and undo handlers, binds the data, sizes the form and shows it with
            // wnd as owner. The form is returned to the caller.
            DevExpress.XtraEditors.XtraForm pform = new DevExpress.XtraEditors.XtraForm();

            pform.Icon = appIcon;

            PivotGridWithChartControl dlg = new PivotGridWithChartControl(cd, asd);

            dlg.saveChartDescriptionData += eh;
            dlg.undoChangesChartDescriptionData += undoChangesEventHandler;
            // The lambda captures pform and dlg, so every flag flip that raises UpdateWindowName
            // rewrites this form's title.
            dlg.UpdateWindowName += () => { pform.Text = dlg.ChartWindowName;};
            dlg.GetApplicationIcon += () => { return appIcon; };            

            // The hosting form's FormClosing is routed to the control, so the control can prompt,
            // save, or set e.Cancel to keep the form open.
            pform.FormClosing += dlg.OnFormClosing;

            dlg.bindingSourceDefault.Add(cd.Data);

            // Ewentualne dodawanie kolumn.
            foreach (System.Data.DataColumn c in cd.Data.Tables[0].Columns)
            {
                bool bAddColumn = false;

                foreach (eldelorPivotGridField f in dlg.pivotGrid.Fields)
                {
                    if (c.ToString() == f.FieldName)
                    {
                        bAddColumn = true;
                        break;
                    }                    
                }

                if (!bAddColumn && asd.IsSuperUser && asd.GenerateAllFields)
                {                    
                    eldelorPivotGridField newField = new eldelorPivotGridField(c.ToString(), DevExpress.XtraPivotGrid.PivotArea.FilterArea);

                    newField.Visible = false;
                    newField.Name = "eldelorPivotGridField_" + c.Caption;
                    newField.Caption = c.Caption;

                    dlg.pivotGrid.Fields.Add(newField);
                }
            }

            // The generated fields are added before the data source is assigned. The chart is
            // bound to the pivot grid rather than to the table, so its series follow the grid's
            // current layout and filters.
            dlg.pivotGrid.DataSource = cd.Data.Tables[0];
            dlg.chart.DataSource = dlg.pivotGrid;

            pform.Text = dlg.ChartWindowName;
            pform.StartPosition = FormStartPosition.CenterScreen;
            // The form opens centered at 1024x768 and cannot shrink below 700x560.
            pform.Size = new System.Drawing.Size(1024, 768);
            pform.MinimumSize = new System.Drawing.Size(700, 560);
            pform.AutoSize = true;                        
            pform.Controls.Add(dlg);

            dlg.Dock = DockStyle.Fill;
            
            // Show with an owner displays the form modelessly and returns at once. The caller
            // keeps the form reference that is returned.
            pform.Show(wnd);

            return pform;
        }

        /// <summary>
        /// An exception thrown while the base class processes a message is shown in a message box
        /// with its text and does not propagate.
        /// </summary>
        protected void WndProc(ref Message m)
        {
            try
            {
                base.WndProc(ref m);
            }
            catch (Exception e)
            {
                MessageBox.Show("WndProc(ref Message m) :" + e.Message);
            }
        }

        /// <summary>
        /// barBtnAskBeforeClosing being checked suppresses the prompt, which matches the inverted
        /// AskBeforeClosing value written to the UI config. With unsaved changes, Cancel keeps the
        /// form open and Yes saves the definition. A built-in or read-only definition is saved as a
        /// new one. Any other answer closes without saving. The UI config is written in every case,
        /// even when the close is cancelled.
        /// </summary>
        internal void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            if (!barBtnAskBeforeClosing.Checked)
            {
                if (isPivotGridChanged || isChartChanged)
                {
                    DialogResult result = formCloseMessageBox.Show(ChartDescription.Name);

                    if (result == DialogResult.Cancel)
                    {
                        e.Cancel = true;
                    }
                    else if (result == DialogResult.Yes)
                    {
                        if (ChartDescription.ReadOnly || ChartDescription.BuildIn)
                            saveChartDescription(SaveOption.SaveAsNew);
                        else
                            saveChartDescription(SaveOption.Save);
                    }
                }
            }

            saveUIConfigToFile();
        }

        /// <summary>
        /// The stored UI settings are applied first, then the pivot grid and chart are loaded.
        /// </summary>
        private void PivotGridWithChartControl_Load(object sender, EventArgs e)
        {
            loadUIConfigFromFile();
            loadPivotGridWithChart(true);
        }
        #endregion Window

        /// <summary>
        /// ShowControlInFrame sets this to return the icon it received, so other code in the
        /// control can reach the application icon without holding the form.
        /// </summary>
        internal Func<System.Drawing.Icon> GetApplicationIcon;
        
        #region privates definitions

        private ChartDescriptionData ChartDescription;
        private AppSessionData appSessionData;

        private eldelorPrintTool printTool;

        // bieżący stan tabeli
        private Boolean pivotGridIsChanged = false;

        // bieżący stan wykresu
        private Boolean chartIsChanged = false;

        eldelorCompositeLink eldelorCompositeLinkAll;

        DevExpress.XtraCharts.ResolveOverlappingMode chartLblResloveOverlappingMode;

        private bool isCopy;

        private bool isFilterTypeInverting;
        #endregion

        #region components
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.Bar barMainMenu;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private eldelorPivotGridControl pivotGrid;
        private DevExpress.XtraCharts.ChartControl chart;
        private System.Windows.Forms.BindingSource bindingSourceDefault;
        private DevExpress.XtraPrinting.PrintingSystem printingSystem;
        private DevExpress.XtraPrinting.PrintableComponentLink printableComponentLinkGraph;
        private DevExpress.XtraPrinting.PrintableComponentLink printableComponentLinkTable;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;
        private DevExpress.XtraBars.PopupMenu popMenuPrintView;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox2;
        private DevExpress.XtraBars.Bar barAppToolBar;
        private DevExpress.XtraBars.StandaloneBarDockControl barDockControlPivot;
        private DevExpress.XtraBars.BarButtonItem barBtnPopupMenuPrintPreviewAll;
        private DevExpress.XtraBars.BarButtonItem barBtnPopupMenuPrintPreviewGraph;
        private DevExpress.XtraBars.BarButtonItem barBtnPopupMenuPrintPreviewTable;
        private DevExpress.XtraPrinting.PrintableComponentLink printableComponentLink3;
        private System.Windows.Forms.PrintDialog printDialog1;
        private DevExpress.XtraBars.PopupMenu popMenuSaveAs;
        private DevExpress.XtraBars.BarButtonItem barBtnSave;
        private DevExpress.XtraBars.BarButtonItem barBtnSaveAs;
        private DevExpress.XtraBars.BarSubItem barSubItemFile;
        private DevExpress.XtraBars.BarSubItem barSubItemEdit;
        private DevExpress.XtraBars.BarSubItem barSubItemTable;
        private DevExpress.XtraBars.BarSubItem barSubItemChart;
        private DevExpress.XtraBars.BarSubItem barSubItemView;
        private DevExpress.XtraBars.BarSubItem barSubItemHelp;
        private DevExpress.XtraBars.BarEditItem barComboChartType;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox rcbChartType;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.PopupMenu popMenuChart;
        private DevExpress.XtraBars.BarEditItem barTopNValue;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rcbTopNValue;
        private DevExpress.XtraBars.BarEditItem barSummaryField;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rcbSummaryField;
        private DevExpress.XtraBars.PopupMenu popMenuPivot;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider1;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private DevExpress.XtraLayout.LayoutControl layoutMain;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraEditors.PanelControl panelPivotGridCustomizationForm;
        private DevExpress.XtraLayout.SplitterItem splitterMain;
        private DevExpress.XtraLayout.LayoutControl layoutPivot;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlCustomizationForm;
        private DevExpress.XtraLayout.SplitterItem splitterItemPivotGridCustomizationForm;
        private DevExpress.XtraLayout.LayoutControl layoutChart;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.LabelControl labelAppFilterDescription;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemAppFilterDescription;
        private DevExpress.XtraBars.PopupMenu popMenuPrint;
        private DevExpress.XtraBars.BarButtonItem barBtnPopupMenuPrintGraph;
        private DevExpress.XtraBars.BarButtonItem barBtnPopupMenuPrintTable;
        private DevExpress.XtraBars.BarButtonItem barBtnPopupMenuPrintAll;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnDropSave;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnPrintPreview;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnPrint;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnExport2Excel;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnExport2Pdf;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnChartOptions;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnChartParameters;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnUndoChanges;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnHelp;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnCopy;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnEmphasizeNegativeValues;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnRemovePivotFilters;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnPivotFieldList;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnChartType;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnColorPalette;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnPivotVisible;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnChartVisible;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnSmallLargeIcons;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnLegend;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnDataLabels;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnAxisXLabels;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnAxisYLabels;
        private DevExpress.XtraBars.PopupMenu popMenuExportToPdf;
        private DevExpress.XtraBars.BarButtonItem barBtnPopupMenuExport2PdfGraph;
        private DevExpress.XtraBars.BarButtonItem barBtnPopupMenuExport2PdfTable;
        private DevExpress.XtraBars.BarButtonItem barBtnPopupMenuExport2PdfAll;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnExit;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.XtraBars.BarButtonItem barBtnSaveAsPredefined;
        private System.Windows.Forms.HelpProvider eldelorHelpProvider;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnCustomAutoOptionsChartDataSource;
        private DevExpress.XtraBars.BarSubItem barSubSumsProperties;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnProvideColumnTotals;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnProvideColumnGrandTotals;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnProvideColumnCustomTotals;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnProvideRowTotals;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnProvideRowGrandTotals;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnProvideRowCustomTotals;
        private DevExpress.XtraBars.BarButtonItem barButtonItemOprogramie;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnDiscreteValuesXAxis;
        private DevExpress.XtraBars.BarCheckItem barBtnAskBeforeClosing;
        private DevExpress.XtraBars.BarSubItem barSubItemTotals;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnRowsTotal;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnRowsGrandTotal;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnColumnsTotal;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnColumnsGrandTotal;
        #endregion components

        #region UI config

        /// <summary>
        /// The config directory is the resource format string with the local application data
        /// folder as its first argument, and it is created when missing. The XML holds panel
        /// visibility, which print and export popup items are down, the preview's default export
        /// and send formats, and the close-prompt setting. Any failure is reported in a message box
        /// and is not rethrown, so closing continues.
        /// </summary>
        private void saveUIConfigToFile()
        {
            try
            {
                string localAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                string configDirectory = string.Format(PrilaDex.Charts.UI.Properties.Resources.UIConfigDirectoryPath, localAppData);

                if (!Directory.Exists(configDirectory))
                    Directory.CreateDirectory(configDirectory);

                XElement config = new XElement("UIConfig");

                config.Add(new XElement("IsFilterVisible", layoutControlItemAppFilterDescription.Visible));
                config.Add(new XElement("IsFieldListVisible", layoutControlCustomizationForm.Visible));
                config.Add(new XElement("IsDownPrintPreviewGraph", barBtnPopupMenuPrintPreviewGraph.Down));
                config.Add(new XElement("IsDownPrintPreviewTable", barBtnPopupMenuPrintPreviewTable.Down));
                config.Add(new XElement("IsDownPrintGraph", barBtnPopupMenuPrintGraph.Down));
                config.Add(new XElement("IsDownPrintTable", barBtnPopupMenuPrintTable.Down));
                config.Add(new XElement("IsDownExport2PDFGraph", barBtnPopupMenuExport2PdfGraph.Down));
                config.Add(new XElement("IsDownExport2PDFTable", barBtnPopupMenuExport2PdfTable.Down));
                // The enum values are stored by name, and loadUIConfigFromFile parses them back
                // with Enum.TryParse.
                config.Add(new XElement("DefaultExportFormat", printTool.PreviewForm.PrintingSystem.ExportOptions.PrintPreview.DefaultExportFormat));
                config.Add(new XElement("DefaultSendFormat", printTool.PreviewForm.PrintingSystem.ExportOptions.PrintPreview.DefaultSendFormat));
                // Stored inverted: a checked item writes false, and loading sets Checked to the
                // negation, e.g. Checked true gives "false" in the file and true again after
                // reload.
                config.Add(new XElement("AskBeforeClosing", !barBtnAskBeforeClosing.Checked));

                XDocument doc = new XDocument();
                doc.Add(config);
                doc.Save(string.Format(PrilaDex.Charts.UI.Properties.Resources.UIConfigDirectoryPath + "UIConf.xml", localAppData));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// A missing file leaves the designer defaults in place. DTD processing is prohibited and
        /// no resolver is set, so the reader fetches no external entities. Any exception, such as a
        /// missing element (null Element) or a value Convert.ToBoolean rejects, is swallowed, and
        /// settings applied before that point stay in effect.
        /// </summary>
        private void loadUIConfigFromFile()
        {
            try
            {
                string configFile = string.Format(PrilaDex.Charts.UI.Properties.Resources.UIConfigDirectoryPath + "UIConf.xml",
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));

                if (File.Exists(configFile))
                {
                    System.Xml.XmlReaderSettings readerSettings = new System.Xml.XmlReaderSettings();
                    readerSettings.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
                    readerSettings.XmlResolver = null;

                    XElement config;
                    using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(configFile, readerSettings))
                    {
                        config = XDocument.Load(reader).Element("UIConfig");
                    }

                    bool isFilterVisible = Convert.ToBoolean(config.Element("IsFilterVisible").Value);
                    // The parameters button state mirrors whether the filter description item is
                    // shown, because the file stores only the item's visibility.
                    barBtnChartParameters.Down = isFilterVisible;
                    layoutControlItemAppFilterDescription.Visibility = isFilterVisible
                        ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

                    bool isFieldListVisible = Convert.ToBoolean(config.Element("IsFieldListVisible").Value);
                    barBtnPivotFieldList.Down = isFieldListVisible;
                    layoutControlCustomizationForm.Visibility = isFieldListVisible
                        ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

                    // Podgląd wydruku
                    bool isDown = Convert.ToBoolean(config.Element("IsDownPrintPreviewGraph").Value);
                    barBtnPopupMenuPrintPreviewGraph.Down = isDown;
                    if (!isDown)
                    {
                        isDown = Convert.ToBoolean(config.Element("IsDownPrintPreviewTable").Value);
                        barBtnPopupMenuPrintPreviewTable.Down = isDown;
                        if (!isDown)
                            barBtnPopupMenuPrintPreviewAll.Down = true;
                    }

                    // Wydruk
                    isDown = Convert.ToBoolean(config.Element("IsDownPrintGraph").Value);
                    barBtnPopupMenuPrintGraph.Down = isDown;
                    if (!isDown)
                    {
                        isDown = Convert.ToBoolean(config.Element("IsDownPrintTable").Value);
                        barBtnPopupMenuPrintTable.Down = isDown;
                        if (!isDown)
                            barBtnPopupMenuPrintAll.Down = true;
                    }

                    // Eksport do PDF
                    isDown = Convert.ToBoolean(config.Element("IsDownExport2PDFGraph").Value);
                    barBtnPopupMenuExport2PdfGraph.Down = isDown;
                    if (!isDown)
                    {
                        isDown = Convert.ToBoolean(config.Element("IsDownExport2PDFTable").Value);
                        barBtnPopupMenuExport2PdfTable.Down = isDown;
                        if (!isDown)
                            barBtnPopupMenuExport2PdfAll.Down = true;
                    }

                    // The file stores the negation of the check item, so it is negated again here
                    // to restore Checked.
                    bool askBeforeClosing = Convert.ToBoolean(config.Element("AskBeforeClosing").Value);
                    barBtnAskBeforeClosing.Checked = !askBeforeClosing;

                    DevExpress.XtraPrinting.PrintingSystemCommand command;

                    // Unlike the booleans above, an unknown format name does not throw, and
                    // TryParse failing leaves the current default unchanged.
                    if (Enum.TryParse<DevExpress.XtraPrinting.PrintingSystemCommand>(config.Element("DefaultExportFormat").Value, out command))
                        printTool.PreviewForm.PrintingSystem.ExportOptions.PrintPreview.DefaultExportFormat = command;

                    if (Enum.TryParse<DevExpress.XtraPrinting.PrintingSystemCommand>(config.Element("DefaultSendFormat").Value, out command))
                        printTool.PreviewForm.PrintingSystem.ExportOptions.PrintPreview.DefaultSendFormat = command;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The export folder comes from a resource format string, with the user's Personal folder
        /// as its first argument and AppLineName as its second. It is created when missing and set
        /// as the print tool's default export directory. Exceptions from Directory.CreateDirectory
        /// are not caught here and reach the constructor.
        /// </summary>
        private void setDefaultExportDirectory()
        {
            string exportDirectory = string.Format(PrilaDex.Charts.UI.Properties.Resources.ExportDefaultDirectory,
                Environment.GetFolderPath(Environment.SpecialFolder.Personal), appSessionData.AppLineName);

            if (!Directory.Exists(exportDirectory))
                Directory.CreateDirectory(exportDirectory);

            printTool.PrintingSystem.ExportOptions.PrintPreview.DefaultDirectory = exportDirectory;
        }

        #endregion UI config
    }
}
