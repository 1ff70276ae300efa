using System;
using System.Windows.Forms;

namespace PrilaDex.eDeklaracje.UI
{
	/// <summary>
	/// Kontrolka do wyboru miesięcy i/lub kwartałów
	/// </summary>
	public class MonthsControl : UserControl
	{
		/// <summary>
		/// Backing flags value; change it through the Months property so the check boxes are
		/// resynchronised.
		/// </summary>
		private Months months;
		private System.ComponentModel.IContainer components;
		private TableLayoutPanel tableLayoutPanel1;
		private GroupBox groupMonths;
		private TableLayoutPanel tableLayoutPanel2;
		private CheckBox m1;
		private CheckBox m2;
		private CheckBox m3;
		private CheckBox m4;
		private CheckBox m5;
		private CheckBox m6;
		private CheckBox m7;
		private CheckBox m8;
		private CheckBox m9;
		private CheckBox m10;
		private CheckBox m11;
		private CheckBox m12;
		private FlowLayoutPanel flowLayoutPanel1;
		private GroupBox gQuarters;
		private TableLayoutPanel tableLayoutPanel3;
		private CheckBox q1;
		private CheckBox q2;
		private CheckBox q3;
		private CheckBox q4;
		private FlowLayoutPanel flowLayoutPanel2;
		private Button bClearAll;
		private Button bSelectAll;

		public MonthsControl()
		{
			this.InitializeComponent();
			// Sets the field directly, so no sync pass runs during construction.
			months = Months.None;
			// Every box shares one handler, which reads the bits to toggle from the sender's Tag.
			q1.Click += new EventHandler(this.cb_Click);
			q2.Click += new System.EventHandler(this.cb_Click);
			q3.Click += new System.EventHandler(this.cb_Click);
			q4.Click += new System.EventHandler(this.cb_Click);
			m1.Click += new System.EventHandler(this.cb_Click);
			m2.Click += new System.EventHandler(this.cb_Click);
			m3.Click += new System.EventHandler(this.cb_Click);
			m4.Click += new System.EventHandler(this.cb_Click);
			m5.Click += new System.EventHandler(this.cb_Click);
			m6.Click += new System.EventHandler(this.cb_Click);
			m7.Click += new System.EventHandler(this.cb_Click);
			m8.Click += new System.EventHandler(this.cb_Click);
			m9.Click += new System.EventHandler(this.cb_Click);
			m10.Click += new System.EventHandler(this.cb_Click);
			m11.Click += new System.EventHandler(this.cb_Click);
			m12.Click += new System.EventHandler(this.cb_Click);
		}

		/// <summary>
		/// Miesiące okresu
		/// </summary>
		public Months Months
		{
			get
			{
				return this.months;
			}
			set
			{
				this.months = value;

				this.UpdateMonths(this);
			}
		}

		/// <summary>
		/// Recurses depth-first through all descendants. A box is checked only when every bit of
		/// its Tag is present: with months 15 (7|8), q1 (7) and m4 (8) are checked but q2 (56) is
		/// not.
		/// </summary>
		private void UpdateMonths(Control control)
		{
			if (control != null && control.Controls.Count > 0)
			{
				foreach (Control c in control.Controls)
				{
					this.UpdateMonths(c);
				}
			}
			if (control is CheckBox)
			{
				CheckBox cb = control as CheckBox;
				if (cb != null)
				{
					int month = Convert.ToInt32(cb.Tag);
					if ((this.months & (Months)month) == (Months)month)
					{
						cb.Checked = true;
					}
					else
						cb.Checked = false;
				}
			}
		}
		/// <summary>
		/// Click is raised after Checked toggles, so cb.Checked is the new state. Unchecking m2
		/// from 7 leaves 5, and the resync then unchecks q1.
		/// </summary>
		private void cb_Click(object sender, EventArgs e)
		{
			if (sender is CheckBox)
			{
				CheckBox cb = sender as CheckBox;
				int month = Convert.ToInt32(cb.Tag);
				if (cb.Checked)
					this.Months = (Months)((int)this.months | month);
				else
					this.Months = (Months)((int)this.months & ~month);
			}
		}
		private void bSelectAll_Click(object sender, EventArgs e)
		{
			// Goes through the property setter so all boxes are redrawn from the new value.
			Months = Months.WholeYear;
		}

		private void bClearAll_Click(object sender, EventArgs e)
		{
			Months = Months.None;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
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
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.groupMonths = new System.Windows.Forms.GroupBox();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.m1 = new System.Windows.Forms.CheckBox();
			this.m2 = new System.Windows.Forms.CheckBox();
			this.m3 = new System.Windows.Forms.CheckBox();
			this.m4 = new System.Windows.Forms.CheckBox();
			this.m5 = new System.Windows.Forms.CheckBox();
			this.m6 = new System.Windows.Forms.CheckBox();
			this.m7 = new System.Windows.Forms.CheckBox();
			this.m8 = new System.Windows.Forms.CheckBox();
			this.m9 = new System.Windows.Forms.CheckBox();
			this.m10 = new System.Windows.Forms.CheckBox();
			this.m11 = new System.Windows.Forms.CheckBox();
			this.m12 = new System.Windows.Forms.CheckBox();
			this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
			this.bClearAll = new System.Windows.Forms.Button();
			this.bSelectAll = new System.Windows.Forms.Button();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.gQuarters = new System.Windows.Forms.GroupBox();
			this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
			this.q1 = new System.Windows.Forms.CheckBox();
			this.q2 = new System.Windows.Forms.CheckBox();
			this.q3 = new System.Windows.Forms.CheckBox();
			this.q4 = new System.Windows.Forms.CheckBox();
			this.tableLayoutPanel1.SuspendLayout();
			this.groupMonths.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.flowLayoutPanel2.SuspendLayout();
			this.gQuarters.SuspendLayout();
			this.tableLayoutPanel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.BackColor = System.Drawing.SystemColors.Window;
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.groupMonths, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.gQuarters, 0, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 3;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.Size = new System.Drawing.Size(357, 192);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// groupMonths
			// 
			this.groupMonths.AutoSize = true;
			this.groupMonths.Controls.Add(this.tableLayoutPanel2);
			this.groupMonths.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupMonths.Location = new System.Drawing.Point(3, 53);
			this.groupMonths.Name = "groupMonths";
			this.groupMonths.Size = new System.Drawing.Size(351, 130);
			this.groupMonths.TabIndex = 1;
			this.groupMonths.TabStop = false;
			this.groupMonths.Text = "Miesiące";
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.BackColor = System.Drawing.SystemColors.Window;
			this.tableLayoutPanel2.ColumnCount = 4;
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tableLayoutPanel2.Controls.Add(this.m1, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.m2, 0, 1);
			this.tableLayoutPanel2.Controls.Add(this.m3, 0, 2);
			this.tableLayoutPanel2.Controls.Add(this.m4, 1, 0);
			this.tableLayoutPanel2.Controls.Add(this.m5, 1, 1);
			this.tableLayoutPanel2.Controls.Add(this.m6, 1, 2);
			this.tableLayoutPanel2.Controls.Add(this.m7, 2, 0);
			this.tableLayoutPanel2.Controls.Add(this.m8, 2, 1);
			this.tableLayoutPanel2.Controls.Add(this.m9, 2, 2);
			this.tableLayoutPanel2.Controls.Add(this.m10, 3, 0);
			this.tableLayoutPanel2.Controls.Add(this.m11, 3, 1);
			this.tableLayoutPanel2.Controls.Add(this.m12, 3, 2);
			this.tableLayoutPanel2.Controls.Add(this.flowLayoutPanel2, 0, 3);
			this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 16);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 4;
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel2.Size = new System.Drawing.Size(345, 111);
			this.tableLayoutPanel2.TabIndex = 0;
			// 
			// m1
			// 
			this.m1.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.m1.AutoSize = true;
			this.m1.Location = new System.Drawing.Point(3, 4);
			this.m1.Name = "m1";
			this.m1.Size = new System.Drawing.Size(64, 17);
			this.m1.TabIndex = 0;
			this.m1.Tag = "1";
			this.m1.Text = "Styczeń";
			this.m1.UseVisualStyleBackColor = true;
			// 
			// m2
			// 
			this.m2.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.m2.AutoSize = true;
			this.m2.Location = new System.Drawing.Point(3, 29);
			this.m2.Name = "m2";
			this.m2.Size = new System.Drawing.Size(46, 17);
			this.m2.TabIndex = 1;
			this.m2.Tag = "2";
			this.m2.Text = "Luty";
			this.m2.UseVisualStyleBackColor = true;
			// 
			// m3
			// 
			this.m3.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.m3.AutoSize = true;
			this.m3.Location = new System.Drawing.Point(3, 54);
			this.m3.Name = "m3";
			this.m3.Size = new System.Drawing.Size(61, 17);
			this.m3.TabIndex = 2;
			this.m3.Tag = "4";
			this.m3.Text = "Marzec";
			this.m3.UseVisualStyleBackColor = true;
			// 
			// m4
			// 
			this.m4.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.m4.AutoSize = true;
			this.m4.Location = new System.Drawing.Point(89, 4);
			this.m4.Name = "m4";
			this.m4.Size = new System.Drawing.Size(69, 17);
			this.m4.TabIndex = 3;
			this.m4.Tag = "8";
			this.m4.Text = "Kwiecień";
			this.m4.UseVisualStyleBackColor = true;
			// 
			// m5
			// 
			this.m5.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.m5.AutoSize = true;
			this.m5.Location = new System.Drawing.Point(89, 29);
			this.m5.Name = "m5";
			this.m5.Size = new System.Drawing.Size(43, 17);
			this.m5.TabIndex = 4;
			this.m5.Tag = "16";
			this.m5.Text = "Maj";
			this.m5.UseVisualStyleBackColor = true;
			// 
			// m6
			// 
			this.m6.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.m6.AutoSize = true;
			this.m6.Location = new System.Drawing.Point(89, 54);
			this.m6.Name = "m6";
			this.m6.Size = new System.Drawing.Size(69, 17);
			this.m6.TabIndex = 5;
			this.m6.Tag = "32";
			this.m6.Text = "Czerwiec";
			this.m6.UseVisualStyleBackColor = true;
			// 
			// m7
			// 
			this.m7.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.m7.AutoSize = true;
			this.m7.Location = new System.Drawing.Point(175, 4);
			this.m7.Name = "m7";
			this.m7.Size = new System.Drawing.Size(54, 17);
			this.m7.TabIndex = 6;
			this.m7.Tag = "64";
			this.m7.Text = "Lipiec";
			this.m7.UseVisualStyleBackColor = true;
			// 
			// m8
			// 
			this.m8.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.m8.AutoSize = true;
			this.m8.Location = new System.Drawing.Point(175, 29);
			this.m8.Name = "m8";
			this.m8.Size = new System.Drawing.Size(64, 17);
			this.m8.TabIndex = 7;
			this.m8.Tag = "128";
			this.m8.Text = "Sierpień";
			this.m8.UseVisualStyleBackColor = true;
			// 
			// m9
			// 
			this.m9.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.m9.AutoSize = true;
			this.m9.Location = new System.Drawing.Point(175, 54);
			this.m9.Name = "m9";
			this.m9.Size = new System.Drawing.Size(70, 17);
			this.m9.TabIndex = 8;
			this.m9.Tag = "256";
			this.m9.Text = "Wrzesień";
			this.m9.UseVisualStyleBackColor = true;
			// 
			// m10
			// 
			this.m10.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.m10.AutoSize = true;
			this.m10.Location = new System.Drawing.Point(261, 4);
			this.m10.Name = "m10";
			this.m10.Size = new System.Drawing.Size(80, 17);
			this.m10.TabIndex = 9;
			this.m10.Tag = "512";
			this.m10.Text = "Październik";
			this.m10.UseVisualStyleBackColor = true;
			// 
			// m11
			// 
			this.m11.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.m11.AutoSize = true;
			this.m11.Location = new System.Drawing.Point(261, 29);
			this.m11.Name = "m11";
			this.m11.Size = new System.Drawing.Size(66, 17);
			this.m11.TabIndex = 10;
			this.m11.Tag = "1024";
			this.m11.Text = "Listopad";
			this.m11.UseVisualStyleBackColor = true;
			// 
			// m12
			// 
			this.m12.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.m12.AutoSize = true;
			this.m12.Location = new System.Drawing.Point(261, 54);
			this.m12.Name = "m12";
			this.m12.Size = new System.Drawing.Size(68, 17);
			this.m12.TabIndex = 11;
			this.m12.Tag = "2048";
			this.m12.Text = "Grudzień";
			this.m12.UseVisualStyleBackColor = true;
			// 
			// flowLayoutPanel2
			// 
			this.tableLayoutPanel2.SetColumnSpan(this.flowLayoutPanel2, 4);
			this.flowLayoutPanel2.Controls.Add(this.bClearAll);
			this.flowLayoutPanel2.Controls.Add(this.bSelectAll);
			this.flowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.flowLayoutPanel2.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
			this.flowLayoutPanel2.Location = new System.Drawing.Point(3, 78);
			this.flowLayoutPanel2.Name = "flowLayoutPanel2";
			this.flowLayoutPanel2.Size = new System.Drawing.Size(339, 30);
			this.flowLayoutPanel2.TabIndex = 12;
			// 
			// bClearAll
			// 
			this.bClearAll.Location = new System.Drawing.Point(261, 3);
			this.bClearAll.Name = "bClearAll";
			this.bClearAll.Size = new System.Drawing.Size(75, 23);
			this.bClearAll.TabIndex = 1;
			this.bClearAll.Text = "Wyczyść";
			this.bClearAll.UseVisualStyleBackColor = true;
			this.bClearAll.Click += new System.EventHandler(this.bClearAll_Click);
			// 
			// bSelectAll
			// 
			this.bSelectAll.Location = new System.Drawing.Point(180, 3);
			this.bSelectAll.Name = "bSelectAll";
			this.bSelectAll.Size = new System.Drawing.Size(75, 23);
			this.bSelectAll.TabIndex = 0;
			this.bSelectAll.Text = "Wszystkie";
			this.bSelectAll.UseVisualStyleBackColor = true;
			this.bSelectAll.Click += new System.EventHandler(this.bSelectAll_Click);
			// 
			// flowLayoutPanel1
			// 
			this.flowLayoutPanel1.AutoSize = true;
			this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
			this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 189);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			this.flowLayoutPanel1.Size = new System.Drawing.Size(351, 1);
			this.flowLayoutPanel1.TabIndex = 5;
			// 
			// gQuarters
			// 
			this.gQuarters.Controls.Add(this.tableLayoutPanel3);
			this.gQuarters.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gQuarters.Location = new System.Drawing.Point(3, 3);
			this.gQuarters.Name = "gQuarters";
			this.gQuarters.Size = new System.Drawing.Size(351, 44);
			this.gQuarters.TabIndex = 0;
			this.gQuarters.TabStop = false;
			this.gQuarters.Text = "Kwartały";
			// 
			// tableLayoutPanel3
			// 
			this.tableLayoutPanel3.ColumnCount = 4;
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tableLayoutPanel3.Controls.Add(this.q1, 0, 0);
			this.tableLayoutPanel3.Controls.Add(this.q2, 1, 0);
			this.tableLayoutPanel3.Controls.Add(this.q3, 2, 0);
			this.tableLayoutPanel3.Controls.Add(this.q4, 3, 0);
			this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 16);
			this.tableLayoutPanel3.Name = "tableLayoutPanel3";
			this.tableLayoutPanel3.RowCount = 1;
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.tableLayoutPanel3.Size = new System.Drawing.Size(345, 25);
			this.tableLayoutPanel3.TabIndex = 0;
			// 
			// q1
			// 
			this.q1.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.q1.AutoSize = true;
			this.q1.Location = new System.Drawing.Point(3, 4);
			this.q1.Name = "q1";
			this.q1.Size = new System.Drawing.Size(69, 17);
			this.q1.TabIndex = 0;
			this.q1.Tag = "7";
			this.q1.Text = "I Kwartał";
			this.q1.UseVisualStyleBackColor = true;
			// 
			// q2
			// 
			this.q2.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.q2.AutoSize = true;
			this.q2.Location = new System.Drawing.Point(89, 4);
			this.q2.Name = "q2";
			this.q2.Size = new System.Drawing.Size(72, 17);
			this.q2.TabIndex = 1;
			this.q2.Tag = "56";
			this.q2.Text = "II Kwartał";
			this.q2.UseVisualStyleBackColor = true;
			// 
			// q3
			// 
			this.q3.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.q3.AutoSize = true;
			this.q3.Location = new System.Drawing.Point(175, 4);
			this.q3.Name = "q3";
			this.q3.Size = new System.Drawing.Size(75, 17);
			this.q3.TabIndex = 2;
			this.q3.Tag = "448";
			this.q3.Text = "III Kwartał";
			this.q3.UseVisualStyleBackColor = true;
			// 
			// q4
			// 
			this.q4.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.q4.AutoSize = true;
			this.q4.Location = new System.Drawing.Point(261, 4);
			this.q4.Name = "q4";
			this.q4.Size = new System.Drawing.Size(76, 17);
			this.q4.TabIndex = 3;
			this.q4.Tag = "3584";
			this.q4.Text = "IV Kwartał";
			this.q4.UseVisualStyleBackColor = true;
			// 
			// MonthsControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanel1);
			this.MinimumSize = new System.Drawing.Size(357, 192);
			this.Name = "MonthsControl";
			this.Size = new System.Drawing.Size(357, 192);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.groupMonths.ResumeLayout(false);
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			this.flowLayoutPanel2.ResumeLayout(false);
			this.gQuarters.ResumeLayout(false);
			this.tableLayoutPanel3.ResumeLayout(false);
			this.tableLayoutPanel3.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
