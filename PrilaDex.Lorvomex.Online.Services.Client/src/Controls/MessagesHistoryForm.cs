/*
 * Lists communications in a grid bound straight to the caller's list and previews the focused one
 * in an embedded browser. The constructor builds the controls, binds the list and wires the focus,
 * load and closing handlers. Each change of focused row starts a short-lived thread that hands a
 * Navigate call for that row's Hyperlink back to the browser's thread. The hot-track helper exists
 * only between Load and FormClosing, and the search box above the grid uses the grid as its
 * client.
 */
using DevExpress.XtraEditors;
using PrilaDex.Lorvomex.Online.Services.Client.DTO;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid;

namespace PrilaDex.Lorvomex.Online.Services.Client.Controls
{
	/// <summary>
	/// Archive window: a searchable grid of message dates and subjects next to a browser that
	/// previews whichever row has focus.
	/// </summary>
	public class MessagesHistoryForm : XtraForm
	{
		#region Fields
		private List<CommunicationToShow>	List;
		/// <summary>
		/// Holds the most recently started navigation thread, so the next focus change can check
		/// whether it is still alive.
		/// </summary>
		private Thread						navigationThread;
		private GridHotTrackHelper			_GridHotTrackHelper;
		/// <summary>
		/// Guards the focus-change handler, so checking and replacing navigationThread happen as
		/// one step.
		/// </summary>
		private object						locker	=	new Object();
		#endregion

		#region Designer Fields
		private System.ComponentModel.IContainer								components;
		private GridControl														gridControl1;
		private GridView														gridView1;
		private GridColumn														gridColumn1;
		private GridColumn														gridColumn2;
		private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit		repositoryItemMemoEdit1;
		private WebBrowser														webBrowser1;
		private DevExpress.XtraEditors.SplitContainerControl					splitContainerControl1;
		private DevExpress.XtraEditors.SearchControl							searchControl1;
		private System.DirectoryServices.DirectorySearcher						directorySearcher1;
		private DevExpress.XtraEditors.PanelControl								panelControl1;
		private DevExpress.XtraEditors.LabelControl								labelControl1;
		#endregion

		#region Constructor
		public MessagesHistoryForm(List<CommunicationToShow> communications)
		{
			// This must run first, because the grid and view used by the next lines are created
			// here.
			InitializeComponent();
			this.List	=	communications;
			this.gridView1.FocusedRowChanged	+=	GridView1_FocusedRowChanged;
			// The grid binds to the same list instance the caller passed in.
			this.gridControl1.DataSource		=	List;
			this.Load							+=	MessagesHistoryForm_Load;
			FormClosing							+=	MessagesHistoryForm_FormClosing;
		}
		#endregion

		#region Events
		private void MessagesHistoryForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Nulling the helper after Dispose means a second FormClosing does not dispose it
			// again.
			if(_GridHotTrackHelper != null)
			{
				_GridHotTrackHelper.Dispose();
				_GridHotTrackHelper	=	null;
			}
		}

		private void MessagesHistoryForm_Load(object sender, EventArgs e)
		{
			// Created on Load. Its hot-track colour (164, 218, 255) is the same as the designer's
			// focused-row BackColor.
			_GridHotTrackHelper	=	new GridHotTrackHelper(gridView1, Color.FromArgb(164, 218, 255), GridHotTrackMode.Row);
		}

		private void Worker_DoWork(object sender, DoWorkEventArgs e)
		{
			string url	=	e.Argument as string;
			if(webBrowser1.IsBusy)
			{
				this.webBrowser1.Stop();
			}
			this.webBrowser1.Navigate(url);
		}

		/// <summary>
		/// Each focus change navigates the browser to that row's Hyperlink. The worker thread only
		/// posts the navigation with BeginInvoke, so the WebBrowser itself is driven on its own UI
		/// thread.
		/// </summary>
		private void GridView1_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
		{
			lock(locker)
			{
				GridView	view	=	sender as GridView;
				// Only data-row handles carry a CommunicationToShow. Other handles, and rows that
				// cast to null, leave the preview unchanged.
				if(view.IsDataRow(e.FocusedRowHandle))
				{
					CommunicationToShow	comm	=	view.GetRow(e.FocusedRowHandle) as CommunicationToShow;
					if(comm == null)
						return;
					// A thread still alive from an earlier focus change is aborted before the new
					// one starts.
					if(navigationThread != null && navigationThread.IsAlive)
					{
						navigationThread.Abort();
					}
					// The thread's body only queues the navigation and then ends. The captured
					// comm keeps the row chosen at this focus change even if focus moves on before
					// Navigate runs.
					navigationThread	=	new Thread(
						()=>
						{
							// BeginInvoke queues the Navigate call on the browser's thread and
							// returns without waiting for it.
							webBrowser1.BeginInvoke(
								new Action(
									()	=>	{ webBrowser1.Navigate(comm.Hyperlink); }
								)
							);
						}
					);
					navigationThread.Start();
				}
			}
		}
		#endregion

		#region Clean up
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here. The hot-track helper is released in
			// FormClosing.
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Designer Code
		/// <summary>
		/// Designer layout: the grid sits on the left below the search box and a thin spacer label,
		/// and the browser fills a panel on the right. The grid is read-only, has no headers and
		/// keeps its date column fixed at 70 pixels.
		/// </summary>
		private void InitializeComponent()
        {
            gridControl1 = new GridControl();
            gridView1 = new GridView();
            gridColumn1 = new GridColumn();
            gridColumn2 = new GridColumn();
            repositoryItemMemoEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            webBrowser1 = new WebBrowser();
            splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            labelControl1 = new DevExpress.XtraEditors.LabelControl();
            searchControl1 = new DevExpress.XtraEditors.SearchControl();
            panelControl1 = new DevExpress.XtraEditors.PanelControl();
            directorySearcher1 = new System.DirectoryServices.DirectorySearcher();
            ((System.ComponentModel.ISupportInitialize)gridControl1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridView1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemMemoEdit1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)splitContainerControl1).BeginInit();
            splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)searchControl1.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)panelControl1).BeginInit();
            panelControl1.SuspendLayout();
            SuspendLayout();
            // 
            // gridControl1
            // 
            gridControl1.Dock = DockStyle.Fill;
            gridControl1.Location = new Point(0, 26);
            gridControl1.MainView = gridView1;
            gridControl1.Name = "gridControl1";
            gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { repositoryItemMemoEdit1 });
            gridControl1.Size = new Size(223, 389);
            gridControl1.TabIndex = 0;
            gridControl1.ViewCollection.AddRange(new BaseView[] { gridView1 });
            // 
            // gridView1
            // 
            gridView1.Appearance.FocusedRow.BackColor = Color.FromArgb(164, 218, 255);
            gridView1.Appearance.FocusedRow.Options.UseBackColor = true;
            gridView1.Appearance.OddRow.BackColor = Color.FromArgb(230, 232, 236);
            gridView1.Appearance.OddRow.Options.UseBackColor = true;
            gridView1.Columns.AddRange(new GridColumn[] { gridColumn1, gridColumn2 });
            gridView1.GridControl = gridControl1;
            gridView1.Name = "gridView1";
            gridView1.OptionsBehavior.Editable = false;
            gridView1.OptionsCustomization.AllowColumnMoving = false;
            gridView1.OptionsCustomization.AllowColumnResizing = false;
            gridView1.OptionsCustomization.AllowFilter = false;
            gridView1.OptionsCustomization.AllowGroup = false;
            gridView1.OptionsCustomization.AllowQuickHideColumns = false;
            gridView1.OptionsFind.FindDelay = 500;
            gridView1.OptionsFind.FindNullPrompt = "Szukaj...";
            gridView1.OptionsFind.ShowClearButton = false;
            gridView1.OptionsFind.ShowCloseButton = false;
            gridView1.OptionsFind.ShowFindButton = false;
            gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
            gridView1.OptionsSelection.EnableAppearanceHideSelection = false;
            gridView1.OptionsView.EnableAppearanceOddRow = true;
            gridView1.OptionsView.ShowColumnHeaders = false;
            gridView1.OptionsView.ShowDetailButtons = false;
            gridView1.OptionsView.ShowGroupPanel = false;
            gridView1.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            gridView1.OptionsView.ShowIndicator = false;
            gridView1.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            gridView1.RowHeight = 25;
            // 
            // gridColumn1
            // 
            gridColumn1.AppearanceCell.Options.UseTextOptions = true;
            gridColumn1.AppearanceCell.TextOptions.VAlignment = VertAlignment.Center;
            gridColumn1.Caption = "colDate";
            gridColumn1.FieldName = "StartDate";
            gridColumn1.MaxWidth = 70;
            gridColumn1.MinWidth = 70;
            gridColumn1.Name = "gridColumn1";
            gridColumn1.OptionsColumn.AllowFocus = false;
            gridColumn1.Visible = true;
            gridColumn1.VisibleIndex = 0;
            gridColumn1.Width = 70;
            // 
            // gridColumn2
            // 
            gridColumn2.AppearanceCell.Options.UseTextOptions = true;
            gridColumn2.AppearanceCell.TextOptions.WordWrap = WordWrap.NoWrap;
            gridColumn2.Caption = "colSubject";
            gridColumn2.FieldName = "Subject";
            gridColumn2.Name = "gridColumn2";
            gridColumn2.OptionsColumn.AllowFocus = false;
            gridColumn2.Visible = true;
            gridColumn2.VisibleIndex = 1;
            gridColumn2.Width = 486;
            // 
            // repositoryItemMemoEdit1
            // 
            repositoryItemMemoEdit1.Appearance.Options.UseTextOptions = true;
            repositoryItemMemoEdit1.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            repositoryItemMemoEdit1.Name = "repositoryItemMemoEdit1";
            // 
            // webBrowser1
            // 
            webBrowser1.Dock = DockStyle.Fill;
            webBrowser1.Location = new Point(2, 2);
            webBrowser1.MinimumSize = new Size(20, 20);
            webBrowser1.Name = "webBrowser1";
            webBrowser1.ScriptErrorsSuppressed = true;
            webBrowser1.Size = new Size(756, 411);
            webBrowser1.TabIndex = 1;
            // 
            // splitContainerControl1
            // 
            splitContainerControl1.Dock = DockStyle.Fill;
            splitContainerControl1.Location = new Point(0, 0);
            splitContainerControl1.Name = "splitContainerControl1";
            splitContainerControl1.Padding = new System.Windows.Forms.Padding(10);
            // 
            // splitContainerControl1.Panel1
            // 
            splitContainerControl1.Panel1.Controls.Add(gridControl1);
            splitContainerControl1.Panel1.Controls.Add(labelControl1);
            splitContainerControl1.Panel1.Controls.Add(searchControl1);
            splitContainerControl1.Panel1.MinSize = 150;
            splitContainerControl1.Panel1.Text = "Panel1";
            // 
            // splitContainerControl1.Panel2
            // 
            splitContainerControl1.Panel2.Controls.Add(panelControl1);
            splitContainerControl1.Panel2.Text = "Panel2";
            splitContainerControl1.Size = new Size(1008, 435);
            splitContainerControl1.SplitterPosition = 223;
            splitContainerControl1.TabIndex = 2;
            splitContainerControl1.Text = "splitContainerControl1";
            // 
            // labelControl1
            // 
            labelControl1.Appearance.Font = new Font("Tahoma", 4F);
            labelControl1.Dock = DockStyle.Top;
            labelControl1.Location = new Point(0, 20);
            labelControl1.Name = "labelControl1";
            labelControl1.Size = new Size(14, 6);
            labelControl1.TabIndex = 2;
            labelControl1.Text = "       ";
            // 
            // searchControl1
            // 
            searchControl1.Client = gridControl1;
            searchControl1.Dock = DockStyle.Top;
            searchControl1.Location = new Point(0, 0);
            searchControl1.Name = "searchControl1";
            searchControl1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Repository.ClearButton(), new DevExpress.XtraEditors.Repository.SearchButton() });
            searchControl1.Properties.Client = gridControl1;
            searchControl1.Properties.NullValuePrompt = "Wyszukaj wiadomość...";
            searchControl1.Size = new Size(223, 20);
            searchControl1.TabIndex = 1;
            // 
            // panelControl1
            // 
            panelControl1.Controls.Add(webBrowser1);
            panelControl1.Dock = DockStyle.Fill;
            panelControl1.Location = new Point(0, 0);
            panelControl1.Name = "panelControl1";
            panelControl1.Size = new Size(760, 415);
            panelControl1.TabIndex = 2;
            // 
            // directorySearcher1
            // 
            directorySearcher1.ClientTimeout = System.TimeSpan.Parse("-00:00:01");
            directorySearcher1.ServerPageTimeLimit = System.TimeSpan.Parse("-00:00:01");
            directorySearcher1.ServerTimeLimit = System.TimeSpan.Parse("-00:00:01");
            // 
            // MessagesHistoryForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1008, 435);
            Controls.Add(splitContainerControl1);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "MessagesHistoryForm";
            ShowIcon = false;
            Text = "Archiwum wiadomości";
            ((System.ComponentModel.ISupportInitialize)gridControl1).EndInit();
            ((System.ComponentModel.ISupportInitialize)gridView1).EndInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemMemoEdit1).EndInit();
            ((System.ComponentModel.ISupportInitialize)splitContainerControl1).EndInit();
            splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)searchControl1.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)panelControl1).EndInit();
            panelControl1.ResumeLayout(false);
            ResumeLayout(false);
        }


		#endregion
	}
}
