/*
 * A DevExpress wizard that takes an XML description of a data conversion, shows it across an
 * options page, a backup page, a database page and a confirmation page, and returns the user's
 * choices as XML. Initialize parses the input into the public properties and local values, then
 * uses them to set the check boxes, editors and label texts. While the user moves between pages,
 * SelectedPageChanging checks the entries and can hold the user on a page or send them to a
 * different one. GetFinishXml reads the same editors and properties back and writes the element
 * names that Initialize expects, so its output can be fed back in. The two CheckedChanged handlers
 * keep the dependent editors enabled only while their check box is ticked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraWizard;

namespace PrilaDex.Sys.Forms.UI
{
    /// <summary>
    /// Hosts the wizard control filling the whole control and keeps the parsed input values between
    /// Initialize and GetFinishXml.
    /// </summary>
    public class MyMigrationWizardUserControl : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Disposed in Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Public properties
        /// <summary>
        /// Taken from the DataLocation element and written back as DataLocation; no editor on the
        /// pages shows or changes it.
        /// </summary>
        public string xmlConnectionData { get; set; }
        /// <summary>
        /// Taken from the AppName element; in conversion mode it fills placeholder {0} of the
        /// welcome text, and it is echoed under Source in the output.
        /// </summary>
        public string xmlAppName { get; set; }
        public string xmlVersion { get; set; }
        /// <summary>
        /// Set only when the Convert element holds exactly "1"; it chooses the page layout in
        /// Initialize, the database check in SelectedPageChanging and the shape of the MySQL
        /// output.
        /// </summary>
        public bool bIsConvertion { get; set; }
        #endregion

        #region Constructor
        public MyMigrationWizardUserControl()
        {
            // Must run first, because the defaults below and every accessor use the editors it
            // creates.
            InitializeComponent();

            // Empty defaults keep these values non-null until Initialize reads them, and they stay
            // empty if the input lacks the elements.
            xmlConnectionData = string.Empty;
            xmlAppName = string.Empty;
            xmlVersion = string.Empty;
            bIsConvertion = false;
        }
        #endregion

        #region Public functions
        public string GetCurDbName()
        {
            // Reads the database name from the database format page through its edit value rather
            // than its Text.
            return textEdit1.EditValue.ToString();
        }

        public string GetCurBckpPath()
        {
            return textEdit2.EditValue.ToString();
        }

        public string SetCurBckpPath(string str)
        {
            // The assignment's value is returned, so the caller gets back the same string it
            // passed in.
            return textEdit2.Text = str;
        }

        public DevExpress.XtraEditors.TextEdit GetDbNameTextEdit()
        {
            // Gives callers direct access to the database name editor, which checkEdit1 enables
            // and disables.
            return textEdit1;
        }

        /// <summary>
        /// Example: an input with Convert 1, Advanced 0 and Store 1 sets conversion mode, selects
        /// the typical option and ticks the backup box.
        /// </summary>
        public void Initialize(string sInputXml)
        {
            // Stays 0, meaning typical, when no Advanced element is read.
            int iAdvanced = 0;
            // These stay empty when their elements are missing, so the matching editors are then
            // cleared.
            string sDatabase = "";
            string sPassword = "";
            string sFile = "";
            // These stay false when their elements are missing; only the conversion branch applies
            // them to the check boxes.
            bool bMove = false;
            bool bStore = false;

            try
            {
                // A null input makes the StringReader constructor throw, and the catch below
                // handles that like any other parse error.
                using (XmlTextReader xml = new XmlTextReader(new System.IO.StringReader(sInputXml)))
                {
                    // With no resolver, external resources such as DTDs and entities referenced by
                    // the input are not fetched.
                    xml.XmlResolver = null;
                    // Whitespace nodes are skipped so that each content read leaves the reader
                    // directly on the next sibling element, which the paired reads below depend
                    // on.
                    xml.WhitespaceHandling = WhitespaceHandling.None;
                    // Element names are matched at any depth, so wrappers such as Source, MySQL
                    // and Backup are passed over and their children are still found.
                    while (xml.Read())
                    {
                        // Only element nodes are examined; their text is consumed by the content
                        // reads inside each case.
                        if (xml.NodeType.Equals(XmlNodeType.Element))
                        {
                            // Names with no case, such as the root and the wrapper elements, are
                            // ignored.
                            switch (xml.Name)
                            {
                                case "Convert":
                                    // ReadElementContentAsString moves the reader past the end tag
                                    // onto the next node, so the sibling must follow Convert
                                    // directly (only whitespace between); any other element there
                                    // throws and ends parsing.
                                    bIsConvertion = (xml.ReadElementContentAsString() == "1") ? true : false;
                                    // Advanced is read here rather than in its own case because
                                    // the outer Read would skip the node the reader already stands
                                    // on.
                                    if (xml.Name == "Advanced")
                                        iAdvanced = (xml.ReadElementContentAsString() == "1") ? 1 : 0;
                                    else
                                        throw new System.IO.InvalidDataException("Brak atrybutu Advanced");
                                    break;
                                case "AppName":
                                    // AppName and Version are read as an ordered pair; Version
                                    // must be the element right after AppName.
                                    this.xmlAppName = xml.ReadElementContentAsString();
                                    if (xml.Name == "Version")
                                        this.xmlVersion = xml.ReadElementContentAsString();
                                    else
                                        throw new System.IO.InvalidDataException("Brak atrybutu Version");
                                    break;
                                case "Move":
                                    // Move must be followed by DataLocation and then Database in
                                    // that order, each read from the node the previous read left
                                    // the reader on.
                                    bMove = (xml.ReadElementContentAsString() == "1") ? true : false;
                                    if (xml.Name == "DataLocation")
                                        this.xmlConnectionData = xml.ReadElementContentAsString();
                                    else
                                        throw new System.IO.InvalidDataException("Brak atrybutu DataLocation");
                                    if (xml.Name == "Database")
                                        sDatabase = xml.ReadElementContentAsString();
                                    else
                                        throw new System.IO.InvalidDataException("Brak atrybutu Database");
                                    break;
                                case "Store":
                                    // ReadElementString also leaves the reader on the next node,
                                    // so File and then Password must follow Store in that order.
                                    bStore = (xml.ReadElementString(xml.Name) == "1") ? true : false;
                                    if (xml.Name == "File")
                                        sFile = xml.ReadElementContentAsString();
                                    else
                                        throw new System.IO.InvalidDataException("Brak atrybutu File");
                                    if (xml.Name == "Password")
                                        sPassword = xml.ReadElementContentAsString();
                                    else
                                        throw new System.IO.InvalidDataException("Brak atrybutu Password");
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any parse failure, including the missing-sibling exceptions above, lands here;
                // the control still initialises below with whatever was read before the failure.
                MessageBox.Show(this, e.Message, @"Błąd parsowania XML", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Only name and version are cleared; a flag or value already read before the
                // failure stays set.
                this.xmlVersion = this.xmlAppName = "";
            }

            // bIsConvertion comes only from the Convert element, so without it the non-conversion
            // layout below is used.
            if (this.bIsConvertion == true)
            {
                // labelControl2.Text serves as a format string with {0} for the app name and {1}
                // for the version; String.Format throws if it has any other placeholder.
                this.labelControl2.Text = String.Format(this.labelControl2.Text, this.xmlAppName, this.xmlVersion);
                this.checkEdit2.Checked = bStore;
                this.checkEdit1.Checked = bMove;
                // The database name and server button follow the move box because
                // checkEdit1_CheckedChanged only fires on a change, not for the initial state.
                this.textEdit1.Enabled = this.serverParamsButton.Enabled = this.checkEdit1.Checked;
            }
            else
            {
                // Outside conversion the app name and version are not shown; both labels are
                // replaced by resource texts.
                this.labelControl2.Text = Properties.Resources.strWelcomeStatement;
                this.labelControl3.Text = Properties.Resources.strDbFormatStatement;
                // Outside conversion a backup is always suggested and moving data is not optional,
                // so the move box is hidden and the name field stays enabled.
                this.checkEdit2.Checked = true;
                this.checkEdit1.Visible = false;
                this.textEdit1.Enabled = this.serverParamsButton.Enabled = true;
                // The confirmation text is replaced only outside conversion; in conversion mode
                // the designer text stays.
                this.labelControl8.Text = Properties.Resources.strCompletionStatement;
            }
            // Advanced is written as 0 or 1 and used as an index: 0 selects typical, 1 advanced.
            this.radioGroup1.SelectedIndex = iAdvanced;

            // Done after checkEdit2 is set in both branches so the backup fields match the final
            // box state even when it did not change.
            this.textEdit4.Enabled = this.textEdit5.Enabled = this.textEdit2.Enabled = this.backupPathButton.Enabled = this.checkEdit2.Checked;
            // The editors are filled even when disabled, so the values in the input survive until
            // GetFinishXml decides whether to write them.
            this.textEdit2.Text = sFile;
            this.textEdit4.Text = sPassword; 
            this.textEdit1.Text = sDatabase;
        }
        #endregion

        #region Wizard
        /// <summary>
        /// Page order is 1, 4, 3, completion. Every check runs only when leaving a page forward,
        /// and setting e.Page keeps the user on it or redirects.
        /// </summary>
        private void wizardControl1_SelectedPageChanging(object sender, WizardPageChangingEventArgs e)
        {
            // Check if an option is selected, if not show warning and stay on the page
            if (e.PrevPage == this.wizardPage1 && radioGroup1.EditValue == null && e.Direction == Direction.Forward)
            {
                // The designer presets the selection to typical and Initialize sets an index, so
                // this case arises only if the selection has been cleared.
                MessageBox.Show(this, "Aby przejść dalej należy zaznaczyć jedną z opcji \n 'Sposób przeprowadzenia procesu aktualizacji'", this.wizardPage1.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Pointing e.Page back to the page being left cancels the move.
                e.Page = this.wizardPage1;
                return;//stay on the page
            }
            // Check password
            if (e.PrevPage == this.wizardPage4 && checkEdit2.Checked && e.Direction == Direction.Forward)
            {
                // Only an empty path is rejected; the path is not checked for existence here.
                if (textEdit2.Text == "")
                {
                    MessageBox.Show(this, @"Wskaż plik archiwum.", this.wizardPage4.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Page = this.wizardPage4;
                    return;//stay on the page
                }
                // Two empty passwords match, so a backup without a password passes.
                if (textEdit5.Text != textEdit4.Text)
                {
                    MessageBox.Show(this, @"Wprowadzone hasła są niezgodne.", this.wizardPage4.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Page = this.wizardPage4;
                    return;//stay on the page
                }
            }
            // Select if Typical is selected
            if (e.PrevPage == this.completionWizardPage1 && e.Direction == Direction.Backward && radioGroup1.EditValue != null && radioGroup1.EditValue.ToString() == "typical")
            {
                // Going back from the confirmation page on the typical route skips pages 4 and 3.
                e.Page = this.wizardPage1;
            }
            else if (e.PrevPage == this.wizardPage1 && e.Direction == Direction.Forward && radioGroup1.EditValue != null && radioGroup1.EditValue.ToString() == "typical")
            {
                // Forward from page 1 on the typical route goes straight to confirmation, so the
                // backup and database checks never run; on the advanced route the order is page 1,
                // then 4, then 3, then confirmation.
                e.Page = this.completionWizardPage1;
            }

            // Here e.PrevPage is page 3, so the redirects above cannot trigger this check in the
            // same call.
            if (e.PrevPage == this.wizardPage3 && e.Direction == Direction.Forward)
            {
                // Outside conversion the data is always moved, so the database name is required
                // even though the move box is hidden.
                if (this.checkEdit1.Checked || !this.bIsConvertion)
                {
                    // Only an empty name is rejected; a name made only of spaces passes.
                    if (this.textEdit1.Text == "")
                    {
                        MessageBox.Show(this, @"Wpisz nazwę bazy danych.", this.wizardPage3.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        e.Page = this.wizardPage3;
                        return;//stay on the page
                    }
                }
            }
        }

        public void wizardControl1_FinishClick(object sender, CancelEventArgs args)
        {
        }

        /// <summary>
        /// Produces the same element names that Initialize reads, grouped under Source, MySQL and
        /// Backup parents.
        /// </summary>
        public string GetFinishXml()
        {
            string sOutputXml = "";
            using (System.IO.StringWriter stringWriter = new System.IO.StringWriter())
            {
                using (XmlTextWriter xml = new XmlTextWriter(stringWriter))
                {
                    // The declaration takes its encoding from the StringWriter, so it reads
                    // utf-16.
                    xml.WriteStartDocument();

                    // Initialize has no case for this root element, so it is passed over when the
                    // output is parsed again.
                    xml.WriteStartElement("MyMigrationWizardData");
                    // Written as "1" or "0"; Initialize treats only "1" as true.
                    xml.WriteElementString("Convert", (this.bIsConvertion == true) ? "1" : "0");
                    // Writes the selected index, so 0 is typical and 1 advanced, matching what
                    // Initialize expects.
                    xml.WriteElementString("Advanced", radioGroup1.SelectedIndex.ToString());

                    // Within Source, AppName is written directly before Version, which is the
                    // pairing Initialize requires.
                    xml.WriteStartElement("Source");
                    xml.WriteElementString("AppName", this.xmlAppName);
                    xml.WriteElementString("Version", this.xmlVersion);
                    xml.WriteEndElement();

                    xml.WriteStartElement("MySQL");
                    // Outside conversion Move is always 1 and the location and name are always
                    // written, matching the hidden move box.
                    xml.WriteElementString("Move", (this.bIsConvertion == true) ? ((this.checkEdit1.Checked == true) ? "1" : "0") : "1");
                    // Example: in conversion mode with the move box cleared, the output holds Move
                    // 0 and empty DataLocation and Database elements.
                    xml.WriteElementString("DataLocation", (this.bIsConvertion == true) ? ((this.checkEdit1.Checked == true) ? this.xmlConnectionData : "") : this.xmlConnectionData);
                    xml.WriteElementString("Database", (this.bIsConvertion == true) ? ((this.checkEdit1.Checked == true) ? this.textEdit1.Text : "") : this.textEdit1.Text);
                    xml.WriteEndElement();

                    xml.WriteStartElement("Backup");
                    // Store, File and Password are written in the order Initialize reads them.
                    xml.WriteElementString("Store", (this.checkEdit2.Checked == true) ? "1" : "0");
                    // With backup off, File and Password are written empty so no leftover typed
                    // values leave the control.
                    xml.WriteElementString("File", (this.checkEdit2.Checked == true) ? this.textEdit2.Text : "");
                    // Only the first password field is written; the confirmation field is used
                    // solely for the comparison in SelectedPageChanging.
                    xml.WriteElementString("Password", (this.checkEdit2.Checked == true) ? this.textEdit4.Text : "");
                    xml.WriteEndElement();

                    // Closes the root element opened at the start of the document.
                    xml.WriteEndElement();

                    xml.WriteEndDocument();

                    // Read before the writer is disposed; WriteEndDocument has already closed all
                    // open elements, so the text is complete.
                    sOutputXml = stringWriter.ToString();
                }
            }
            // The returned string includes the XML declaration.
            return sOutputXml;
        }
        #endregion

        #region Events
        /// <summary>
        /// Keeps the database name and server button enabled only while moving data is chosen.
        /// </summary>
        private void checkEdit1_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.checkEdit1.Checked)
            {
                this.textEdit1.Enabled = false;
                this.serverParamsButton.Enabled = false;
            }
            else
            {
                this.textEdit1.Enabled = true;
                this.serverParamsButton.Enabled = true;
            }
        }

        /// <summary>
        /// Keeps the backup path, both password fields and the browse button enabled only while a
        /// backup is chosen.
        /// </summary>
        private void checkEdit2_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.checkEdit2.Checked)
            {
                this.textEdit2.Enabled = false;
                this.textEdit5.Enabled = false;
                this.textEdit4.Enabled = false;
                this.backupPathButton.Enabled = false;
            }
            else
            {
                this.textEdit2.Enabled = true;
                this.textEdit5.Enabled = true;
                this.textEdit4.Enabled = true;
                this.backupPathButton.Enabled = true;
            }
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Releases the components container when disposing explicitly, then lets the base class
        /// dispose the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MyMigrationWizardUserControl));
            this.wizardControl1 = new MyMigrationWizardUserControlInstance();
            this.wizardPage1 = new DevExpress.XtraWizard.WizardPage();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.radioGroup1 = new DevExpress.XtraEditors.RadioGroup();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.completionWizardPage1 = new DevExpress.XtraWizard.CompletionWizardPage();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.wizardPage3 = new DevExpress.XtraWizard.WizardPage();
            this.serverParamsButton = new DevExpress.XtraEditors.SimpleButton();
            this.checkEdit1 = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.wizardPage4 = new DevExpress.XtraWizard.WizardPage();
            this.textEdit4 = new DevExpress.XtraEditors.TextEdit();
            this.checkEdit2 = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.textEdit5 = new DevExpress.XtraEditors.TextEdit();
            this.backupPathButton = new DevExpress.XtraEditors.SimpleButton();
            this.textEdit2 = new DevExpress.XtraEditors.TextEdit();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.wizardControl1)).BeginInit();
            this.wizardControl1.SuspendLayout();
            this.wizardPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup1.Properties)).BeginInit();
            this.completionWizardPage1.SuspendLayout();
            this.wizardPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
            this.wizardPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit2.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // wizardControl1
            // 
            this.wizardControl1.AllowPagePadding = false;
            this.wizardControl1.Appearance.ExteriorPageTitle.Font = new System.Drawing.Font("Tahoma", 14.25F);
            this.wizardControl1.Appearance.ExteriorPageTitle.ForeColor = System.Drawing.Color.Teal;
            this.wizardControl1.Appearance.ExteriorPageTitle.Image = Properties.Resources.head_line;
            this.wizardControl1.Appearance.ExteriorPageTitle.Options.UseFont = true;
            this.wizardControl1.Appearance.ExteriorPageTitle.Options.UseForeColor = true;
            this.wizardControl1.Appearance.ExteriorPageTitle.Options.UseImage = true;
            this.wizardControl1.Appearance.Page.BackColor = System.Drawing.Color.White;
            this.wizardControl1.Appearance.Page.Options.UseBackColor = true;
            this.wizardControl1.Appearance.PageTitle.Font = new System.Drawing.Font("Tahoma", 14.25F);
            this.wizardControl1.Appearance.PageTitle.ForeColor = System.Drawing.Color.Teal;
            this.wizardControl1.Appearance.PageTitle.Image = Properties.Resources.head;
            this.wizardControl1.Appearance.PageTitle.Options.UseFont = true;
            this.wizardControl1.Appearance.PageTitle.Options.UseForeColor = true;
            this.wizardControl1.Appearance.PageTitle.Options.UseImage = true;
            this.wizardControl1.CancelText = "&Anuluj";
            this.wizardControl1.Controls.Add(this.wizardPage1);
            this.wizardControl1.Controls.Add(this.completionWizardPage1);
            this.wizardControl1.Controls.Add(this.wizardPage3);
            this.wizardControl1.Controls.Add(this.wizardPage4);
            this.wizardControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardControl1.FinishText = "&Wykonaj";
            this.wizardControl1.ImageWidth = 1;
            this.wizardControl1.Location = new System.Drawing.Point(0, 0);
            this.wizardControl1.MinimumSize = new System.Drawing.Size(312, 200);
            this.wizardControl1.Name = "wizardControl1";
            this.wizardControl1.NextText = "&Dalej >";
            this.wizardControl1.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this.wizardPage1,
            this.wizardPage4,
            this.wizardPage3,
            this.completionWizardPage1});
            this.wizardControl1.PreviousText = "< &Wróć";
            this.wizardControl1.ShowHeaderImage = true;
            this.wizardControl1.Size = new System.Drawing.Size(500, 350);
            this.wizardControl1.Text = "Konwersja danych";
            this.wizardControl1.SelectedPageChanging += new DevExpress.XtraWizard.WizardPageChangingEventHandler(this.wizardControl1_SelectedPageChanging);
            this.wizardControl1.FinishClick += new CancelEventHandler(wizardControl1_FinishClick);
            // 
            // wizardPage1
            // 
            this.wizardPage1.AccessibleDescription = "";
            this.wizardPage1.AccessibleName = "";
            this.wizardPage1.Controls.Add(this.labelControl2);
            this.wizardPage1.Controls.Add(this.labelControl1);
            this.wizardPage1.Controls.Add(this.radioGroup1);
            this.wizardPage1.Controls.Add(this.labelControl9);
            this.wizardPage1.DescriptionText = "";
            this.wizardPage1.Name = "wizardPage1";
            this.wizardPage1.Size = new System.Drawing.Size(500, 237);
            this.wizardPage1.Text = "Konieczna konwersja danych";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(26, 22);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(376, 52);
            this.labelControl2.TabIndex = 4;
            this.labelControl2.Text = resources.GetString("labelControl2.Text");
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(26, 140);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(213, 13);
            this.labelControl1.TabIndex = 3;
            this.labelControl1.Text = "Sposób przeprowadzenia procesu konwersji:";
            // 
            // radioGroup1
            // 
            this.radioGroup1.EditValue = "typical";
            this.radioGroup1.Location = new System.Drawing.Point(26, 159);
            this.radioGroup1.Name = "radioGroup1";
            this.radioGroup1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.radioGroup1.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem("typical", "Typowy - używa domyślnych ustawień (Zalecany)"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("advanced", "Zaawansowany - umożliwia wybór dodatkowych opcji konwersji danych")});
            this.radioGroup1.Size = new System.Drawing.Size(438, 59);
            this.radioGroup1.TabIndex = 2;
            // 
            // labelControl9
            // 
            this.labelControl9.Location = new System.Drawing.Point(26, 80);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(362, 39);
            this.labelControl9.TabIndex = 0;
            this.labelControl9.Text = "\r\nZaawansowany sposób konwersji daje kontrolę nad lokalizacją bazy danych\r\ni umożliwia " +
    "wybór dodatkowych opcji konwersji.";
            // 
            // completionWizardPage1
            // 
            this.completionWizardPage1.Controls.Add(this.labelControl8);
            this.completionWizardPage1.FinishText = "";
            this.completionWizardPage1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.completionWizardPage1.Name = "completionWizardPage1";
            this.completionWizardPage1.ProceedText = "";
            this.completionWizardPage1.Size = new System.Drawing.Size(499, 233);
            this.completionWizardPage1.Text = "Potwierdzenie";
            // 
            // labelControl8
            // 
            this.labelControl8.Location = new System.Drawing.Point(26, 22);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(277, 26);
            this.labelControl8.TabIndex = 0;
            this.labelControl8.Text = "Po wykonaniu konwersji, dane tej firmy będą niedostępne \r\ndla wszystkich wcześniejs" +
    "zych wersji programu.";
            // 
            // wizardPage3
            // 
            this.wizardPage3.Controls.Add(this.serverParamsButton);
            this.wizardPage3.Controls.Add(this.labelControl5);
            this.wizardPage3.Controls.Add(this.textEdit1);
            this.wizardPage3.Controls.Add(this.checkEdit1);
            this.wizardPage3.Controls.Add(this.labelControl3);
            this.wizardPage3.DescriptionText = "";
            this.wizardPage3.Name = "wizardPage3";
            this.wizardPage3.Size = new System.Drawing.Size(500, 237);
            this.wizardPage3.Text = "Format bazy danych";
            // 
            // serverParamsButton
            // 
            this.serverParamsButton.Enabled = this.checkEdit1.Checked;
            this.serverParamsButton.Location = new System.Drawing.Point(315, 158);
            this.serverParamsButton.Name = "serverParamsButton";
            this.serverParamsButton.Size = new System.Drawing.Size(132, 23);
            this.serverParamsButton.TabIndex = 5;
            this.serverParamsButton.Text = "&Parametry serwera ...";
            // 
            // checkEdit1
            // 
            this.checkEdit1.Location = new System.Drawing.Point(26, 139);
            this.checkEdit1.Name = "checkEdit1";
            this.checkEdit1.Properties.Caption = "Przenieś dane firmy na serwer bazy danych MySQL";
            this.checkEdit1.Size = new System.Drawing.Size(279, 19);
            this.checkEdit1.TabIndex = 2;
            this.checkEdit1.CheckedChanged += new System.EventHandler(this.checkEdit1_CheckedChanged);
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(26, 164);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(100, 13);
            this.labelControl5.TabIndex = 4;
            this.labelControl5.Text = "Nazwa bazy danych:";
            // 
            // textEdit1
            // 
            this.textEdit1.Enabled = this.checkEdit1.Checked;
            this.textEdit1.Location = new System.Drawing.Point(133, 161);
            this.textEdit1.Name = "textEdit1";
            this.textEdit1.Size = new System.Drawing.Size(173, 20);
            this.textEdit1.TabIndex = 3;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(26, 22);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(398, 91);
            this.labelControl3.TabIndex = 0;
            this.labelControl3.Text = resources.GetString("labelControl3.Text");
            // 
            // wizardPage4
            // 
            this.wizardPage4.Controls.Add(this.textEdit4);
            this.wizardPage4.Controls.Add(this.labelControl11);
            this.wizardPage4.Controls.Add(this.labelControl10);
            this.wizardPage4.Controls.Add(this.textEdit5);
            this.wizardPage4.Controls.Add(this.backupPathButton);
            this.wizardPage4.Controls.Add(this.textEdit2);
            this.wizardPage4.Controls.Add(this.labelControl7);
            this.wizardPage4.Controls.Add(this.checkEdit2);
            this.wizardPage4.Controls.Add(this.labelControl6);
            this.wizardPage4.DescriptionText = "";
            this.wizardPage4.Name = "wizardPage4";
            this.wizardPage4.Size = new System.Drawing.Size(500, 237);
            this.wizardPage4.Text = "Kopia bezpieczeństwa";
            // 
            // textEdit4
            // 
            this.textEdit4.Enabled = this.checkEdit2.Checked;
            this.textEdit4.Location = new System.Drawing.Point(114, 131);
            this.textEdit4.Name = "textEdit4";
            this.textEdit4.Properties.UseSystemPasswordChar = true;
            this.textEdit4.Size = new System.Drawing.Size(152, 20);
            this.textEdit4.TabIndex = 5;
            // 
            // checkEdit2
            // 
            this.checkEdit2.Location = new System.Drawing.Point(26, 58);
            this.checkEdit2.Name = "checkEdit2";
            this.checkEdit2.Properties.Caption = "Wykonaj kopię bezpieczeństwa";
            this.checkEdit2.Size = new System.Drawing.Size(188, 19);
            this.checkEdit2.TabIndex = 1;
            this.checkEdit2.CheckedChanged += new System.EventHandler(this.checkEdit2_CheckedChanged);
            // 
            // labelControl11
            // 
            this.labelControl11.Location = new System.Drawing.Point(26, 138);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Size = new System.Drawing.Size(31, 13);
            this.labelControl11.TabIndex = 7;
            this.labelControl11.Text = "Hasło:";
            // 
            // labelControl10
            // 
            this.labelControl10.Location = new System.Drawing.Point(26, 164);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(80, 13);
            this.labelControl10.TabIndex = 6;
            this.labelControl10.Text = "Potwierdź hasło:";
            // 
            // textEdit5
            // 
            this.textEdit5.Enabled = this.checkEdit2.Checked;
            this.textEdit5.Location = new System.Drawing.Point(114, 157);
            this.textEdit5.Name = "textEdit5";
            this.textEdit5.Properties.UseSystemPasswordChar = true;
            this.textEdit5.Size = new System.Drawing.Size(152, 20);
            this.textEdit5.TabIndex = 6;
            // 
            // backupPathButton
            // 
            this.backupPathButton.Enabled = this.checkEdit2.Checked;
            this.backupPathButton.Location = new System.Drawing.Point(378, 92);
            this.backupPathButton.Name = "backupPathButton";
            this.backupPathButton.Size = new System.Drawing.Size(75, 23);
            this.backupPathButton.TabIndex = 4;
            this.backupPathButton.Text = "&Przeglądaj ...";
            // 
            // textEdit2
            // 
            this.textEdit2.Enabled = this.checkEdit2.Checked;
            this.textEdit2.Location = new System.Drawing.Point(114, 95);
            this.textEdit2.Name = "textEdit2";
            this.textEdit2.Size = new System.Drawing.Size(256, 20);
            this.textEdit2.TabIndex = 3;
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(26, 102);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(67, 13);
            this.labelControl7.TabIndex = 2;
            this.labelControl7.Text = "Plik archiwum:";
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(26, 22);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(387, 13);
            this.labelControl6.TabIndex = 0;
            this.labelControl6.Text = "Przed wykonaniem konwersji zalecane jest przeprowadzenie archiwizacji danych.";
            // 
            // MyMigrationWizardUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(300, 150);
            this.Controls.Add(this.wizardControl1);
            this.MinimumSize = new System.Drawing.Size(500, 350);
            this.Name = "MyMigrationWizardUserControl";
            this.Size = new System.Drawing.Size(500, 350);
            ((System.ComponentModel.ISupportInitialize)(this.wizardControl1)).EndInit();
            this.wizardControl1.ResumeLayout(false);
            this.wizardPage1.ResumeLayout(false);
            this.wizardPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup1.Properties)).EndInit();
            this.completionWizardPage1.ResumeLayout(false);
            this.completionWizardPage1.PerformLayout();
            this.wizardPage3.ResumeLayout(false);
            this.wizardPage3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
            this.wizardPage4.ResumeLayout(false);
            this.wizardPage4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit2.Properties)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// The options page, where the typical or advanced route is chosen.
        /// </summary>
        private DevExpress.XtraWizard.WizardPage wizardPage1;
        private DevExpress.XtraWizard.CompletionWizardPage completionWizardPage1;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraWizard.WizardPage wizardPage3;
        /// <summary>
        /// Public, so code outside the class can handle its clicks; this class only switches its
        /// Enabled state.
        /// </summary>
        public DevExpress.XtraEditors.SimpleButton serverParamsButton;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        /// <summary>
        /// Holds the database name that is checked on page 3 and written as Database.
        /// </summary>
        private TextEdit textEdit1;
        /// <summary>
        /// Controls whether the data is moved to the database server; it is hidden outside
        /// conversion mode.
        /// </summary>
        private CheckEdit checkEdit1;
        private LabelControl labelControl3;
        private DevExpress.XtraWizard.WizardPage wizardPage4;
        /// <summary>
        /// Public, so code outside the class can handle its clicks; this class only switches its
        /// Enabled state with the backup box.
        /// </summary>
        public DevExpress.XtraEditors.SimpleButton backupPathButton;
        /// <summary>
        /// Holds the backup file path, read through GetCurBckpPath and set through SetCurBckpPath.
        /// </summary>
        private TextEdit textEdit2;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        /// <summary>
        /// Controls whether a backup is made; it enables the path field, both password fields and
        /// the browse button.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit checkEdit2;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        /// <summary>
        /// Holds the backup password that is written to the output.
        /// </summary>
        private TextEdit textEdit4;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        /// <summary>
        /// Holds the password confirmation, which is compared with the first password field and
        /// never written.
        /// </summary>
        private TextEdit textEdit5;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        /// <summary>
        /// Holds the items typical at index 0 and advanced at index 1; the index is what Initialize
        /// sets and GetFinishXml writes.
        /// </summary>
        private DevExpress.XtraEditors.RadioGroup radioGroup1;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        /// <summary>
        /// Public, so the host can reach the wizard; this class subscribes to its
        /// SelectedPageChanging and FinishClick events.
        /// </summary>
        public MyMigrationWizardUserControlInstance wizardControl1;
    }
}
