namespace PrilaDex.EDK.Service.Send
{
    partial class NetAuthenticateForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NetAuthenticateForm));
            this.textHaslo = new System.Windows.Forms.TextBox();
            this.buttonDalej = new System.Windows.Forms.Button();
            this.buttonAnuluj = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.labelDomena = new System.Windows.Forms.Label();
            this.textUzytkownik = new System.Windows.Forms.TextBox();
            this.labelLaczenie = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // textHaslo
            // 
            this.textHaslo.Location = new System.Drawing.Point(15, 96);
            this.textHaslo.Name = "textHaslo";
            this.textHaslo.Size = new System.Drawing.Size(259, 20);
            this.textHaslo.TabIndex = 4;
            this.textHaslo.UseSystemPasswordChar = true;
            // 
            // buttonDalej
            // 
            this.buttonDalej.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonDalej.Location = new System.Drawing.Point(114, 159);
            this.buttonDalej.Name = "buttonDalej";
            this.buttonDalej.Size = new System.Drawing.Size(75, 23);
            this.buttonDalej.TabIndex = 6;
            this.buttonDalej.Text = "&Dalej";
            this.buttonDalej.UseVisualStyleBackColor = true;
            // 
            // buttonAnuluj
            // 
            this.buttonAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonAnuluj.Location = new System.Drawing.Point(195, 159);
            this.buttonAnuluj.Name = "buttonAnuluj";
            this.buttonAnuluj.Size = new System.Drawing.Size(75, 23);
            this.buttonAnuluj.TabIndex = 7;
            this.buttonAnuluj.Text = "&Anuluj";
            this.buttonAnuluj.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 35);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Użytkownik:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 80);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(39, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Hasło:";
            // 
            // labelDomena
            // 
            this.labelDomena.AutoSize = true;
            this.labelDomena.Location = new System.Drawing.Point(12, 124);
            this.labelDomena.Name = "labelDomena";
            this.labelDomena.Size = new System.Drawing.Size(0, 13);
            this.labelDomena.TabIndex = 5;
            // 
            // textUzytkownik
            // 
            this.textUzytkownik.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::PrilaDex.EDK.Service.Send.Properties.Settings.Default, "netAutUserName", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.textUzytkownik.Location = new System.Drawing.Point(15, 51);
            this.textUzytkownik.Name = "textUzytkownik";
            this.textUzytkownik.Size = new System.Drawing.Size(257, 20);
            this.textUzytkownik.TabIndex = 2;
            this.textUzytkownik.Text = global::PrilaDex.EDK.Service.Send.Properties.Settings.Default.netAutUserName;
            this.textUzytkownik.Validating += new System.ComponentModel.CancelEventHandler(this.textUzytkownik_Validating);
            // 
            // labelLaczenie
            // 
            this.labelLaczenie.AutoSize = true;
            this.labelLaczenie.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelLaczenie.Location = new System.Drawing.Point(12, 9);
            this.labelLaczenie.Name = "labelLaczenie";
            this.labelLaczenie.Size = new System.Drawing.Size(41, 13);
            this.labelLaczenie.TabIndex = 0;
            this.labelLaczenie.Text = "label3";
            // 
            // NetAuthenticateForm
            // 
            this.AcceptButton = this.buttonDalej;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonAnuluj;
            this.ClientSize = new System.Drawing.Size(284, 194);
            this.Controls.Add(this.labelLaczenie);
            this.Controls.Add(this.textUzytkownik);
            this.Controls.Add(this.labelDomena);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonAnuluj);
            this.Controls.Add(this.buttonDalej);
            this.Controls.Add(this.textHaslo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NetAuthenticateForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Łączenie z ";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button buttonDalej;
        private System.Windows.Forms.Button buttonAnuluj;
        internal System.Windows.Forms.TextBox textHaslo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        internal System.Windows.Forms.Label labelDomena;
        internal System.Windows.Forms.TextBox textUzytkownik;
        internal System.Windows.Forms.Label labelLaczenie;
    }
}
