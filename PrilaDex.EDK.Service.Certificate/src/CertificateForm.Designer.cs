using System.Windows.Forms;

namespace PrilaDex.EDK.Service.Certificate
{
    partial class CertificateForm : Form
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CertificateForm));
            this.ButtonDalej = new System.Windows.Forms.Button();
            this.ButtonAnuluj = new System.Windows.Forms.Button();
            this.buttonCzytnikImport = new System.Windows.Forms.Button();
            this.openCertFile = new System.Windows.Forms.OpenFileDialog();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.TabPlik = new System.Windows.Forms.TabPage();
            this.labelPlikCertyfikatu = new System.Windows.Forms.Label();
            this.textBoxPlikCertyfikatu = new System.Windows.Forms.TextBox();
            this.buttonPlikPrzegladaj = new System.Windows.Forms.Button();
            this.labelPlikCertyfikat = new System.Windows.Forms.Label();
            this.textBoxPlikCertyfikat = new System.Windows.Forms.TextBox();
            this.labelPassword = new System.Windows.Forms.Label();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.TabMagazyn = new System.Windows.Forms.TabPage();
            this.labelLokalizacja = new System.Windows.Forms.Label();
            this.comboBoxMagazyn = new System.Windows.Forms.ComboBox();
            this.labelMagazyn = new System.Windows.Forms.Label();
            this.comboBoxRodzaj = new System.Windows.Forms.ComboBox();
            this.labelCertyfikat = new System.Windows.Forms.Label();
            this.comboBoxCertyfikat = new System.Windows.Forms.ComboBox();
            this.textBoxMagazynCertyfikat = new System.Windows.Forms.TextBox();
            this.tabControl = new System.Windows.Forms.TabControl();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.TabPlik.SuspendLayout();
            this.TabMagazyn.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // ButtonDalej
            // 
            this.ButtonDalej.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonDalej.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ButtonDalej.Enabled = false;
            this.ButtonDalej.Location = new System.Drawing.Point(244, 227);
            this.ButtonDalej.Name = "ButtonDalej";
            this.ButtonDalej.Size = new System.Drawing.Size(75, 23);
            this.ButtonDalej.TabIndex = 0;
            this.ButtonDalej.Text = "&Dalej";
            this.ButtonDalej.UseVisualStyleBackColor = true;
            // 
            // ButtonAnuluj
            // 
            this.ButtonAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonAnuluj.Location = new System.Drawing.Point(325, 227);
            this.ButtonAnuluj.Name = "ButtonAnuluj";
            this.ButtonAnuluj.Size = new System.Drawing.Size(75, 23);
            this.ButtonAnuluj.TabIndex = 1;
            this.ButtonAnuluj.Text = "&Anuluj";
            this.ButtonAnuluj.UseVisualStyleBackColor = true;
            // 
            // buttonCzytnikImport
            // 
            this.buttonCzytnikImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonCzytnikImport.Location = new System.Drawing.Point(12, 227);
            this.buttonCzytnikImport.Name = "buttonCzytnikImport";
            this.buttonCzytnikImport.Size = new System.Drawing.Size(110, 23);
            this.buttonCzytnikImport.TabIndex = 2;
            this.buttonCzytnikImport.Text = "Z &karty...";
            this.buttonCzytnikImport.UseVisualStyleBackColor = true;
            this.buttonCzytnikImport.Click += new System.EventHandler(this.buttonCzytnikImport_Click);
            // 
            // openCertFile
            // 
            this.openCertFile.Filter = "Plik certyfikatu |*.cer;*.crt;*.pfx;*.p12|Wszystkie pliki|*.*";
            this.openCertFile.RestoreDirectory = true;
            this.openCertFile.ShowHelp = true;
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // TabPlik
            // 
            this.TabPlik.Controls.Add(this.textBoxPassword);
            this.TabPlik.Controls.Add(this.textBoxPlikCertyfikat);
            this.TabPlik.Controls.Add(this.textBoxPlikCertyfikatu);
            this.TabPlik.Controls.Add(this.labelPassword);
            this.TabPlik.Controls.Add(this.labelPlikCertyfikat);
            this.TabPlik.Controls.Add(this.buttonPlikPrzegladaj);
            this.TabPlik.Controls.Add(this.labelPlikCertyfikatu);
            this.TabPlik.Location = new System.Drawing.Point(4, 22);
            this.TabPlik.Name = "TabPlik";
            this.TabPlik.Padding = new System.Windows.Forms.Padding(3);
            this.TabPlik.Size = new System.Drawing.Size(384, 182);
            this.TabPlik.TabIndex = 1;
            this.TabPlik.Text = "Plik";
            this.TabPlik.UseVisualStyleBackColor = true;
            // 
            // labelPlikCertyfikatu
            // 
            this.labelPlikCertyfikatu.AutoSize = true;
            this.labelPlikCertyfikatu.Location = new System.Drawing.Point(4, 7);
            this.labelPlikCertyfikatu.Name = "labelPlikCertyfikatu";
            this.labelPlikCertyfikatu.Size = new System.Drawing.Size(166, 13);
            this.labelPlikCertyfikatu.TabIndex = 0;
            this.labelPlikCertyfikatu.Text = "Wskaż plik zawierajacy certyfikat:";
            // 
            // textBoxPlikCertyfikatu
            // 
            this.textBoxPlikCertyfikatu.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxPlikCertyfikatu.Location = new System.Drawing.Point(7, 23);
            this.textBoxPlikCertyfikatu.Name = "textBoxPlikCertyfikatu";
            this.textBoxPlikCertyfikatu.Size = new System.Drawing.Size(278, 20);
            this.textBoxPlikCertyfikatu.TabIndex = 1;
            this.textBoxPlikCertyfikatu.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxPlikCertyfikatu_Validating);
            // 
            // buttonPlikPrzegladaj
            // 
            this.buttonPlikPrzegladaj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPlikPrzegladaj.Location = new System.Drawing.Point(306, 23);
            this.buttonPlikPrzegladaj.Name = "buttonPlikPrzegladaj";
            this.buttonPlikPrzegladaj.Size = new System.Drawing.Size(75, 23);
            this.buttonPlikPrzegladaj.TabIndex = 2;
            this.buttonPlikPrzegladaj.Text = "Prze&glądaj...";
            this.buttonPlikPrzegladaj.UseVisualStyleBackColor = true;
            this.buttonPlikPrzegladaj.Click += new System.EventHandler(this.buttonPlikPrzegladaj_Click);
            // 
            // labelPlikCertyfikat
            // 
            this.labelPlikCertyfikat.AutoSize = true;
            this.labelPlikCertyfikat.Location = new System.Drawing.Point(7, 79);
            this.labelPlikCertyfikat.Name = "labelPlikCertyfikat";
            this.labelPlikCertyfikat.Size = new System.Drawing.Size(54, 13);
            this.labelPlikCertyfikat.TabIndex = 5;
            this.labelPlikCertyfikat.Text = "Certyfikat:";
            // 
            // textBoxPlikCertyfikat
            // 
            this.textBoxPlikCertyfikat.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxPlikCertyfikat.Location = new System.Drawing.Point(66, 78);
            this.textBoxPlikCertyfikat.Multiline = true;
            this.textBoxPlikCertyfikat.Name = "textBoxPlikCertyfikat";
            this.textBoxPlikCertyfikat.ReadOnly = true;
            this.textBoxPlikCertyfikat.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxPlikCertyfikat.Size = new System.Drawing.Size(312, 97);
            this.textBoxPlikCertyfikat.TabIndex = 6;
            // 
            // labelPassword
            // 
            this.labelPassword.AutoSize = true;
            this.labelPassword.Location = new System.Drawing.Point(7, 50);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(39, 13);
            this.labelPassword.TabIndex = 3;
            this.labelPassword.Text = "Hasło:";
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxPassword.Location = new System.Drawing.Point(66, 52);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.PasswordChar = '*';
            this.textBoxPassword.Size = new System.Drawing.Size(291, 20);
            this.textBoxPassword.TabIndex = 4;
            this.textBoxPassword.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxPlikCertyfikatu_Validating);
            // 
            // TabMagazyn
            // 
            this.TabMagazyn.Controls.Add(this.textBoxMagazynCertyfikat);
            this.TabMagazyn.Controls.Add(this.comboBoxCertyfikat);
            this.TabMagazyn.Controls.Add(this.labelCertyfikat);
            this.TabMagazyn.Controls.Add(this.comboBoxRodzaj);
            this.TabMagazyn.Controls.Add(this.labelMagazyn);
            this.TabMagazyn.Controls.Add(this.comboBoxMagazyn);
            this.TabMagazyn.Controls.Add(this.labelLokalizacja);
            this.TabMagazyn.Location = new System.Drawing.Point(4, 22);
            this.TabMagazyn.Name = "TabMagazyn";
            this.TabMagazyn.Padding = new System.Windows.Forms.Padding(3);
            this.TabMagazyn.Size = new System.Drawing.Size(384, 182);
            this.TabMagazyn.TabIndex = 0;
            this.TabMagazyn.Text = "Magazyn Certyfikatów";
            this.TabMagazyn.UseVisualStyleBackColor = true;
            // 
            // labelLokalizacja
            // 
            this.labelLokalizacja.AutoSize = true;
            this.labelLokalizacja.Location = new System.Drawing.Point(9, 7);
            this.labelLokalizacja.Name = "labelLokalizacja";
            this.labelLokalizacja.Size = new System.Drawing.Size(63, 13);
            this.labelLokalizacja.TabIndex = 0;
            this.labelLokalizacja.Text = "Lokalizacja:";
            // 
            // comboBoxMagazyn
            // 
            this.comboBoxMagazyn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxMagazyn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMagazyn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.comboBoxMagazyn.FormattingEnabled = true;
            this.comboBoxMagazyn.Location = new System.Drawing.Point(78, 7);
            this.comboBoxMagazyn.Name = "comboBoxMagazyn";
            this.comboBoxMagazyn.Size = new System.Drawing.Size(300, 21);
            this.comboBoxMagazyn.TabIndex = 1;
            this.comboBoxMagazyn.SelectionChangeCommitted += new System.EventHandler(this.comboBoxMagazyn_SelectionChangeCommitted);
            // 
            // labelMagazyn
            // 
            this.labelMagazyn.AutoSize = true;
            this.labelMagazyn.Location = new System.Drawing.Point(9, 31);
            this.labelMagazyn.Name = "labelMagazyn";
            this.labelMagazyn.Size = new System.Drawing.Size(53, 13);
            this.labelMagazyn.TabIndex = 2;
            this.labelMagazyn.Text = "Magazyn:";
            // 
            // comboBoxRodzaj
            // 
            this.comboBoxRodzaj.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxRodzaj.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRodzaj.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.comboBoxRodzaj.FormattingEnabled = true;
            this.comboBoxRodzaj.Location = new System.Drawing.Point(78, 34);
            this.comboBoxRodzaj.Name = "comboBoxRodzaj";
            this.comboBoxRodzaj.Size = new System.Drawing.Size(301, 21);
            this.comboBoxRodzaj.TabIndex = 3;
            this.comboBoxRodzaj.SelectedIndexChanged += new System.EventHandler(this.comboBoxRodzaj_SelectedIndexChanged);
            // 
            // labelCertyfikat
            // 
            this.labelCertyfikat.AutoSize = true;
            this.labelCertyfikat.Location = new System.Drawing.Point(9, 61);
            this.labelCertyfikat.Name = "labelCertyfikat";
            this.labelCertyfikat.Size = new System.Drawing.Size(54, 13);
            this.labelCertyfikat.TabIndex = 5;
            this.labelCertyfikat.Text = "Certyfikat:";
            // 
            // comboBoxCertyfikat
            // 
            this.comboBoxCertyfikat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxCertyfikat.DropDownHeight = 200;
            this.comboBoxCertyfikat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCertyfikat.DropDownWidth = 400;
            this.comboBoxCertyfikat.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.comboBoxCertyfikat.FormattingEnabled = true;
            this.comboBoxCertyfikat.IntegralHeight = false;
            this.comboBoxCertyfikat.Location = new System.Drawing.Point(78, 61);
            this.comboBoxCertyfikat.Name = "comboBoxCertyfikat";
            this.comboBoxCertyfikat.Size = new System.Drawing.Size(300, 21);
            this.comboBoxCertyfikat.TabIndex = 6;
            this.comboBoxCertyfikat.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCertyfikat_SelectionChangeCommitted);
            // 
            // textBoxMagazynCertyfikat
            // 
            this.textBoxMagazynCertyfikat.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxMagazynCertyfikat.Location = new System.Drawing.Point(12, 89);
            this.textBoxMagazynCertyfikat.Multiline = true;
            this.textBoxMagazynCertyfikat.Name = "textBoxMagazynCertyfikat";
            this.textBoxMagazynCertyfikat.ReadOnly = true;
            this.textBoxMagazynCertyfikat.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxMagazynCertyfikat.Size = new System.Drawing.Size(366, 87);
            this.textBoxMagazynCertyfikat.TabIndex = 7;
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.Controls.Add(this.TabMagazyn);
            this.tabControl.Controls.Add(this.TabPlik);
            this.tabControl.Location = new System.Drawing.Point(12, 12);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(392, 208);
            this.tabControl.TabIndex = 0;
            // 
            // CertificateForm
            // 
            this.AcceptButton = this.ButtonDalej;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ButtonAnuluj;
            this.ClientSize = new System.Drawing.Size(416, 267);
            this.Controls.Add(this.ButtonAnuluj);
            this.Controls.Add(this.ButtonDalej);
            this.Controls.Add(this.buttonCzytnikImport);
            this.Controls.Add(this.tabControl);
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CertificateForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Wybór certyfikatu";
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.TabPlik.ResumeLayout(false);
            this.TabPlik.PerformLayout();
            this.TabMagazyn.ResumeLayout(false);
            this.TabMagazyn.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Button ButtonDalej;
        private Button ButtonAnuluj;
        private Button buttonCzytnikImport;
        private OpenFileDialog openCertFile;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private TabControl tabControl;
        public TabPage TabMagazyn;
        private TextBox textBoxMagazynCertyfikat;
        private ComboBox comboBoxCertyfikat;
        private Label labelCertyfikat;
        private ComboBox comboBoxRodzaj;
        private Label labelMagazyn;
        private ComboBox comboBoxMagazyn;
        private Label labelLokalizacja;
        public TabPage TabPlik;
        private TextBox textBoxPassword;
        private TextBox textBoxPlikCertyfikat;
        private TextBox textBoxPlikCertyfikatu;
        private Label labelPassword;
        private Label labelPlikCertyfikat;
        private Button buttonPlikPrzegladaj;
        private Label labelPlikCertyfikatu;
    }
}
