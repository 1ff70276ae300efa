using Microsoft.Web.WebView2.WinForms;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PrilaDex.Lorvomex.Online.Services.Client.Controls
{
    partial class InProductBrandingForm2
    {
        private IContainer components = null;

        private Panel panel1;
        private Button buttonPrev;
        private Button buttonNext;
        private Label label1;
        private WebView2 webView21;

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
            this.panel1 = new Panel();
            this.label1 = new Label();
            this.buttonPrev = new Button();
            this.buttonNext = new Button();
            this.webView21 = new WebView2();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)(this.webView21)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right));
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.buttonPrev);
            this.panel1.Controls.Add(this.buttonNext);
            this.panel1.Location = new Point(0, 370);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(680, 50);
            this.panel1.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 19);
            this.label1.Name = "label1";
            this.label1.Size = new Size(35, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "";
            // 
            // buttonPrev
            // 
            this.buttonPrev.Anchor = AnchorStyles.Top;
            this.buttonPrev.BackColor = Color.FromArgb(37, 91, 199);
            this.buttonPrev.FlatAppearance.BorderSize = 0;
            this.buttonPrev.FlatStyle = FlatStyle.Flat;
            this.buttonPrev.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.buttonPrev.ForeColor = Color.FromArgb(37, 91, 199);
            this.buttonPrev.Image = SosServiceResource.icon_prev;
            this.buttonPrev.Location = new Point(217, 13);
            this.buttonPrev.Name = "buttonPrev";
            this.buttonPrev.Size = new Size(100, 25);
            this.buttonPrev.TabIndex = 1;
            this.buttonPrev.UseVisualStyleBackColor = false;
            this.buttonPrev.EnabledChanged += new System.EventHandler(this.button_EnabledChanged);
            this.buttonPrev.Click += new System.EventHandler(this.buttonPrev_Click);
            // 
            // buttonNext
            // 
            this.buttonNext.Anchor = AnchorStyles.Top;
            this.buttonNext.BackColor = Color.FromArgb(37, 91, 199);
            this.buttonNext.FlatAppearance.BorderSize = 0;
            this.buttonNext.FlatStyle = FlatStyle.Flat;
            this.buttonNext.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.buttonNext.ForeColor = Color.FromArgb(37, 91, 199);
            this.buttonNext.Image = SosServiceResource.icon_next;
            this.buttonNext.Location = new Point(360, 13);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new Size(100, 25);
            this.buttonNext.TabIndex = 2;
            this.buttonNext.UseVisualStyleBackColor = false;
            this.buttonNext.EnabledChanged += new System.EventHandler(this.button_EnabledChanged);
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // webView21
            // 
            this.webView21.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.webView21.CreationProperties = null;
            this.webView21.DefaultBackgroundColor = Color.White;
            this.webView21.Location = new Point(0, 0);
            this.webView21.MinimumSize = new Size(20, 20);
            this.webView21.Name = "webView21";
            this.webView21.Size = new Size(680, 370);
            this.webView21.TabIndex = 0;
            this.webView21.ZoomFactor = 1D;
            this.webView21.NavigationCompleted += new System.EventHandler<Microsoft.Web.WebView2.Core.CoreWebView2NavigationCompletedEventArgs>(this.webView21_NavigationCompleted);
            // 
            // InProductBrandingForm2
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(680, 421);
            this.Controls.Add(this.webView21);
            this.Controls.Add(this.panel1);
            this.Name = "InProductBrandingForm2";
            this.ShowIcon = false;
            this.Text = "Informacje od Lorvomex";
            this.TopMost = true;
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((ISupportInitialize)(this.webView21)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
