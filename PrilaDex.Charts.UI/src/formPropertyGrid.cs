/*
 * Shows any object's properties for editing in a form-filling DevExpress property grid; the
 * one-argument constructor first runs the parameterless one, which builds the grid.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PrilaDex.Charts.UI
{
    public class formPropertyGrid : DevExpress.XtraEditors.XtraForm
    {
        private IContainer components;
        private DevExpress.XtraVerticalGrid.PropertyGridControl propertyGridControl1;

        public formPropertyGrid()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Chaining to this() creates propertyGridControl1 before SelectedObject is assigned.
        /// </summary>
        public formPropertyGrid(object field):this()
        {
            propertyGridControl1.SelectedObject = field;            
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.propertyGridControl1 = new DevExpress.XtraVerticalGrid.PropertyGridControl();
            ((System.ComponentModel.ISupportInitialize)(this.propertyGridControl1)).BeginInit();
            this.SuspendLayout();
            // 
            // propertyGridControl1
            // 
            this.propertyGridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGridControl1.Location = new System.Drawing.Point(0, 0);
            this.propertyGridControl1.Name = "propertyGridControl1";
            this.propertyGridControl1.Size = new System.Drawing.Size(445, 617);
            this.propertyGridControl1.TabIndex = 0;
            // 
            // formManageFieldPropertyGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(445, 617);
            this.Controls.Add(this.propertyGridControl1);
            this.Name = "formManageFieldPropertyGrid";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "formManageFieldPropertyGrid";
            ((System.ComponentModel.ISupportInitialize)(this.propertyGridControl1)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
