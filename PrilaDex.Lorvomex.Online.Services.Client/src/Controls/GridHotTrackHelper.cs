/*
 * Highlights the hovered row or cell of a DevExpress GridView. Mouse events work out which row is
 * hot, and in Cell mode which column. The RowCellStyle handler colours the matching cells during
 * painting. hotRowHandle and hotColumn hold the hot position. SetHot changes them and invalidates
 * the affected rows so that the style handler runs again. The constructor subscribes to the view,
 * and Dispose must be called to unsubscribe.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace PrilaDex.Lorvomex.Online.Services.Client.Controls
{
	/// <summary>
	/// Paints the grid row under the mouse (in Cell mode only the cell under it) in the hot colour, until the mouse
	/// leaves it or the helper is disposed.
	/// </summary>
	public class GridHotTrackHelper : IDisposable
	{
		#region Fields
		private GridView					view;
		private Color						hotColor;
		private GridHotTrackMode			mode;
		/// <summary>
		/// InvalidRowHandle stands for "nothing hot", which is also the starting state.
		/// </summary>
		private int							hotRowHandle	=	GridControl.InvalidRowHandle;
		private GridColumn					hotColumn;
		#endregion

		#region Constructor
		public GridHotTrackHelper(GridView view, Color hotColor, GridHotTrackMode mode)
		{
			this.view		=	view;
			this.hotColor	=	hotColor;
			this.mode		=	mode;
			view.MouseMove		+=	View_MouseMove;
			view.MouseLeave		+=	View_MouseLeave;
			view.RowCellStyle	+=	View_RowCellStyle;
		}
		#endregion

		#region Events
		private void View_MouseMove(object sender, MouseEventArgs e)
		{
			GridHitInfo	hit	=	view.CalcHitInfo(e.Location);
			// Anything that is not a row cell clears the highlight. In Row mode the column is
			// always null, so moving within one row changes nothing.
			if(hit.InRowCell)
				SetHot(hit.RowHandle, mode == GridHotTrackMode.Cell ? hit.Column : null);
			else
				SetHot(GridControl.InvalidRowHandle, null);
		}

		private void View_MouseLeave(object sender, EventArgs e)
		{
			SetHot(GridControl.InvalidRowHandle, null);
		}

		private void View_RowCellStyle(object sender, RowCellStyleEventArgs e)
		{
			// In Row mode hotColumn is null and every cell of the hot row matches. In Cell mode
			// only the cell whose column equals hotColumn matches.
			if(e.RowHandle == hotRowHandle && (mode == GridHotTrackMode.Row || e.Column == hotColumn))
				e.Appearance.BackColor	=	hotColor;
		}
		#endregion

		#region Methods
		private void SetHot(int rowHandle, GridColumn column)
		{
			// Mouse moves inside the same cell, or the same row in Row mode, return early, so the
			// grid is not invalidated on every pixel.
			if(rowHandle == hotRowHandle && column == hotColumn)
				return;
			int	previous	=	hotRowHandle;
			hotRowHandle	=	rowHandle;
			hotColumn		=	column;
			// The previous row is repainted to drop the colour and the new row is repainted to
			// take it.
			view.InvalidateRow(previous);
			view.InvalidateRow(rowHandle);
		}

		public void Dispose()
		{
			view.MouseMove		-=	View_MouseMove;
			view.MouseLeave		-=	View_MouseLeave;
			view.RowCellStyle	-=	View_RowCellStyle;
			// This runs after the handlers are removed, so the repaint it triggers no longer
			// applies the hot colour to the old row.
			SetHot(GridControl.InvalidRowHandle, null);
		}
		#endregion
	}
}
