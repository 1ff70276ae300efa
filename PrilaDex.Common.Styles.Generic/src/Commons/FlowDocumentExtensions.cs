/*
 * Fluent helpers for building a FlowDocument. Each method returns the block it created or changed,
 * so calls can be chained, for example doc.AddTable().ConfigureColumnsWidths("100",
 * "*").AddTableRowGroup().AddTableRows(new TableRow().AddCells(c => c.CellText("Name").Bold())).
 * Blocks are appended in call order, and CopyToClipboard turns the finished document into plain
 * text on the clipboard.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace PrilaDex.Common.Styles.Generic.Commons {
	/// <summary>
	/// Extensions for produces FlowDocument with less verbose code
	/// </summary>
    public static class FlowDocumentExtensions {
		#region Document

		/// <summary>
		/// str is always treated as a composite format string, even when args is empty. Literal
		/// braces must therefore be doubled: "a{b" throws FormatException.
		/// </summary>
		public static Paragraph AddParagraph(this FlowDocument doc, string str, params object[] args)
		{
			var p = new Paragraph();
			p.Inlines.Add(string.Format(str, args));
			doc.Blocks.Add(p);
			return p;
		}
		#endregion

		#region Paragraph

		public static Paragraph Bold(this Paragraph p)
		{
			p.FontWeight = FontWeights.Bold;
			return p;
		}

		public static Paragraph Left(this Paragraph p)
		{
			p.TextAlignment = TextAlignment.Left;
			return p;
		}

		public static Paragraph Right(this Paragraph p)
		{
			p.TextAlignment = TextAlignment.Right;
			return p;
		}

		public static Paragraph Red(this Paragraph p)
		{
			p.Foreground = Brushes.Red;
			return p;
		}
		#endregion

		#region Table

		public static Table AddTable(this FlowDocument doc)
		{
			Table table = new Table();
			doc.Blocks.Add(table);
			return table;
		}

		public static Table ConfigureColumnsWidths(this Table table, params string[] widths)
		{
			foreach (string width in widths)
			{
				// Each string is parsed by GridLengthConverter: "Auto", star values such as "*" or
				// "2*", or pixel numbers. For ("100", "*"), the first column is fixed at 100 and
				// the second takes the remaining width. An unparsable string throws.
				var w = (GridLength)new GridLengthConverter().ConvertFromString(width);
				table.Columns.Add(new TableColumn() { Width = w });
			}
			return table;
		}

		public static TableRowGroup AddTableRowGroup(this Table table)
		{
			TableRowGroup rowGroup = new TableRowGroup();

			table.RowGroups.Add(rowGroup);

			return rowGroup;
		}

		public static TableRowGroup AddTableRows(this TableRowGroup tableRowGroup, params TableRow[] rows)
		{
			foreach (TableRow row in rows)
			{
				tableRowGroup.Rows.Add(row);
			}

			return tableRowGroup;
		}

		/// <summary>
		/// Each action receives a fresh cell to fill, and the cell is added to the row only after
		/// the action returns. Cells appear in argument order.
		/// </summary>
		public static TableRow AddCells(this TableRow tableRow, params Action<TableCell>[] cells)
		{
			foreach (var f in cells)
			{
				TableCell cell = new TableCell();
				f.Invoke(cell);
				tableRow.Cells.Add(cell);
			}

			return tableRow;
		}

		/// <summary>
		/// Returns the new paragraph rather than the cell, so Paragraph styling such as Bold() or
		/// Right() can follow directly. The same format-string rule as AddParagraph applies.
		/// </summary>
		public static Paragraph CellText(this TableCell cell, string str, params object[] args)
		{
			Paragraph p = new Paragraph();
			p.Inlines.Add(string.Format(str, args));
			cell.Blocks.Add(p);
			return p;
		}

		public static TableCell CellColumnSpan(this TableCell cell, int columnSpan)
		{
			cell.ColumnSpan = columnSpan;
			return cell;
		}

		/// <summary>
		/// Builds a decimal-numbered list indented by 20, with one paragraph per string. An empty
		/// sequence still adds an empty list to the cell.
		/// </summary>
		public static List CellList(this TableCell cell, IEnumerable<string> elements)
		{
			List list = new List();
			list.MarkerStyle = TextMarkerStyle.Decimal;
			list.PaddingLeft(20);
			foreach (var element in elements)
			{
				ListItem listItem = new ListItem();

				Paragraph paragraph = new Paragraph();
				paragraph.Inlines.Add(element);
				listItem.Blocks.Add(paragraph);

				list.ListItems.Add(listItem);
			}
			cell.Blocks.Add(list);
			return list;
		}
		#endregion

		#region Block

		/// <summary>
		/// Replaces only one side of Padding and keeps the other three. Example: Padding (5,5,5,5)
		/// followed by PaddingBottom(10) gives (5,5,5,10). The generic return type keeps the
		/// concrete block type for chaining.
		/// </summary>
		public static T PaddingBottom<T>(this T block, int bottom)
			where T : Block
		{
			block.Padding = new Thickness(block.Padding.Left, block.Padding.Top, block.Padding.Right, bottom);
			return block;
		}

		public static T PaddingTop<T>(this T block, int top)
			where T : Block
		{
			block.Padding = new Thickness(block.Padding.Left, top, block.Padding.Right, block.Padding.Bottom);
			return block;
		}

		public static T PaddingLeft<T>(this T block, int left)
			where T : Block
		{
			block.Padding = new Thickness(left, block.Padding.Top, block.Padding.Right, block.Padding.Bottom);
			return block;
		}
		#endregion

		#region Clipboard

		public static void CopyToClipboard(this FlowDocument Document)
		{
			// The whole document range is saved in the Text format into a memory stream, and those
			// bytes are decoded as UTF-8 before being placed on the clipboard.
			TextRange textRange = new TextRange(Document.ContentStart, Document.ContentEnd);
			using (Stream stream = new MemoryStream())
			{
				textRange.Save(stream, DataFormats.Text);
				Clipboard.SetData(DataFormats.Text, Encoding.UTF8.GetString((stream as MemoryStream).ToArray()));
			}
		}
		#endregion
	}
}
