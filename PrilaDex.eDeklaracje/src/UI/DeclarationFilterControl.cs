/*
 * Provides a WinForms panel for editing a declaration filter. The combo boxes and three-state
 * check boxes are bound through one BindingSource to the IDeclarationFilter object. The months
 * picker is not bound, so it is copied by hand whenever Filter is read or assigned. Assigning
 * Filter rebinds the controls and locks the repository and module boxes when the filter fixes
 * them. The string-array properties fill each combo box's items and autocomplete list after an
 * "any value" entry. The constructor attaches the null conversions, binds a fresh filter, and only
 * then fills the year and purpose lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PrilaDex.EDK.Definition;

namespace PrilaDex.eDeklaracje.UI
{
	public class DeclarationFilterControl : UserControl
	{
		/// <summary>
		/// Accepts null; the repository and module boxes are then switched off, and reading Filter
		/// back returns null.
		/// </summary>
		public IDeclarationFilter Filter
		{
			get
			{
				// The months picker is not data-bound, so its selection is copied into the filter
				// on every read; a caller reading Filter gets the current months without any extra
				// sync step.
				IDeclarationFilter declarationFilter = iDeclarationFilterBindingSource.DataSource as IDeclarationFilter;
				if (declarationFilter != null)
					declarationFilter.ReportPeriod = monthsControl1.Months;
				return declarationFilter;
			}
			set
			{
				iDeclarationFilterBindingSource.DataSource = value;
				// Runs after the new source is set, so the months picker and the lock state follow
				// the new filter rather than the old one.
				UpdateFilter();
			}
		}


		private void UpdateFilter()
		{
			// Rebind first so the combo boxes and check boxes show the new filter's values before
			// the lock state is applied below.
			iDeclarationFilterBindingSource.ResetBindings(false);
			IDeclarationFilter filter = iDeclarationFilterBindingSource.DataSource as IDeclarationFilter;
			if (filter != null)
				monthsControl1.Months = filter.ReportPeriod;
			// A fixed repository or module turns its combo box off and into the Simple style, so
			// no drop-down list is offered; with no filter at all both stay off.
			cbRepository.Enabled = filter != null && !filter.FixedRepository;
			cbRepository.DropDownStyle = (filter != null && !filter.FixedRepository)
				? ComboBoxStyle.DropDown : ComboBoxStyle.Simple;
			cbModule.Enabled = filter != null && !filter.FixedModule;
			cbModule.DropDownStyle = (filter != null && !filter.FixedModule)
				? ComboBoxStyle.DropDown : ComboBoxStyle.Simple;
		}

		/// <summary>
		/// A null array gives null back. It also leaves the box with only the "any value" entry and
		/// the Simple style.
		/// </summary>
		public string[] Repositories
		{
			get
			{
				if (this.repositories != null)
					return this.repositories.ToArray();
				return null;
			}
			set
			{
				// The caller's array is copied, so later changes to it do not reach the control,
				// and the getter likewise hands out a fresh copy.
				if (value != null)
					this.repositories = new List<string>(value);
				else
					this.repositories = null;
				// The fill reads cbRepository.Enabled, so a repository fixed by the filter stays
				// Simple even when values are given.
				FillComboBox(cbRepository, value);
			}
		}
		public string[] Modules
		{
			get
			{
				if (this.modules != null)
					return this.modules.ToArray();
				return null;
			}
			set
			{
				if (value != null)
					this.modules = new List<string>(value);
				else
					this.modules = null;
				FillComboBox(cbModule, value);
			}
		}
		public string[] DeclarationTypes
		{
			get
			{
				if (this.declarationTypes != null)
					return this.declarationTypes.ToArray();
				return null;
			}
			set
			{
				if (value != null)
					this.declarationTypes = new List<string>(value);
				else
					this.declarationTypes = null;
				FillComboBox(cbType, value);

			}
		}
		public string[] NIPs
		{
			get
			{
				if (this.nips != null)
					return this.nips.ToArray();
				return null;
			}
			set
			{
				if (value != null)
					this.nips = new List<string>(value);
				else
					this.nips = null;
				FillComboBox(cbNip, value);
			}
		}


		/// <summary>
		/// Each list is null until its property receives a non-null array.
		/// </summary>
		List<string> repositories;
		List<string> modules;
		List<string> declarationTypes;
		List<string> nips;


		/// <summary>
		/// cbNip starts as Simple because it has no values until NIPs is set. Filter must be
		/// assigned before the fill methods, since FillComboBox reads the bindings and Enabled
		/// state that UpdateFilter sets.
		/// </summary>
		public DeclarationFilterControl()
		{
			InitializeComponent();
			BindNullValues();
			cbNip.DropDownStyle = ComboBoxStyle.Simple;
			Filter = new DeclarationFilter();
			FillYears();
			FillPurposes();
		}

		/// <summary>
		/// Runs the parameterless constructor first. NIPs is not taken here, so cbNip stays Simple
		/// and holds no items.
		/// </summary>
		public DeclarationFilterControl(string[] repositories, string[] modules, string[] declarationTypes)
			: this()
		{
			this.Repositories = repositories;
			this.Modules = modules;
			this.DeclarationTypes = declarationTypes;
		}

		public DeclarationFilterControl(string[] repositories, string[] modules, string[] declarationTypes, string[] NIPs)
			: this(repositories, modules, declarationTypes)
		{
			this.NIPs = NIPs;
		}

		/// <summary>
		/// The conversions that the framework's binding makes and Mono's does not: a three-state
		/// box's Indeterminate is a null flag (any state), and a combo box's "any value" entry is no
		/// value.
		/// </summary>
		private void BindNullValues()
		{
			// Each of these boxes gets exactly one binding in InitializeComponent, so index 0 is
			// that binding. That is why this must run after InitializeComponent.
			foreach (CheckBox box in new[] { cValid, cSigned, cSent, cConfirmed })
			{
				// For example, a Valid of null shows as Indeterminate, true as Checked and false
				// as Unchecked; Parse maps them back the same way.
				box.DataBindings[0].Format += (s, e) => e.Value = e.Value == null ? CheckState.Indeterminate : (bool)e.Value ? CheckState.Checked : CheckState.Unchecked;
				box.DataBindings[0].Parse += (s, e) => e.Value = (CheckState)e.Value == CheckState.Indeterminate ? null : (object)((CheckState)e.Value == CheckState.Checked);
			}
			// cbPurpose is left out because its "any value" entry carries
			// FormSubmittingPurpose.Unknown instead of null.
			foreach (ComboBox box in new[] { cbRepository, cbModule, cbNip, cbType, cbYear })
				box.DataBindings[0].Parse += (s, e) => e.Value = Equals(e.Value, DeclarationFilter.AnyValueName) ? null : e.Value;
		}

		private void FillYears()
		{
			// Years run from 2008 up to the current year, so for example a clock year of 2010
			// gives 2008, 2009 and 2010.
			DateTime start = new DateTime(2008, 1, 1);
			List<string> result = new List<string>();
			// The bound is inclusive, so the current year is always listed.
			for (int index = start.Year; index <= DateTime.Now.Year; index++)
				result.Add(index.ToString());
			FillComboBox(cbYear, result.ToArray());
		}

		private void FillPurposes()
		{
			SubmittingPurposeItem[] result = new SubmittingPurposeItem[]
			{
				new SubmittingPurposeItem(DeclarationFilter.AnyValueName, FormSubmittingPurpose.Unknown),
				new SubmittingPurposeItem("Złożenie informacji", FormSubmittingPurpose.SubmittingInformation),
				new SubmittingPurposeItem("Korekta informacji", FormSubmittingPurpose.CorrectionOfInformation),
			};
			// Replaces the designer's submittingPurposeItemBindingSource. The Text and Value
			// members still come from the designer's DisplayMember and ValueMember.
			cbPurpose.DataSource = result;
			// Selects the "any value" entry so a new control starts with no purpose restriction.
			cbPurpose.SelectedItem = result[0];
		}

		private void FillComboBox(ComboBox control, string[] values)
		{
			control.Items.Clear();
			// An empty bound value is shown as the "any value" entry, which is always the first
			// item.
			if (control.DataBindings != null
				&& control.DataBindings.Count > 0)
				control.DataBindings[0].NullValue = DeclarationFilter.AnyValueName;
			control.Items.Add(DeclarationFilter.AnyValueName);
			if (values != null)
			{
				// The values feed both typed suggestions (SuggestAppend with a custom source) and
				// the drop-down list.
				control.AutoCompleteCustomSource.AddRange(values);
				control.Items.AddRange(values);
			}
			// A drop-down is offered only when there are values to pick and the box is not locked;
			// an empty or null list leaves a plain text box.
			if (values != null && values.Length > 0 && control.Enabled)
				control.DropDownStyle = ComboBoxStyle.DropDown;
			else
				control.DropDownStyle = ComboBoxStyle.Simple;
		}

		/// <summary>
		/// Does nothing when no filter is bound.
		/// </summary>
		internal void SetDefaultFilter()
		{
			IDeclarationFilter filter = iDeclarationFilterBindingSource.DataSource as IDeclarationFilter;
			if (filter != null)
			{
				// The filter resets its own values. UpdateFilter then pushes them and the lock
				// flags back into the controls, including the months picker.
				filter.Default();
				UpdateFilter();
			}
		}


		#region Control generated
		protected override void Dispose(bool disposing)
		{
			// components owns both binding sources, so they are disposed here along with the
			// control.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Lays out eight rows: six fixed 30-pixel rows for the labelled boxes, a stretching row
		/// for the months picker and a 50-pixel row for the status check boxes.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.lRepository = new System.Windows.Forms.Label();
			this.cbRepository = new System.Windows.Forms.ComboBox();
			this.iDeclarationFilterBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.lModule = new System.Windows.Forms.Label();
			this.cbModule = new System.Windows.Forms.ComboBox();
			this.lType = new System.Windows.Forms.Label();
			this.cbType = new System.Windows.Forms.ComboBox();
			this.lYear = new System.Windows.Forms.Label();
			this.cbYear = new System.Windows.Forms.ComboBox();
			this.gStatus = new System.Windows.Forms.GroupBox();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.cValid = new System.Windows.Forms.CheckBox();
			this.cSigned = new System.Windows.Forms.CheckBox();
			this.cSent = new System.Windows.Forms.CheckBox();
			this.cConfirmed = new System.Windows.Forms.CheckBox();
			this.monthsControl1 = new PrilaDex.eDeklaracje.UI.MonthsControl();
			this.label1 = new System.Windows.Forms.Label();
			this.cbPurpose = new System.Windows.Forms.ComboBox();
			this.submittingPurposeItemBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.lNip = new System.Windows.Forms.Label();
			this.cbNip = new System.Windows.Forms.ComboBox();
			this.tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.iDeclarationFilterBindingSource)).BeginInit();
			this.gStatus.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.submittingPurposeItemBindingSource)).BeginInit();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.BackColor = System.Drawing.SystemColors.Window;
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.lRepository, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.cbRepository, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.lModule, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.cbModule, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.lType, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.cbType, 1, 3);
			this.tableLayoutPanel1.Controls.Add(this.lYear, 0, 5);
			this.tableLayoutPanel1.Controls.Add(this.cbYear, 1, 5);
			this.tableLayoutPanel1.Controls.Add(this.gStatus, 0, 7);
			this.tableLayoutPanel1.Controls.Add(this.monthsControl1, 0, 6);
			this.tableLayoutPanel1.Controls.Add(this.label1, 0, 4);
			this.tableLayoutPanel1.Controls.Add(this.cbPurpose, 1, 4);
			this.tableLayoutPanel1.Controls.Add(this.lNip, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.cbNip, 1, 2);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 8;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(365, 425);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// lRepository
			// 
			this.lRepository.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lRepository.AutoSize = true;
			this.lRepository.Location = new System.Drawing.Point(3, 8);
			this.lRepository.Name = "lRepository";
			this.lRepository.Size = new System.Drawing.Size(82, 13);
			this.lRepository.TabIndex = 0;
			this.lRepository.Text = "Zbiór deklaracji:";
			// 
			// cbRepository
			// 
			this.cbRepository.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.cbRepository.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.cbRepository.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
			this.cbRepository.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.iDeclarationFilterBindingSource, "Repository", true));
			this.cbRepository.Location = new System.Drawing.Point(91, 4);
			this.cbRepository.Name = "cbRepository";
			this.cbRepository.Size = new System.Drawing.Size(271, 21);
			this.cbRepository.Sorted = true;
			this.cbRepository.TabIndex = 1;
			// 
			// iDeclarationFilterBindingSource
			// 
			this.iDeclarationFilterBindingSource.DataSource = typeof(PrilaDex.eDeklaracje.IDeclarationFilter);
			// 
			// lModule
			// 
			this.lModule.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lModule.AutoSize = true;
			this.lModule.Location = new System.Drawing.Point(3, 38);
			this.lModule.Name = "lModule";
			this.lModule.Size = new System.Drawing.Size(41, 13);
			this.lModule.TabIndex = 2;
			this.lModule.Text = "Moduł:";
			// 
			// cbModule
			// 
			this.cbModule.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.cbModule.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.cbModule.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
			this.cbModule.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.iDeclarationFilterBindingSource, "Module", true));
			this.cbModule.Location = new System.Drawing.Point(91, 34);
			this.cbModule.Name = "cbModule";
			this.cbModule.Size = new System.Drawing.Size(271, 21);
			this.cbModule.TabIndex = 3;
			// 
			// lType
			// 
			this.lType.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lType.AutoSize = true;
			this.lType.Location = new System.Drawing.Point(3, 98);
			this.lType.Name = "lType";
			this.lType.Size = new System.Drawing.Size(76, 13);
			this.lType.TabIndex = 6;
			this.lType.Text = "Typ deklaracji:";
			// 
			// cbType
			// 
			this.cbType.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.cbType.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.cbType.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
			this.cbType.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.iDeclarationFilterBindingSource, "DeclarationType", true));
			this.cbType.Location = new System.Drawing.Point(91, 94);
			this.cbType.Name = "cbType";
			this.cbType.Size = new System.Drawing.Size(121, 21);
			this.cbType.TabIndex = 7;
			// 
			// lYear
			// 
			this.lYear.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lYear.AutoSize = true;
			this.lYear.Location = new System.Drawing.Point(3, 158);
			this.lYear.Name = "lYear";
			this.lYear.Size = new System.Drawing.Size(30, 13);
			this.lYear.TabIndex = 10;
			this.lYear.Text = "Rok:";
			// 
			// cbYear
			// 
			this.cbYear.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.cbYear.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.cbYear.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
			this.cbYear.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.iDeclarationFilterBindingSource, "ReportYear", true));
			this.cbYear.Location = new System.Drawing.Point(91, 154);
			this.cbYear.Name = "cbYear";
			this.cbYear.Size = new System.Drawing.Size(121, 21);
			this.cbYear.TabIndex = 11;
			// 
			// gStatus
			// 
			this.tableLayoutPanel1.SetColumnSpan(this.gStatus, 2);
			this.gStatus.Controls.Add(this.tableLayoutPanel2);
			this.gStatus.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gStatus.Location = new System.Drawing.Point(3, 378);
			this.gStatus.Name = "gStatus";
			this.gStatus.Size = new System.Drawing.Size(359, 44);
			this.gStatus.TabIndex = 13;
			this.gStatus.TabStop = false;
			this.gStatus.Text = "Status deklaracji";
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.ColumnCount = 4;
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 23F));
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 27F));
			this.tableLayoutPanel2.Controls.Add(this.cValid, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.cSigned, 1, 0);
			this.tableLayoutPanel2.Controls.Add(this.cSent, 2, 0);
			this.tableLayoutPanel2.Controls.Add(this.cConfirmed, 3, 0);
			this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 16);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 1;
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel2.Size = new System.Drawing.Size(353, 25);
			this.tableLayoutPanel2.TabIndex = 0;
			// 
			// cValid
			// 
			this.cValid.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.cValid.AutoSize = true;
			this.cValid.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.iDeclarationFilterBindingSource, "Valid", true));
			this.cValid.Location = new System.Drawing.Point(3, 4);
			this.cValid.Name = "cValid";
			this.cValid.Size = new System.Drawing.Size(74, 17);
			this.cValid.TabIndex = 0;
			this.cValid.Text = "Poprawna";
			this.cValid.ThreeState = true;
			this.cValid.UseVisualStyleBackColor = true;
			// 
			// cSigned
			// 
			this.cSigned.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.cSigned.AutoSize = true;
			this.cSigned.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.iDeclarationFilterBindingSource, "Signed", true));
			this.cSigned.Location = new System.Drawing.Point(91, 4);
			this.cSigned.Name = "cSigned";
			this.cSigned.Size = new System.Drawing.Size(76, 17);
			this.cSigned.TabIndex = 1;
			this.cSigned.Text = "Podpisana";
			this.cSigned.ThreeState = true;
			this.cSigned.UseVisualStyleBackColor = true;
			// 
			// cSent
			// 
			this.cSent.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.cSent.AutoSize = true;
			this.cSent.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.iDeclarationFilterBindingSource, "Sent", true));
			this.cSent.Location = new System.Drawing.Point(179, 4);
			this.cSent.Name = "cSent";
			this.cSent.Size = new System.Drawing.Size(69, 17);
			this.cSent.TabIndex = 2;
			this.cSent.Text = "Wysłana";
			this.cSent.ThreeState = true;
			this.cSent.UseVisualStyleBackColor = true;
			// 
			// cConfirmed
			// 
			this.cConfirmed.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.cConfirmed.AutoSize = true;
			this.cConfirmed.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.iDeclarationFilterBindingSource, "Confirmed", true));
			this.cConfirmed.Location = new System.Drawing.Point(260, 4);
			this.cConfirmed.Name = "cConfirmed";
			this.cConfirmed.Size = new System.Drawing.Size(90, 17);
			this.cConfirmed.TabIndex = 3;
			this.cConfirmed.Text = "Potwierdzona";
			this.cConfirmed.ThreeState = true;
			this.cConfirmed.UseVisualStyleBackColor = true;
			// 
			// monthsControl1
			// 
			this.tableLayoutPanel1.SetColumnSpan(this.monthsControl1, 2);
			this.monthsControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.monthsControl1.Location = new System.Drawing.Point(3, 183);
			this.monthsControl1.MinimumSize = new System.Drawing.Size(357, 192);
			this.monthsControl1.Months = PrilaDex.eDeklaracje.Months.None;
			this.monthsControl1.Name = "monthsControl1";
			this.monthsControl1.Size = new System.Drawing.Size(359, 192);
			this.monthsControl1.TabIndex = 12;
			// 
			// label1
			// 
			this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(3, 128);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(68, 13);
			this.label1.TabIndex = 8;
			this.label1.Text = "Cel złożenia:";
			// 
			// cbPurpose
			// 
			this.cbPurpose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.cbPurpose.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.iDeclarationFilterBindingSource, "SubmittingPurpose", true));
			this.cbPurpose.DataSource = this.submittingPurposeItemBindingSource;
			this.cbPurpose.DisplayMember = "Text";
			this.cbPurpose.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPurpose.FormattingEnabled = true;
			this.cbPurpose.Location = new System.Drawing.Point(91, 124);
			this.cbPurpose.Name = "cbPurpose";
			this.cbPurpose.Size = new System.Drawing.Size(271, 21);
			this.cbPurpose.TabIndex = 9;
			this.cbPurpose.ValueMember = "Value";
			// 
			// submittingPurposeItemBindingSource
			// 
			this.submittingPurposeItemBindingSource.DataSource = typeof(PrilaDex.eDeklaracje.UI.SubmittingPurposeItem);
			// 
			// lNip
			// 
			this.lNip.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lNip.AutoSize = true;
			this.lNip.Location = new System.Drawing.Point(3, 68);
			this.lNip.Name = "lNip";
			this.lNip.Size = new System.Drawing.Size(78, 13);
			this.lNip.TabIndex = 4;
            this.lNip.Text = "NIP podatnika:";
			// 
			// cbNip
			// 
			this.cbNip.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.cbNip.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbNip.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
			this.cbNip.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.iDeclarationFilterBindingSource, "NIP", true));
			this.cbNip.FormattingEnabled = true;
			this.cbNip.Location = new System.Drawing.Point(91, 64);
			this.cbNip.Name = "cbNip";
			this.cbNip.Size = new System.Drawing.Size(271, 21);
			this.cbNip.TabIndex = 5;
            // 
            // DeclarationFilterControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.tableLayoutPanel1);
            this.MinimumSize = new System.Drawing.Size(365, 425);
            this.Name = "DeclarationFilterControl";
            this.Size = new System.Drawing.Size(365, 425);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.iDeclarationFilterBindingSource)).EndInit();
            this.gStatus.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.submittingPurposeItemBindingSource)).EndInit();
            this.ResumeLayout(false);
		}
		#endregion
		#region Controls

		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Label lRepository;
		private System.Windows.Forms.ComboBox cbRepository;
		private System.Windows.Forms.Label lModule;
		private System.Windows.Forms.ComboBox cbModule;
		private System.Windows.Forms.Label lType;
		private System.Windows.Forms.ComboBox cbType;
		private System.Windows.Forms.Label lYear;
		private System.Windows.Forms.ComboBox cbYear;
		private System.Windows.Forms.GroupBox gStatus;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
		private System.Windows.Forms.CheckBox cSigned;
		private System.Windows.Forms.CheckBox cSent;
		private System.Windows.Forms.CheckBox cConfirmed;
		/// <summary>
		/// Holds no binding; the Filter getter and UpdateFilter copy the months between it and
		/// ReportPeriod.
		/// </summary>
		private MonthsControl monthsControl1;
		private Label label1;
		private ComboBox cbPurpose;
		private BindingSource submittingPurposeItemBindingSource;
		/// <summary>
		/// The single source behind every field binding; its DataSource is the filter object
		/// itself.
		/// </summary>
		private BindingSource iDeclarationFilterBindingSource;
		private Label lNip;
		private ComboBox cbNip;
		private CheckBox cValid;

		IContainer components;
		#endregion
	}
}
