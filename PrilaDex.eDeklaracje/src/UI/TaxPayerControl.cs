using System.Drawing;
using System.Windows.Forms;

namespace PrilaDex.eDeklaracje.UI
{
	/// <summary>
	/// Read-only rows of a taxpayer's data, a label and its value each, laid out as the declaration
	/// control's own rows. MinimumSize grows with every row, since the declaration control sizes the
	/// group box around it from that.
	/// </summary>
	public abstract class TaxPayerControl : UserControl
	{
		const int RowHeight = 25;
		readonly TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };

		protected TaxPayerControl()
		{
			table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110F));
			table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			BackColor = SystemColors.Window;
			Controls.Add(table);
		}

		protected TextBox AddRow(string label)
		{
			TextBox value = new TextBox { Anchor = AnchorStyles.Left | AnchorStyles.Right, BackColor = SystemColors.Window, BorderStyle = BorderStyle.None, ReadOnly = true };
			table.RowStyles.Add(new RowStyle(SizeType.Absolute, RowHeight));
			table.Controls.Add(new Label { Anchor = AnchorStyles.Left, AutoSize = true, Text = label }, 0, table.RowCount);
			table.Controls.Add(value, 1, table.RowCount);
			table.RowCount++;
			MinimumSize = new Size(380, table.RowCount * RowHeight);
			return value;
		}
	}
}
