using System;
using System.Drawing;
using System.Windows.Forms;

namespace PrilaDex.eDeklaracje.UI
{
	/// <summary>
	/// The filter dialog around DeclarationFilterControl. It edits a copy of the given filter, so
	/// Cancel leaves the caller's filter as it was; OK hands the edited copy out through Filter.
	/// </summary>
	public class DeclarationFilterForm : Form
	{
		readonly DeclarationFilterControl filterControl = new DeclarationFilterControl { Dock = DockStyle.Fill };

		public DeclarationFilterForm(IDeclarationFilter filter, string[] repositories, string[] modules, string[] declarationTypes, string[] nips)
		{
			Text = DeclarationOperationsRes.FilterDescription;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = MinimizeBox = false;
			ShowInTaskbar = false;

			// The filter goes in before the lists: filling a combo box reads the lock that the filter sets.
			filterControl.Filter = new DeclarationFilter(filter);
			filterControl.Repositories = repositories;
			filterControl.Modules = modules;
			filterControl.DeclarationTypes = declarationTypes;
			filterControl.NIPs = nips;

			Button buttonDefault = new Button { Text = "Domyślny", Location = new Point(8, 8), Size = new Size(90, 24) };
			Button buttonOK = new Button { Text = "OK", Location = new Point(194, 8), Size = new Size(75, 24) };
			Button buttonCancel = new Button { Text = "Anuluj", DialogResult = DialogResult.Cancel, Location = new Point(278, 8), Size = new Size(75, 24) };
			buttonDefault.Click += (s, e) => filterControl.SetDefaultFilter();
			buttonOK.Click += buttonOK_Click;
			Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 40, BackColor = SystemColors.Window };
			buttons.Controls.AddRange(new Control[] { buttonDefault, buttonOK, buttonCancel });

			Controls.Add(filterControl);
			Controls.Add(buttons);
			ClientSize = new Size(filterControl.MinimumSize.Width, filterControl.MinimumSize.Height + buttons.Height);
			AcceptButton = buttonOK;
			CancelButton = buttonCancel;
		}

		public IDeclarationFilter Filter
		{
			get { return filterControl.Filter; }
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			// The boxes write their values into the filter when they are validated.
			ValidateChildren();
			DialogResult = DialogResult.OK;
		}
	}
}
