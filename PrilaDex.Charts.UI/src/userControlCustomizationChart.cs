/*
 * Lets the user pick how a chart is resized when printed, using three radio-style check edits,
 * each with a clickable caption label, and reports the choice as a PrintSizeMode. The
 * selectedCheckEdit field holds the current choice. The constructor sets it through the private
 * ChartPrintSizeMode setter. Clicks on the edits or labels move it through
 * checkEditPrintSizeMode_CheckedChanged, and the getter maps it back to a mode.
 * InitializeComponent must run before the setter, because the setter uses the edits it creates.
 */
namespace PrilaDex.Charts.UI
{
    using DevExpress.XtraCharts.Printing;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class userControlCustomizationChart : UserControl
    {
        /// <summary>
        /// The currently chosen edit; the handler and the getter compare against it with Equals.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit selectedCheckEdit;
        private IContainer components;
        private DevExpress.XtraEditors.GroupControl groupControlChartOptionsPrint;
        private DevExpress.XtraEditors.CheckEdit checkEditPrintSizeModeZoom;
        private DevExpress.XtraEditors.CheckEdit checkEditPrintSizeModeStretch;
        private DevExpress.XtraEditors.LabelControl labelControlPrintSizeModeNone;
        private DevExpress.XtraEditors.CheckEdit checkEditPrintSizeModeNone;
        private DevExpress.XtraEditors.LabelControl labelControlPrintSizeModeZoom;
        private DevExpress.XtraEditors.LabelControl labelControlPrintSizeModeStretch;

        public string PageName
        {
            get
            {
                return Properties.Resources.ChartString;
            }
        }

        public userControlCustomizationChart(PrintSizeMode printSizeMode)
        {
            this.InitializeComponent();
            this.ChartPrintSizeMode = printSizeMode;
        }

        /// <summary>
        /// Moves the selection to sender. Unchecking the old edit and checking the new one each
        /// raise CheckedChanged again. At each of those points sender already equals
        /// selectedCheckEdit, so the nested calls do nothing. That only holds because the field is
        /// reassigned before Checked is set to true.
        /// </summary>
        private void checkEditPrintSizeMode_CheckedChanged(object sender, EventArgs e)
        {
            if (!sender.Equals(this.selectedCheckEdit))
            {
                this.selectedCheckEdit.Checked = false;
                this.selectedCheckEdit = sender as DevExpress.XtraEditors.CheckEdit;
                this.selectedCheckEdit.Checked = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (((disposing) && (this.components != null)))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupControlChartOptionsPrint = new DevExpress.XtraEditors.GroupControl();
            this.labelControlPrintSizeModeZoom = new DevExpress.XtraEditors.LabelControl();
            this.labelControlPrintSizeModeStretch = new DevExpress.XtraEditors.LabelControl();
            this.checkEditPrintSizeModeZoom = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditPrintSizeModeStretch = new DevExpress.XtraEditors.CheckEdit();
            this.labelControlPrintSizeModeNone = new DevExpress.XtraEditors.LabelControl();
            this.checkEditPrintSizeModeNone = new DevExpress.XtraEditors.CheckEdit();
            this.groupControlChartOptionsPrint.BeginInit();
            this.groupControlChartOptionsPrint.SuspendLayout();
            this.checkEditPrintSizeModeZoom.Properties.BeginInit();
            this.checkEditPrintSizeModeStretch.Properties.BeginInit();
            this.checkEditPrintSizeModeNone.Properties.BeginInit();
            base.SuspendLayout();
            this.groupControlChartOptionsPrint.Controls.Add(this.labelControlPrintSizeModeZoom);
            this.groupControlChartOptionsPrint.Controls.Add(this.labelControlPrintSizeModeStretch);
            this.groupControlChartOptionsPrint.Controls.Add(this.checkEditPrintSizeModeZoom);
            this.groupControlChartOptionsPrint.Controls.Add(this.checkEditPrintSizeModeStretch);
            this.groupControlChartOptionsPrint.Controls.Add(this.labelControlPrintSizeModeNone);
            this.groupControlChartOptionsPrint.Controls.Add(this.checkEditPrintSizeModeNone);
            this.groupControlChartOptionsPrint.Dock = DockStyle.Fill;
            this.groupControlChartOptionsPrint.Location = new Point(0, 0);
            this.groupControlChartOptionsPrint.Name = "groupControlChartOptionsPrint";
            this.groupControlChartOptionsPrint.Size = new Size(660, 330);
            this.groupControlChartOptionsPrint.TabIndex = 0;
            this.groupControlChartOptionsPrint.Text = "Wybierz sposób zmiany rozmiaru wykresu przy drukowaniu:";
            this.labelControlPrintSizeModeZoom.Location = new Point(0x2b, 0xc2);
            this.labelControlPrintSizeModeZoom.Name = "labelControlPrintSizeModeZoom";
            this.labelControlPrintSizeModeZoom.Size = new Size(0x148, 0x27);
            this.labelControlPrintSizeModeZoom.TabIndex = 5;
            this.labelControlPrintSizeModeZoom.Text = "Przybliż\r\n(wykres zostanie zwiększony proporcjonalnie (bez przycinania),\r\ntak aby najlepiej dopasować się do strony na której jest drukowany)";
            this.labelControlPrintSizeModeZoom.MouseDown += new MouseEventHandler(this.labelControlPrintSizeMode_MouseDown);
            this.labelControlPrintSizeModeStretch.Location = new Point(0x2b, 0x74);
            this.labelControlPrintSizeModeStretch.Name = "labelControlPrintSizeModeStretch";
            this.labelControlPrintSizeModeStretch.Size = new Size(510, 0x1a);
            this.labelControlPrintSizeModeStretch.TabIndex = 4;
            this.labelControlPrintSizeModeStretch.Text = "Rozciąganie\r\n(wykres jest rozciągany lub ściskany, tak aby w całości dopasował się do strony na której jest drukowany)";
            this.labelControlPrintSizeModeStretch.MouseDown += new MouseEventHandler(this.labelControlPrintSizeMode_MouseDown);
            this.checkEditPrintSizeModeZoom.Location = new Point(0x13, 0xc2);
            this.checkEditPrintSizeModeZoom.Name = "checkEditPrintSizeModeZoom";
            this.checkEditPrintSizeModeZoom.Properties.AutoWidth = true;
            this.checkEditPrintSizeModeZoom.Properties.Caption = "";
            this.checkEditPrintSizeModeZoom.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.checkEditPrintSizeModeZoom.Size = new Size(0x13, 0x13);
            this.checkEditPrintSizeModeZoom.TabIndex = 3;
            this.checkEditPrintSizeModeZoom.CheckedChanged += new EventHandler(this.checkEditPrintSizeMode_CheckedChanged);
            this.checkEditPrintSizeModeStretch.Location = new Point(0x13, 0x74);
            this.checkEditPrintSizeModeStretch.Name = "checkEditPrintSizeModeStretch";
            this.checkEditPrintSizeModeStretch.Properties.AutoWidth = true;
            this.checkEditPrintSizeModeStretch.Properties.Caption = "";
            this.checkEditPrintSizeModeStretch.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.checkEditPrintSizeModeStretch.Size = new Size(0x13, 0x13);
            this.checkEditPrintSizeModeStretch.TabIndex = 2;
            this.checkEditPrintSizeModeStretch.CheckedChanged += new EventHandler(this.checkEditPrintSizeMode_CheckedChanged);
            this.labelControlPrintSizeModeNone.Location = new Point(0x2b, 0x26);
            this.labelControlPrintSizeModeNone.Name = "labelControlPrintSizeModeNone";
            this.labelControlPrintSizeModeNone.Size = new Size(0x158, 0x1a);
            this.labelControlPrintSizeModeNone.TabIndex = 1;
            this.labelControlPrintSizeModeNone.Text = "Brak\r\n(wykres jest drukowany w rozmiarach takich, w jakich jest wyświetlany)";
            this.labelControlPrintSizeModeNone.MouseDown += new MouseEventHandler(this.labelControlPrintSizeMode_MouseDown);
            this.checkEditPrintSizeModeNone.Location = new Point(0x13, 0x26);
            this.checkEditPrintSizeModeNone.Name = "checkEditPrintSizeModeNone";
            this.checkEditPrintSizeModeNone.Properties.AutoWidth = true;
            this.checkEditPrintSizeModeNone.Properties.Caption = "";
            this.checkEditPrintSizeModeNone.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.checkEditPrintSizeModeNone.Size = new Size(0x13, 0x13);
            this.checkEditPrintSizeModeNone.TabIndex = 0;
            this.checkEditPrintSizeModeNone.CheckedChanged += new EventHandler(this.checkEditPrintSizeMode_CheckedChanged);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.groupControlChartOptionsPrint);
            base.Name = "userControlPrintPreviewChart";
            base.Size = new Size(660, 330);
            this.groupControlChartOptionsPrint.EndInit();
            this.groupControlChartOptionsPrint.ResumeLayout(false);
            this.groupControlChartOptionsPrint.PerformLayout();
            this.checkEditPrintSizeModeZoom.Properties.EndInit();
            this.checkEditPrintSizeModeStretch.Properties.EndInit();
            this.checkEditPrintSizeModeNone.Properties.EndInit();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// The edits have empty captions, so a click on a label selects its edit by calling the
        /// change handler directly.
        /// </summary>
        private void labelControlPrintSizeMode_MouseDown(object sender, MouseEventArgs e)
        {
            if (sender.Equals(this.labelControlPrintSizeModeNone))
            {
                this.checkEditPrintSizeMode_CheckedChanged(this.checkEditPrintSizeModeNone, EventArgs.Empty);
            }
            else if (sender.Equals(this.labelControlPrintSizeModeStretch))
            {
                this.checkEditPrintSizeMode_CheckedChanged(this.checkEditPrintSizeModeStretch, EventArgs.Empty);
            }
            else if (sender.Equals(this.labelControlPrintSizeModeZoom))
            {
                this.checkEditPrintSizeMode_CheckedChanged(this.checkEditPrintSizeModeZoom, EventArgs.Empty);
            }
        }

        public PrintSizeMode ChartPrintSizeMode
        {
            get
            {
                if (this.selectedCheckEdit.Equals(this.checkEditPrintSizeModeNone))
                {
                    return PrintSizeMode.None;
                }
                if (this.selectedCheckEdit.Equals(this.checkEditPrintSizeModeStretch))
                {
                    return PrintSizeMode.Stretch;
                }
                if (this.selectedCheckEdit.Equals(this.checkEditPrintSizeModeZoom))
                {
                    return PrintSizeMode.Zoom;
                }
                // Reached only if the field matches none of the three edits.
                return PrintSizeMode.None;
            }
            private set
            {
                switch (value)
                {
                    case PrintSizeMode.None:
                        this.selectedCheckEdit = this.checkEditPrintSizeModeNone;
                        break;

                    case PrintSizeMode.Stretch:
                        this.selectedCheckEdit = this.checkEditPrintSizeModeStretch;
                        break;

                    case PrintSizeMode.Zoom:
                        this.selectedCheckEdit = this.checkEditPrintSizeModeZoom;
                        break;
                }
                // The field is assigned first, so the CheckedChanged raised here is a no-op in the
                // handler.
                this.selectedCheckEdit.Checked = true;
            }
        }
    }
}
