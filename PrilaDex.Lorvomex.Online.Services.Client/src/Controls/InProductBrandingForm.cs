/*
 * Shows a list of communications one at a time in an embedded web browser, with previous and next
 * buttons and a position label beneath it. The constructor sizes the form to half the screen and
 * loads the first item. Each button click moves the index and calls Navigate, which refreshes the
 * buttons and label and then loads the current item's Hyperlink. When the browser finishes
 * navigating, the URL it landed on is matched back to a communication. The first time each one is
 * seen, a display record is sent through NetworkHelper.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web;
using System.Windows.Forms;
using System.Linq;
using System.Drawing;
using PrilaDex.Lorvomex.Online.Services.Client.DTO;
using PrilaDex.Lorvomex.Online.Services.Client.Helpers;

namespace PrilaDex.Lorvomex.Online.Services.Client.Controls
{
	public class InProductBrandingForm : Form
	{
		#region Properties
		public List<CommunicationToShow>	Communications	{ get; set; }
		#endregion

		#region Fields
		/// <summary>
		/// Communications already reported as displayed, so each is sent at most once for the life
		/// of this form.
		/// </summary>
		private List<CommunicationToShow>	displayedCommunications;
		/// <summary>
		/// Zero-based position in Communications of the item now shown; the click handlers keep it
		/// within 0..Count-1.
		/// </summary>
		private int							currentCommunicationIndex;
		#endregion

		#region Designer Fields
		private System.ComponentModel.IContainer	components;
		private WebBrowser							webBrowser1;
		private Panel								panel1;
		private Button								buttonPrev;
		private Button								buttonNext;
		private Label								label1;
		#endregion

		#region Constructor & Methods
		public InProductBrandingForm(List<CommunicationToShow> communications)
		{
			// Communications must be non-null and hold at least one item, because Navigate below
			// reads index 0.
			displayedCommunications	=	new List<CommunicationToShow>();
			Communications			=	communications;

			InitializeComponent();

			// Half of the primary screen's working area in each direction; for example, 1920x1040
			// gives a 960x520 form.
			this.Width				=	(int)(Screen.PrimaryScreen.WorkingArea.Width * 0.5);
			this.Height				=	(int)(Screen.PrimaryScreen.WorkingArea.Height * 0.5);
			this.MinimumSize		=	this.MinimumSize =
										new Size((int)(Screen.PrimaryScreen.WorkingArea.Width * 0.5),
												 (int)(Screen.PrimaryScreen.WorkingArea.Height * 0.5));
			this.StartPosition		=	FormStartPosition.CenterScreen;

			Navigate();
		}

		private void Navigate()
		{
			PrepareButons();
			this.webBrowser1.Navigate(Communications[currentCommunicationIndex].Hyperlink);
		}

		/// <summary>
		/// With a single item the button panel is removed and the browser grows by the panel's
		/// height, so no navigation is offered. Otherwise the button pointing past either end of
		/// the list is disabled. The label shows a 1-based position, for example "2 / 5".
		/// </summary>
		private void PrepareButons()
		{
			this.label1.Text		=	String.Format("{0} / {1}", (currentCommunicationIndex + 1), Communications.Count);
			if(Communications.Count == 1)
			{
				this.Controls.Remove(panel1);
				this.Height			-=	panel1.Height;
				this.webBrowser1.Height += panel1.Height;
				return;
			}

			if(currentCommunicationIndex == 0)
			{
				this.buttonPrev.Enabled	=	false;
				this.buttonNext.Enabled	=	true;
			}
			else
			if(Communications.Count - 1 == currentCommunicationIndex)
			{
				this.buttonNext.Enabled	=	false;
				this.buttonPrev.Enabled	=	true;
			}
			else
			{
				this.buttonNext.Enabled	=	true;
				this.buttonPrev.Enabled	=	true;
			}

		}
		#endregion

		#region Events
		private void buttonPrev_Click(object sender, EventArgs e)
		{
			if((currentCommunicationIndex - 1) >= 0)
			{
				currentCommunicationIndex--;
				Navigate();
			}
		}

		private void buttonNext_Click(object sender, EventArgs e)
		{
			if((Communications.Count - 1) >= (currentCommunicationIndex + 1))
			{
				currentCommunicationIndex++;
				Navigate();
			}
		}

		/// <summary>
		/// Both sides go through UrlDecode and then UnescapeDataString, so escaped and unescaped
		/// forms of the same address compare equal. A landed URL that matches no Hyperlink is
		/// ignored, and only the first match is used.
		/// </summary>
		private void webBrowser1_Navigated(object sender, WebBrowserNavigatedEventArgs e)
		{
			CommunicationToShow message = 
				Communications
					.Where(x => Uri.UnescapeDataString(	HttpUtility.UrlDecode(x.Hyperlink)	) == 
								Uri.UnescapeDataString(	HttpUtility.UrlDecode(e.Url.AbsoluteUri)	)
					)
					.FirstOrDefault();

			if(message != null)
			{
				// Contains uses the item type's equality, so a communication navigated to again is
				// not reported twice.
				if(!displayedCommunications.Contains(message))
				{
					displayedCommunications.Add(message);
					var info = new CommunicationDisplayInfo(message.CommunicationId, Helper.GetHash());
					NetworkHelper.SendCommunicationDisplayInfo(info);
				}
			}
		}

		private void webBrowser1_Navigating(object sender, WebBrowserNavigatingEventArgs e)
		{
			
		}

		private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
			// Runs after each page load, so the window caption follows the title of the page now
			// shown.
			this.Text					=	webBrowser1.Document.Title;
		}

		/// <summary>
		/// Shared by both buttons. An enabled button becomes solid blue with no border; a disabled
		/// one becomes white with grey text and a one-pixel border.
		/// </summary>
		private void button_EnabledChanged(object sender, EventArgs e)
		{
			Button button				=	sender as Button;

			button.ForeColor			=	button.Enabled == true ? Color.Red		: Color.Blue;
			button.BackColor			=	Color.AliceBlue;

			if(button.Enabled)
			{
				button.FlatAppearance.BorderSize	=	0;
				button.BackColor		=	Color.FromArgb(37, 91, 199);
				button.ForeColor		=	Color.FromArgb(37, 91, 199);
			}
			else
			{
				button.FlatAppearance.BorderSize	=	1;
				button.BackColor		= Color.White;
				button.ForeColor		= Color.FromArgb(203, 203, 201);
			}
		}
		#endregion

		#region Clean up
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Designer Code
		private void InitializeComponent()
		{
			webBrowser1 = new WebBrowser();
			panel1 = new Panel();
			label1 = new Label();
			buttonPrev = new Button();
			buttonNext = new Button();
			panel1.SuspendLayout();
			SuspendLayout();
			// 
			// webBrowser1
			// 
			webBrowser1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			webBrowser1.Location = new Point(0, 0);
			webBrowser1.MinimumSize = new Size(20, 20);
			webBrowser1.Name = "webBrowser1";
			webBrowser1.ScriptErrorsSuppressed = true;
			webBrowser1.Size = new Size(680, 370);
			webBrowser1.TabIndex = 0;
			webBrowser1.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(webBrowser1_DocumentCompleted);
			webBrowser1.Navigated += new WebBrowserNavigatedEventHandler(webBrowser1_Navigated);
			webBrowser1.Navigating += new WebBrowserNavigatingEventHandler(webBrowser1_Navigating);
			// 
			// panel1
			// 
			panel1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			panel1.Controls.Add(label1);
			panel1.Controls.Add(buttonPrev);
			panel1.Controls.Add(buttonNext);
			panel1.Location = new Point(0, 370);
			panel1.Name = "panel1";
			panel1.Size = new Size(680, 50);
			panel1.TabIndex = 4;
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new Point(12, 19);
			label1.Name = "label1";
			label1.Size = new Size(35, 13);
			label1.TabIndex = 3;
			label1.Text = "";
			// 
			// buttonPrev
			// 
			buttonPrev.Anchor = AnchorStyles.Top;
			buttonPrev.BackColor = Color.FromArgb(37, 91, 199);
			buttonPrev.FlatAppearance.BorderSize = 0;
			buttonPrev.FlatStyle = FlatStyle.Flat;
			buttonPrev.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
			buttonPrev.ForeColor = Color.FromArgb(37, 91, 199);
			buttonPrev.Image = SosServiceResource.icon_prev;
			buttonPrev.Location = new Point(217, 13);
			buttonPrev.Name = "buttonPrev";
			buttonPrev.Size = new Size(100, 25);
			buttonPrev.TabIndex = 1;
			buttonPrev.UseVisualStyleBackColor = false;
			buttonPrev.EnabledChanged += new EventHandler(button_EnabledChanged);
			buttonPrev.Click += new EventHandler(buttonPrev_Click);
			// 
			// buttonNext
			// 
			buttonNext.Anchor = AnchorStyles.Top;
			buttonNext.BackColor = Color.FromArgb(37, 91, 199);
			buttonNext.FlatAppearance.BorderSize = 0;
			buttonNext.FlatStyle = FlatStyle.Flat;
			buttonNext.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
			buttonNext.ForeColor = Color.FromArgb(37, 91, 199);
			buttonNext.Image = SosServiceResource.icon_next;
			buttonNext.Location = new Point(360, 13);
			buttonNext.Name = "buttonNext";
			buttonNext.Size = new Size(100, 25);
			buttonNext.TabIndex = 2;
			buttonNext.UseVisualStyleBackColor = false;
			buttonNext.EnabledChanged += new EventHandler(button_EnabledChanged);
			buttonNext.Click += new EventHandler(buttonNext_Click);
			// 
			// InProductBrandingForm
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(680, 421);
			Controls.Add(panel1);
			Controls.Add(webBrowser1);
			Name = "InProductBrandingForm";
			ShowIcon = false;
			Text = "Informacje od Lorvomex";
			TopMost = true;
			panel1.ResumeLayout(false);
			panel1.PerformLayout();
			ResumeLayout(false);
		}
		#endregion
	}
}
