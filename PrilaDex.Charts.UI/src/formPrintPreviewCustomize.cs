/*
 * Dialog that edits print settings for the chart and pivot grid behind a print preview's links.
 * The constructor scans the link collection, keeps the first ChartControl and the first
 * eldelorPivotGridControl it finds, and adds one tab with a customization user control for each.
 * OK and Apply copy the edited values back onto the controls' OptionsPrint and then raise
 * CreateDocumentAction so a subscriber can rebuild the document. Cancel carries
 * DialogResult.Cancel and copies nothing.
 */
namespace PrilaDex.Charts.UI
{
    using System;
    using System.Windows.Forms;
    using DevExpress.XtraCharts;
    using DevExpress.XtraEditors;
    using DevExpress.XtraPivotGrid;
    using DevExpress.XtraPrinting;


    [eldelorHelpSettings(Namespace = "Eldelor.chm", HelpKeyWord = "170005")]
    public class formPrintPreviewCustomize : XtraForm, IkgwHelp
    {
        /// <summary>
        /// Set in the same branch as ucCustomizationChart; stays null when no link wraps a
        /// ChartControl, which makes saveChartChanges do nothing.
        /// </summary>
        private ChartControl chartControl = null;
        private userControlCustomizationChart ucCustomizationChart = null;

        /// <summary>
        /// Set in the same branch as ucCustomizationPivotGrid; stays null when no link wraps an
        /// eldelorPivotGridControl.
        /// </summary>
        private eldelorPivotGridControl pivotGridControl = null;
        private userControlCustomizationPivotGrid ucCustomizationPivotGrid = null;

        private HelpProvider lzgHelpProvider;
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraLayout.LayoutControl printPreviewCustomizeLayoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private SimpleButton simpleButtonApply;
        private SimpleButton simpleButtonCancel;
        private SimpleButton simpleButtonOK;
        private DevExpress.XtraTab.XtraTabControl customizeTabControl;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlCustomizeTab;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlSimpleButtonOk;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItemButtons;

        /// <summary>
        /// Raised only after the options are written back, so a handler that regenerates the
        /// preview sees the new settings.
        /// </summary>
        internal event Action CreateDocumentAction = null;

        public formPrintPreviewCustomize(LinkCollection links)
        {
            InitializeComponent();
            // Created before ApplyHelpSettings runs, so the HelpProvider property reachable
            // through IkgwHelp is not null.
            this.lzgHelpProvider = new HelpProvider();
            eldelorHelper.ApplyHelpSettings(this as IkgwHelp);

            // Links that are not PrintableComponentLink, or whose component is null or of another
            // type, are skipped. The null checks on the fields mean later duplicates are ignored:
            // links [chart A, grid, chart B] give tabs for A and the grid only.
            foreach (LinkBase linkBase in links)
            {
                if (this.chartControl == null && linkBase as PrintableComponentLink != null
                    && (linkBase as PrintableComponentLink).Component != null
                    && (linkBase as PrintableComponentLink).Component as ChartControl != null)   
                {
                    this.chartControl = (linkBase as PrintableComponentLink).Component as ChartControl;
                    // Seeded with the current SizeMode, so OK without edits writes the same value
                    // back.
                    this.initializeChartTabPage(new userControlCustomizationChart(this.chartControl.OptionsPrint.SizeMode));
                }
                else if (this.pivotGridControl == null && linkBase as PrintableComponentLink != null
                         && (linkBase as PrintableComponentLink).Component != null
                         && (linkBase as PrintableComponentLink).Component as eldelorPivotGridControl != null) 
                {
                    this.pivotGridControl = (linkBase as PrintableComponentLink).Component as eldelorPivotGridControl;
                    // Gets the control's OptionsPrint; savePivotGridChanges later copies the
                    // edited options back with Assign.
                    this.initializePivotGridTabPage(new userControlCustomizationPivotGrid(this.pivotGridControl.OptionsPrint));
                }
            }
        }
        /// <summary>
        /// Tabs appear in the order the links list their components, each titled with the user
        /// control's PageName.
        /// </summary>
        private void initializeChartTabPage(userControlCustomizationChart uc)
        {
            this.ucCustomizationChart = uc;

            DevExpress.XtraTab.XtraTabPage xtraTabPageChart = new DevExpress.XtraTab.XtraTabPage();
            xtraTabPageChart.Text = this.ucCustomizationChart.PageName;
            xtraTabPageChart.Controls.Add(this.ucCustomizationChart);
            this.ucCustomizationChart.Dock = DockStyle.Fill;
            this.customizeTabControl.TabPages.Add(xtraTabPageChart);
        }

        private void initializePivotGridTabPage(userControlCustomizationPivotGrid uc)
        {
            this.ucCustomizationPivotGrid = uc;

            DevExpress.XtraTab.XtraTabPage xtraTabPagePivotGrid = new DevExpress.XtraTab.XtraTabPage();
            xtraTabPagePivotGrid.Text = this.ucCustomizationPivotGrid.PageName;
            xtraTabPagePivotGrid.Controls.Add(this.ucCustomizationPivotGrid);
            this.ucCustomizationPivotGrid.Dock = DockStyle.Fill;
            this.customizeTabControl.TabPages.Add(xtraTabPagePivotGrid);
        }

        private void simpleButtonOK_Click(object sender, EventArgs e)
        {
            this.saveChartChanges();
            this.savePivotGridChanges();

            if (this.CreateDocumentAction != null)
            {
                this.CreateDocumentAction();
            }
            this.Close();
        }

        /// <summary>
        /// Same writes and event as OK but keeps the dialog open, so the user can edit and apply
        /// again.
        /// </summary>
        private void simpleButtonApply_Click(object sender, EventArgs e)
        {
            this.saveChartChanges();
            this.savePivotGridChanges();

            if (this.CreateDocumentAction != null)
            {
                this.CreateDocumentAction();
            }
        }

        /// <summary>
        /// Reads ucCustomizationChart without a null check; safe only because the constructor sets
        /// it whenever chartControl is set.
        /// </summary>
        private void saveChartChanges()
        {
            if (this.chartControl != null)
            {
                this.chartControl.OptionsPrint.SizeMode = this.ucCustomizationChart.ChartPrintSizeMode;
            }
        }

        private void savePivotGridChanges()
        {
            if (this.pivotGridControl != null)
            {
                this.pivotGridControl.OptionsPrint.Assign(this.ucCustomizationPivotGrid.PrintOptions);
            }
        }

        #region IkgwHelp Members

        public HelpProvider HelpProvider { get { return this.lzgHelpProvider; } }
        /// <summary>
        /// Looks up the attribute on the runtime type with inherit true, so a derived form's
        /// settings are found too.
        /// </summary>
        public eldelorHelpSettingsAttribute[] HelpSettingsAttribute { get { return (eldelorHelpSettingsAttribute[])this.GetType().GetCustomAttributes(typeof(eldelorHelpSettingsAttribute), true); } }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Fixed 700x440 tool window with OK as AcceptButton and Cancel as CancelButton;
        /// customizeTabControl starts empty and gets its tabs from the constructor after this runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.printPreviewCustomizeLayoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.customizeTabControl = new DevExpress.XtraTab.XtraTabControl();
            this.layoutControlCustomizeTab = new DevExpress.XtraLayout.LayoutControlItem();
            this.simpleButtonOK = new SimpleButton();
            this.layoutControlSimpleButtonOk = new DevExpress.XtraLayout.LayoutControlItem();
            this.simpleButtonCancel = new SimpleButton();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.simpleButtonApply = new SimpleButton();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItemButtons = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.printPreviewCustomizeLayoutControl)).BeginInit();
            this.printPreviewCustomizeLayoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.customizeTabControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlCustomizeTab)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlSimpleButtonOk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItemButtons)).BeginInit();
            this.SuspendLayout();
            // 
            // printPreviewCustomizeLayoutControl
            // 
            this.printPreviewCustomizeLayoutControl.Controls.Add(this.simpleButtonApply);
            this.printPreviewCustomizeLayoutControl.Controls.Add(this.simpleButtonCancel);
            this.printPreviewCustomizeLayoutControl.Controls.Add(this.simpleButtonOK);
            this.printPreviewCustomizeLayoutControl.Controls.Add(this.customizeTabControl);
            this.printPreviewCustomizeLayoutControl.Dock = DockStyle.Fill;
            this.printPreviewCustomizeLayoutControl.Location = new System.Drawing.Point(0, 0);
            this.printPreviewCustomizeLayoutControl.Name = "printPreviewCustomizeLayoutControl";
            this.printPreviewCustomizeLayoutControl.Root = this.layoutControlGroup1;
            this.printPreviewCustomizeLayoutControl.Size = new System.Drawing.Size(690, 412);
            this.printPreviewCustomizeLayoutControl.TabIndex = 0;
            this.printPreviewCustomizeLayoutControl.Text = "layoutControl1";
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = "layoutControlGroup1";
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlCustomizeTab,
            this.layoutControlSimpleButtonOk,
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.emptySpaceItemButtons});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new System.Drawing.Size(690, 412);
            this.layoutControlGroup1.Text = "layoutControlGroup1";
            this.layoutControlGroup1.TextVisible = false;
            // 
            // customizeTabControl
            // 
            this.customizeTabControl.Location = new System.Drawing.Point(12, 12);
            this.customizeTabControl.Name = "customizeTabControl";
            this.customizeTabControl.Size = new System.Drawing.Size(666, 362);
            this.customizeTabControl.TabIndex = 4;
            // 
            // layoutControlCustomizeTab
            // 
            this.layoutControlCustomizeTab.Control = this.customizeTabControl;
            this.layoutControlCustomizeTab.CustomizationFormText = "layoutControlItem1";
            this.layoutControlCustomizeTab.Location = new System.Drawing.Point(0, 0);
            this.layoutControlCustomizeTab.Name = "layoutControlCustomizeTab";
            this.layoutControlCustomizeTab.Size = new System.Drawing.Size(670, 366);
            this.layoutControlCustomizeTab.Text = "layoutControlCustomizeTab";
            this.layoutControlCustomizeTab.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlCustomizeTab.TextToControlDistance = 0;
            this.layoutControlCustomizeTab.TextVisible = false;
            // 
            // simpleButtonOK
            // 
            this.simpleButtonOK.Location = new System.Drawing.Point(436, 378);
            this.simpleButtonOK.Name = "simpleButtonOK";
            this.simpleButtonOK.Size = new System.Drawing.Size(78, 22);
            this.simpleButtonOK.StyleController = this.printPreviewCustomizeLayoutControl;
            this.simpleButtonOK.TabIndex = 5;
            this.simpleButtonOK.Text = "OK";
            this.simpleButtonOK.Click += new EventHandler(this.simpleButtonOK_Click);
            // 
            // layoutControlSimpleButtonOk
            // 
            this.layoutControlSimpleButtonOk.Control = this.simpleButtonOK;
            this.layoutControlSimpleButtonOk.CustomizationFormText = "layoutControlSimpleButtonOk";
            this.layoutControlSimpleButtonOk.Location = new System.Drawing.Point(424, 366);
            this.layoutControlSimpleButtonOk.MaxSize = new System.Drawing.Size(82, 26);
            this.layoutControlSimpleButtonOk.MinSize = new System.Drawing.Size(82, 26);
            this.layoutControlSimpleButtonOk.Name = "layoutControlSimpleButtonOk";
            this.layoutControlSimpleButtonOk.Size = new System.Drawing.Size(82, 26);
            this.layoutControlSimpleButtonOk.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlSimpleButtonOk.Text = "layoutControlSimpleButtonOk";
            this.layoutControlSimpleButtonOk.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlSimpleButtonOk.TextToControlDistance = 0;
            this.layoutControlSimpleButtonOk.TextVisible = false;
            // 
            // simpleButtonCancel
            // 
            this.simpleButtonCancel.DialogResult = DialogResult.Cancel;
            this.simpleButtonCancel.Location = new System.Drawing.Point(518, 378);
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            this.simpleButtonCancel.Size = new System.Drawing.Size(78, 22);
            this.simpleButtonCancel.StyleController = this.printPreviewCustomizeLayoutControl;
            this.simpleButtonCancel.TabIndex = 6;
            this.simpleButtonCancel.Text = "Anuluj";
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.simpleButtonCancel;
            this.layoutControlItem3.CustomizationFormText = "layoutControlItem3";
            this.layoutControlItem3.Location = new System.Drawing.Point(506, 366);
            this.layoutControlItem3.MaxSize = new System.Drawing.Size(82, 26);
            this.layoutControlItem3.MinSize = new System.Drawing.Size(82, 26);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(82, 26);
            this.layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem3.Text = "layoutControlItem3";
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextToControlDistance = 0;
            this.layoutControlItem3.TextVisible = false;
            // 
            // simpleButtonApply
            // 
            this.simpleButtonApply.Location = new System.Drawing.Point(600, 378);
            this.simpleButtonApply.Name = "simpleButtonApply";
            this.simpleButtonApply.Size = new System.Drawing.Size(78, 22);
            this.simpleButtonApply.StyleController = this.printPreviewCustomizeLayoutControl;
            this.simpleButtonApply.TabIndex = 7;
            this.simpleButtonApply.Text = "Zastosuj";
            this.simpleButtonApply.Click += new EventHandler(this.simpleButtonApply_Click);
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.simpleButtonApply;
            this.layoutControlItem4.CustomizationFormText = "layoutControlItem4";
            this.layoutControlItem4.Location = new System.Drawing.Point(588, 366);
            this.layoutControlItem4.MaxSize = new System.Drawing.Size(82, 26);
            this.layoutControlItem4.MinSize = new System.Drawing.Size(82, 26);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(82, 26);
            this.layoutControlItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem4.Text = "layoutControlItem4";
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextToControlDistance = 0;
            this.layoutControlItem4.TextVisible = false;
            // 
            // emptySpaceItemButtons
            // 
            this.emptySpaceItemButtons.AllowHotTrack = false;
            this.emptySpaceItemButtons.CustomizationFormText = "emptySpaceItemButtons";
            this.emptySpaceItemButtons.Location = new System.Drawing.Point(0, 322);
            this.emptySpaceItemButtons.Name = "emptySpaceItemButtons";
            this.emptySpaceItemButtons.Size = new System.Drawing.Size(364, 26);
            this.emptySpaceItemButtons.Text = "emptySpaceItemButtons";
            this.emptySpaceItemButtons.TextSize = new System.Drawing.Size(0, 0);
            // 
            // formPrintPreviewCustomize
            // 
            this.AcceptButton = this.simpleButtonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.simpleButtonCancel;
            this.ClientSize = new System.Drawing.Size(690, 412);
            this.Controls.Add(this.printPreviewCustomizeLayoutControl);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(700, 440);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(700, 440);
            this.Name = "formPrintPreviewCustomize";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Ustawienia wydruku";
            ((System.ComponentModel.ISupportInitialize)(this.printPreviewCustomizeLayoutControl)).EndInit();
            this.printPreviewCustomizeLayoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.customizeTabControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlCustomizeTab)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlSimpleButtonOk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItemButtons)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
