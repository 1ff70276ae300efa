/*
 * Chooses whether hot tracking in a grid highlights a single cell or a whole row.
 */
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace PrilaDex.Lorvomex.Online.Services.Client.Controls
{
	public enum GridHotTrackMode
	{
		Cell,
		Row
	}
}
