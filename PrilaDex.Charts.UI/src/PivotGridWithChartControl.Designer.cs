namespace PrilaDex.Charts.UI
{
    public partial class PivotGridWithChartControl : DevExpress.XtraEditors.XtraUserControl, IkgwHelp
    {
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraCharts.SideBySideBarSeriesLabel sideBySideBarSeriesLabel1 = new DevExpress.XtraCharts.SideBySideBarSeriesLabel();
            DevExpress.XtraPivotGrid.PivotGridStyleFormatCondition pivotGridStyleFormatCondition1 = new DevExpress.XtraPivotGrid.PivotGridStyleFormatCondition();
            eldelorPivotGridStyleFormatCondition eldelorPivotGridStyleFormatCondition1 = new eldelorPivotGridStyleFormatCondition();
            DevExpress.XtraPivotGrid.PivotGridGroup pivotGridGroup1 = new DevExpress.XtraPivotGrid.PivotGridGroup();
            this.repositoryItemImageComboBox2 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.layoutMain = new DevExpress.XtraLayout.LayoutControl();
            this.layoutChart = new DevExpress.XtraLayout.LayoutControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.labelAppFilterDescription = new DevExpress.XtraEditors.LabelControl();
            this.chart = new DevExpress.XtraCharts.ChartControl();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemAppFilterDescription = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutPivot = new DevExpress.XtraLayout.LayoutControl();
            this.barDockControlPivot = new DevExpress.XtraBars.StandaloneBarDockControl();
            this.pivotGrid = new eldelorPivotGridControl();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.popMenuChart = new DevExpress.XtraBars.PopupMenu(this.components);
            this.barBtnChartType = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barBtnColorPalette = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barBtnChartParameters = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barBtnLegend = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barBtnDataLabels = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barBtnAxisXLabels = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barBtnAxisYLabels = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barBtnChartOptions = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barBtnChartVisible = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barBtnPivotVisible = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barBtnDiscreteValuesXAxis = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barMainMenu = new DevExpress.XtraBars.Bar();
            this.barSubItemFile = new DevExpress.XtraBars.BarSubItem();
            this.barBtnSave = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnSaveAs = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnSaveAsPredefined = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnPrint = new DevExpress.XtraBars.BarLargeButtonItem();
            this.popMenuPrint = new DevExpress.XtraBars.PopupMenu(this.components);
            this.barBtnPopupMenuPrintGraph = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnPopupMenuPrintTable = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnPopupMenuPrintAll = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnExport2Excel = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barBtnExport2Pdf = new DevExpress.XtraBars.BarLargeButtonItem();
            this.popMenuExportToPdf = new DevExpress.XtraBars.PopupMenu(this.components);
            this.barBtnPopupMenuExport2PdfGraph = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnPopupMenuExport2PdfTable = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnPopupMenuExport2PdfAll = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnPrintPreview = new DevExpress.XtraBars.BarLargeButtonItem();
            this.popMenuPrintView = new DevExpress.XtraBars.PopupMenu(this.components);
            this.barBtnPopupMenuPrintPreviewGraph = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnPopupMenuPrintPreviewTable = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnPopupMenuPrintPreviewAll = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnAskBeforeClosing = new DevExpress.XtraBars.BarCheckItem();
            this.barBtnExit = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barSubItemEdit = new DevExpress.XtraBars.BarSubItem();
            this.barBtnCopy = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barBtnUndoChanges = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barSubItemTable = new DevExpress.XtraBars.BarSubItem();
            this.barBtnEmphasizeNegativeValues = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barBtnPivotFieldList = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barBtnRemovePivotFilters = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barSubItemChart = new DevExpress.XtraBars.BarSubItem();
            this.barBtnCustomAutoOptionsChartDataSource = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barSubSumsProperties = new DevExpress.XtraBars.BarSubItem();
            this.barBtnProvideColumnTotals = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barBtnProvideColumnGrandTotals = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barBtnProvideColumnCustomTotals = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barBtnProvideRowTotals = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barBtnProvideRowGrandTotals = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barBtnProvideRowCustomTotals = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barSubItemView = new DevExpress.XtraBars.BarSubItem();
            this.barBtnSmallLargeIcons = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barSubItemHelp = new DevExpress.XtraBars.BarSubItem();
            this.barBtnHelp = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemOprogramie = new DevExpress.XtraBars.BarButtonItem();
            this.barAppToolBar = new DevExpress.XtraBars.Bar();
            this.barBtnDropSave = new DevExpress.XtraBars.BarLargeButtonItem();
            this.popMenuSaveAs = new DevExpress.XtraBars.PopupMenu(this.components);
            this.barComboChartType = new DevExpress.XtraBars.BarEditItem();
            this.rcbChartType = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.barTopNValue = new DevExpress.XtraBars.BarEditItem();
            this.rcbTopNValue = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.barSummaryField = new DevExpress.XtraBars.BarEditItem();
            this.rcbSummaryField = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemTotals = new DevExpress.XtraBars.BarSubItem();
            this.barBtnRowsTotal = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barBtnRowsGrandTotal = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barBtnColumnsTotal = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barBtnColumnsGrandTotal = new DevExpress.XtraBars.BarLargeButtonItem();
            this.panelPivotGridCustomizationForm = new DevExpress.XtraEditors.PanelControl();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.splitterItemPivotGridCustomizationForm = new DevExpress.XtraLayout.SplitterItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlCustomizationForm = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.splitterMain = new DevExpress.XtraLayout.SplitterItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.bindingSourceDefault = new System.Windows.Forms.BindingSource(this.components);
            this.printingSystem = new DevExpress.XtraPrinting.PrintingSystem(this.components);
            this.printableComponentLinkGraph = new DevExpress.XtraPrinting.PrintableComponentLink(this.components);
            this.printableComponentLinkTable = new DevExpress.XtraPrinting.PrintableComponentLink(this.components);
            this.printableComponentLink3 = new DevExpress.XtraPrinting.PrintableComponentLink(this.components);
            this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.printDialog1 = new System.Windows.Forms.PrintDialog();
            this.popMenuPivot = new DevExpress.XtraBars.PopupMenu(this.components);
            this.dxErrorProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.eldelorHelpProvider = new System.Windows.Forms.HelpProvider();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutMain)).BeginInit();
            this.layoutMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutChart)).BeginInit();
            this.layoutChart.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideBarSeriesLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemAppFilterDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutPivot)).BeginInit();
            this.layoutPivot.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pivotGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popMenuChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popMenuPrint)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popMenuExportToPdf)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popMenuPrintView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popMenuSaveAs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rcbChartType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rcbTopNValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rcbSummaryField)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelPivotGridCustomizationForm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItemPivotGridCustomizationForm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlCustomizationForm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceDefault)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.printingSystem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popMenuPivot)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // repositoryItemImageComboBox2
            // 
            this.repositoryItemImageComboBox2.AutoHeight = false;
            this.repositoryItemImageComboBox2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemImageComboBox2.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Słupkowy", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Kołowy", 2, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Kwadratowy", 3, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Trójkątny", 4, -1)});
            this.repositoryItemImageComboBox2.Name = "repositoryItemImageComboBox2";
            // 
            // layoutMain
            // 
            this.layoutMain.Controls.Add(this.layoutChart);
            this.layoutMain.Controls.Add(this.layoutPivot);
            this.layoutMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutMain.Location = new System.Drawing.Point(0, 61);
            this.layoutMain.Name = "layoutMain";
            this.layoutMain.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(-1143, 348, 387, 451);
            this.layoutMain.Root = this.layoutControlGroup1;
            this.layoutMain.Size = new System.Drawing.Size(1130, 726);
            this.layoutMain.TabIndex = 4;
            this.layoutMain.Text = "layoutControl";
            // 
            // layoutChart
            // 
            this.layoutChart.Controls.Add(this.panelControl1);
            this.layoutChart.Controls.Add(this.chart);
            this.layoutChart.Location = new System.Drawing.Point(2, 2);
            this.layoutChart.Margin = new System.Windows.Forms.Padding(0);
            this.layoutChart.Name = "layoutChart";
            this.layoutChart.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(794, 311, 313, 350);
            this.layoutChart.Root = this.layoutControlGroup2;
            this.layoutChart.Size = new System.Drawing.Size(1126, 357);
            this.layoutChart.TabIndex = 8;
            this.layoutChart.Text = "layoutControl1";
            this.layoutChart.ClientSizeChanged += new System.EventHandler(this.layoutChart_ClientSizeChanged);
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.labelAppFilterDescription);
            this.panelControl1.Location = new System.Drawing.Point(7, 7);
            this.panelControl1.Margin = new System.Windows.Forms.Padding(0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(1112, 36);
            this.panelControl1.TabIndex = 5;
            // 
            // labelAppFilterDescription
            // 
            this.labelAppFilterDescription.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelAppFilterDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.labelAppFilterDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.labelAppFilterDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelAppFilterDescription.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelAppFilterDescription.Location = new System.Drawing.Point(2, 2);
            this.labelAppFilterDescription.Name = "labelAppFilterDescription";
            this.labelAppFilterDescription.Size = new System.Drawing.Size(1108, 13);
            this.labelAppFilterDescription.StyleController = this.layoutChart;
            this.labelAppFilterDescription.TabIndex = 5;
            this.labelAppFilterDescription.Text = "labelAppFilterDescription\r\n";
            // 
            // chart
            // 
            this.chart.CrosshairOptions.ArgumentLineColor = System.Drawing.Color.White;
            this.chart.Location = new System.Drawing.Point(2, 52);
            this.chart.Name = "chart";
            this.chart.OptionsPrint.SizeMode = DevExpress.XtraCharts.Printing.PrintSizeMode.Stretch;
            this.barManager.SetPopupContextMenu(this.chart, this.popMenuChart);
            this.chart.SeriesSerializable = new DevExpress.XtraCharts.Series[0];
            sideBySideBarSeriesLabel1.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            this.chart.SeriesTemplate.Label = sideBySideBarSeriesLabel1;
            this.chart.SeriesTemplate.SynchronizePointOptions = false;
            this.chart.Size = new System.Drawing.Size(1122, 303);
            this.chart.TabIndex = 0;
            this.chart.CustomDrawSeries += new DevExpress.XtraCharts.CustomDrawSeriesEventHandler(this.chart_CustomDrawSeries);
            this.chart.CustomDrawCrosshair += new DevExpress.XtraCharts.CustomDrawCrosshairEventHandler(this.chart_CustomDrawCrosshair);
            this.chart.CustomDrawSeriesPoint += new DevExpress.XtraCharts.CustomDrawSeriesPointEventHandler(this.chart_CustomDrawSeriesPoint);
            this.chart.BoundDataChanged += new DevExpress.XtraCharts.BoundDataChangedEventHandler(this.chart_BoundDataChanged);
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.CustomizationFormText = "Root";
            this.layoutControlGroup2.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup2.GroupBordersVisible = false;
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem2,
            this.layoutControlItemAppFilterDescription});
            this.layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup2.Name = "Root";
            this.layoutControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup2.Size = new System.Drawing.Size(1126, 357);
            this.layoutControlGroup2.Text = "Root";
            this.layoutControlGroup2.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.chart;
            this.layoutControlItem2.CustomizationFormText = "layoutControlItem2";
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 50);
            this.layoutControlItem2.MinSize = new System.Drawing.Size(1, 180);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(1126, 307);
            this.layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem2.Text = "layoutControlItem2";
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextToControlDistance = 0;
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItemAppFilterDescription
            // 
            this.layoutControlItemAppFilterDescription.Control = this.panelControl1;
            this.layoutControlItemAppFilterDescription.CustomizationFormText = "AppFilterDescription";
            this.layoutControlItemAppFilterDescription.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemAppFilterDescription.MaxSize = new System.Drawing.Size(0, 50);
            this.layoutControlItemAppFilterDescription.MinSize = new System.Drawing.Size(114, 50);
            this.layoutControlItemAppFilterDescription.Name = "layoutControlItemAppFilterDescription";
            this.layoutControlItemAppFilterDescription.Padding = new DevExpress.XtraLayout.Utils.Padding(7, 7, 7, 7);
            this.layoutControlItemAppFilterDescription.Size = new System.Drawing.Size(1126, 50);
            this.layoutControlItemAppFilterDescription.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItemAppFilterDescription.Text = "layoutControlItemAppFilterDescription";
            this.layoutControlItemAppFilterDescription.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemAppFilterDescription.TextToControlDistance = 0;
            this.layoutControlItemAppFilterDescription.TextVisible = false;
            this.layoutControlItemAppFilterDescription.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutPivot
            // 
            this.layoutPivot.Controls.Add(this.barDockControlPivot);
            this.layoutPivot.Controls.Add(this.pivotGrid);
            this.layoutPivot.Controls.Add(this.panelPivotGridCustomizationForm);
            this.layoutPivot.Location = new System.Drawing.Point(2, 368);
            this.layoutPivot.Margin = new System.Windows.Forms.Padding(0);
            this.layoutPivot.Name = "layoutPivot";
            this.layoutPivot.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(647, 255, 464, 415);
            this.layoutPivot.Root = this.Root;
            this.layoutPivot.Size = new System.Drawing.Size(1126, 356);
            this.layoutPivot.TabIndex = 7;
            this.layoutPivot.Text = "layoutControl1";
            this.layoutPivot.ClientSizeChanged += new System.EventHandler(this.layoutPivot_ClientSizeChanged);
            // 
            // barDockControlPivot
            // 
            this.barDockControlPivot.AutoSizeInLayoutControl = false;
            this.barDockControlPivot.CausesValidation = false;
            this.barDockControlPivot.Location = new System.Drawing.Point(2, 2);
            this.barDockControlPivot.Name = "barDockControlPivot";
            this.barDockControlPivot.Size = new System.Drawing.Size(1122, 39);
            this.barDockControlPivot.Text = "standaloneBarDockControl1";
            // 
            // pivotGrid
            // 
            this.pivotGrid.AllowDrop = true;
            this.pivotGrid.Appearance.GrandTotalCell.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pivotGrid.Appearance.GrandTotalCell.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.pivotGrid.Appearance.GrandTotalCell.Options.UseBackColor = true;
            this.pivotGrid.Appearance.GrandTotalCell.Options.UseFont = true;
            this.pivotGrid.Appearance.SelectedCell.Options.UseForeColor = true;
            this.pivotGrid.CustomAutoOptionsChartDataSource = false;
            this.pivotGrid.FieldValuesCollapsedState = null;
            pivotGridStyleFormatCondition1.Appearance.ForeColor = System.Drawing.Color.Red;
            pivotGridStyleFormatCondition1.Appearance.Options.UseForeColor = true;
            pivotGridStyleFormatCondition1.ApplyToCell = false;
            pivotGridStyleFormatCondition1.ApplyToCustomTotalCell = false;
            pivotGridStyleFormatCondition1.ApplyToGrandTotalCell = false;
            pivotGridStyleFormatCondition1.ApplyToTotalCell = false;
            pivotGridStyleFormatCondition1.Condition = DevExpress.XtraGrid.FormatConditionEnum.Less;
            pivotGridStyleFormatCondition1.FieldName = "";
            pivotGridStyleFormatCondition1.Value1 = 0;
            this.pivotGrid.FormatConditions.AddRange(new DevExpress.XtraPivotGrid.PivotGridStyleFormatCondition[] {
            pivotGridStyleFormatCondition1});
            eldelorPivotGridStyleFormatCondition1.Appearance.ForeColor = System.Drawing.Color.Red;
            eldelorPivotGridStyleFormatCondition1.Appearance.Options.UseForeColor = true;
            eldelorPivotGridStyleFormatCondition1.Condition = DevExpress.XtraGrid.FormatConditionEnum.Less;
            eldelorPivotGridStyleFormatCondition1.FieldName = "";
            eldelorPivotGridStyleFormatCondition1.GUID = new System.Guid("63023a01-8b0d-4bef-acb2-160df0682c32");
            eldelorPivotGridStyleFormatCondition1.Name = "Wartości ujemne";
            eldelorPivotGridStyleFormatCondition1.ReadOnly = null;
            eldelorPivotGridStyleFormatCondition1.Value1 = 0;
            this.pivotGrid.FormatStyleConditions.Add(eldelorPivotGridStyleFormatCondition1);
            pivotGridGroup1.Hierarchy = null;
            pivotGridGroup1.ShowNewValues = true;
            this.pivotGrid.Groups.AddRange(new DevExpress.XtraPivotGrid.PivotGridGroup[] {
            pivotGridGroup1});
            this.pivotGrid.Location = new System.Drawing.Point(257, 45);
            this.pivotGrid.MenuManager = this.barManager;
            this.pivotGrid.Name = "pivotGrid";
            this.pivotGrid.OptionsBehavior.CopyToClipboardWithFieldValues = true;
            this.pivotGrid.OptionsChartDataSource.FieldValuesProvideMode = DevExpress.XtraPivotGrid.PivotChartFieldValuesProvideMode.DisplayText;
            this.pivotGrid.OptionsLayout.AddNewGroups = true;
            this.pivotGrid.OptionsLayout.Columns.StoreAllOptions = true;
            this.pivotGrid.OptionsLayout.Columns.StoreAppearance = true;
            this.pivotGrid.OptionsLayout.LayoutVersion = "1.0";
            this.pivotGrid.OptionsLayout.StoreAllOptions = true;
            this.pivotGrid.OptionsView.ShowTotalsForSingleValues = true;
            this.pivotGrid.RowFirstColor = System.Drawing.Color.White;
            this.pivotGrid.RowSecondColor = System.Drawing.Color.WhiteSmoke;
            this.pivotGrid.Size = new System.Drawing.Size(867, 309);
            this.pivotGrid.TabIndex = 0;
            this.pivotGrid.FieldShowInSummaryDropChanged += new DevExpress.XtraPivotGrid.PivotFieldEventHandler(this.pivotGrid_FieldShowInSummaryDropChanged);
            this.pivotGrid.GridLayout += new System.EventHandler(this.pivotGrid_GridLayout);
            this.pivotGrid.ShowingCustomizationForm += new DevExpress.XtraPivotGrid.CustomizationFormShowingEventHandler(this.pivotGrid_ShowingCustomizationForm);
            this.pivotGrid.GroupFilterChanged += new DevExpress.XtraPivotGrid.PivotGroupEventHandler(this.pivotGrid_GroupFilterChanged);
            this.pivotGrid.FieldAreaChanged += new DevExpress.XtraPivotGrid.PivotFieldEventHandler(this.pivotGrid_FieldAreaChanged);
            this.pivotGrid.FieldAreaIndexChanged += new DevExpress.XtraPivotGrid.PivotFieldEventHandler(this.pivotGrid_FieldAreaIndexChanged);
            this.pivotGrid.FieldValueDisplayText += new DevExpress.XtraPivotGrid.PivotFieldDisplayTextEventHandler(this.pivotGrid_FieldValueDisplayText);
            this.pivotGrid.CustomGroupInterval += new DevExpress.XtraPivotGrid.PivotCustomGroupIntervalEventHandler(this.pivotGrid_CustomGroupInterval);
            this.pivotGrid.CustomCellDisplayText += new DevExpress.XtraPivotGrid.PivotCellDisplayTextEventHandler(this.pivotGrid_CustomCellDisplayText);
            this.pivotGrid.PopupMenuShowing += new DevExpress.XtraPivotGrid.PopupMenuShowingEventHandler(this.pivotGrid_PopupMenuShowing);
            this.pivotGrid.CustomDrawCell += new DevExpress.XtraPivotGrid.PivotCustomDrawCellEventHandler(this.pivotGrid_CustomDrawCell);
            this.pivotGrid.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pivotGrid_Click);
            // 
            // barManager
            // 
            this.barManager.AllowCustomization = false;
            this.barManager.AllowMoveBarOnToolbar = false;
            this.barManager.AllowQuickCustomization = false;
            this.barManager.AllowShowToolbarsPopup = false;
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.barMainMenu,
            this.barAppToolBar,
            this.bar1});
            this.barManager.Categories.AddRange(new DevExpress.XtraBars.BarManagerCategory[] {
            new DevExpress.XtraBars.BarManagerCategory("common", new System.Guid("77f4919e-efe8-408c-a1de-167b1dea2e66")),
            new DevExpress.XtraBars.BarManagerCategory("chart", new System.Guid("5fc1e964-358c-48cb-a385-20f9ae64a91b")),
            new DevExpress.XtraBars.BarManagerCategory("pivot", new System.Guid("370569ac-ebd5-4beb-ba52-b2151fbe5721"))});
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.DockControls.Add(this.barDockControlPivot);
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barBtnPopupMenuPrintPreviewAll,
            this.barBtnPopupMenuPrintPreviewGraph,
            this.barBtnPopupMenuPrintPreviewTable,
            this.barBtnSave,
            this.barBtnSaveAs,
            this.barSubItemFile,
            this.barSubItemEdit,
            this.barSubItemTable,
            this.barSubItemChart,
            this.barSubItemView,
            this.barSubItemHelp,
            this.barComboChartType,
            this.barTopNValue,
            this.barSummaryField,
            this.barBtnPopupMenuPrintGraph,
            this.barBtnPopupMenuPrintTable,
            this.barBtnPopupMenuPrintAll,
            this.barBtnDropSave,
            this.barBtnPrintPreview,
            this.barBtnPrint,
            this.barBtnExport2Excel,
            this.barBtnExport2Pdf,
            this.barBtnChartOptions,
            this.barBtnChartParameters,
            this.barBtnUndoChanges,
            this.barBtnHelp,
            this.barBtnCopy,
            this.barBtnEmphasizeNegativeValues,
            this.barBtnRemovePivotFilters,
            this.barBtnPivotFieldList,
            this.barBtnChartType,
            this.barBtnColorPalette,
            this.barBtnSmallLargeIcons,
            this.barBtnPivotVisible,
            this.barBtnChartVisible,
            this.barBtnLegend,
            this.barBtnDataLabels,
            this.barBtnAxisXLabels,
            this.barBtnAxisYLabels,
            this.barBtnPopupMenuExport2PdfGraph,
            this.barBtnPopupMenuExport2PdfTable,
            this.barBtnPopupMenuExport2PdfAll,
            this.barBtnExit,
            this.barButtonItem1,
            this.barBtnSaveAsPredefined,
            this.barBtnCustomAutoOptionsChartDataSource,
            this.barSubSumsProperties,
            this.barBtnProvideColumnTotals,
            this.barBtnProvideColumnGrandTotals,
            this.barBtnProvideColumnCustomTotals,
            this.barBtnProvideRowTotals,
            this.barBtnProvideRowGrandTotals,
            this.barBtnProvideRowCustomTotals,
            this.barButtonItemOprogramie,
            this.barBtnDiscreteValuesXAxis,
            this.barBtnAskBeforeClosing,
            this.barSubItemTotals,
            this.barBtnRowsTotal,
            this.barBtnRowsGrandTotal,
            this.barBtnColumnsTotal,
            this.barBtnColumnsGrandTotal});
            this.barManager.MainMenu = this.barMainMenu;
            this.barManager.MaxItemId = 148;
            this.barManager.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rcbChartType,
            this.rcbTopNValue,
            this.rcbSummaryField});
            // 
            // popMenuChart
            // 
            this.popMenuChart.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnChartType),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnColorPalette),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnChartParameters),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnLegend),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnDataLabels),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnAxisXLabels),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnAxisYLabels),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnChartOptions),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnChartVisible),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnPivotVisible),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnDiscreteValuesXAxis)});
            this.popMenuChart.Manager = this.barManager;
            this.popMenuChart.Name = "popMenuChart";
            // 
            // barBtnChartType
            // 
            this.barBtnChartType.Caption = "Rodzaj wykresu...";
            this.barBtnChartType.Id = 105;
            this.barBtnChartType.Name = "barBtnChartType";
            this.barBtnChartType.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnChartType_ItemClick);
            // 
            // barBtnColorPalette
            // 
            this.barBtnColorPalette.Caption = "Paleta kolorów...";
            this.barBtnColorPalette.Id = 106;
            this.barBtnColorPalette.Name = "barBtnColorPalette";
            this.barBtnColorPalette.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnColorPalette_ItemClick);
            // 
            // barBtnChartParameters
            // 
            this.barBtnChartParameters.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBtnChartParameters.Caption = "Parametry zestawienia";
            this.barBtnChartParameters.Glyph = global::PrilaDex.Charts.UI.Properties.Resources.sinfo_16x16;
            this.barBtnChartParameters.Id = 98;
            this.barBtnChartParameters.LargeGlyph = global::PrilaDex.Charts.UI.Properties.Resources.sinfo_24x24;
            this.barBtnChartParameters.Name = "barBtnChartParameters";
            this.barBtnChartParameters.ShowCaptionOnBar = false;
            this.barBtnChartParameters.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnChartParameters_ItemClick);
            // 
            // barBtnLegend
            // 
            this.barBtnLegend.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBtnLegend.Caption = "Legenda";
            this.barBtnLegend.Down = true;
            this.barBtnLegend.Id = 112;
            this.barBtnLegend.Name = "barBtnLegend";
            this.barBtnLegend.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnLegend_ItemClick);
            // 
            // barBtnDataLabels
            // 
            this.barBtnDataLabels.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBtnDataLabels.Caption = "Etykiety danych";
            this.barBtnDataLabels.Id = 113;
            this.barBtnDataLabels.Name = "barBtnDataLabels";
            this.barBtnDataLabels.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnDataLabels_ItemClick);
            // 
            // barBtnAxisXLabels
            // 
            this.barBtnAxisXLabels.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBtnAxisXLabels.Caption = "Etykiety osi X";
            this.barBtnAxisXLabels.Down = true;
            this.barBtnAxisXLabels.Id = 114;
            this.barBtnAxisXLabels.Name = "barBtnAxisXLabels";
            this.barBtnAxisXLabels.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnAxisXLabels_ItemClick);
            // 
            // barBtnAxisYLabels
            // 
            this.barBtnAxisYLabels.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBtnAxisYLabels.Caption = "Etykiety osi Y";
            this.barBtnAxisYLabels.Down = true;
            this.barBtnAxisYLabels.Id = 115;
            this.barBtnAxisYLabels.Name = "barBtnAxisYLabels";
            this.barBtnAxisYLabels.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnAxisYLabels_ItemClick);
            // 
            // barBtnChartOptions
            // 
            this.barBtnChartOptions.Caption = "Opcje wykresu...";
            this.barBtnChartOptions.Glyph = global::PrilaDex.Charts.UI.Properties.Resources.chart_options_16x16;
            this.barBtnChartOptions.Id = 97;
            this.barBtnChartOptions.LargeGlyph = global::PrilaDex.Charts.UI.Properties.Resources.chart_options_24x24;
            this.barBtnChartOptions.Name = "barBtnChartOptions";
            this.barBtnChartOptions.ShowCaptionOnBar = false;
            this.barBtnChartOptions.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnChartOptions_ItemClick);
            // 
            // barBtnChartVisible
            // 
            this.barBtnChartVisible.Caption = "Pokaż/ukryj wykres";
            this.barBtnChartVisible.Id = 110;
            this.barBtnChartVisible.Name = "barBtnChartVisible";
            this.barBtnChartVisible.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnChartVisible_ItemClick);
            // 
            // barBtnPivotVisible
            // 
            this.barBtnPivotVisible.Caption = "Pokaż/ukryj tabelę";
            this.barBtnPivotVisible.Id = 109;
            this.barBtnPivotVisible.Name = "barBtnPivotVisible";
            this.barBtnPivotVisible.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnPivotVisible_ItemClick);
            // 
            // barBtnDiscreteValuesXAxis
            // 
            this.barBtnDiscreteValuesXAxis.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBtnDiscreteValuesXAxis.Caption = "Wartości dyskretne osi X";
            this.barBtnDiscreteValuesXAxis.Id = 138;
            this.barBtnDiscreteValuesXAxis.Name = "barBtnDiscreteValuesXAxis";
            this.barBtnDiscreteValuesXAxis.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnDiscreteValuesXAxis_ItemClick);
            // 
            // barMainMenu
            // 
            this.barMainMenu.BarName = "Main menu";
            this.barMainMenu.DockCol = 0;
            this.barMainMenu.DockRow = 0;
            this.barMainMenu.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.barMainMenu.FloatLocation = new System.Drawing.Point(415, 141);
            this.barMainMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemFile),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemEdit),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemTable),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemChart),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemView),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemHelp)});
            this.barMainMenu.OptionsBar.AllowQuickCustomization = false;
            this.barMainMenu.OptionsBar.DisableCustomization = true;
            this.barMainMenu.OptionsBar.DrawDragBorder = false;
            this.barMainMenu.OptionsBar.MultiLine = true;
            this.barMainMenu.OptionsBar.UseWholeRow = true;
            this.barMainMenu.Text = "Main menu";
            // 
            // barSubItemFile
            // 
            this.barSubItemFile.Caption = "Plik";
            this.barSubItemFile.Id = 53;
            this.barSubItemFile.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnSave),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnSaveAs),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnSaveAsPredefined),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnPrint),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnExport2Excel),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnExport2Pdf),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnPrintPreview),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnAskBeforeClosing, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnExit)});
            this.barSubItemFile.Name = "barSubItemFile";
            this.barSubItemFile.Popup += new System.EventHandler(this.barSubItemFile_Popup);
            // 
            // barBtnSave
            // 
            this.barBtnSave.Caption = "Zapisz";
            this.barBtnSave.Glyph = global::PrilaDex.Charts.UI.Properties.Resources.save_16;
            this.barBtnSave.Id = 48;
            this.barBtnSave.LargeGlyph = global::PrilaDex.Charts.UI.Properties.Resources.save_24;
            this.barBtnSave.Name = "barBtnSave";
            this.barBtnSave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnSave_ItemClick);
            // 
            // barBtnSaveAs
            // 
            this.barBtnSaveAs.Caption = "Zapisz jako";
            this.barBtnSaveAs.Glyph = global::PrilaDex.Charts.UI.Properties.Resources.save_as_16;
            this.barBtnSaveAs.Id = 49;
            this.barBtnSaveAs.LargeGlyph = global::PrilaDex.Charts.UI.Properties.Resources.save_as_24;
            this.barBtnSaveAs.Name = "barBtnSaveAs";
            this.barBtnSaveAs.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnSaveAs_ItemClick);
            // 
            // barBtnSaveAsPredefined
            // 
            this.barBtnSaveAsPredefined.Caption = "Zapisz jako (predefiniowane)";
            this.barBtnSaveAsPredefined.Glyph = global::PrilaDex.Charts.UI.Properties.Resources.save_as_16;
            this.barBtnSaveAsPredefined.Id = 122;
            this.barBtnSaveAsPredefined.Name = "barBtnSaveAsPredefined";
            this.barBtnSaveAsPredefined.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnSaveAsPredefined_ItemClick);
            // 
            // barBtnPrint
            // 
            this.barBtnPrint.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.barBtnPrint.Caption = "Drukowanie";
            this.barBtnPrint.DropDownControl = this.popMenuPrint;
            this.barBtnPrint.Glyph = global::PrilaDex.Charts.UI.Properties.Resources.print_16;
            this.barBtnPrint.Id = 94;
            this.barBtnPrint.LargeGlyph = global::PrilaDex.Charts.UI.Properties.Resources.print_24;
            this.barBtnPrint.Name = "barBtnPrint";
            this.barBtnPrint.ShowCaptionOnBar = false;
            this.barBtnPrint.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnPrint_ItemClick);
            // 
            // popMenuPrint
            // 
            this.popMenuPrint.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnPopupMenuPrintGraph),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnPopupMenuPrintTable),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnPopupMenuPrintAll)});
            this.popMenuPrint.Manager = this.barManager;
            this.popMenuPrint.Name = "popMenuPrint";
            // 
            // barBtnPopupMenuPrintGraph
            // 
            this.barBtnPopupMenuPrintGraph.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBtnPopupMenuPrintGraph.Caption = "Drukuj wykres";
            this.barBtnPopupMenuPrintGraph.Id = 87;
            this.barBtnPopupMenuPrintGraph.Name = "barBtnPopupMenuPrintGraph";
            this.barBtnPopupMenuPrintGraph.DownChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonPrint_DownChanged);
            this.barBtnPopupMenuPrintGraph.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonPrintGraph_ItemClick);
            // 
            // barBtnPopupMenuPrintTable
            // 
            this.barBtnPopupMenuPrintTable.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBtnPopupMenuPrintTable.Caption = "Drukuj tabelę";
            this.barBtnPopupMenuPrintTable.Id = 88;
            this.barBtnPopupMenuPrintTable.Name = "barBtnPopupMenuPrintTable";
            this.barBtnPopupMenuPrintTable.DownChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonPrint_DownChanged);
            this.barBtnPopupMenuPrintTable.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonPrintTable_ItemClick);
            // 
            // barBtnPopupMenuPrintAll
            // 
            this.barBtnPopupMenuPrintAll.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBtnPopupMenuPrintAll.Caption = "Drukuj wykres i tabelę";
            this.barBtnPopupMenuPrintAll.Down = true;
            this.barBtnPopupMenuPrintAll.Id = 89;
            this.barBtnPopupMenuPrintAll.Name = "barBtnPopupMenuPrintAll";
            this.barBtnPopupMenuPrintAll.DownChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonPrint_DownChanged);
            this.barBtnPopupMenuPrintAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonPrintAll_ItemClick);
            // 
            // barBtnExport2Excel
            // 
            this.barBtnExport2Excel.Caption = "Eksportuj tabelę do Excela";
            this.barBtnExport2Excel.Glyph = global::PrilaDex.Charts.UI.Properties.Resources.exporttoexcel_16x16;
            this.barBtnExport2Excel.Id = 95;
            this.barBtnExport2Excel.LargeGlyph = global::PrilaDex.Charts.UI.Properties.Resources.exporttoexcel_24x24x;
            this.barBtnExport2Excel.Name = "barBtnExport2Excel";
            this.barBtnExport2Excel.ShowCaptionOnBar = false;
            this.barBtnExport2Excel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnExport2Excel_ItemClick);
            // 
            // barBtnExport2Pdf
            // 
            this.barBtnExport2Pdf.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.barBtnExport2Pdf.Caption = "Eksport do PDF";
            this.barBtnExport2Pdf.DropDownControl = this.popMenuExportToPdf;
            this.barBtnExport2Pdf.Glyph = global::PrilaDex.Charts.UI.Properties.Resources.exporttopdf_16x16;
            this.barBtnExport2Pdf.Id = 96;
            this.barBtnExport2Pdf.LargeGlyph = global::PrilaDex.Charts.UI.Properties.Resources.exporttopdf_24x24;
            this.barBtnExport2Pdf.Name = "barBtnExport2Pdf";
            this.barBtnExport2Pdf.ShowCaptionOnBar = false;
            this.barBtnExport2Pdf.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnExport2Pdf_ItemClick);
            // 
            // popMenuExportToPdf
            // 
            this.popMenuExportToPdf.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnPopupMenuExport2PdfGraph),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnPopupMenuExport2PdfTable),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnPopupMenuExport2PdfAll)});
            this.popMenuExportToPdf.Manager = this.barManager;
            this.popMenuExportToPdf.Name = "popMenuExportToPdf";
            // 
            // barBtnPopupMenuExport2PdfGraph
            // 
            this.barBtnPopupMenuExport2PdfGraph.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBtnPopupMenuExport2PdfGraph.Caption = "Eksportuj wykres";
            this.barBtnPopupMenuExport2PdfGraph.Id = 116;
            this.barBtnPopupMenuExport2PdfGraph.Name = "barBtnPopupMenuExport2PdfGraph";
            this.barBtnPopupMenuExport2PdfGraph.DownChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnExport2Pdf_DownChanged);
            this.barBtnPopupMenuExport2PdfGraph.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnExport2PdfGraph_ItemClick);
            // 
            // barBtnPopupMenuExport2PdfTable
            // 
            this.barBtnPopupMenuExport2PdfTable.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBtnPopupMenuExport2PdfTable.Caption = "Eksportuj tabelę";
            this.barBtnPopupMenuExport2PdfTable.Id = 117;
            this.barBtnPopupMenuExport2PdfTable.Name = "barBtnPopupMenuExport2PdfTable";
            this.barBtnPopupMenuExport2PdfTable.DownChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnExport2Pdf_DownChanged);
            this.barBtnPopupMenuExport2PdfTable.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnExport2PdfTable_ItemClick);
            // 
            // barBtnPopupMenuExport2PdfAll
            // 
            this.barBtnPopupMenuExport2PdfAll.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBtnPopupMenuExport2PdfAll.Caption = "Eksportuj wykres i tabelę";
            this.barBtnPopupMenuExport2PdfAll.Down = true;
            this.barBtnPopupMenuExport2PdfAll.Id = 118;
            this.barBtnPopupMenuExport2PdfAll.Name = "barBtnPopupMenuExport2PdfAll";
            this.barBtnPopupMenuExport2PdfAll.DownChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnExport2Pdf_DownChanged);
            this.barBtnPopupMenuExport2PdfAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnExport2PdfAll_ItemClick);
            // 
            // barBtnPrintPreview
            // 
            this.barBtnPrintPreview.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.barBtnPrintPreview.Caption = "Podgląd wydruku i eksportu";
            this.barBtnPrintPreview.DropDownControl = this.popMenuPrintView;
            this.barBtnPrintPreview.Glyph = global::PrilaDex.Charts.UI.Properties.Resources.Print_view_16;
            this.barBtnPrintPreview.Id = 93;
            this.barBtnPrintPreview.LargeGlyph = global::PrilaDex.Charts.UI.Properties.Resources.Print_view_24;
            this.barBtnPrintPreview.Name = "barBtnPrintPreview";
            this.barBtnPrintPreview.ShowCaptionOnBar = false;
            this.barBtnPrintPreview.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnPrintPreview_ItemClick);
            // 
            // popMenuPrintView
            // 
            this.popMenuPrintView.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnPopupMenuPrintPreviewGraph),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnPopupMenuPrintPreviewTable),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnPopupMenuPrintPreviewAll)});
            this.popMenuPrintView.Manager = this.barManager;
            this.popMenuPrintView.Name = "popMenuPrintView";
            // 
            // barBtnPopupMenuPrintPreviewGraph
            // 
            this.barBtnPopupMenuPrintPreviewGraph.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBtnPopupMenuPrintPreviewGraph.Caption = "Podgląd wykresu";
            this.barBtnPopupMenuPrintPreviewGraph.Id = 45;
            this.barBtnPopupMenuPrintPreviewGraph.Name = "barBtnPopupMenuPrintPreviewGraph";
            this.barBtnPopupMenuPrintPreviewGraph.DownChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonPrintPreview_DownChanged);
            this.barBtnPopupMenuPrintPreviewGraph.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonPrintPreviewGraph_ItemClick);
            // 
            // barBtnPopupMenuPrintPreviewTable
            // 
            this.barBtnPopupMenuPrintPreviewTable.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBtnPopupMenuPrintPreviewTable.Caption = "Podgląd tabeli";
            this.barBtnPopupMenuPrintPreviewTable.Id = 46;
            this.barBtnPopupMenuPrintPreviewTable.Name = "barBtnPopupMenuPrintPreviewTable";
            this.barBtnPopupMenuPrintPreviewTable.DownChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonPrintPreview_DownChanged);
            this.barBtnPopupMenuPrintPreviewTable.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonPrintPreviewTable_ItemClick);
            // 
            // barBtnPopupMenuPrintPreviewAll
            // 
            this.barBtnPopupMenuPrintPreviewAll.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBtnPopupMenuPrintPreviewAll.Caption = "Podgląd wykresu i tabeli";
            this.barBtnPopupMenuPrintPreviewAll.Down = true;
            this.barBtnPopupMenuPrintPreviewAll.Id = 44;
            this.barBtnPopupMenuPrintPreviewAll.Name = "barBtnPopupMenuPrintPreviewAll";
            this.barBtnPopupMenuPrintPreviewAll.DownChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonPrintPreview_DownChanged);
            this.barBtnPopupMenuPrintPreviewAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonPrintPreviewAll_ItemClick);
            // 
            // barBtnAskBeforeClosing
            // 
            this.barBtnAskBeforeClosing.Caption = "Ignoruj zmiany przed zamknięciem";
            this.barBtnAskBeforeClosing.Id = 142;
            this.barBtnAskBeforeClosing.Name = "barBtnAskBeforeClosing";
            // 
            // barBtnExit
            // 
            this.barBtnExit.Caption = "Zamknij";
            this.barBtnExit.Id = 116;
            this.barBtnExit.Name = "barBtnExit";
            this.barBtnExit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnExit_ItemClick);
            // 
            // barSubItemEdit
            // 
            this.barSubItemEdit.Caption = "Edycja";
            this.barSubItemEdit.Id = 54;
            this.barSubItemEdit.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnCopy),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnUndoChanges)});
            this.barSubItemEdit.Name = "barSubItemEdit";
            // 
            // barBtnCopy
            // 
            this.barBtnCopy.Caption = "Kopiuj";
            this.barBtnCopy.Glyph = global::PrilaDex.Charts.UI.Properties.Resources.copy_16;
            this.barBtnCopy.Id = 101;
            this.barBtnCopy.LargeGlyph = global::PrilaDex.Charts.UI.Properties.Resources.copy_24;
            this.barBtnCopy.Name = "barBtnCopy";
            this.barBtnCopy.ShowCaptionOnBar = false;
            this.barBtnCopy.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnCopy_ItemClick);
            // 
            // barBtnUndoChanges
            // 
            this.barBtnUndoChanges.Caption = "Przywróć stan zapisany";
            this.barBtnUndoChanges.Glyph = global::PrilaDex.Charts.UI.Properties.Resources.undo_16x16;
            this.barBtnUndoChanges.Id = 99;
            this.barBtnUndoChanges.LargeGlyph = global::PrilaDex.Charts.UI.Properties.Resources.undo_24x24;
            this.barBtnUndoChanges.Name = "barBtnUndoChanges";
            this.barBtnUndoChanges.ShowCaptionOnBar = false;
            this.barBtnUndoChanges.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnUndoChanges_ItemClick);
            // 
            // barSubItemTable
            // 
            this.barSubItemTable.Caption = "Tabela";
            this.barSubItemTable.Id = 57;
            this.barSubItemTable.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnEmphasizeNegativeValues),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnPivotFieldList),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnRemovePivotFilters)});
            this.barSubItemTable.Name = "barSubItemTable";
            // 
            // barBtnEmphasizeNegativeValues
            // 
            this.barBtnEmphasizeNegativeValues.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBtnEmphasizeNegativeValues.Caption = "Wyróżnij wartości ujemne";
            this.barBtnEmphasizeNegativeValues.Glyph = global::PrilaDex.Charts.UI.Properties.Resources.emphasize_negative_values_16x16v3;
            this.barBtnEmphasizeNegativeValues.Id = 102;
            this.barBtnEmphasizeNegativeValues.LargeGlyph = global::PrilaDex.Charts.UI.Properties.Resources.emphasize_negative_values_24x24v3;
            this.barBtnEmphasizeNegativeValues.Name = "barBtnEmphasizeNegativeValues";
            this.barBtnEmphasizeNegativeValues.ShowCaptionOnBar = false;
            this.barBtnEmphasizeNegativeValues.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnEmphasizeNegativeValues_ItemClick);
            // 
            // barBtnPivotFieldList
            // 
            this.barBtnPivotFieldList.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBtnPivotFieldList.Caption = "Lista pól tabeli";
            this.barBtnPivotFieldList.Down = true;
            this.barBtnPivotFieldList.Glyph = global::PrilaDex.Charts.UI.Properties.Resources.field_list_16x16;
            this.barBtnPivotFieldList.Id = 104;
            this.barBtnPivotFieldList.LargeGlyph = global::PrilaDex.Charts.UI.Properties.Resources.field_list_24x24;
            this.barBtnPivotFieldList.Name = "barBtnPivotFieldList";
            this.barBtnPivotFieldList.ShowCaptionOnBar = false;
            this.barBtnPivotFieldList.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnPivotFieldList_ItemClick);
            // 
            // barBtnRemovePivotFilters
            // 
            this.barBtnRemovePivotFilters.Caption = "Wyczyść filtry tabeli";
            this.barBtnRemovePivotFilters.Glyph = global::PrilaDex.Charts.UI.Properties.Resources.remove_filters_16x16;
            this.barBtnRemovePivotFilters.Id = 103;
            this.barBtnRemovePivotFilters.LargeGlyph = global::PrilaDex.Charts.UI.Properties.Resources.remove_filters_24x24;
            this.barBtnRemovePivotFilters.Name = "barBtnRemovePivotFilters";
            this.barBtnRemovePivotFilters.ShowCaptionOnBar = false;
            this.barBtnRemovePivotFilters.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnRemovePivotFilters_ItemClick);
            // 
            // barSubItemChart
            // 
            this.barSubItemChart.Caption = "Wykres";
            this.barSubItemChart.Id = 60;
            this.barSubItemChart.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnChartType),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnColorPalette),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnLegend),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnDataLabels),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnAxisXLabels),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnAxisYLabels),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnDiscreteValuesXAxis),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnCustomAutoOptionsChartDataSource),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubSumsProperties),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnChartOptions)});
            this.barSubItemChart.Name = "barSubItemChart";
            // 
            // barBtnCustomAutoOptionsChartDataSource
            // 
            this.barBtnCustomAutoOptionsChartDataSource.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBtnCustomAutoOptionsChartDataSource.Caption = "Domyślne pobieranie sum";
            this.barBtnCustomAutoOptionsChartDataSource.Id = 137;
            this.barBtnCustomAutoOptionsChartDataSource.Name = "barBtnCustomAutoOptionsChartDataSource";
            this.barBtnCustomAutoOptionsChartDataSource.DownChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnCustomAutoOptionsChartDataSource_DownChanged);
            // 
            // barSubSumsProperties
            // 
            this.barSubSumsProperties.Caption = "Pobierz sumy";
            this.barSubSumsProperties.Id = 128;
            this.barSubSumsProperties.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnProvideColumnTotals),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnProvideColumnGrandTotals),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnProvideColumnCustomTotals),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnProvideRowTotals),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnProvideRowGrandTotals),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnProvideRowCustomTotals)});
            this.barSubSumsProperties.Name = "barSubSumsProperties";
            // 
            // barBtnProvideColumnTotals
            // 
            this.barBtnProvideColumnTotals.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBtnProvideColumnTotals.Caption = "Pobierz sumowanie kolumn";
            this.barBtnProvideColumnTotals.Id = 129;
            this.barBtnProvideColumnTotals.Name = "barBtnProvideColumnTotals";
            this.barBtnProvideColumnTotals.DownChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnProvideColumnTotals_DownChanged);
            // 
            // barBtnProvideColumnGrandTotals
            // 
            this.barBtnProvideColumnGrandTotals.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBtnProvideColumnGrandTotals.Caption = "Pobierz końcowe sumowanie kolumn";
            this.barBtnProvideColumnGrandTotals.Id = 130;
            this.barBtnProvideColumnGrandTotals.Name = "barBtnProvideColumnGrandTotals";
            this.barBtnProvideColumnGrandTotals.DownChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnProvideColumnGrandTotals_DownChanged);
            // 
            // barBtnProvideColumnCustomTotals
            // 
            this.barBtnProvideColumnCustomTotals.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBtnProvideColumnCustomTotals.Caption = "Pobierz własne sumowanie dla kolumn";
            this.barBtnProvideColumnCustomTotals.Id = 131;
            this.barBtnProvideColumnCustomTotals.Name = "barBtnProvideColumnCustomTotals";
            this.barBtnProvideColumnCustomTotals.DownChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnProvideColumnCustomTotals_DownChanged);
            // 
            // barBtnProvideRowTotals
            // 
            this.barBtnProvideRowTotals.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBtnProvideRowTotals.Caption = "Pobierz sumy wierszy";
            this.barBtnProvideRowTotals.Id = 132;
            this.barBtnProvideRowTotals.Name = "barBtnProvideRowTotals";
            this.barBtnProvideRowTotals.DownChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnProvideRowTotals_DownChanged);
            // 
            // barBtnProvideRowGrandTotals
            // 
            this.barBtnProvideRowGrandTotals.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBtnProvideRowGrandTotals.Caption = "Pobierz końcowe sumowanie wierszy";
            this.barBtnProvideRowGrandTotals.Id = 133;
            this.barBtnProvideRowGrandTotals.Name = "barBtnProvideRowGrandTotals";
            this.barBtnProvideRowGrandTotals.DownChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnProvideRowGrandTotals_DownChanged);
            // 
            // barBtnProvideRowCustomTotals
            // 
            this.barBtnProvideRowCustomTotals.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBtnProvideRowCustomTotals.Caption = "Pobierz własne sumowanie wierszy";
            this.barBtnProvideRowCustomTotals.Id = 134;
            this.barBtnProvideRowCustomTotals.Name = "barBtnProvideRowCustomTotals";
            this.barBtnProvideRowCustomTotals.DownChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnProvideRowCustomTotals_DownChanged);
            // 
            // barSubItemView
            // 
            this.barSubItemView.Caption = "Widok";
            this.barSubItemView.Id = 65;
            this.barSubItemView.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnChartParameters),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnChartVisible),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnPivotVisible),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnSmallLargeIcons)});
            this.barSubItemView.Name = "barSubItemView";
            // 
            // barBtnSmallLargeIcons
            // 
            this.barBtnSmallLargeIcons.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBtnSmallLargeIcons.Caption = "Duże/małe ikony";
            this.barBtnSmallLargeIcons.Enabled = false;
            this.barBtnSmallLargeIcons.Id = 108;
            this.barBtnSmallLargeIcons.Name = "barBtnSmallLargeIcons";
            this.barBtnSmallLargeIcons.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnSmallLargeIcons_ItemClick);
            // 
            // barSubItemHelp
            // 
            this.barSubItemHelp.Caption = "Pomoc";
            this.barSubItemHelp.Id = 68;
            this.barSubItemHelp.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnHelp),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemOprogramie)});
            this.barSubItemHelp.Name = "barSubItemHelp";
            // 
            // barBtnHelp
            // 
            this.barBtnHelp.Caption = "Pomoc…";
            this.barBtnHelp.Glyph = global::PrilaDex.Charts.UI.Properties.Resources.help_16;
            this.barBtnHelp.Id = 100;
            this.barBtnHelp.LargeGlyph = global::PrilaDex.Charts.UI.Properties.Resources.help_24;
            this.barBtnHelp.Name = "barBtnHelp";
            this.barBtnHelp.ShowCaptionOnBar = false;
            this.barBtnHelp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnHelp_ItemClick);
            // 
            // barButtonItemOprogramie
            // 
            this.barButtonItemOprogramie.Caption = "Wykresy - Informacje";
            this.barButtonItemOprogramie.Id = 136;
            this.barButtonItemOprogramie.Name = "barButtonItemOprogramie";
            this.barButtonItemOprogramie.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemOprogramie_ItemClick);
            // 
            // barAppToolBar
            // 
            this.barAppToolBar.BarName = "AppToolBar";
            this.barAppToolBar.DockCol = 0;
            this.barAppToolBar.DockRow = 1;
            this.barAppToolBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.barAppToolBar.FloatLocation = new System.Drawing.Point(59, 115);
            this.barAppToolBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnDropSave),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnPrint),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnExport2Pdf),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnExport2Excel),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnPrintPreview),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.barComboChartType, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnChartOptions),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnChartParameters),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnUndoChanges),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnHelp)});
            this.barAppToolBar.OptionsBar.AllowQuickCustomization = false;
            this.barAppToolBar.OptionsBar.DisableCustomization = true;
            this.barAppToolBar.OptionsBar.DrawDragBorder = false;
            this.barAppToolBar.Text = "AppToolBar";
            // 
            // barBtnDropSave
            // 
            this.barBtnDropSave.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.barBtnDropSave.Caption = "Zapisz";
            this.barBtnDropSave.DropDownControl = this.popMenuSaveAs;
            this.barBtnDropSave.Glyph = global::PrilaDex.Charts.UI.Properties.Resources.save_16;
            this.barBtnDropSave.Id = 92;
            this.barBtnDropSave.LargeGlyph = global::PrilaDex.Charts.UI.Properties.Resources.save_24;
            this.barBtnDropSave.Name = "barBtnDropSave";
            this.barBtnDropSave.ShowCaptionOnBar = false;
            this.barBtnDropSave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnSave_ItemClick);
            // 
            // popMenuSaveAs
            // 
            this.popMenuSaveAs.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnSave),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnSaveAs),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnSaveAsPredefined)});
            this.popMenuSaveAs.Manager = this.barManager;
            this.popMenuSaveAs.Name = "popMenuSaveAs";
            this.popMenuSaveAs.BeforePopup += new System.ComponentModel.CancelEventHandler(this.popMenuSaveAs_BeforePopup);
            // 
            // barComboChartType
            // 
            this.barComboChartType.Caption = "Wykres:";
            this.barComboChartType.Edit = this.rcbChartType;
            this.barComboChartType.Id = 73;
            this.barComboChartType.Name = "barComboChartType";
            this.barComboChartType.Width = 194;
            // 
            // rcbChartType
            // 
            this.rcbChartType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.rcbChartType.Name = "rcbChartType";
            this.rcbChartType.NullText = "Wybierz...";
            this.rcbChartType.SelectedValueChanged += new System.EventHandler(this.rcbChartType_SelectedValueChanged);
            // 
            // bar1
            // 
            this.bar1.BarName = "PivotToolBar";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
            this.bar1.FloatLocation = new System.Drawing.Point(197, 425);
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnCopy, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnEmphasizeNegativeValues),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.barTopNValue, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.barSummaryField, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnRemovePivotFilters),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnPivotFieldList)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DisableCustomization = true;
            this.bar1.OptionsBar.DrawDragBorder = false;
            this.bar1.StandaloneBarDockControl = this.barDockControlPivot;
            this.bar1.Text = "PivotToolBar";
            // 
            // barTopNValue
            // 
            this.barTopNValue.Caption = "Pokaż pierwszych:";
            this.barTopNValue.Edit = this.rcbTopNValue;
            this.barTopNValue.Id = 82;
            this.barTopNValue.Name = "barTopNValue";
            this.barTopNValue.Width = 76;
            this.barTopNValue.EditValueChanged += new System.EventHandler(this.barTopNValue_EditValueChanged);
            // 
            // rcbTopNValue
            // 
            this.rcbTopNValue.AutoHeight = false;
            this.rcbTopNValue.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.rcbTopNValue.DisplayFormat.FormatString = "0";
            this.rcbTopNValue.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.rcbTopNValue.EditFormat.FormatString = "0";
            this.rcbTopNValue.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.rcbTopNValue.Name = "rcbTopNValue";
            // 
            // barSummaryField
            // 
            this.barSummaryField.Caption = "Podsumowanie według:";
            this.barSummaryField.Edit = this.rcbSummaryField;
            this.barSummaryField.Id = 83;
            this.barSummaryField.Name = "barSummaryField";
            this.barSummaryField.Width = 206;
            this.barSummaryField.EditValueChanged += new System.EventHandler(this.barSummaryField_EditValueChanged);
            // 
            // rcbSummaryField
            // 
            this.rcbSummaryField.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.rcbSummaryField.Name = "rcbSummaryField";
            this.rcbSummaryField.NullText = "Wybierz...";
            this.rcbSummaryField.Sorted = true;
            this.rcbSummaryField.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(1130, 61);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 787);
            this.barDockControlBottom.Size = new System.Drawing.Size(1130, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 61);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 726);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(1130, 61);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 726);
            // 
            // barButtonItem1
            // 
            this.barButtonItem1.Id = 121;
            this.barButtonItem1.Name = "barButtonItem1";
            // 
            // barSubItemTotals
            // 
            this.barSubItemTotals.Caption = "Sumy";
            this.barSubItemTotals.Id = 143;
            this.barSubItemTotals.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnRowsTotal),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnRowsGrandTotal),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnColumnsTotal),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnColumnsGrandTotal)});
            this.barSubItemTotals.Name = "barSubItemTotals";
            // 
            // barBtnRowsTotal
            // 
            this.barBtnRowsTotal.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBtnRowsTotal.Caption = "Suma cząstkowa wierszy";
            this.barBtnRowsTotal.Down = true;
            this.barBtnRowsTotal.Id = 144;
            this.barBtnRowsTotal.Name = "barBtnRowsTotal";
            this.barBtnRowsTotal.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnRowsTotalClick);
            // 
            // barBtnRowsGrandTotal
            // 
            this.barBtnRowsGrandTotal.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBtnRowsGrandTotal.Caption = "Suma końcowa wierszy";
            this.barBtnRowsGrandTotal.Down = true;
            this.barBtnRowsGrandTotal.Id = 145;
            this.barBtnRowsGrandTotal.Name = "barBtnRowsGrandTotal";
            this.barBtnRowsGrandTotal.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnRowsGrandTotalClick);
            // 
            // barBtnColumnsTotal
            // 
            this.barBtnColumnsTotal.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBtnColumnsTotal.Caption = "Suma cząstkowa kolumn";
            this.barBtnColumnsTotal.Down = true;
            this.barBtnColumnsTotal.Id = 146;
            this.barBtnColumnsTotal.Name = "barBtnColumnsTotal";
            this.barBtnColumnsTotal.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnColumnsTotalClick);
            // 
            // barBtnColumnsGrandTotal
            // 
            this.barBtnColumnsGrandTotal.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBtnColumnsGrandTotal.Caption = "Suma końcowa kolumn";
            this.barBtnColumnsGrandTotal.Down = true;
            this.barBtnColumnsGrandTotal.Id = 147;
            this.barBtnColumnsGrandTotal.Name = "barBtnColumnsGrandTotal";
            this.barBtnColumnsGrandTotal.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnColumnsGrandTotalClick);
            // 
            // panelPivotGridCustomizationForm
            // 
            this.panelPivotGridCustomizationForm.Location = new System.Drawing.Point(2, 45);
            this.panelPivotGridCustomizationForm.Margin = new System.Windows.Forms.Padding(0);
            this.panelPivotGridCustomizationForm.Name = "panelPivotGridCustomizationForm";
            this.panelPivotGridCustomizationForm.Size = new System.Drawing.Size(246, 309);
            this.panelPivotGridCustomizationForm.TabIndex = 5;
            // 
            // Root
            // 
            this.Root.CustomizationFormText = "Root";
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.splitterItemPivotGridCustomizationForm,
            this.layoutControlItem4,
            this.layoutControlCustomizationForm});
            this.Root.Location = new System.Drawing.Point(0, 0);
            this.Root.Name = "Root";
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.Root.Size = new System.Drawing.Size(1126, 356);
            this.Root.Text = "Root";
            this.Root.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.barDockControlPivot;
            this.layoutControlItem1.CustomizationFormText = "layoutControlItem1";
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.MaxSize = new System.Drawing.Size(0, 43);
            this.layoutControlItem1.MinSize = new System.Drawing.Size(101, 43);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(1126, 43);
            this.layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem1.Text = "layoutControlItem1";
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextToControlDistance = 0;
            this.layoutControlItem1.TextVisible = false;
            // 
            // splitterItemPivotGridCustomizationForm
            // 
            this.splitterItemPivotGridCustomizationForm.AllowHotTrack = true;
            this.splitterItemPivotGridCustomizationForm.CustomizationFormText = "splitterItemPivotGridCustomizationForm";
            this.splitterItemPivotGridCustomizationForm.FixedStyle = DevExpress.XtraLayout.SplitterItemFixedStyles.LeftTop;
            this.splitterItemPivotGridCustomizationForm.Location = new System.Drawing.Point(250, 43);
            this.splitterItemPivotGridCustomizationForm.Name = "splitterItemPivotGridCustomizationForm";
            this.splitterItemPivotGridCustomizationForm.Size = new System.Drawing.Size(5, 313);
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.pivotGrid;
            this.layoutControlItem4.CustomizationFormText = "layoutControlItem4";
            this.layoutControlItem4.Location = new System.Drawing.Point(255, 43);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(871, 313);
            this.layoutControlItem4.Text = "layoutControlItem4";
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextToControlDistance = 0;
            this.layoutControlItem4.TextVisible = false;
            // 
            // layoutControlCustomizationForm
            // 
            this.layoutControlCustomizationForm.Control = this.panelPivotGridCustomizationForm;
            this.layoutControlCustomizationForm.CustomizationFormText = "layoutControlCustomizationForm";
            this.layoutControlCustomizationForm.Location = new System.Drawing.Point(0, 43);
            this.layoutControlCustomizationForm.MaxSize = new System.Drawing.Size(480, 0);
            this.layoutControlCustomizationForm.MinSize = new System.Drawing.Size(250, 180);
            this.layoutControlCustomizationForm.Name = "layoutControlCustomizationForm";
            this.layoutControlCustomizationForm.Size = new System.Drawing.Size(250, 313);
            this.layoutControlCustomizationForm.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlCustomizationForm.Text = "layoutControlCustomizationForm";
            this.layoutControlCustomizationForm.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlCustomizationForm.TextToControlDistance = 0;
            this.layoutControlCustomizationForm.TextVisible = false;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = "Root";
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.splitterMain,
            this.layoutControlItem5,
            this.layoutControlItem7});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(1130, 726);
            this.layoutControlGroup1.Text = "Root";
            this.layoutControlGroup1.TextVisible = false;
            // 
            // splitterMain
            // 
            this.splitterMain.AllowHotTrack = true;
            this.splitterMain.CustomizationFormText = "splitterMain";
            this.splitterMain.Location = new System.Drawing.Point(0, 361);
            this.splitterMain.Name = "splitterMain";
            this.splitterMain.ResizeMode = DevExpress.XtraLayout.SplitterItemResizeMode.AllSiblings;
            this.splitterMain.Size = new System.Drawing.Size(1130, 5);
            this.splitterMain.DoubleClick += new System.EventHandler(this.splitterMain_DoubleClick);
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.layoutPivot;
            this.layoutControlItem5.CustomizationFormText = "layoutControlItem5";
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 366);
            this.layoutControlItem5.MinSize = new System.Drawing.Size(230, 1);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(1130, 360);
            this.layoutControlItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem5.Text = "layoutControlItem5";
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextToControlDistance = 0;
            this.layoutControlItem5.TextVisible = false;
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.layoutChart;
            this.layoutControlItem7.CustomizationFormText = "layoutControlItem7";
            this.layoutControlItem7.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem7.MinSize = new System.Drawing.Size(230, 1);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Size = new System.Drawing.Size(1130, 361);
            this.layoutControlItem7.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem7.Text = "layoutControlItem7";
            this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem7.TextToControlDistance = 0;
            this.layoutControlItem7.TextVisible = false;
            // 
            // printingSystem
            // 
            this.printingSystem.Links.AddRange(new object[] {
            this.printableComponentLinkGraph,
            this.printableComponentLinkTable,
            this.printableComponentLink3});
            // 
            // printableComponentLinkGraph
            // 
            this.printableComponentLinkGraph.Component = this.chart;
            this.printableComponentLinkGraph.Margins = new System.Drawing.Printing.Margins(40, 40, 60, 85);
            this.printableComponentLinkGraph.PrintingSystemBase = this.printingSystem;
            // 
            // printableComponentLinkTable
            // 
            this.printableComponentLinkTable.Component = this.pivotGrid;
            this.printableComponentLinkTable.Margins = new System.Drawing.Printing.Margins(40, 40, 60, 85);
            this.printableComponentLinkTable.PrintingSystemBase = this.printingSystem;
            // 
            // printableComponentLink3
            // 
            this.printableComponentLink3.PrintingSystemBase = this.printingSystem;
            // 
            // ribbonPageGroup1
            // 
            this.ribbonPageGroup1.Name = "ribbonPageGroup1";
            // 
            // ribbonPage1
            // 
            this.ribbonPage1.Name = "ribbonPage1";
            // 
            // printDialog1
            // 
            this.printDialog1.UseEXDialog = true;
            // 
            // popMenuPivot
            // 
            this.popMenuPivot.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnCopy),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnEmphasizeNegativeValues),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnExport2Excel),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnRemovePivotFilters),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnPivotFieldList),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnChartVisible),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnPivotVisible),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemTotals)});
            this.popMenuPivot.Manager = this.barManager;
            this.popMenuPivot.Name = "popMenuPivot";
            // 
            // dxErrorProvider1
            // 
            this.dxErrorProvider1.ContainerControl = this;
            // 
            // eldelorHelpProvider
            // 
            this.eldelorHelpProvider.HelpNamespace = "ELDELOR.chm";
            this.eldelorHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.eldelorHelpProvider.SetHelpString(this, "");
            this.eldelorHelpProvider.SetShowHelp(this, true);
            // 
            // PivotGridWithChartControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.Controls.Add(this.layoutMain);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.MinimumSize = new System.Drawing.Size(640, 480);
            this.Name = "PivotGridWithChartControl";
            this.Size = new System.Drawing.Size(1130, 787);
            this.Load += new System.EventHandler(this.PivotGridWithChartControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutMain)).EndInit();
            this.layoutMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutChart)).EndInit();
            this.layoutChart.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(sideBySideBarSeriesLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemAppFilterDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutPivot)).EndInit();
            this.layoutPivot.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pivotGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popMenuChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popMenuPrint)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popMenuExportToPdf)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popMenuPrintView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popMenuSaveAs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rcbChartType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rcbTopNValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rcbSummaryField)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelPivotGridCustomizationForm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItemPivotGridCustomizationForm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlCustomizationForm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceDefault)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.printingSystem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popMenuPivot)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider1)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
