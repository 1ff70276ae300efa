/*
 * A window for one IDeclaration. DeclarationControl shows it, DeclarationOperationItems supplies
 * the toolbar's operation buttons and DeclarationOperationInvoker runs the one clicked. After
 * every operation or refresh the control is updated and EnableOperations sets the buttons again
 * for the declaration. Print and Refresh are plain toolbar buttons that act on the control
 * directly.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PrilaDex.EDK.Definition;

namespace PrilaDex.eDeklaracje.UI
{
	/// <summary>
	/// The details of one declaration (DeclarationControl) with the operations that apply to it on
	/// a toolbar, and print and refresh. A successful delete closes the form with
	/// IsDeclarationDeleted set.
	/// </summary>
	public class DeclarationForm : Form
	{
		// Validate, Delete, the separator, Sign, Send and Confirm: the items before Details.
		const int SingleDeclarationItems = 6;

		readonly DeclarationControl declarationControl = new DeclarationControl { Dock = DockStyle.Fill };
		readonly ToolStrip toolStrip = new ToolStrip();
		readonly ToolStripButton printButton;
		readonly DeclarationOperationItems operationItems = new DeclarationOperationItems();
		readonly DeclarationOperationInvoker invoker = new DeclarationOperationInvoker();

		public DeclarationForm()
		{
			Text = DeclarationOperationsRes.Details;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = false;
			ShowInTaskbar = false;

			// Passes the item count given by SingleDeclarationItems, so this toolbar gets only the
			// operations that apply to a single declaration.
			operationItems.AttachTo(toolStrip, -1, SingleDeclarationItems);
			operationItems.DeclarationOperationItemClicked += OperationItemClicked;
			// Starts disabled. Only the SelectedIndexChanged handler below enables it.
			printButton = new ToolStripButton("Drukuj", DeclarationOperationsRes.print_16, (s, e) => Print()) { DisplayStyle = ToolStripItemDisplayStyle.Image, Enabled = false };
			// The separator, Print and Refresh are appended after whatever AttachTo placed on the
			// toolbar.
			toolStrip.Items.Add(new ToolStripSeparator());
			toolStrip.Items.Add(printButton);
			toolStrip.Items.Add(new ToolStripButton("Odśwież", DeclarationOperationsRes.Refresh16, (s, e) => RefreshDeclaration()) { DisplayStyle = ToolStripItemDisplayStyle.Image });

			// Printing prints the preview shown: the declaration's or the UPO's tab.
			foreach (TabControl tabs in declarationControl.Controls.OfType<TabControl>())
				tabs.SelectedIndexChanged += (s, e) => printButton.Enabled = declarationControl.IsDeclarationTabSelected() || declarationControl.IsUpoTabSelected();

			Controls.Add(declarationControl);
			Controls.Add(toolStrip);
			// The client area is the control's minimum size plus the toolbar height. The resulting
			// outer size then becomes the form's minimum.
			ClientSize = new Size(declarationControl.MinimumSize.Width, declarationControl.MinimumSize.Height + toolStrip.Height);
			MinimumSize = Size;
		}

		/// <summary>
		/// Chaining to the parameterless constructor builds the toolbar before the Declaration
		/// setter enables its buttons.
		/// </summary>
		public DeclarationForm(IDeclaration declaration) : this()
		{
			Declaration = declaration;
		}

		public IDeclaration Declaration
		{
			get { return declarationControl.Declaration; }
			set
			{
				// A null declaration clears the control but keeps the previous title. Buttons are
				// then enabled for no declaration.
				declarationControl.Declaration = value;
				if (value != null)
					Text = string.Format("{0} - {1}", DeclarationOperationsRes.Details, value.Name);
				EnableOperations();
			}
		}

		public bool IsDeclarationDeleted { get; private set; }

		void EnableOperations()
		{
			// Passes null, not an empty array, when there is no declaration.
			operationItems.EnableDeclarationOperationButtons(toolStrip, Declaration == null ? null : new IDeclaration[] { Declaration });
		}

		void OperationItemClicked(object sender, DeclarationOperationType operation)
		{
			if (Declaration == null)
				return;

			IDeclaration[] deleted;
			// Any non-null deleted array is treated as a deletion of this declaration, whatever it
			// contains.
			invoker.DoDeclarationOperation(this, operation, new IDeclaration[] { Declaration }, out deleted);
			if (deleted != null)
			{
				IsDeclarationDeleted = true;
				Close();
				return;
			}
			// The operation may have changed the declaration, so the view and the buttons are
			// refreshed.
			declarationControl.UpdateDeclaration();
			EnableOperations();
		}

		void Print()
		{
			// The declaration tab is checked first. With neither tab selected, nothing is printed.
			if (declarationControl.IsDeclarationTabSelected())
				declarationControl.PrintDeclaration();
			else if (declarationControl.IsUpoTabSelected())
				declarationControl.PrintUpo();
		}

		/// <summary>Reads the declaration's files again, as changed by another window or program.</summary>
		void RefreshDeclaration()
		{
			if (Declaration == null)
				return;

			// A failed Update is only reported. The view and buttons are refreshed either way.
			IResult result = Declaration.Update();
			if (!result.Success)
				MessageBox.Show(this, result.Message, Properties.Resources.ErrorMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			declarationControl.UpdateDeclaration();
			EnableOperations();
		}
	}
}
