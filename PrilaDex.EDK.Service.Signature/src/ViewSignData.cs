/*
 * Shows XML data to be signed in a two-pane user control: the top pane is a web browser that
 * renders the document through a stylesheet, and the bottom pane is a read-only text box with the
 * raw text. Everything is driven by setting DataToView, which loads the stream into an
 * XmlDocument, fills the text box and then runs the transformation. The control passes itself to
 * the stylesheet as an extension object so the stylesheet can read its path. The browser's
 * Navigating handler turns links that carry a fragment into shell launches.
 */
namespace PrilaDex.EDK.Service.Signature
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.XPath;
    using System.Xml.Xsl;

    public class ViewSignData : System.Windows.Forms.UserControl
    {
        #region DESIGNER
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.WebBrowser webBrowser;
        private System.Windows.Forms.TextBox textBoxSignData;
        #endregion
        private XmlDocument xmlDokument;
        private System.IO.Stream dataToSign;

        #region VARIABLES
        private String strFilePath = String.Empty;
        #endregion

        #region METHODS
        public ViewSignData()
        {

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// The stream must be seekable and non-null. It is rewound before Load in case the caller
        /// already read from it, and rewound again afterwards because Load leaves it at the end.
        /// Malformed XML makes Load throw out of the setter before the text box changes.
        /// </summary>
        public System.IO.Stream DataToView
        {
            set
            {
                dataToSign = value;
                dataToSign.Seek(0, SeekOrigin.Begin);
                xmlDokument = new XmlDocument();
                xmlDokument.Load(dataToSign);
                dataToSign.Seek(0, SeekOrigin.Begin);
                // The reader is not disposed, so the stream stays open and remains the caller's to
                // close.
                var sr = new StreamReader(dataToSign, Encoding.UTF8);
                this.textBoxSignData.Text = sr.ReadToEnd();
                this.InitializeHeadBrowser();
            }
        }

        public string Path { get => strFilePath; set => strFilePath = value; }

        /// <summary>
        /// This is public so the stylesheet can call it through the urn:file-path extension object;
        /// for a Path of C:\in\decl.xml, FileName gives decl.
        /// </summary>
        public string FilePath()
        {
            return Path;
        }
        public string FileName()
        {
            return System.IO.Path.GetFileNameWithoutExtension(Path);
        }

        private void InitializeHeadBrowser()
        {
            try
            {
                //Create objects for transformation
                XmlReader xslFile = XmlReader.Create(new System.IO.StringReader(Resource.XslFile));
                var xslTransform = new XslCompiledTransform();
                MemoryStream ms = new MemoryStream();

                XPathNavigator nav = this.xmlDokument.CreateNavigator();

                XsltArgumentList args = new XsltArgumentList();
                args.AddExtensionObject("urn:file-path", this);
                //Load stylesheet file and execute transformation
                xslTransform.Load(xslFile);
                // The output goes to an in-memory stream, which is rewound next so the browser
                // reads it from the start.
                xslTransform.Transform(nav, args, ms);
                ms.Seek(0, SeekOrigin.Begin);

                this.webBrowser.DocumentStream = ms;
            }
            catch (Exception e)
            {
                // A bad stylesheet or a failed transform only shows a message, and the browser
                // keeps its previous content.
                MessageBox.Show(e.Message);
            }
        }

        private void webBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            // A URL with exactly one '#' is treated as a launch request: navigation is cancelled
            // and the text after '#' is started through the shell, so about:blank#report.pdf opens
            // report.pdf with its associated program. URLs with no '#' or with several navigate
            // normally.
            string[] strData = e.Url.OriginalString.Split('#');

            if (strData != null && strData.Length == 2)
            {
                e.Cancel = true;
                try
                {
                    System.Diagnostics.Process p = new System.Diagnostics.Process();
                    p.StartInfo.FileName = strData[1];
                    p.StartInfo.UseShellExecute = true;
                    p.Start();
                    return;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }

        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is released here; this control never disposes the stream
            // set through DataToView.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            this.textBoxSignData = new System.Windows.Forms.TextBox();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxSignData
            // 
            this.textBoxSignData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxSignData.Location = new System.Drawing.Point(0, 0);
            this.textBoxSignData.Multiline = true;
            this.textBoxSignData.Name = "textBoxSignData";
            this.textBoxSignData.ReadOnly = true;
            this.textBoxSignData.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxSignData.Size = new System.Drawing.Size(612, 124);
            this.textBoxSignData.TabIndex = 0;
            // 
            // toolStripContainer1
            // 
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.splitContainer1);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(612, 316);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Size = new System.Drawing.Size(612, 341);
            this.toolStripContainer1.TabIndex = 0;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.webBrowser);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.textBoxSignData);
            this.splitContainer1.Size = new System.Drawing.Size(612, 316);
            this.splitContainer1.SplitterDistance = 188;
            this.splitContainer1.TabIndex = 0;
            // 
            // webBrowser
            // 
            this.webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser.Location = new System.Drawing.Point(0, 0);
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.Size = new System.Drawing.Size(612, 188);
            this.webBrowser.TabIndex = 0;
            this.webBrowser.WebBrowserShortcutsEnabled = false;
            this.webBrowser.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.webBrowser_Navigating); 
            
            // 
            // ViewSignData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStripContainer1);
            this.Name = "ViewSignData";
            this.Size = new System.Drawing.Size(612, 341);
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
