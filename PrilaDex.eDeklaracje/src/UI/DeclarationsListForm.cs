/*
 * A list window over declarations loaded by DeclarationLoader. The load fills both the list and
 * the repository, module and NIP lists that the filter dialog offers. The list control shows the
 * rows that match the current filter. One DeclarationOperationItems set serves both the toolbar
 * and the context menu. Operations run through DeclarationOperationInvoker on the selected rows;
 * deleted rows are then removed and the rest refreshed in place. The loader and the invoker share
 * the same three progress handlers. Loading happens once, when the form is first shown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PrilaDex.JPK.ApplicationLayer.Domain;

namespace PrilaDex.eDeklaracje.UI
{
	/// <summary>
	/// The list of the store's declarations of the filter's register and module. The operations are
	/// on the toolbar and the list's context menu; a double click (or Details) opens the declaration
	/// in DeclarationForm, Filter the filter dialog. Loading and batch operations show their progress
	/// in the status bar.
	/// </summary>
	public class DeclarationsListForm : Form, IeDeklaracjeForm
	{
		readonly DeclarationsListControl listControl = new DeclarationsListControl { Dock = DockStyle.Fill };
		readonly ToolStrip toolStrip = new ToolStrip();
		readonly ContextMenuStrip contextMenu = new ContextMenuStrip();
		readonly ToolStripStatusLabel statusLabel = new ToolStripStatusLabel { Spring = true, TextAlign = ContentAlignment.MiddleLeft };
		readonly ToolStripProgressBar progressBar = new ToolStripProgressBar { Visible = false };
		readonly StatusStrip statusStrip = new StatusStrip();
		readonly DeclarationOperationItems operationItems = new DeclarationOperationItems();
		readonly DeclarationOperationInvoker invoker = new DeclarationOperationInvoker();
		readonly DeclarationLoader loader = new DeclarationLoader();
		IDeclarationFilter filter = new DeclarationFilter();
		/// <summary>
		/// Set only through the loader's out parameters. ShowFilter calls ToArray on them, so the
		/// filter dialog needs a load to have run first.
		/// </summary>
		List<string> repositories, modules, nips;

		public DeclarationsListForm()
		{
			StartPosition = FormStartPosition.CenterParent;
			ShowInTaskbar = false;
			ClientSize = new Size(900, 500);

			operationItems.AttachTo(toolStrip);
			// The same item set is attached to both strips, so a click on either one reaches
			// OperationItemClicked.
			operationItems.AttachTo(contextMenu);
			operationItems.DeclarationOperationItemClicked += OperationItemClicked;
			listControl.ContextMenuStrip = contextMenu;
			listControl.DeclarationDoubleClick += (s, declaration) => ShowDetails(declaration);
			// Changing the selection resets the enabled operations and the count in the status
			// label.
			listControl.SelectedIndexChanged += (s, e) => EnableOperations();

			loader.BeginLoading += BeginProgress;
			loader.LoadingProgress += ShowProgress;
			loader.EndLoading += EndProgress;
			// The invoker reuses the loader's progress handlers, so batch operations and loading
			// report the same way.
			invoker.BeginAction += BeginProgress;
			invoker.ActionProgress += ShowProgress;
			invoker.EndAction += EndProgress;

			statusStrip.Items.AddRange(new ToolStripItem[] { statusLabel, progressBar });
			Controls.Add(listControl);
			Controls.Add(toolStrip);
			Controls.Add(statusStrip);
			SetTitle();
		}

		public IDeclarationFilter DeclarationFilter
		{
			get { return filter; }
			set
			{
				// Only the title changes here. The list applies the filter on the next
				// RefreshList. A filter set before the form is shown also decides what is loaded,
				// because its Module and Repository build the ClientContext.
				filter = value;
				SetTitle();
			}
		}

		/// <summary>The title names the register and module listed, and the test gate when the settings choose it.</summary>
		public void SetTitle()
		{
			string title = eDeklaracjeUIRes.MessageTitle;
			// Register and module are shown only when the filter fixes one of them. With
			// Repository "R" and a null Module, Format gives " - R " and TrimEnd leaves " - R".
			if (filter != null && (filter.FixedRepository || filter.FixedModule))
				title += string.Format(" - {0} {1}", filter.Repository, filter.Module).TrimEnd();
			// Settings are loaded on every call. A null result just leaves out the test-gate note.
			IDeclarationsSettings settings = DeclarationsSettings.Load();
			if (settings != null && settings.Gate == GateType.GateTest)
				title += string.Format(" ({0})", Properties.Resources.TestGateString);
			Text = title;
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			// Loading starts after base.OnShown, so the form is already on screen when progress
			// appears. This line also reads filter.Module, so the filter must not be null by then.
			LoadDeclarations();
		}

		void LoadDeclarations()
		{
			loader.LoadDeclarations(new ClientContext(filter.Module, filter.Repository), out repositories, out modules, out nips);
			// The loaded set replaces the list's whole content. RefreshList then applies the
			// filter.
			listControl.Declarations = loader.Declarations;
			RefreshList();
		}

		void RefreshList()
		{
			// The filter is handed over again on every refresh because ShowFilter replaces the
			// filter object.
			listControl.DeclarationFilter = filter;
			listControl.RefreshList();
			EnableOperations();
		}

		void EnableOperations()
		{
			IDeclaration[] selected = listControl.SelectedDeclarations;
			operationItems.EnableDeclarationOperationButtons(toolStrip, selected);
			operationItems.EnableDeclarationOperationButtons(contextMenu, selected);
			// This overwrites the status label, including any action name BeginProgress left
			// there.
			statusLabel.Text = string.Format("Deklaracje: {0}", listControl.DeclarationCount);
		}

		void OperationItemClicked(object sender, DeclarationOperationType operation)
		{
			switch (operation)
			{
				case DeclarationOperationType.Details:
					// Details opens only the current row, not the whole selection.
					if (listControl.CurrentDeclaration != null)
						ShowDetails(listControl.CurrentDeclaration);
					break;
				case DeclarationOperationType.Filter:
					ShowFilter();
					break;
				default:
					IDeclaration[] selected = listControl.SelectedDeclarations;
					// A null selection skips the operation. An empty array is passed on.
					if (selected == null)
						return;
					IDeclaration[] deleted;
					// deleted stays null when nothing was deleted, so the Except below uses an
					// empty array in its place.
					invoker.DoDeclarationOperation(this, operation, selected, out deleted);
					if (deleted != null)
						listControl.RemoveDeclarations(deleted);
					// A deleted one must not come back: the refresh adds rows that match the filter.
					listControl.SoftRefreshList(selected.Except(deleted ?? new IDeclaration[0]).ToArray());
					EnableOperations();
					break;
			}
		}

		void ShowDetails(IDeclaration declaration)
		{
			// Shown modally. The using block disposes the form once it closes.
			using (DeclarationForm form = new DeclarationForm(declaration))
			{
				form.ShowDialog(this);
				if (form.IsDeclarationDeleted)
					listControl.RemoveDeclaration(declaration);
				else
					listControl.SoftRefreshList(new IDeclaration[] { declaration });
			}
			// Runs after both branches because the row's state may have changed.
			EnableOperations();
		}

		void ShowFilter()
		{
			// The choice lists come from the last load. ToArray hands the dialog copies of them.
			using (DeclarationFilterForm form = new DeclarationFilterForm(filter, repositories.ToArray(), modules.ToArray(), DeclarationTypes.GetAllTypes(), nips.ToArray()))
			{
				// Cancelling keeps the old filter and skips the refresh.
				if (form.ShowDialog(this) != DialogResult.OK)
					return;
				// Read while the dialog still exists, before the using block disposes it.
				filter = form.Filter;
			}
			RefreshList();
		}

		void BeginProgress(object sender, ProgressActionEventArgs e)
		{
			statusLabel.Text = e.Info.ActionName;
			// A count of 0 still gives a maximum of 1, so the bar shows as empty.
			progressBar.Maximum = Math.Max(e.Info.Count, 1);
			progressBar.Value = 0;
			progressBar.Visible = true;
			// Forces an immediate repaint of the status bar.
			statusStrip.Refresh();
		}

		void ShowProgress(object sender, ProgressActionEventArgs e)
		{
			progressBar.Maximum = Math.Max(e.Info.Count, 1);
			// Value is capped at Maximum because a ToolStripProgressBar throws when Value is out
			// of range. Value 12 with Count 10 shows 10.
			progressBar.Value = Math.Min(e.Info.Value, progressBar.Maximum);
			statusStrip.Refresh();
		}

		void EndProgress(object sender, ProgressActionEventArgs e)
		{
			// Only hides the bar. The label keeps the action name until EnableOperations next
			// overwrites it.
			progressBar.Visible = false;
		}
	}
}
