namespace PrilaDex.Charts.UI
{
    partial class userControlCustomizationPivotGrid
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(userControlCustomizationPivotGrid));
            this.splitContainerControlPivotGrid = new DevExpress.XtraEditors.SplitContainerControl();
            this.xtraTabControlCustomizationPivotGrid = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPageSettings = new DevExpress.XtraTab.XtraTabPage();
            this.groupControlHeaders = new DevExpress.XtraEditors.GroupControl();
            this.checkEditUnusedFilterFields = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditEveryPageHeaders = new DevExpress.XtraEditors.CheckEdit();
            this.pictureEditUnusedFilterFields = new DevExpress.XtraEditors.PictureEdit();
            this.pictureEditEveryPageHeaders = new DevExpress.XtraEditors.PictureEdit();
            this.labelControlRowsHeaders = new DevExpress.XtraEditors.LabelControl();
            this.comboBoxRowsHeaders = new DevExpress.XtraEditors.ComboBoxEdit();
            this.pictureEditRowsHeaders = new DevExpress.XtraEditors.PictureEdit();
            this.labelControlColumnsHeaders = new DevExpress.XtraEditors.LabelControl();
            this.comboBoxColumnsHeaders = new DevExpress.XtraEditors.ComboBoxEdit();
            this.pictureEditColumnsHeaders = new DevExpress.XtraEditors.PictureEdit();
            this.labelControlDataHeaders = new DevExpress.XtraEditors.LabelControl();
            this.comboBoxDataHeaders = new DevExpress.XtraEditors.ComboBoxEdit();
            this.pictureEditDataHeaders = new DevExpress.XtraEditors.PictureEdit();
            this.labelControlFiltersHeaders = new DevExpress.XtraEditors.LabelControl();
            this.comboBoxFiltersHeaders = new DevExpress.XtraEditors.ComboBoxEdit();
            this.pictureEditFiltersHeaders = new DevExpress.XtraEditors.PictureEdit();
            this.groupControlLines = new DevExpress.XtraEditors.GroupControl();
            this.labelControlVerticalLines = new DevExpress.XtraEditors.LabelControl();
            this.comboBoxVerticalLine = new DevExpress.XtraEditors.ComboBoxEdit();
            this.pictureEditVerticalLines = new DevExpress.XtraEditors.PictureEdit();
            this.labelControlHorizontalLines = new DevExpress.XtraEditors.LabelControl();
            this.comboBoxHorizontalLines = new DevExpress.XtraEditors.ComboBoxEdit();
            this.pictureEditHorizontalLines = new DevExpress.XtraEditors.PictureEdit();
            this.xtraTabPageBehavior = new DevExpress.XtraTab.XtraTabPage();
            this.groupControlFieldsValues = new DevExpress.XtraEditors.GroupControl();
            this.checkEditMergeRowFieldValues = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditMergeColumnFieldValues = new DevExpress.XtraEditors.CheckEdit();
            this.pictureEditMergeRowFieldValues = new DevExpress.XtraEditors.PictureEdit();
            this.pictureEditMergeColumnFieldValues = new DevExpress.XtraEditors.PictureEdit();
            this.groupControlAppearances = new DevExpress.XtraEditors.GroupControl();
            this.checkEditUsePrintAppearance = new DevExpress.XtraEditors.CheckEdit();
            this.pictureEditUsePrintAppearance = new DevExpress.XtraEditors.PictureEdit();
            this.groupControlPreviewPivotGrid = new DevExpress.XtraEditors.GroupControl();
            this.layoutControlPivotGrid = new DevExpress.XtraLayout.LayoutControl();
            this.pictureEditPrintPreview = new DevExpress.XtraEditors.PictureEdit();
            this.eldelorPreviewPivotGridControl = new eldelorPivotGridControl();
            this.eldelorPGFieldEmployee = new eldelorPivotGridField();
            this.eldelorPGFieldYear = new eldelorPivotGridField();
            this.eldelorPGFieldCategory = new eldelorPivotGridField();
            this.eldelorPGFieldProducts = new eldelorPivotGridField();
            this.eldelorPGFieldSale = new eldelorPivotGridField();
            this.layoutControlGroupPivotGrid = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemPictureEdit = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemPivotGrid = new DevExpress.XtraLayout.LayoutControlItem();
            this.imageCollectionPGCustomization = new DevExpress.Utils.ImageCollection();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControlPivotGrid)).BeginInit();
            this.splitContainerControlPivotGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControlCustomizationPivotGrid)).BeginInit();
            this.xtraTabControlCustomizationPivotGrid.SuspendLayout();
            this.xtraTabPageSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlHeaders)).BeginInit();
            this.groupControlHeaders.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditUnusedFilterFields.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditEveryPageHeaders.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditUnusedFilterFields.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditEveryPageHeaders.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxRowsHeaders.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditRowsHeaders.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxColumnsHeaders.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditColumnsHeaders.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxDataHeaders.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditDataHeaders.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxFiltersHeaders.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditFiltersHeaders.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlLines)).BeginInit();
            this.groupControlLines.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxVerticalLine.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditVerticalLines.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxHorizontalLines.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditHorizontalLines.Properties)).BeginInit();
            this.xtraTabPageBehavior.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlFieldsValues)).BeginInit();
            this.groupControlFieldsValues.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditMergeRowFieldValues.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditMergeColumnFieldValues.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditMergeRowFieldValues.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditMergeColumnFieldValues.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlAppearances)).BeginInit();
            this.groupControlAppearances.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditUsePrintAppearance.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditUsePrintAppearance.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlPreviewPivotGrid)).BeginInit();
            this.groupControlPreviewPivotGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlPivotGrid)).BeginInit();
            this.layoutControlPivotGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditPrintPreview.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.eldelorPreviewPivotGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupPivotGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemPictureEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemPivotGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollectionPGCustomization)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainerControlPivotGrid
            // 
            this.splitContainerControlPivotGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControlPivotGrid.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControlPivotGrid.Name = "splitContainerControlPivotGrid";
            // 
            // splitContainerControlPivotGrid.Panel1
            // 
            this.splitContainerControlPivotGrid.Panel1.Controls.Add(this.xtraTabControlCustomizationPivotGrid);
            this.splitContainerControlPivotGrid.Panel1.Text = "Panel1";
            // 
            // splitContainerControlPivotGrid.Panel2
            // 
            this.splitContainerControlPivotGrid.Panel2.Controls.Add(this.groupControlPreviewPivotGrid);
            this.splitContainerControlPivotGrid.Panel2.Text = "Panel2";
            this.splitContainerControlPivotGrid.Size = new System.Drawing.Size(660, 330);
            this.splitContainerControlPivotGrid.SplitterPosition = 225;
            this.splitContainerControlPivotGrid.TabIndex = 0;
            this.splitContainerControlPivotGrid.Text = "splitContainerControl1";
            // 
            // xtraTabControlCustomizationPivotGrid
            // 
            this.xtraTabControlCustomizationPivotGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControlCustomizationPivotGrid.Location = new System.Drawing.Point(0, 0);
            this.xtraTabControlCustomizationPivotGrid.Name = "xtraTabControlCustomizationPivotGrid";
            this.xtraTabControlCustomizationPivotGrid.SelectedTabPage = this.xtraTabPageSettings;
            this.xtraTabControlCustomizationPivotGrid.Size = new System.Drawing.Size(225, 330);
            this.xtraTabControlCustomizationPivotGrid.TabIndex = 0;
            this.xtraTabControlCustomizationPivotGrid.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPageSettings,
            this.xtraTabPageBehavior});
            // 
            // xtraTabPageSettings
            // 
            this.xtraTabPageSettings.Controls.Add(this.groupControlHeaders);
            this.xtraTabPageSettings.Controls.Add(this.groupControlLines);
            this.xtraTabPageSettings.Name = "xtraTabPageSettings";
            this.xtraTabPageSettings.Size = new System.Drawing.Size(219, 302);
            this.xtraTabPageSettings.Text = "Ustawienia";
            // 
            // groupControlHeaders
            // 
            this.groupControlHeaders.Appearance.BorderColor = System.Drawing.Color.Transparent;
            this.groupControlHeaders.Appearance.Options.UseBorderColor = true;
            this.groupControlHeaders.AppearanceCaption.BackColor = System.Drawing.Color.DimGray;
            this.groupControlHeaders.AppearanceCaption.Options.UseBackColor = true;
            this.groupControlHeaders.Controls.Add(this.checkEditUnusedFilterFields);
            this.groupControlHeaders.Controls.Add(this.checkEditEveryPageHeaders);
            this.groupControlHeaders.Controls.Add(this.pictureEditUnusedFilterFields);
            this.groupControlHeaders.Controls.Add(this.pictureEditEveryPageHeaders);
            this.groupControlHeaders.Controls.Add(this.labelControlRowsHeaders);
            this.groupControlHeaders.Controls.Add(this.comboBoxRowsHeaders);
            this.groupControlHeaders.Controls.Add(this.pictureEditRowsHeaders);
            this.groupControlHeaders.Controls.Add(this.labelControlColumnsHeaders);
            this.groupControlHeaders.Controls.Add(this.comboBoxColumnsHeaders);
            this.groupControlHeaders.Controls.Add(this.pictureEditColumnsHeaders);
            this.groupControlHeaders.Controls.Add(this.labelControlDataHeaders);
            this.groupControlHeaders.Controls.Add(this.comboBoxDataHeaders);
            this.groupControlHeaders.Controls.Add(this.pictureEditDataHeaders);
            this.groupControlHeaders.Controls.Add(this.labelControlFiltersHeaders);
            this.groupControlHeaders.Controls.Add(this.comboBoxFiltersHeaders);
            this.groupControlHeaders.Controls.Add(this.pictureEditFiltersHeaders);
            this.groupControlHeaders.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControlHeaders.Location = new System.Drawing.Point(0, 76);
            this.groupControlHeaders.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Office2003;
            this.groupControlHeaders.LookAndFeel.UseDefaultLookAndFeel = false;
            this.groupControlHeaders.Name = "groupControlHeaders";
            this.groupControlHeaders.Size = new System.Drawing.Size(219, 226);
            this.groupControlHeaders.TabIndex = 8;
            this.groupControlHeaders.Text = "Nagłówki";
            // 
            // checkEditUnusedFilterFields
            // 
            this.checkEditUnusedFilterFields.Location = new System.Drawing.Point(33, 154);
            this.checkEditUnusedFilterFields.Name = "checkEditUnusedFilterFields";
            this.checkEditUnusedFilterFields.Properties.Caption = "Nieużyte pola filtra";
            this.checkEditUnusedFilterFields.Size = new System.Drawing.Size(158, 19);
            this.checkEditUnusedFilterFields.TabIndex = 20;
            this.checkEditUnusedFilterFields.CheckedChanged += new System.EventHandler(this.checkEditUnusedFilterFields_CheckedChanged);
            // 
            // checkEditEveryPageHeaders
            // 
            this.checkEditEveryPageHeaders.Location = new System.Drawing.Point(33, 128);
            this.checkEditEveryPageHeaders.Name = "checkEditEveryPageHeaders";
            this.checkEditEveryPageHeaders.Properties.Caption = "Nagłówki na każdej stronie";
            this.checkEditEveryPageHeaders.Size = new System.Drawing.Size(158, 19);
            this.checkEditEveryPageHeaders.TabIndex = 19;
            this.checkEditEveryPageHeaders.CheckedChanged += new System.EventHandler(this.checkEditEveryPageHeaders_CheckedChanged);
            // 
            // pictureEditUnusedFilterFields
            // 
            this.pictureEditUnusedFilterFields.EditValue = global::PrilaDex.Charts.UI.Properties.Resources.chart_options_16x16;
            this.pictureEditUnusedFilterFields.Location = new System.Drawing.Point(5, 154);
            this.pictureEditUnusedFilterFields.Name = "pictureEditUnusedFilterFields";
            this.pictureEditUnusedFilterFields.Properties.ShowMenu = false;
            this.pictureEditUnusedFilterFields.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
            this.pictureEditUnusedFilterFields.Size = new System.Drawing.Size(22, 20);
            this.pictureEditUnusedFilterFields.TabIndex = 18;
            // 
            // pictureEditEveryPageHeaders
            // 
            this.pictureEditEveryPageHeaders.EditValue = global::PrilaDex.Charts.UI.Properties.Resources.chart_options_16x16;
            this.pictureEditEveryPageHeaders.Location = new System.Drawing.Point(5, 128);
            this.pictureEditEveryPageHeaders.Name = "pictureEditEveryPageHeaders";
            this.pictureEditEveryPageHeaders.Properties.ShowMenu = false;
            this.pictureEditEveryPageHeaders.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
            this.pictureEditEveryPageHeaders.Size = new System.Drawing.Size(22, 20);
            this.pictureEditEveryPageHeaders.TabIndex = 17;
            // 
            // labelControlRowsHeaders
            // 
            this.labelControlRowsHeaders.Location = new System.Drawing.Point(110, 105);
            this.labelControlRowsHeaders.Name = "labelControlRowsHeaders";
            this.labelControlRowsHeaders.Size = new System.Drawing.Size(82, 13);
            this.labelControlRowsHeaders.TabIndex = 16;
            this.labelControlRowsHeaders.Text = "Nagłówki wierszy";
            // 
            // comboBoxRowsHeaders
            // 
            this.comboBoxRowsHeaders.EditValue = "Domyślny";
            this.comboBoxRowsHeaders.Location = new System.Drawing.Point(32, 102);
            this.comboBoxRowsHeaders.Name = "comboBoxRowsHeaders";
            this.comboBoxRowsHeaders.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxRowsHeaders.Properties.Items.AddRange(new object[] {
            "Prawda",
            "Fałsz",
            "Domyślny"});
            this.comboBoxRowsHeaders.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxRowsHeaders.Size = new System.Drawing.Size(72, 20);
            this.comboBoxRowsHeaders.TabIndex = 15;
            this.comboBoxRowsHeaders.SelectedValueChanged += new System.EventHandler(this.comboBoxRowsHeaders_SelectedValueChanged);
            // 
            // pictureEditRowsHeaders
            // 
            this.pictureEditRowsHeaders.EditValue = global::PrilaDex.Charts.UI.Properties.Resources.chart_options_16x16;
            this.pictureEditRowsHeaders.Location = new System.Drawing.Point(4, 102);
            this.pictureEditRowsHeaders.Name = "pictureEditRowsHeaders";
            this.pictureEditRowsHeaders.Properties.ShowMenu = false;
            this.pictureEditRowsHeaders.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
            this.pictureEditRowsHeaders.Size = new System.Drawing.Size(22, 20);
            this.pictureEditRowsHeaders.TabIndex = 14;
            // 
            // labelControlColumnsHeaders
            // 
            this.labelControlColumnsHeaders.Location = new System.Drawing.Point(110, 79);
            this.labelControlColumnsHeaders.Name = "labelControlColumnsHeaders";
            this.labelControlColumnsHeaders.Size = new System.Drawing.Size(79, 13);
            this.labelControlColumnsHeaders.TabIndex = 13;
            this.labelControlColumnsHeaders.Text = "Nagłówki kolumn";
            // 
            // comboBoxColumnsHeaders
            // 
            this.comboBoxColumnsHeaders.EditValue = "Domyślny";
            this.comboBoxColumnsHeaders.Location = new System.Drawing.Point(32, 76);
            this.comboBoxColumnsHeaders.Name = "comboBoxColumnsHeaders";
            this.comboBoxColumnsHeaders.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxColumnsHeaders.Properties.Items.AddRange(new object[] {
            "Prawda",
            "Fałsz",
            "Domyślny"});
            this.comboBoxColumnsHeaders.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxColumnsHeaders.Size = new System.Drawing.Size(72, 20);
            this.comboBoxColumnsHeaders.TabIndex = 12;
            this.comboBoxColumnsHeaders.SelectedValueChanged += new System.EventHandler(this.comboBoxColumnsHeaders_SelectedValueChanged);
            // 
            // pictureEditColumnsHeaders
            // 
            this.pictureEditColumnsHeaders.EditValue = global::PrilaDex.Charts.UI.Properties.Resources.chart_options_16x16;
            this.pictureEditColumnsHeaders.Location = new System.Drawing.Point(4, 76);
            this.pictureEditColumnsHeaders.Name = "pictureEditColumnsHeaders";
            this.pictureEditColumnsHeaders.Properties.ShowMenu = false;
            this.pictureEditColumnsHeaders.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
            this.pictureEditColumnsHeaders.Size = new System.Drawing.Size(22, 20);
            this.pictureEditColumnsHeaders.TabIndex = 11;
            // 
            // labelControlDataHeaders
            // 
            this.labelControlDataHeaders.Location = new System.Drawing.Point(110, 53);
            this.labelControlDataHeaders.Name = "labelControlDataHeaders";
            this.labelControlDataHeaders.Size = new System.Drawing.Size(81, 13);
            this.labelControlDataHeaders.TabIndex = 10;
            this.labelControlDataHeaders.Text = "Nagłówki danych";
            // 
            // comboBoxDataHeaders
            // 
            this.comboBoxDataHeaders.EditValue = "Domyślny";
            this.comboBoxDataHeaders.Location = new System.Drawing.Point(32, 50);
            this.comboBoxDataHeaders.Name = "comboBoxDataHeaders";
            this.comboBoxDataHeaders.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxDataHeaders.Properties.Items.AddRange(new object[] {
            "Prawda",
            "Fałsz",
            "Domyślny"});
            this.comboBoxDataHeaders.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxDataHeaders.Size = new System.Drawing.Size(72, 20);
            this.comboBoxDataHeaders.TabIndex = 9;
            this.comboBoxDataHeaders.SelectedValueChanged += new System.EventHandler(this.comboBoxDataHeaders_SelectedValueChanged);
            // 
            // pictureEditDataHeaders
            // 
            this.pictureEditDataHeaders.EditValue = global::PrilaDex.Charts.UI.Properties.Resources.chart_options_16x16;
            this.pictureEditDataHeaders.Location = new System.Drawing.Point(4, 50);
            this.pictureEditDataHeaders.Name = "pictureEditDataHeaders";
            this.pictureEditDataHeaders.Properties.ShowMenu = false;
            this.pictureEditDataHeaders.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
            this.pictureEditDataHeaders.Size = new System.Drawing.Size(22, 20);
            this.pictureEditDataHeaders.TabIndex = 8;
            // 
            // labelControlFiltersHeaders
            // 
            this.labelControlFiltersHeaders.Location = new System.Drawing.Point(110, 27);
            this.labelControlFiltersHeaders.Name = "labelControlFiltersHeaders";
            this.labelControlFiltersHeaders.Size = new System.Drawing.Size(76, 13);
            this.labelControlFiltersHeaders.TabIndex = 7;
            this.labelControlFiltersHeaders.Text = "Nagłówki filtrów";
            // 
            // comboBoxFiltersHeaders
            // 
            this.comboBoxFiltersHeaders.EditValue = "Domyślny";
            this.comboBoxFiltersHeaders.Location = new System.Drawing.Point(32, 24);
            this.comboBoxFiltersHeaders.Name = "comboBoxFiltersHeaders";
            this.comboBoxFiltersHeaders.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxFiltersHeaders.Properties.Items.AddRange(new object[] {
            "Prawda",
            "Fałsz",
            "Domyślny"});
            this.comboBoxFiltersHeaders.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxFiltersHeaders.Size = new System.Drawing.Size(72, 20);
            this.comboBoxFiltersHeaders.TabIndex = 6;
            this.comboBoxFiltersHeaders.SelectedValueChanged += new System.EventHandler(this.comboBoxFiltersHeaders_SelectedValueChanged);
            // 
            // pictureEditFiltersHeaders
            // 
            this.pictureEditFiltersHeaders.EditValue = global::PrilaDex.Charts.UI.Properties.Resources.chart_options_16x16;
            this.pictureEditFiltersHeaders.Location = new System.Drawing.Point(4, 24);
            this.pictureEditFiltersHeaders.Name = "pictureEditFiltersHeaders";
            this.pictureEditFiltersHeaders.Properties.ShowMenu = false;
            this.pictureEditFiltersHeaders.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
            this.pictureEditFiltersHeaders.Size = new System.Drawing.Size(22, 20);
            this.pictureEditFiltersHeaders.TabIndex = 0;
            // 
            // groupControlLines
            // 
            this.groupControlLines.Appearance.BorderColor = System.Drawing.Color.Transparent;
            this.groupControlLines.Appearance.Options.UseBorderColor = true;
            this.groupControlLines.AppearanceCaption.BackColor = System.Drawing.Color.DimGray;
            this.groupControlLines.AppearanceCaption.Options.UseBackColor = true;
            this.groupControlLines.Controls.Add(this.labelControlVerticalLines);
            this.groupControlLines.Controls.Add(this.comboBoxVerticalLine);
            this.groupControlLines.Controls.Add(this.pictureEditVerticalLines);
            this.groupControlLines.Controls.Add(this.labelControlHorizontalLines);
            this.groupControlLines.Controls.Add(this.comboBoxHorizontalLines);
            this.groupControlLines.Controls.Add(this.pictureEditHorizontalLines);
            this.groupControlLines.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupControlLines.Location = new System.Drawing.Point(0, 0);
            this.groupControlLines.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Office2003;
            this.groupControlLines.LookAndFeel.UseDefaultLookAndFeel = false;
            this.groupControlLines.Name = "groupControlLines";
            this.groupControlLines.Size = new System.Drawing.Size(219, 76);
            this.groupControlLines.TabIndex = 7;
            this.groupControlLines.Text = "Linie";
            // 
            // labelControlVerticalLines
            // 
            this.labelControlVerticalLines.Location = new System.Drawing.Point(110, 53);
            this.labelControlVerticalLines.Name = "labelControlVerticalLines";
            this.labelControlVerticalLines.Size = new System.Drawing.Size(64, 13);
            this.labelControlVerticalLines.TabIndex = 10;
            this.labelControlVerticalLines.Text = "Linie pionowe";
            // 
            // comboBoxVerticalLine
            // 
            this.comboBoxVerticalLine.EditValue = "Domyślny";
            this.comboBoxVerticalLine.Location = new System.Drawing.Point(32, 50);
            this.comboBoxVerticalLine.Name = "comboBoxVerticalLine";
            this.comboBoxVerticalLine.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxVerticalLine.Properties.Items.AddRange(new object[] {
            "Prawda",
            "Fałsz",
            "Domyślny"});
            this.comboBoxVerticalLine.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxVerticalLine.Size = new System.Drawing.Size(72, 20);
            this.comboBoxVerticalLine.TabIndex = 9;
            this.comboBoxVerticalLine.SelectedValueChanged += new System.EventHandler(this.comboBoxVerticalLine_SelectedValueChanged);
            // 
            // pictureEditVerticalLines
            // 
            this.pictureEditVerticalLines.EditValue = global::PrilaDex.Charts.UI.Properties.Resources.chart_options_16x16;
            this.pictureEditVerticalLines.Location = new System.Drawing.Point(4, 50);
            this.pictureEditVerticalLines.Name = "pictureEditVerticalLines";
            this.pictureEditVerticalLines.Properties.ShowMenu = false;
            this.pictureEditVerticalLines.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
            this.pictureEditVerticalLines.Size = new System.Drawing.Size(22, 20);
            this.pictureEditVerticalLines.TabIndex = 8;
            // 
            // labelControlHorizontalLines
            // 
            this.labelControlHorizontalLines.Location = new System.Drawing.Point(110, 27);
            this.labelControlHorizontalLines.Name = "labelControlHorizontalLines";
            this.labelControlHorizontalLines.Size = new System.Drawing.Size(63, 13);
            this.labelControlHorizontalLines.TabIndex = 7;
            this.labelControlHorizontalLines.Text = "Linie poziome";
            // 
            // comboBoxHorizontalLines
            // 
            this.comboBoxHorizontalLines.EditValue = "Domyślny";
            this.comboBoxHorizontalLines.Location = new System.Drawing.Point(32, 24);
            this.comboBoxHorizontalLines.Name = "comboBoxHorizontalLines";
            this.comboBoxHorizontalLines.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxHorizontalLines.Properties.Items.AddRange(new object[] {
            "Prawda",
            "Fałsz",
            "Domyślny"});
            this.comboBoxHorizontalLines.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxHorizontalLines.Size = new System.Drawing.Size(72, 20);
            this.comboBoxHorizontalLines.TabIndex = 6;
            this.comboBoxHorizontalLines.SelectedValueChanged += new System.EventHandler(this.comboBoxHorizontalLines_SelectedValueChanged);
            // 
            // pictureEditHorizontalLines
            // 
            this.pictureEditHorizontalLines.EditValue = global::PrilaDex.Charts.UI.Properties.Resources.chart_options_16x16;
            this.pictureEditHorizontalLines.Location = new System.Drawing.Point(4, 24);
            this.pictureEditHorizontalLines.Name = "pictureEditHorizontalLines";
            this.pictureEditHorizontalLines.Properties.ShowMenu = false;
            this.pictureEditHorizontalLines.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
            this.pictureEditHorizontalLines.Size = new System.Drawing.Size(22, 20);
            this.pictureEditHorizontalLines.TabIndex = 0;
            // 
            // xtraTabPageBehavior
            // 
            this.xtraTabPageBehavior.Controls.Add(this.groupControlFieldsValues);
            this.xtraTabPageBehavior.Controls.Add(this.groupControlAppearances);
            this.xtraTabPageBehavior.Name = "xtraTabPageBehavior";
            this.xtraTabPageBehavior.Size = new System.Drawing.Size(219, 302);
            this.xtraTabPageBehavior.Text = "Zachowanie";
            // 
            // groupControlFieldsValues
            // 
            this.groupControlFieldsValues.Appearance.BorderColor = System.Drawing.Color.Transparent;
            this.groupControlFieldsValues.Appearance.Options.UseBorderColor = true;
            this.groupControlFieldsValues.AppearanceCaption.BackColor = System.Drawing.Color.DimGray;
            this.groupControlFieldsValues.AppearanceCaption.Options.UseBackColor = true;
            this.groupControlFieldsValues.Controls.Add(this.checkEditMergeRowFieldValues);
            this.groupControlFieldsValues.Controls.Add(this.checkEditMergeColumnFieldValues);
            this.groupControlFieldsValues.Controls.Add(this.pictureEditMergeRowFieldValues);
            this.groupControlFieldsValues.Controls.Add(this.pictureEditMergeColumnFieldValues);
            this.groupControlFieldsValues.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControlFieldsValues.Location = new System.Drawing.Point(0, 46);
            this.groupControlFieldsValues.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Office2003;
            this.groupControlFieldsValues.LookAndFeel.UseDefaultLookAndFeel = false;
            this.groupControlFieldsValues.Name = "groupControlFieldsValues";
            this.groupControlFieldsValues.Size = new System.Drawing.Size(219, 256);
            this.groupControlFieldsValues.TabIndex = 9;
            this.groupControlFieldsValues.Text = "Wartości pól";
            // 
            // checkEditMergeRowFieldValues
            // 
            this.checkEditMergeRowFieldValues.Location = new System.Drawing.Point(31, 47);
            this.checkEditMergeRowFieldValues.Name = "checkEditMergeRowFieldValues";
            this.checkEditMergeRowFieldValues.Properties.Caption = "Złącz wartość wierszy";
            this.checkEditMergeRowFieldValues.Size = new System.Drawing.Size(183, 19);
            this.checkEditMergeRowFieldValues.TabIndex = 24;
            this.checkEditMergeRowFieldValues.CheckedChanged += new System.EventHandler(this.checkEditMergeRowFieldValues_CheckedChanged);
            // 
            // checkEditMergeColumnFieldValues
            // 
            this.checkEditMergeColumnFieldValues.Location = new System.Drawing.Point(31, 21);
            this.checkEditMergeColumnFieldValues.Name = "checkEditMergeColumnFieldValues";
            this.checkEditMergeColumnFieldValues.Properties.Caption = "Złącz wartości kolumn";
            this.checkEditMergeColumnFieldValues.Size = new System.Drawing.Size(183, 19);
            this.checkEditMergeColumnFieldValues.TabIndex = 23;
            this.checkEditMergeColumnFieldValues.CheckedChanged += new System.EventHandler(this.checkEditMergeColumnFieldValues_CheckedChanged);
            // 
            // pictureEditMergeRowFieldValues
            // 
            this.pictureEditMergeRowFieldValues.EditValue = global::PrilaDex.Charts.UI.Properties.Resources.chart_options_16x16;
            this.pictureEditMergeRowFieldValues.Location = new System.Drawing.Point(3, 47);
            this.pictureEditMergeRowFieldValues.Name = "pictureEditMergeRowFieldValues";
            this.pictureEditMergeRowFieldValues.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
            this.pictureEditMergeRowFieldValues.Size = new System.Drawing.Size(22, 20);
            this.pictureEditMergeRowFieldValues.TabIndex = 22;
            // 
            // pictureEditMergeColumnFieldValues
            // 
            this.pictureEditMergeColumnFieldValues.EditValue = global::PrilaDex.Charts.UI.Properties.Resources.chart_options_16x16;
            this.pictureEditMergeColumnFieldValues.Location = new System.Drawing.Point(3, 21);
            this.pictureEditMergeColumnFieldValues.Name = "pictureEditMergeColumnFieldValues";
            this.pictureEditMergeColumnFieldValues.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
            this.pictureEditMergeColumnFieldValues.Size = new System.Drawing.Size(22, 20);
            this.pictureEditMergeColumnFieldValues.TabIndex = 21;
            // 
            // groupControlAppearances
            // 
            this.groupControlAppearances.Appearance.BorderColor = System.Drawing.Color.Transparent;
            this.groupControlAppearances.Appearance.Options.UseBorderColor = true;
            this.groupControlAppearances.AppearanceCaption.BackColor = System.Drawing.Color.DimGray;
            this.groupControlAppearances.AppearanceCaption.Options.UseBackColor = true;
            this.groupControlAppearances.Controls.Add(this.checkEditUsePrintAppearance);
            this.groupControlAppearances.Controls.Add(this.pictureEditUsePrintAppearance);
            this.groupControlAppearances.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupControlAppearances.Location = new System.Drawing.Point(0, 0);
            this.groupControlAppearances.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Office2003;
            this.groupControlAppearances.LookAndFeel.UseDefaultLookAndFeel = false;
            this.groupControlAppearances.Name = "groupControlAppearances";
            this.groupControlAppearances.Size = new System.Drawing.Size(219, 46);
            this.groupControlAppearances.TabIndex = 8;
            this.groupControlAppearances.Text = "Ustawienia";
            // 
            // checkEditUsePrintAppearance
            // 
            this.checkEditUsePrintAppearance.Location = new System.Drawing.Point(30, 21);
            this.checkEditUsePrintAppearance.Name = "checkEditUsePrintAppearance";
            this.checkEditUsePrintAppearance.Properties.Caption = "Użyj ustawień wyglądu wydruku";
            this.checkEditUsePrintAppearance.Size = new System.Drawing.Size(184, 19);
            this.checkEditUsePrintAppearance.TabIndex = 25;
            this.checkEditUsePrintAppearance.CheckedChanged += new System.EventHandler(this.checkEditUsePrintAppearance_CheckedChanged);
            // 
            // pictureEditUsePrintAppearance
            // 
            this.pictureEditUsePrintAppearance.EditValue = global::PrilaDex.Charts.UI.Properties.Resources.chart_options_16x16;
            this.pictureEditUsePrintAppearance.Location = new System.Drawing.Point(2, 21);
            this.pictureEditUsePrintAppearance.Name = "pictureEditUsePrintAppearance";
            this.pictureEditUsePrintAppearance.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
            this.pictureEditUsePrintAppearance.Size = new System.Drawing.Size(22, 20);
            this.pictureEditUsePrintAppearance.TabIndex = 24;
            // 
            // groupControlPreviewPivotGrid
            // 
            this.groupControlPreviewPivotGrid.Controls.Add(this.layoutControlPivotGrid);
            this.groupControlPreviewPivotGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControlPreviewPivotGrid.Location = new System.Drawing.Point(0, 0);
            this.groupControlPreviewPivotGrid.Name = "groupControlPreviewPivotGrid";
            this.groupControlPreviewPivotGrid.Size = new System.Drawing.Size(430, 330);
            this.groupControlPreviewPivotGrid.TabIndex = 0;
            this.groupControlPreviewPivotGrid.Text = "Podgląd:";
            // 
            // layoutControlPivotGrid
            // 
            this.layoutControlPivotGrid.Controls.Add(this.pictureEditPrintPreview);
            this.layoutControlPivotGrid.Controls.Add(this.eldelorPreviewPivotGridControl);
            this.layoutControlPivotGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControlPivotGrid.Location = new System.Drawing.Point(2, 21);
            this.layoutControlPivotGrid.Name = "layoutControlPivotGrid";
            this.layoutControlPivotGrid.Root = this.layoutControlGroupPivotGrid;
            this.layoutControlPivotGrid.Size = new System.Drawing.Size(426, 307);
            this.layoutControlPivotGrid.TabIndex = 2;
            this.layoutControlPivotGrid.Text = "layoutControl1";
            // 
            // pictureEditPrintPreview
            // 
            this.pictureEditPrintPreview.Location = new System.Drawing.Point(5, 5);
            this.pictureEditPrintPreview.Name = "pictureEditPrintPreview";
            this.pictureEditPrintPreview.Properties.PictureAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.pictureEditPrintPreview.Properties.ShowMenu = false;
            this.pictureEditPrintPreview.ShowToolTips = false;
            this.pictureEditPrintPreview.Size = new System.Drawing.Size(206, 297);
            this.pictureEditPrintPreview.StyleController = this.layoutControlPivotGrid;
            this.pictureEditPrintPreview.TabIndex = 4;
            // 
            // eldelorPreviewPivotGridControl
            // 
            this.eldelorPreviewPivotGridControl.Fields.AddRange(new DevExpress.XtraPivotGrid.PivotGridField[] {
            this.eldelorPGFieldEmployee,
            this.eldelorPGFieldYear,
            this.eldelorPGFieldCategory,
            this.eldelorPGFieldProducts,
            this.eldelorPGFieldSale});
            this.eldelorPreviewPivotGridControl.FieldValuesCollapsedState = null;
            this.eldelorPreviewPivotGridControl.Location = new System.Drawing.Point(261, 5);
            this.eldelorPreviewPivotGridControl.Name = "eldelorPreviewPivotGridControl";
            this.eldelorPreviewPivotGridControl.OptionsView.ShowColumnTotals = false;
            this.eldelorPreviewPivotGridControl.OptionsView.ShowFilterSeparatorBar = false;
            this.eldelorPreviewPivotGridControl.OptionsView.ShowRowTotals = false;
            this.eldelorPreviewPivotGridControl.RowFirstColor = System.Drawing.Color.White;
            this.eldelorPreviewPivotGridControl.RowSecondColor = System.Drawing.Color.WhiteSmoke;
            this.eldelorPreviewPivotGridControl.Size = new System.Drawing.Size(160, 297);
            this.eldelorPreviewPivotGridControl.TabIndex = 1;
            // 
            // eldelorPGFieldEmployee
            // 
            this.eldelorPGFieldEmployee.AreaIndex = 0;
            this.eldelorPGFieldEmployee.Caption = "Pracownik";
            this.eldelorPGFieldEmployee.FieldName = "Employee";
            this.eldelorPGFieldEmployee.Name = "eldelorPGFieldEmployee";
            this.eldelorPGFieldEmployee.Options.ReadOnly = true;
            // 
            // eldelorPGFieldYear
            // 
            this.eldelorPGFieldYear.Area = DevExpress.XtraPivotGrid.PivotArea.ColumnArea;
            this.eldelorPGFieldYear.AreaIndex = 0;
            this.eldelorPGFieldYear.Caption = "Rok";
            this.eldelorPGFieldYear.FieldName = "Year";
            this.eldelorPGFieldYear.Name = "eldelorPGFieldYear";
            this.eldelorPGFieldYear.Options.ReadOnly = true;
            this.eldelorPGFieldYear.Width = 70;
            // 
            // eldelorPGFieldCategory
            // 
            this.eldelorPGFieldCategory.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.eldelorPGFieldCategory.AreaIndex = 0;
            this.eldelorPGFieldCategory.Caption = "Kategoria";
            this.eldelorPGFieldCategory.FieldName = "Category";
            this.eldelorPGFieldCategory.Name = "eldelorPGFieldCategory";
            this.eldelorPGFieldCategory.Options.ReadOnly = true;
            this.eldelorPGFieldCategory.Width = 74;
            // 
            // eldelorPGFieldProducts
            // 
            this.eldelorPGFieldProducts.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.eldelorPGFieldProducts.AreaIndex = 1;
            this.eldelorPGFieldProducts.Caption = "Produkt";
            this.eldelorPGFieldProducts.FieldName = "Products";
            this.eldelorPGFieldProducts.Name = "eldelorPGFieldProducts";
            this.eldelorPGFieldProducts.Options.ReadOnly = true;
            // 
            // eldelorPGFieldSale
            // 
            this.eldelorPGFieldSale.Area = DevExpress.XtraPivotGrid.PivotArea.DataArea;
            this.eldelorPGFieldSale.AreaIndex = 0;
            this.eldelorPGFieldSale.Caption = "Sprzedaż";
            this.eldelorPGFieldSale.FieldName = "Sale";
            this.eldelorPGFieldSale.Name = "eldelorPGFieldSale";
            this.eldelorPGFieldSale.Options.ReadOnly = true;
            // 
            // layoutControlGroupPivotGrid
            // 
            this.layoutControlGroupPivotGrid.CustomizationFormText = "layoutControlGroupPivotGrid";
            this.layoutControlGroupPivotGrid.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroupPivotGrid.GroupBordersVisible = false;
            this.layoutControlGroupPivotGrid.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemPictureEdit,
            this.layoutControlItemPivotGrid});
            this.layoutControlGroupPivotGrid.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroupPivotGrid.Name = "layoutControlGroupPivotGrid";
            this.layoutControlGroupPivotGrid.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 3);
            this.layoutControlGroupPivotGrid.Size = new System.Drawing.Size(426, 307);
            this.layoutControlGroupPivotGrid.Text = "layoutControlGroupPivotGrid";
            this.layoutControlGroupPivotGrid.TextVisible = false;
            // 
            // layoutControlItemPictureEdit
            // 
            this.layoutControlItemPictureEdit.Control = this.pictureEditPrintPreview;
            this.layoutControlItemPictureEdit.CustomizationFormText = "layoutControlItem1";
            this.layoutControlItemPictureEdit.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemPictureEdit.Name = "layoutControlItemPictureEdit";
            this.layoutControlItemPictureEdit.Size = new System.Drawing.Size(210, 301);
            this.layoutControlItemPictureEdit.Text = "layoutControlItemPictureEdit";
            this.layoutControlItemPictureEdit.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemPictureEdit.TextToControlDistance = 0;
            this.layoutControlItemPictureEdit.TextVisible = false;
            this.layoutControlItemPictureEdit.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.OnlyInRuntime;
            // 
            // layoutControlItemPivotGrid
            // 
            this.layoutControlItemPivotGrid.Control = this.eldelorPreviewPivotGridControl;
            this.layoutControlItemPivotGrid.CustomizationFormText = "layoutControlItem2";
            this.layoutControlItemPivotGrid.Location = new System.Drawing.Point(210, 0);
            this.layoutControlItemPivotGrid.Name = "layoutControlItemPivotGrid";
            this.layoutControlItemPivotGrid.Size = new System.Drawing.Size(210, 301);
            this.layoutControlItemPivotGrid.Text = "PivotGrid";
            this.layoutControlItemPivotGrid.TextSize = new System.Drawing.Size(43, 13);
            this.layoutControlItemPivotGrid.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.OnlyInCustomization;
            // 
            // imageCollectionPGCustomization
            // 
            this.imageCollectionPGCustomization.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollectionPGCustomization.ImageStream")));
            // 
            // userControlCustomizationPivotGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainerControlPivotGrid);
            this.Name = "userControlCustomizationPivotGrid";
            this.Size = new System.Drawing.Size(660, 330);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControlPivotGrid)).EndInit();
            this.splitContainerControlPivotGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControlCustomizationPivotGrid)).EndInit();
            this.xtraTabControlCustomizationPivotGrid.ResumeLayout(false);
            this.xtraTabPageSettings.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControlHeaders)).EndInit();
            this.groupControlHeaders.ResumeLayout(false);
            this.groupControlHeaders.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditUnusedFilterFields.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditEveryPageHeaders.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditUnusedFilterFields.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditEveryPageHeaders.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxRowsHeaders.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditRowsHeaders.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxColumnsHeaders.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditColumnsHeaders.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxDataHeaders.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditDataHeaders.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxFiltersHeaders.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditFiltersHeaders.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlLines)).EndInit();
            this.groupControlLines.ResumeLayout(false);
            this.groupControlLines.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxVerticalLine.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditVerticalLines.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxHorizontalLines.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditHorizontalLines.Properties)).EndInit();
            this.xtraTabPageBehavior.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControlFieldsValues)).EndInit();
            this.groupControlFieldsValues.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkEditMergeRowFieldValues.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditMergeColumnFieldValues.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditMergeRowFieldValues.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditMergeColumnFieldValues.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlAppearances)).EndInit();
            this.groupControlAppearances.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkEditUsePrintAppearance.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditUsePrintAppearance.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlPreviewPivotGrid)).EndInit();
            this.groupControlPreviewPivotGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlPivotGrid)).EndInit();
            this.layoutControlPivotGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditPrintPreview.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.eldelorPreviewPivotGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupPivotGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemPictureEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemPivotGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollectionPGCustomization)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Controls (and more)


        private DevExpress.XtraLayout.LayoutControl layoutControlPivotGrid;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupPivotGrid;
        private DevExpress.XtraEditors.GroupControl groupControlPreviewPivotGrid;
        private eldelorPivotGridControl eldelorPreviewPivotGridControl;
        private DevExpress.XtraTab.XtraTabControl xtraTabControlCustomizationPivotGrid;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageSettings;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageBehavior;
        private DevExpress.XtraEditors.GroupControl groupControlAppearances;
        private DevExpress.XtraEditors.GroupControl groupControlHeaders;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxFiltersHeaders;
        private DevExpress.XtraEditors.PictureEdit pictureEditFiltersHeaders;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxHorizontalLines;
        private DevExpress.Utils.ImageCollection imageCollectionPGCustomization;
        private DevExpress.XtraEditors.LabelControl labelControlRowsHeaders;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxRowsHeaders;
        private DevExpress.XtraEditors.PictureEdit pictureEditRowsHeaders;
        private DevExpress.XtraEditors.LabelControl labelControlColumnsHeaders;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxColumnsHeaders;
        private DevExpress.XtraEditors.PictureEdit pictureEditColumnsHeaders;
        private DevExpress.XtraEditors.LabelControl labelControlDataHeaders;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxDataHeaders;
        private DevExpress.XtraEditors.PictureEdit pictureEditDataHeaders;
        private DevExpress.XtraEditors.LabelControl labelControlFiltersHeaders;
        private DevExpress.XtraEditors.PictureEdit pictureEditHorizontalLines;
        private DevExpress.XtraEditors.GroupControl groupControlLines;
        private DevExpress.XtraEditors.PictureEdit pictureEditEveryPageHeaders;
        private DevExpress.XtraEditors.PictureEdit pictureEditUnusedFilterFields;
        private DevExpress.XtraEditors.CheckEdit checkEditUnusedFilterFields;
        private DevExpress.XtraEditors.CheckEdit checkEditEveryPageHeaders;
        private DevExpress.XtraEditors.LabelControl labelControlHorizontalLines;
        private DevExpress.XtraEditors.LabelControl labelControlVerticalLines;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxVerticalLine;
        private DevExpress.XtraEditors.PictureEdit pictureEditVerticalLines;
        private DevExpress.XtraEditors.GroupControl groupControlFieldsValues;
        private eldelorPivotGridField eldelorPGFieldEmployee;
        private eldelorPivotGridField eldelorPGFieldYear;
        private eldelorPivotGridField eldelorPGFieldCategory;
        private eldelorPivotGridField eldelorPGFieldProducts;
        private eldelorPivotGridField eldelorPGFieldSale;
        private DevExpress.XtraEditors.CheckEdit checkEditMergeRowFieldValues;
        private DevExpress.XtraEditors.CheckEdit checkEditMergeColumnFieldValues;
        private DevExpress.XtraEditors.PictureEdit pictureEditMergeRowFieldValues;
        private DevExpress.XtraEditors.PictureEdit pictureEditMergeColumnFieldValues;
        private DevExpress.XtraEditors.CheckEdit checkEditUsePrintAppearance;
        private DevExpress.XtraEditors.PictureEdit pictureEditUsePrintAppearance;
        private DevExpress.XtraEditors.PictureEdit pictureEditPrintPreview;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemPictureEdit;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemPivotGrid;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControlPivotGrid;

        #endregion
    }
}
