namespace PrilaDex.eDeklaracje.UI
{
    partial class DeclarationsListControl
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeclarationsListControl));
            this.imageListStatuses = new System.Windows.Forms.ImageList(this.components);
            this.listView = new SortedListView();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.colRepository = new System.Windows.Forms.ColumnHeader();
            this.colModule = new System.Windows.Forms.ColumnHeader();
            this.colType = new System.Windows.Forms.ColumnHeader();
            this.colForPeriod = new System.Windows.Forms.ColumnHeader();
            this.colPurpose = new System.Windows.Forms.ColumnHeader();
            this.colTaxPayerName = new System.Windows.Forms.ColumnHeader();
            this.colTaxPayerNIP = new System.Windows.Forms.ColumnHeader();
            this.colSigned = new System.Windows.Forms.ColumnHeader();
            this.colSent = new System.Windows.Forms.ColumnHeader();
            this.colSentWhen = new System.Windows.Forms.ColumnHeader();
            this.colConfirmed = new System.Windows.Forms.ColumnHeader();
            this.colStatus = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // imageListStatuses
            // 
            this.imageListStatuses.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListStatuses.ImageStream")));
            this.imageListStatuses.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListStatuses.Images.SetKeyName(0, "Validate16.png");
            this.imageListStatuses.Images.SetKeyName(1, "podpisana_status.png");
            this.imageListStatuses.Images.SetKeyName(2, "wysłana_status.png");
            this.imageListStatuses.Images.SetKeyName(3, "potwierdzenie_status.png");
            this.imageListStatuses.Images.SetKeyName(4, "Error.png");
            this.imageListStatuses.Images.SetKeyName(5, "Warning.png");
            this.imageListStatuses.Images.SetKeyName(6, "NoDoc.png");
            this.imageListStatuses.Images.SetKeyName(7, "Validate.png");
            this.imageListStatuses.Images.SetKeyName(8, "Signed.png");
            this.imageListStatuses.Images.SetKeyName(9, "Send.png");
            this.imageListStatuses.Images.SetKeyName(10, "Confirm.png");
            // 
            // listView
            // 
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colName,
            this.colRepository,
            this.colModule,
            this.colType,
            this.colForPeriod,
            this.colPurpose,
            this.colTaxPayerName,
            this.colTaxPayerNIP,
            this.colSigned,
            this.colSent,
            this.colSentWhen,
            this.colConfirmed,
            this.colStatus});
            this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView.FullRowSelect = true;
            this.listView.HideSelection = false;
            this.listView.Location = new System.Drawing.Point(0, 0);
            this.listView.Name = "listView";
            this.listView.ShowItemToolTips = true;
            this.listView.Size = new System.Drawing.Size(413, 112);
            this.listView.SmallImageList = this.imageListStatuses;
            this.listView.SortColumn = 0;
            this.listView.SortColumnOrder = System.Windows.Forms.SortOrder.None;
            this.listView.SortedColumns = true;
            this.listView.TabIndex = 0;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.Details;
            // 
            // colName
            // 
            this.colName.Text = "Nazwa deklaracji";
            this.colName.Width = 150;
            // 
            // colRepository
            // 
            this.colRepository.Text = "Zbiór";
            this.colRepository.Width = 100;
            // 
            // colModule
            // 
            this.colModule.Text = "Moduł";
            // 
            // colType
            // 
            this.colType.Text = "Rodzaj";
            // 
            // colForPeriod
            // 
            this.colForPeriod.Text = "Za okres";
            // 
            // colPurpose
            // 
            this.colPurpose.Text = "Cel";
            // 
            // colTaxPayerName
            // 
            this.colTaxPayerName.Text = "Nazwa płatnika/podatnika";
            this.colTaxPayerName.Width = 150;
            // 
            // colTaxPayerNIP
            // 
            this.colTaxPayerNIP.Text = "NIP";
            this.colTaxPayerNIP.Width = 80;
            // 
            // colSigned
            // 
            this.colSigned.Text = "Podpisana";
            this.colSigned.Width = 70;
            // 
            // colSent
            // 
            this.colSent.Text = "Wysłana";
            this.colSent.Width = 70;
            // 
            // colSentWhen
            // 
            this.colSentWhen.Text = "Kiedy wysłana";
            this.colSentWhen.Width = 100;
            // 
            // colConfirmed
            // 
            this.colConfirmed.Text = "Potwierdzona";
            this.colConfirmed.Width = 80;
            // 
            // colStatus
            // 
            this.colStatus.Text = "Status";
            this.colStatus.Width = 80;
            // 
            // DeclarationsListControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listView);
            this.Name = "DeclarationsListControl";
            this.Size = new System.Drawing.Size(413, 112);
            this.ResumeLayout(false);
        }

        private SortedListView listView;
        private System.Windows.Forms.ColumnHeader colName;
        private System.Windows.Forms.ColumnHeader colType;
        private System.Windows.Forms.ColumnHeader colSigned;
        private System.Windows.Forms.ColumnHeader colSent;
        private System.Windows.Forms.ColumnHeader colSentWhen;
        private System.Windows.Forms.ColumnHeader colConfirmed;
        private System.Windows.Forms.ColumnHeader colRepository;
        private System.Windows.Forms.ColumnHeader colModule;
        private System.Windows.Forms.ColumnHeader colPurpose;
        private System.Windows.Forms.ColumnHeader colForPeriod;
        private System.Windows.Forms.ColumnHeader colTaxPayerName;
        private System.Windows.Forms.ColumnHeader colTaxPayerNIP;
        private System.Windows.Forms.ImageList imageListStatuses;
        private System.Windows.Forms.ColumnHeader colStatus;
    }
}
