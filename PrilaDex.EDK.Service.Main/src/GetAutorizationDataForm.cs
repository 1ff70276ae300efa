/*
 * A dialog that edits one SAutorizationData object: identifier type and identifier, first and last
 * name, birth date and amount. Each input control is bound to a property of that object through
 * sAutorizationDataBindingSource. Both constructors follow the same order: build the controls, set
 * the bound object, set ButtonDalej's enabled state, then fill the identifier-type combo box.
 * ButtonDalej closes the dialog with OK and ButtonAnuluj with Cancel. DisableJpkPart can lock the
 * identity fields after construction.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PrilaDex.EDK.Definition;

namespace PrilaDex.EDK.Service.Main
{
    /// <summary>
    /// Authorization data form.
    /// </summary>
    public class GetAutorizationDataForm : Form
    {
        /// <summary>
        /// Owns both binding sources, so Dispose releases them through this container.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Button ButtonAnuluj;
        private Button ButtonDalej;
        private Label lblKwota;
        private Label lblDataUrodzenia;
        private TextBox TxtLName;
        private Label lblNazwisko;
        private Label lblImie;
        private TextBox TxtFName;
        private TextBox TxtIdentifier;
        private BindingSource sAutorizationDataBindingSource;
        private ComboBox cbIdType;
        private BindingSource idTypeItemBindingSource;
        private DateTimePicker dateTimeBDate;
        private Label label1;
        private Label label2;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public GetAutorizationDataForm()
        {
            InitializeComponent();

            // This replaces the designer's typeof data source with a fresh instance so the
            // bindings have an object to edit.
            sAutorizationDataBindingSource.DataSource = new SAutorizationData();

            // Validation currently always returns true, which overrides the designer default of
            // Enabled = false.
            ButtonDalej.Enabled = _ValidateAutorizationData();

            // Must come after the DataSource assignment, because InitializeControls casts
            // DataSource to SAutorizationData; the designer's typeof value would make that cast
            // throw.
            InitializeControls();
        }

        /// <summary>
        /// Initialize form with AutorizationData.
        /// </summary>
        /// <param name="AutorizationData">Authorization data.</param>
        public GetAutorizationDataForm(SAutorizationData AutorizationData)
        {
            InitializeComponent();

            // The form edits the passed object in place through binding, so the caller sees the
            // user's changes, even if the dialog is cancelled.
            sAutorizationDataBindingSource.DataSource = AutorizationData;
            // A new SAutorizationData has no birth date (year 1), which the picker cannot show: Windows'
            // binding then keeps the picker's own date, Mono's throws. The picker's date is taken instead.
            if (AutorizationData.DateOfBirth < dateTimeBDate.MinDate)
                AutorizationData.DateOfBirth = dateTimeBDate.Value;

            ButtonDalej.Enabled = _ValidateAutorizationData();

            InitializeControls();
        }

        private void InitializeControls()
        {
            // Only NIP and PESEL are offered, so these are the only identifier types the user can
            // pick.
            IdentifierTypeItem[] TaxIdType = {
                 new IdentifierTypeItem("NIP", IdentifierType.NIP)
                ,new IdentifierTypeItem("PESEL", IdentifierType.PESEL)
            };

            // Setting the DataSource here replaces idTypeItemBindingSource. ValueMember "Value"
            // maps each item to the IdentifierType bound to SAutorizationData.IdentifierType.
            cbIdType.DataSource = TaxIdType;
            // Select the item matching the identifier type already held by the bound data.
            cbIdType.SelectedValue = ((SAutorizationData)sAutorizationDataBindingSource.DataSource).IdentifierType;
        }

        /// <summary>
        /// Both constructors and the TextChanged handlers all get ButtonDalej's state from here, so
        /// a real rule added here takes effect in every one of those places.
        /// </summary>
        private bool _ValidateAutorizationData()
        {
            return true;
        }

        private void TxtAmount_TextChanged(object sender, EventArgs e)
        {
            ButtonDalej.Enabled = _ValidateAutorizationData();
        }

        private void TxtPESEL_TextChanged(object sender, EventArgs e)
        {
            ButtonDalej.Enabled = _ValidateAutorizationData();
        }

        private void TxtBDate_TextChanged(object sender, EventArgs e)
        {
            ButtonDalej.Enabled = _ValidateAutorizationData();
        }

        private void TxtLName_TextChanged(object sender, EventArgs e)
        {
            ButtonDalej.Enabled = _ValidateAutorizationData();
        }

        private void TxtFName_TextChanged(object sender, EventArgs e)
        {
            ButtonDalej.Enabled = _ValidateAutorizationData();
        }

        /// <summary>
        /// The designer wires this handler to TxtIdentifier, so it runs for both identifier types.
        /// </summary>
        private void TxtNIP_TextChanged(object sender, EventArgs e)
        {
            ButtonDalej.Enabled = _ValidateAutorizationData();
        }

        /// <summary>
        /// Only the identifier and name fields are locked. The birth date and amount stay editable.
        /// </summary>
        public void DisableJpkPart()
        {
            cbIdType.Enabled = false;
            TxtIdentifier.Enabled = false;
            TxtLName.Enabled = false;
            TxtFName.Enabled = false;
        }

        /// <summary>
        /// components disposes the binding sources; the base Form disposes the child controls it
        /// holds in Controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// TxtAmount is a local, so only Controls reaches it. Its binding shows AmountOfIncome with
        /// "C2", which is currency with two decimals in the current culture, and writes the value
        /// back on validation, when the box loses focus. The typeof DataSource is a placeholder
        /// that the constructors replace. The picker's 1900-01-01 value is what the second
        /// constructor copies into an object with no birth date.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TextBox TxtAmount;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GetAutorizationDataForm));
            this.sAutorizationDataBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.ButtonAnuluj = new System.Windows.Forms.Button();
            this.ButtonDalej = new System.Windows.Forms.Button();
            this.lblKwota = new System.Windows.Forms.Label();
            this.lblDataUrodzenia = new System.Windows.Forms.Label();
            this.TxtLName = new System.Windows.Forms.TextBox();
            this.lblNazwisko = new System.Windows.Forms.Label();
            this.lblImie = new System.Windows.Forms.Label();
            this.TxtFName = new System.Windows.Forms.TextBox();
            this.TxtIdentifier = new System.Windows.Forms.TextBox();
            this.cbIdType = new System.Windows.Forms.ComboBox();
            this.idTypeItemBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.dateTimeBDate = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            TxtAmount = new TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.sAutorizationDataBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.idTypeItemBindingSource)).BeginInit();
            this.SuspendLayout();

            //
            // TxtAmount
            //
            TxtAmount.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.sAutorizationDataBindingSource, "AmountOfIncome", true, System.Windows.Forms.DataSourceUpdateMode.OnValidation, null, "C2"));
            TxtAmount.Location = new System.Drawing.Point(122, 156);
            TxtAmount.MaxLength = 20;
            TxtAmount.Name = "TxtAmount";
            TxtAmount.Size = new System.Drawing.Size(132, 20);
            TxtAmount.TabIndex = 30;
            TxtAmount.TextAlign = HorizontalAlignment.Right;
            //
            // sAutorizationDataBindingSource
            //
            this.sAutorizationDataBindingSource.DataSource = typeof(PrilaDex.EDK.Definition.SAutorizationData);
            //
            // ButtonAnuluj
            //
            this.ButtonAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonAnuluj.Location = new System.Drawing.Point(278, 197);
            this.ButtonAnuluj.Name = "ButtonAnuluj";
            this.ButtonAnuluj.Size = new System.Drawing.Size(75, 23);
            this.ButtonAnuluj.TabIndex = 3;
            this.ButtonAnuluj.Text = "&Anuluj";
            this.ButtonAnuluj.UseVisualStyleBackColor = true;
            //
            // ButtonDalej
            //
            this.ButtonDalej.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonDalej.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ButtonDalej.Enabled = false;
            this.ButtonDalej.Location = new System.Drawing.Point(197, 197);
            this.ButtonDalej.Name = "ButtonDalej";
            this.ButtonDalej.Size = new System.Drawing.Size(75, 23);
            this.ButtonDalej.TabIndex = 2;
            this.ButtonDalej.Text = "&Dalej";
            this.ButtonDalej.UseVisualStyleBackColor = true;
            //
            // lblKwota
            //
            this.lblKwota.AutoSize = true;
            this.lblKwota.Location = new System.Drawing.Point(23, 159);
            this.lblKwota.Name = "lblKwota";
            this.lblKwota.Size = new System.Drawing.Size(40, 13);
            this.lblKwota.TabIndex = 0;
            this.lblKwota.Text = "Kwota:";
            //
            // lblDataUrodzenia
            //
            this.lblDataUrodzenia.AutoSize = true;
            this.lblDataUrodzenia.Location = new System.Drawing.Point(23, 133);
            this.lblDataUrodzenia.Name = "lblDataUrodzenia";
            this.lblDataUrodzenia.Size = new System.Drawing.Size(82, 13);
            this.lblDataUrodzenia.TabIndex = 0;
            this.lblDataUrodzenia.Text = "Data urodzenia:";
            //
            // TxtLName
            //
            this.TxtLName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.sAutorizationDataBindingSource, "LName", true));
            this.TxtLName.Location = new System.Drawing.Point(123, 104);
            this.TxtLName.MaxLength = 30;
            this.TxtLName.Name = "TxtLName";
            this.TxtLName.Size = new System.Drawing.Size(230, 20);
            this.TxtLName.TabIndex = 20;
            //
            // lblNazwisko
            //
            this.lblNazwisko.AutoSize = true;
            this.lblNazwisko.Location = new System.Drawing.Point(23, 107);
            this.lblNazwisko.Name = "lblNazwisko";
            this.lblNazwisko.Size = new System.Drawing.Size(56, 13);
            this.lblNazwisko.TabIndex = 0;
            this.lblNazwisko.Text = "Nazwisko:";
            //
            // lblImie
            //
            this.lblImie.AutoSize = true;
            this.lblImie.Location = new System.Drawing.Point(23, 81);
            this.lblImie.Name = "lblImie";
            this.lblImie.Size = new System.Drawing.Size(29, 13);
            this.lblImie.TabIndex = 0;
            this.lblImie.Text = "Imię:";
            //
            // TxtFName
            //
            this.TxtFName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.sAutorizationDataBindingSource, "FName", true));
            this.TxtFName.Location = new System.Drawing.Point(123, 78);
            this.TxtFName.MaxLength = 20;
            this.TxtFName.Name = "TxtFName";
            this.TxtFName.Size = new System.Drawing.Size(230, 20);
            this.TxtFName.TabIndex = 15;
            //
            // TxtIdentifier
            //
            this.TxtIdentifier.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.sAutorizationDataBindingSource, "Identifier", true));
            this.TxtIdentifier.Location = new System.Drawing.Point(122, 52);
            this.TxtIdentifier.MaxLength = 11;
            this.TxtIdentifier.Name = "TxtIdentifier";
            this.TxtIdentifier.Size = new System.Drawing.Size(132, 20);
            this.TxtIdentifier.TabIndex = 10;
            this.TxtIdentifier.TextChanged += new System.EventHandler(this.TxtNIP_TextChanged);
            //
            // cbIdType
            //
            this.cbIdType.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.sAutorizationDataBindingSource, "IdentifierType", true));
            this.cbIdType.DataSource = this.idTypeItemBindingSource;
            this.cbIdType.DisplayMember = "Text";
            this.cbIdType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbIdType.FormattingEnabled = true;
            this.cbIdType.Location = new System.Drawing.Point(26, 51);
            this.cbIdType.Name = "cbIdType";
            this.cbIdType.Size = new System.Drawing.Size(90, 21);
            this.cbIdType.TabIndex = 5;
            this.cbIdType.ValueMember = "Value";
            //
            // dateTimeBDate
            //
            this.dateTimeBDate.CustomFormat = "yyyy-MM-dd";
            this.dateTimeBDate.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.sAutorizationDataBindingSource, "DateOfBirth", true));
            this.dateTimeBDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimeBDate.Location = new System.Drawing.Point(123, 130);
            this.dateTimeBDate.Name = "dateTimeBDate";
            this.dateTimeBDate.Size = new System.Drawing.Size(105, 20);
            this.dateTimeBDate.TabIndex = 25;
            this.dateTimeBDate.Value = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(336, 13);
            this.label1.TabIndex = 32;
            this.label1.Text = "UWAGA: Dane autoryzacyjne muszą być zgodne z danymi podatnika.";
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label2.Location = new System.Drawing.Point(23, 22);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(316, 13);
            this.label2.TabIndex = 33;
            this.label2.Text = "Proszę zwrócić uwagę na wielkość liter w polach Imię i Nazwisko.";

            //
            // GetAutorizationDataForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(365, 232);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dateTimeBDate);
            this.Controls.Add(this.cbIdType);
            this.Controls.Add(this.TxtIdentifier);
            this.Controls.Add(TxtAmount);
            this.Controls.Add(this.lblKwota);
            this.Controls.Add(this.lblDataUrodzenia);
            this.Controls.Add(this.TxtLName);
            this.Controls.Add(this.lblNazwisko);
            this.Controls.Add(this.lblImie);
            this.Controls.Add(this.TxtFName);
            this.Controls.Add(this.ButtonAnuluj);
            this.Controls.Add(this.ButtonDalej);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "GetAutorizationDataForm";
            this.Text = "Dane autoryzacyjne";
            ((System.ComponentModel.ISupportInitialize)(this.sAutorizationDataBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.idTypeItemBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }

    /// <summary>
    /// Element listy typów identyfikatora.
    /// </summary>
    public class IdentifierTypeItem : ComboBoxItem<IdentifierType>
    {
        /// <summary>
        /// Inicjuje nową instancję klasy <see cref="IdentifierTypeItem"/>.
        /// </summary>
        /// <param name="text">Tekstowa wartość elementu.</param>
        /// <param name="value">Wartość elementu.</param>
        public IdentifierTypeItem(string text, IdentifierType value)
        {
            // Text is the combo box's DisplayMember and Value is its ValueMember, so these two
            // names must match those settings.
            Text = text;
            Value = value;
        }
    }
}
