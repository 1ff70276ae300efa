namespace PrilaDex.eDeklaracje.UI
{
	partial class DeclarationControl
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

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeclarationControl));
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.pageMain = new System.Windows.Forms.TabPage();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
			this.lSentDate = new System.Windows.Forms.Label();
			this.lNrRef = new System.Windows.Forms.Label();
			this.lReceiveDate = new System.Windows.Forms.Label();
			this.txtSentDate = new System.Windows.Forms.TextBox();
			this.iDeclarationBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.txtRefId = new System.Windows.Forms.TextBox();
			this.textBox4 = new System.Windows.Forms.TextBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.txtName = new System.Windows.Forms.TextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.lSubject = new System.Windows.Forms.Label();
			this.lIssuer = new System.Windows.Forms.Label();
			this.lValidFrom = new System.Windows.Forms.Label();
			this.lValidTo = new System.Windows.Forms.Label();
			this.txtSubject = new System.Windows.Forms.TextBox();
			this.txtIssuer = new System.Windows.Forms.TextBox();
			this.txtValidTo = new System.Windows.Forms.TextBox();
			this.txtNotBefore = new System.Windows.Forms.TextBox();
			this.ShowCertificate = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.txtStatus = new System.Windows.Forms.TextBox();
			this.lCreatedTime = new System.Windows.Forms.Label();
			this.txtCreatedTime = new System.Windows.Forms.TextBox();
			this.lModule = new System.Windows.Forms.Label();
			this.lRepository = new System.Windows.Forms.Label();
			this.txtModule = new System.Windows.Forms.TextBox();
			this.txtRepository = new System.Windows.Forms.TextBox();
			this.checkSigned = new CheckBoxImage();
			this.checkSent = new CheckBoxImage();
			this.checkConfirmed = new CheckBoxImage();
			this.pageDetails = new System.Windows.Forms.TabPage();
			this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
			this.groupTaxRemitter = new System.Windows.Forms.GroupBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
			this.txtPurpose = new System.Windows.Forms.TextBox();
			this.lPurpose = new System.Windows.Forms.Label();
			this.txtForPeriod = new System.Windows.Forms.TextBox();
			this.lForPeriod = new System.Windows.Forms.Label();
			this.lType = new System.Windows.Forms.Label();
			this.txtType = new System.Windows.Forms.TextBox();
			this.groupTaxPayer = new System.Windows.Forms.GroupBox();
			this.pageDeclarationXml = new System.Windows.Forms.TabPage();
			this.wbDeclaration = new System.Windows.Forms.WebBrowser();
			this.pageDeclaration = new System.Windows.Forms.TabPage();
			this.wbDeclarationXsl = new System.Windows.Forms.WebBrowser();
			this.pageUpoXml = new System.Windows.Forms.TabPage();
			this.wbUPO = new System.Windows.Forms.WebBrowser();
			this.pageUpo = new System.Windows.Forms.TabPage();
			this.wbUPO1 = new System.Windows.Forms.WebBrowser();
			this.imageListStatus = new System.Windows.Forms.ImageList(this.components);
			this.tabControl1.SuspendLayout();
			this.pageMain.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.tableLayoutPanel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.iDeclarationBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.pageDetails.SuspendLayout();
			this.tableLayoutPanel4.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.tableLayoutPanel5.SuspendLayout();
			this.pageDeclarationXml.SuspendLayout();
			this.pageDeclaration.SuspendLayout();
			this.pageUpoXml.SuspendLayout();
			this.pageUpo.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.pageMain);
			this.tabControl1.Controls.Add(this.pageDetails);
			this.tabControl1.Controls.Add(this.pageDeclarationXml);
			this.tabControl1.Controls.Add(this.pageDeclaration);
			this.tabControl1.Controls.Add(this.pageUpoXml);
			this.tabControl1.Controls.Add(this.pageUpo);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(410, 510);
			this.tabControl1.TabIndex = 0;
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			// 
			// pageMain
			// 
			this.pageMain.BackColor = System.Drawing.SystemColors.Window;
			this.pageMain.Controls.Add(this.tableLayoutPanel1);
			this.pageMain.Location = new System.Drawing.Point(4, 22);
			this.pageMain.Name = "pageMain";
			this.pageMain.Padding = new System.Windows.Forms.Padding(3);
			this.pageMain.Size = new System.Drawing.Size(402, 484);
			this.pageMain.TabIndex = 0;
			this.pageMain.Text = "Ogólne";
			this.pageMain.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 116F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.groupBox2, 0, 7);
			this.tableLayoutPanel1.Controls.Add(this.pictureBox1, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.txtName, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.groupBox1, 0, 5);
			this.tableLayoutPanel1.Controls.Add(this.label1, 0, 9);
			this.tableLayoutPanel1.Controls.Add(this.txtStatus, 0, 10);
			this.tableLayoutPanel1.Controls.Add(this.lCreatedTime, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.txtCreatedTime, 1, 3);
			this.tableLayoutPanel1.Controls.Add(this.lModule, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.lRepository, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.txtModule, 1, 2);
			this.tableLayoutPanel1.Controls.Add(this.txtRepository, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.checkSigned, 0, 4);
			this.tableLayoutPanel1.Controls.Add(this.checkSent, 0, 6);
			this.tableLayoutPanel1.Controls.Add(this.checkConfirmed, 0, 8);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 11;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(396, 478);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// groupBox2
			// 
			this.tableLayoutPanel1.SetColumnSpan(this.groupBox2, 2);
			this.groupBox2.Controls.Add(this.tableLayoutPanel3);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox2.Location = new System.Drawing.Point(3, 294);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(390, 95);
			this.groupBox2.TabIndex = 10;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "UPO - Urzędowe Potwierdzenie Odbioru";
			// 
			// tableLayoutPanel3
			// 
			this.tableLayoutPanel3.ColumnCount = 2;
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel3.Controls.Add(this.lSentDate, 0, 0);
			this.tableLayoutPanel3.Controls.Add(this.lNrRef, 0, 1);
			this.tableLayoutPanel3.Controls.Add(this.lReceiveDate, 0, 2);
			this.tableLayoutPanel3.Controls.Add(this.txtSentDate, 1, 0);
			this.tableLayoutPanel3.Controls.Add(this.txtRefId, 1, 1);
			this.tableLayoutPanel3.Controls.Add(this.textBox4, 1, 2);
			this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 16);
			this.tableLayoutPanel3.Name = "tableLayoutPanel3";
			this.tableLayoutPanel3.RowCount = 3;
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel3.Size = new System.Drawing.Size(384, 76);
			this.tableLayoutPanel3.TabIndex = 0;
			// 
			// lSentDate
			// 
			this.lSentDate.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lSentDate.AutoSize = true;
			this.lSentDate.Location = new System.Drawing.Point(3, 6);
			this.lSentDate.Name = "lSentDate";
			this.lSentDate.Size = new System.Drawing.Size(78, 13);
			this.lSentDate.TabIndex = 0;
			this.lSentDate.Text = "Data wysłania:";
			// 
			// lNrRef
			// 
			this.lNrRef.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lNrRef.AutoSize = true;
			this.lNrRef.Location = new System.Drawing.Point(3, 31);
			this.lNrRef.Name = "lNrRef";
			this.lNrRef.Size = new System.Drawing.Size(81, 13);
			this.lNrRef.TabIndex = 2;
			this.lNrRef.Text = "Nr referencyjny:";
			// 
			// lReceiveDate
			// 
			this.lReceiveDate.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lReceiveDate.AutoSize = true;
			this.lReceiveDate.Location = new System.Drawing.Point(3, 56);
			this.lReceiveDate.Name = "lReceiveDate";
			this.lReceiveDate.Size = new System.Drawing.Size(87, 13);
			this.lReceiveDate.TabIndex = 4;
			this.lReceiveDate.Text = "Data wpłynięcia:";
			// 
			// txtSentDate
			// 
			this.txtSentDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.txtSentDate.BackColor = System.Drawing.SystemColors.Window;
			this.txtSentDate.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtSentDate.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.iDeclarationBindingSource, "SentTime", true));
			this.txtSentDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.txtSentDate.Location = new System.Drawing.Point(113, 6);
			this.txtSentDate.Name = "txtSentDate";
			this.txtSentDate.ReadOnly = true;
			this.txtSentDate.Size = new System.Drawing.Size(268, 13);
			this.txtSentDate.TabIndex = 1;
			// 
			// iDeclarationBindingSource
			// 
			this.iDeclarationBindingSource.DataSource = typeof(IDeclaration);
			// 
			// txtRefId
			// 
			this.txtRefId.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.txtRefId.BackColor = System.Drawing.SystemColors.Window;
			this.txtRefId.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtRefId.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.iDeclarationBindingSource, "ReferenceNumber", true));
			this.txtRefId.Location = new System.Drawing.Point(113, 31);
			this.txtRefId.Name = "txtRefId";
			this.txtRefId.ReadOnly = true;
			this.txtRefId.Size = new System.Drawing.Size(268, 13);
			this.txtRefId.TabIndex = 3;
			// 
			// textBox4
			// 
			this.textBox4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.textBox4.BackColor = System.Drawing.SystemColors.Window;
			this.textBox4.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox4.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.iDeclarationBindingSource, "CutOffDate", true));
			this.textBox4.Location = new System.Drawing.Point(113, 56);
			this.textBox4.Name = "textBox4";
			this.textBox4.ReadOnly = true;
			this.textBox4.Size = new System.Drawing.Size(268, 13);
			this.textBox4.TabIndex = 5;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.pictureBox1.Location = new System.Drawing.Point(42, 4);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(32, 32);
			this.pictureBox1.TabIndex = 1;
			this.pictureBox1.TabStop = false;
			// 
			// txtName
			// 
			this.txtName.AccessibleDescription = "";
			this.txtName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.txtName.BackColor = System.Drawing.SystemColors.Window;
			this.txtName.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.iDeclarationBindingSource, "Name", true));
			this.txtName.Location = new System.Drawing.Point(119, 13);
			this.txtName.Name = "txtName";
			this.txtName.ReadOnly = true;
			this.txtName.Size = new System.Drawing.Size(274, 13);
			this.txtName.TabIndex = 0;
			// 
			// groupBox1
			// 
			this.tableLayoutPanel1.SetColumnSpan(this.groupBox1, 2);
			this.groupBox1.Controls.Add(this.tableLayoutPanel2);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(3, 143);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(390, 120);
			this.groupBox1.TabIndex = 8;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Podpis elektroniczny użyty do podpisania deklaracji";
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.ColumnCount = 3;
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
			this.tableLayoutPanel2.Controls.Add(this.lSubject, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.lIssuer, 0, 1);
			this.tableLayoutPanel2.Controls.Add(this.lValidFrom, 0, 2);
			this.tableLayoutPanel2.Controls.Add(this.lValidTo, 0, 3);
			this.tableLayoutPanel2.Controls.Add(this.txtSubject, 1, 0);
			this.tableLayoutPanel2.Controls.Add(this.txtIssuer, 1, 1);
			this.tableLayoutPanel2.Controls.Add(this.txtValidTo, 1, 3);
			this.tableLayoutPanel2.Controls.Add(this.txtNotBefore, 1, 2);
			this.tableLayoutPanel2.Controls.Add(this.ShowCertificate, 2, 2);
			this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 16);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 4;
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.tableLayoutPanel2.Size = new System.Drawing.Size(384, 101);
			this.tableLayoutPanel2.TabIndex = 0;
			// 
			// lSubject
			// 
			this.lSubject.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lSubject.AutoSize = true;
			this.lSubject.Location = new System.Drawing.Point(3, 6);
			this.lSubject.Name = "lSubject";
			this.lSubject.Size = new System.Drawing.Size(84, 13);
			this.lSubject.TabIndex = 0;
			this.lSubject.Text = "Wystawiony dla:";
			// 
			// lIssuer
			// 
			this.lIssuer.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lIssuer.AutoSize = true;
			this.lIssuer.Location = new System.Drawing.Point(3, 31);
			this.lIssuer.Name = "lIssuer";
			this.lIssuer.Size = new System.Drawing.Size(95, 13);
			this.lIssuer.TabIndex = 2;
			this.lIssuer.Text = "Wystawiony przez:";
			// 
			// lValidFrom
			// 
			this.lValidFrom.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lValidFrom.AutoSize = true;
			this.lValidFrom.Location = new System.Drawing.Point(3, 56);
			this.lValidFrom.Name = "lValidFrom";
			this.lValidFrom.Size = new System.Drawing.Size(58, 13);
			this.lValidFrom.TabIndex = 4;
			this.lValidFrom.Text = "Ważny od:";
			// 
			// lValidTo
			// 
			this.lValidTo.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lValidTo.AutoSize = true;
			this.lValidTo.Location = new System.Drawing.Point(3, 81);
			this.lValidTo.Name = "lValidTo";
			this.lValidTo.Size = new System.Drawing.Size(58, 13);
			this.lValidTo.TabIndex = 6;
			this.lValidTo.Text = "Ważny do:";
			// 
			// txtSubject
			// 
			this.txtSubject.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.txtSubject.BackColor = System.Drawing.SystemColors.Window;
			this.txtSubject.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tableLayoutPanel2.SetColumnSpan(this.txtSubject, 2);
			this.txtSubject.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.txtSubject.Location = new System.Drawing.Point(113, 6);
			this.txtSubject.Name = "txtSubject";
			this.txtSubject.ReadOnly = true;
			this.txtSubject.Size = new System.Drawing.Size(268, 13);
			this.txtSubject.TabIndex = 1;
			// 
			// txtIssuer
			// 
			this.txtIssuer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.txtIssuer.BackColor = System.Drawing.SystemColors.Window;
			this.txtIssuer.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tableLayoutPanel2.SetColumnSpan(this.txtIssuer, 2);
			this.txtIssuer.Location = new System.Drawing.Point(113, 31);
			this.txtIssuer.Name = "txtIssuer";
			this.txtIssuer.ReadOnly = true;
			this.txtIssuer.Size = new System.Drawing.Size(268, 13);
			this.txtIssuer.TabIndex = 3;
			// 
			// txtValidTo
			// 
			this.txtValidTo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.txtValidTo.BackColor = System.Drawing.SystemColors.Window;
			this.txtValidTo.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtValidTo.Location = new System.Drawing.Point(113, 81);
			this.txtValidTo.Name = "txtValidTo";
			this.txtValidTo.ReadOnly = true;
			this.txtValidTo.Size = new System.Drawing.Size(168, 13);
			this.txtValidTo.TabIndex = 7;
			// 
			// txtNotBefore
			// 
			this.txtNotBefore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.txtNotBefore.BackColor = System.Drawing.SystemColors.Window;
			this.txtNotBefore.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtNotBefore.Location = new System.Drawing.Point(113, 56);
			this.txtNotBefore.Name = "txtNotBefore";
			this.txtNotBefore.ReadOnly = true;
			this.txtNotBefore.Size = new System.Drawing.Size(168, 13);
			this.txtNotBefore.TabIndex = 5;
			// 
			// ShowCertificate
			// 
			this.ShowCertificate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.ShowCertificate.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ShowCertificate.Location = new System.Drawing.Point(287, 73);
			this.ShowCertificate.Name = "ShowCertificate";
			this.tableLayoutPanel2.SetRowSpan(this.ShowCertificate, 2);
			this.ShowCertificate.Size = new System.Drawing.Size(94, 25);
			this.ShowCertificate.TabIndex = 8;
			this.ShowCertificate.Text = "Pokaż &certyfikat";
			this.ShowCertificate.UseVisualStyleBackColor = false;
			this.ShowCertificate.Click += new System.EventHandler(this.ShowCertificate_Click);
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(3, 424);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(40, 13);
			this.label1.TabIndex = 11;
			this.label1.Text = "Status:";
			// 
			// txtStatus
			// 
			this.txtStatus.BackColor = System.Drawing.SystemColors.Window;
			this.tableLayoutPanel1.SetColumnSpan(this.txtStatus, 2);
			this.txtStatus.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtStatus.Location = new System.Drawing.Point(3, 440);
			this.txtStatus.Multiline = true;
			this.txtStatus.Name = "txtStatus";
			this.txtStatus.ReadOnly = true;
			this.txtStatus.Size = new System.Drawing.Size(390, 35);
			this.txtStatus.TabIndex = 12;
			// 
			// lCreatedTime
			// 
			this.lCreatedTime.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lCreatedTime.AutoSize = true;
			this.lCreatedTime.Location = new System.Drawing.Point(3, 96);
			this.lCreatedTime.Name = "lCreatedTime";
			this.lCreatedTime.Size = new System.Drawing.Size(87, 13);
			this.lCreatedTime.TabIndex = 5;
			this.lCreatedTime.Text = "Data utworzenia:";
			// 
			// txtCreatedTime
			// 
			this.txtCreatedTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.txtCreatedTime.BackColor = System.Drawing.SystemColors.Window;
			this.txtCreatedTime.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtCreatedTime.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.iDeclarationBindingSource, "CreatedTime", true));
			this.txtCreatedTime.Location = new System.Drawing.Point(119, 96);
			this.txtCreatedTime.Name = "txtCreatedTime";
			this.txtCreatedTime.ReadOnly = true;
			this.txtCreatedTime.Size = new System.Drawing.Size(274, 13);
			this.txtCreatedTime.TabIndex = 6;
			// 
			// lModule
			// 
			this.lModule.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lModule.AutoSize = true;
			this.lModule.Location = new System.Drawing.Point(3, 71);
			this.lModule.Name = "lModule";
			this.lModule.Size = new System.Drawing.Size(41, 13);
			this.lModule.TabIndex = 3;
			this.lModule.Text = "Moduł:";
			// 
			// lRepository
			// 
			this.lRepository.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lRepository.AutoSize = true;
			this.lRepository.Location = new System.Drawing.Point(3, 46);
			this.lRepository.Name = "lRepository";
			this.lRepository.Size = new System.Drawing.Size(34, 13);
			this.lRepository.TabIndex = 1;
			this.lRepository.Text = "Zbiór:";
			// 
			// txtModule
			// 
			this.txtModule.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.txtModule.BackColor = System.Drawing.SystemColors.Window;
			this.txtModule.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtModule.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.iDeclarationBindingSource, "Module", true));
			this.txtModule.Location = new System.Drawing.Point(119, 71);
			this.txtModule.Name = "txtModule";
			this.txtModule.ReadOnly = true;
			this.txtModule.Size = new System.Drawing.Size(274, 13);
			this.txtModule.TabIndex = 4;
			// 
			// txtRepository
			// 
			this.txtRepository.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.txtRepository.BackColor = System.Drawing.SystemColors.Window;
			this.txtRepository.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtRepository.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.iDeclarationBindingSource, "Repository", true));
			this.txtRepository.Location = new System.Drawing.Point(119, 46);
			this.txtRepository.Name = "txtRepository";
			this.txtRepository.ReadOnly = true;
			this.txtRepository.Size = new System.Drawing.Size(274, 13);
			this.txtRepository.TabIndex = 2;
			// 
			// checkSigned
			// 
			this.checkSigned.AutoSize = true;
			this.checkSigned.Checked = false;
			this.tableLayoutPanel1.SetColumnSpan(this.checkSigned, 2);
			this.checkSigned.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.iDeclarationBindingSource, "Signed", true));
			this.checkSigned.FlatAppearance.BorderSize = 0;
			this.checkSigned.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.checkSigned.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.checkSigned.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.checkSigned.ImageIndex = 0;
			this.checkSigned.Location = new System.Drawing.Point(2, 117);
			this.checkSigned.Margin = new System.Windows.Forms.Padding(2);
			this.checkSigned.Name = "checkSigned";
			this.checkSigned.NoneUncheckedImage = true;
			this.checkSigned.ReadOnly = true;
			this.checkSigned.Size = new System.Drawing.Size(185, 21);
			this.checkSigned.TabIndex = 13;
			this.checkSigned.Text = "DEKLARACJA NIEPODPISANA";
			this.checkSigned.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.checkSigned.UseVisualStyleBackColor = true;
			// 
			// checkSent
			// 
			this.checkSent.AutoSize = true;
			this.checkSent.Checked = false;
			this.tableLayoutPanel1.SetColumnSpan(this.checkSent, 2);
			this.checkSent.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.iDeclarationBindingSource, "Sent", true));
			this.checkSent.FlatAppearance.BorderSize = 0;
			this.checkSent.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.checkSent.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.checkSent.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.checkSent.ImageIndex = 0;
			this.checkSent.Location = new System.Drawing.Point(2, 268);
			this.checkSent.Margin = new System.Windows.Forms.Padding(2);
			this.checkSent.Name = "checkSent";
			this.checkSent.NoneUncheckedImage = true;
			this.checkSent.ReadOnly = true;
			this.checkSent.Size = new System.Drawing.Size(177, 21);
			this.checkSent.TabIndex = 14;
			this.checkSent.Text = "DEKLARACJA NIEWYSŁANA";
			this.checkSent.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.checkSent.UseVisualStyleBackColor = true;
			// 
			// checkConfirmed
			// 
			this.checkConfirmed.AutoSize = true;
			this.checkConfirmed.Checked = false;
			this.tableLayoutPanel1.SetColumnSpan(this.checkConfirmed, 2);
			this.checkConfirmed.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.iDeclarationBindingSource, "Confirmed", true));
			this.checkConfirmed.FlatAppearance.BorderSize = 0;
			this.checkConfirmed.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.checkConfirmed.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.checkConfirmed.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.checkConfirmed.ImageIndex = 0;
			this.checkConfirmed.Location = new System.Drawing.Point(2, 394);
			this.checkConfirmed.Margin = new System.Windows.Forms.Padding(2);
			this.checkConfirmed.Name = "checkConfirmed";
			this.checkConfirmed.NoneUncheckedImage = true;
			this.checkConfirmed.ReadOnly = true;
			this.checkConfirmed.Size = new System.Drawing.Size(212, 21);
			this.checkConfirmed.TabIndex = 15;
			this.checkConfirmed.Text = "DEKLARACJA NIEPOTWIERDZONA";
			this.checkConfirmed.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.checkConfirmed.UseVisualStyleBackColor = true;
			// 
			// pageDetails
			// 
			this.pageDetails.BackColor = System.Drawing.SystemColors.Window;
			this.pageDetails.Controls.Add(this.tableLayoutPanel4);
			this.pageDetails.Location = new System.Drawing.Point(4, 22);
			this.pageDetails.Name = "pageDetails";
			this.pageDetails.Padding = new System.Windows.Forms.Padding(3);
			this.pageDetails.Size = new System.Drawing.Size(402, 484);
			this.pageDetails.TabIndex = 4;
			this.pageDetails.Text = "Szczegóły";
			// 
			// tableLayoutPanel4
			// 
			this.tableLayoutPanel4.ColumnCount = 1;
			this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel4.Controls.Add(this.groupTaxRemitter, 0, 1);
			this.tableLayoutPanel4.Controls.Add(this.groupBox3, 0, 0);
			this.tableLayoutPanel4.Controls.Add(this.groupTaxPayer, 0, 2);
			this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel4.Location = new System.Drawing.Point(3, 3);
			this.tableLayoutPanel4.Name = "tableLayoutPanel4";
			this.tableLayoutPanel4.RowCount = 4;
			this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 104F));
			this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel4.Size = new System.Drawing.Size(396, 478);
			this.tableLayoutPanel4.TabIndex = 0;
			// 
			// groupTaxRemitter
			// 
			this.groupTaxRemitter.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupTaxRemitter.Location = new System.Drawing.Point(3, 107);
			this.groupTaxRemitter.Name = "groupTaxRemitter";
			this.groupTaxRemitter.Size = new System.Drawing.Size(390, 20);
			this.groupTaxRemitter.TabIndex = 4;
			this.groupTaxRemitter.TabStop = false;
			this.groupTaxRemitter.Text = "Płatnik";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.tableLayoutPanel5);
			this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox3.Location = new System.Drawing.Point(3, 3);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(390, 98);
			this.groupBox3.TabIndex = 0;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Nagłówek deklaracji";
			// 
			// tableLayoutPanel5
			// 
			this.tableLayoutPanel5.ColumnCount = 2;
			this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel5.Controls.Add(this.txtPurpose, 1, 2);
			this.tableLayoutPanel5.Controls.Add(this.lPurpose, 0, 2);
			this.tableLayoutPanel5.Controls.Add(this.txtForPeriod, 1, 1);
			this.tableLayoutPanel5.Controls.Add(this.lForPeriod, 0, 1);
			this.tableLayoutPanel5.Controls.Add(this.lType, 0, 0);
			this.tableLayoutPanel5.Controls.Add(this.txtType, 1, 0);
			this.tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel5.Location = new System.Drawing.Point(3, 16);
			this.tableLayoutPanel5.Name = "tableLayoutPanel5";
			this.tableLayoutPanel5.RowCount = 4;
			this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel5.Size = new System.Drawing.Size(384, 79);
			this.tableLayoutPanel5.TabIndex = 0;
			// 
			// txtPurpose
			// 
			this.txtPurpose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.txtPurpose.BackColor = System.Drawing.SystemColors.Window;
			this.txtPurpose.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtPurpose.Location = new System.Drawing.Point(85, 56);
			this.txtPurpose.Name = "txtPurpose";
			this.txtPurpose.ReadOnly = true;
			this.txtPurpose.Size = new System.Drawing.Size(296, 13);
			this.txtPurpose.TabIndex = 5;
			// 
			// lPurpose
			// 
			this.lPurpose.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lPurpose.AutoSize = true;
			this.lPurpose.Location = new System.Drawing.Point(3, 56);
			this.lPurpose.Name = "lPurpose";
			this.lPurpose.Size = new System.Drawing.Size(68, 13);
			this.lPurpose.TabIndex = 4;
			this.lPurpose.Text = "Cel złożenia:";
			// 
			// txtForPeriod
			// 
			this.txtForPeriod.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.txtForPeriod.BackColor = System.Drawing.SystemColors.Window;
			this.txtForPeriod.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtForPeriod.Location = new System.Drawing.Point(85, 31);
			this.txtForPeriod.Name = "txtForPeriod";
			this.txtForPeriod.ReadOnly = true;
			this.txtForPeriod.Size = new System.Drawing.Size(296, 13);
			this.txtForPeriod.TabIndex = 3;
			// 
			// lForPeriod
			// 
			this.lForPeriod.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lForPeriod.AutoSize = true;
			this.lForPeriod.Location = new System.Drawing.Point(3, 31);
			this.lForPeriod.Name = "lForPeriod";
			this.lForPeriod.Size = new System.Drawing.Size(52, 13);
			this.lForPeriod.TabIndex = 2;
			this.lForPeriod.Text = "Za okres:";
			// 
			// lType
			// 
			this.lType.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lType.AutoSize = true;
			this.lType.Location = new System.Drawing.Point(3, 6);
			this.lType.Name = "lType";
			this.lType.Size = new System.Drawing.Size(76, 13);
			this.lType.TabIndex = 0;
			this.lType.Text = "Typ deklaracji:";
			// 
			// txtType
			// 
			this.txtType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.txtType.BackColor = System.Drawing.SystemColors.Window;
			this.txtType.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtType.Location = new System.Drawing.Point(85, 6);
			this.txtType.Name = "txtType";
			this.txtType.ReadOnly = true;
			this.txtType.Size = new System.Drawing.Size(296, 13);
			this.txtType.TabIndex = 1;
			// 
			// groupTaxPayer
			// 
			this.groupTaxPayer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupTaxPayer.Location = new System.Drawing.Point(3, 133);
			this.groupTaxPayer.Name = "groupTaxPayer";
			this.groupTaxPayer.Size = new System.Drawing.Size(390, 20);
			this.groupTaxPayer.TabIndex = 5;
			this.groupTaxPayer.TabStop = false;
			this.groupTaxPayer.Text = "Podatnik";
			// 
			// pageDeclarationXml
			// 
			this.pageDeclarationXml.Controls.Add(this.wbDeclaration);
			this.pageDeclarationXml.Location = new System.Drawing.Point(4, 22);
			this.pageDeclarationXml.Name = "pageDeclarationXml";
			this.pageDeclarationXml.Padding = new System.Windows.Forms.Padding(3);
			this.pageDeclarationXml.Size = new System.Drawing.Size(402, 484);
			this.pageDeclarationXml.TabIndex = 2;
			this.pageDeclarationXml.Text = "Deklaracja XML";
			this.pageDeclarationXml.UseVisualStyleBackColor = true;
			// 
			// wbDeclaration
			// 
			this.wbDeclaration.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wbDeclaration.IsWebBrowserContextMenuEnabled = false;
			this.wbDeclaration.Location = new System.Drawing.Point(3, 3);
			this.wbDeclaration.MinimumSize = new System.Drawing.Size(20, 20);
			this.wbDeclaration.Name = "wbDeclaration";
			this.wbDeclaration.Size = new System.Drawing.Size(396, 478);
			this.wbDeclaration.TabIndex = 0;
			// 
			// pageDeclaration
			// 
			this.pageDeclaration.Controls.Add(this.wbDeclarationXsl);
			this.pageDeclaration.Location = new System.Drawing.Point(4, 22);
			this.pageDeclaration.Name = "pageDeclaration";
			this.pageDeclaration.Padding = new System.Windows.Forms.Padding(3);
			this.pageDeclaration.Size = new System.Drawing.Size(402, 484);
			this.pageDeclaration.TabIndex = 6;
			this.pageDeclaration.Text = "Deklaracja (podgląd)";
			this.pageDeclaration.UseVisualStyleBackColor = true;
			// 
			// wbDeclarationXsl
			// 
			this.wbDeclarationXsl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wbDeclarationXsl.IsWebBrowserContextMenuEnabled = false;
			this.wbDeclarationXsl.Location = new System.Drawing.Point(3, 3);
			this.wbDeclarationXsl.MinimumSize = new System.Drawing.Size(20, 20);
			this.wbDeclarationXsl.Name = "wbDeclarationXsl";
			this.wbDeclarationXsl.Size = new System.Drawing.Size(396, 478);
			this.wbDeclarationXsl.TabIndex = 0;
			// 
			// pageUpoXml
			// 
			this.pageUpoXml.Controls.Add(this.wbUPO);
			this.pageUpoXml.Location = new System.Drawing.Point(4, 22);
			this.pageUpoXml.Name = "pageUpoXml";
			this.pageUpoXml.Padding = new System.Windows.Forms.Padding(3);
			this.pageUpoXml.Size = new System.Drawing.Size(402, 484);
			this.pageUpoXml.TabIndex = 3;
			this.pageUpoXml.Text = "UPO XML";
			this.pageUpoXml.UseVisualStyleBackColor = true;
			// 
			// wbUPO
			// 
			this.wbUPO.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wbUPO.IsWebBrowserContextMenuEnabled = false;
			this.wbUPO.Location = new System.Drawing.Point(3, 3);
			this.wbUPO.MinimumSize = new System.Drawing.Size(20, 20);
			this.wbUPO.Name = "wbUPO";
			this.wbUPO.Size = new System.Drawing.Size(396, 478);
			this.wbUPO.TabIndex = 1;
			// 
			// pageUpo
			// 
			this.pageUpo.Controls.Add(this.wbUPO1);
			this.pageUpo.Location = new System.Drawing.Point(4, 22);
			this.pageUpo.Name = "pageUpo";
			this.pageUpo.Padding = new System.Windows.Forms.Padding(3);
			this.pageUpo.Size = new System.Drawing.Size(402, 484);
			this.pageUpo.TabIndex = 5;
			this.pageUpo.Text = "UPO";
			this.pageUpo.UseVisualStyleBackColor = true;
			// 
			// wbUPO1
			// 
			this.wbUPO1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wbUPO1.IsWebBrowserContextMenuEnabled = false;
			this.wbUPO1.Location = new System.Drawing.Point(3, 3);
			this.wbUPO1.MinimumSize = new System.Drawing.Size(20, 20);
			this.wbUPO1.Name = "wbUPO1";
			this.wbUPO1.Size = new System.Drawing.Size(396, 478);
			this.wbUPO1.TabIndex = 0;
			// 
			// imageListStatus
			// 
			this.imageListStatus.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListStatus.ImageStream")));
			this.imageListStatus.TransparentColor = System.Drawing.Color.Transparent;
			this.imageListStatus.Images.SetKeyName(0, "deklaracja_czysta.png");
			this.imageListStatus.Images.SetKeyName(1, "deklaracja_status_OK zielony.png");
			this.imageListStatus.Images.SetKeyName(2, "deklaracja_status4.png");
			this.imageListStatus.Images.SetKeyName(3, "podpisana_deklaracja.png");
			this.imageListStatus.Images.SetKeyName(4, "wyslana_deklaracja.png");
			this.imageListStatus.Images.SetKeyName(5, "deklaracja_status5.png");
			this.imageListStatus.Images.SetKeyName(6, "potwierdzenie_deklaracja.png");
			this.imageListStatus.Images.SetKeyName(7, "deklaracja_status6.png");
			this.imageListStatus.Images.SetKeyName(8, "Declaration32.png");
			this.imageListStatus.Images.SetKeyName(9, "Valid32.png");
			this.imageListStatus.Images.SetKeyName(10, "Invalid32.png");
			this.imageListStatus.Images.SetKeyName(11, "Signed32.png");
			this.imageListStatus.Images.SetKeyName(12, "Sent32.png");
			this.imageListStatus.Images.SetKeyName(13, "Rejected32.png");
			this.imageListStatus.Images.SetKeyName(14, "Confirmed32.png");
			this.imageListStatus.Images.SetKeyName(15, "NoDoc32.png");
			// 
			// DeclarationControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tabControl1);
			this.MinimumSize = new System.Drawing.Size(410, 510);
			this.Name = "DeclarationControl";
			this.Size = new System.Drawing.Size(410, 510);
			this.tabControl1.ResumeLayout(false);
			this.pageMain.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.tableLayoutPanel3.ResumeLayout(false);
			this.tableLayoutPanel3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.iDeclarationBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			this.pageDetails.ResumeLayout(false);
			this.tableLayoutPanel4.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.tableLayoutPanel5.ResumeLayout(false);
			this.tableLayoutPanel5.PerformLayout();
			this.pageDeclarationXml.ResumeLayout(false);
			this.pageDeclaration.ResumeLayout(false);
			this.pageUpoXml.ResumeLayout(false);
			this.pageUpo.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage pageMain;
		private System.Windows.Forms.TabPage pageDeclarationXml;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label lModule;
		private System.Windows.Forms.TextBox txtModule;
		private System.Windows.Forms.TextBox txtRepository;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
		private System.Windows.Forms.Label lSubject;
		private System.Windows.Forms.Label lIssuer;
		private System.Windows.Forms.Label lValidFrom;
		private System.Windows.Forms.Label lValidTo;
		private System.Windows.Forms.TextBox txtSubject;
		private System.Windows.Forms.TextBox txtIssuer;
		private System.Windows.Forms.TextBox txtValidTo;
		private System.Windows.Forms.TextBox txtNotBefore;
		private System.Windows.Forms.Button ShowCertificate;
		private System.Windows.Forms.Label lCreatedTime;
		private System.Windows.Forms.TextBox txtCreatedTime;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
		private System.Windows.Forms.Label lSentDate;
		private System.Windows.Forms.Label lNrRef;
		private System.Windows.Forms.Label lReceiveDate;
		private System.Windows.Forms.TextBox txtSentDate;
		private System.Windows.Forms.TextBox txtRefId;
		private System.Windows.Forms.TextBox textBox4;
		private System.Windows.Forms.TabPage pageUpoXml;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.WebBrowser wbDeclaration;
		private System.Windows.Forms.WebBrowser wbUPO;
		private System.Windows.Forms.TextBox txtStatus;
		private System.Windows.Forms.BindingSource iDeclarationBindingSource;
		private System.Windows.Forms.TabPage pageDetails;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
		private System.Windows.Forms.Label lRepository;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
		private System.Windows.Forms.Label lType;
		private System.Windows.Forms.TextBox txtPurpose;
		private System.Windows.Forms.Label lPurpose;
		private System.Windows.Forms.TextBox txtForPeriod;
		private System.Windows.Forms.Label lForPeriod;
		private System.Windows.Forms.TextBox txtType;
		private System.Windows.Forms.GroupBox groupTaxRemitter;
		private System.Windows.Forms.GroupBox groupTaxPayer;
		private System.Windows.Forms.ImageList imageListStatus;
		private System.Windows.Forms.TabPage pageUpo;
		private System.Windows.Forms.WebBrowser wbUPO1;
		private CheckBoxImage checkSigned;
		private CheckBoxImage checkSent;
		private CheckBoxImage checkConfirmed;
		private System.Windows.Forms.TabPage pageDeclaration;
		private System.Windows.Forms.WebBrowser wbDeclarationXsl;
	}
}
