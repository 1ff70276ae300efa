/*
 * Swaps a Form's cursor for another, the wait cursor by default, and restores the previous one on
 * Dispose, so it wraps work in a using block. An owner that is null or not a Form is left alone.
 */
using System;
using System.Windows.Forms;

namespace PrilaDex.eDeklaracje
{
	#region SetCursorScope

	public class SetCursorScope : IDisposable
	{
		#region Pola i właściwości

		private IWin32Window owner;
		private Cursor cursor;

		#endregion

		#region Konstruktory

		//Constructor
		public SetCursorScope(IWin32Window owner, Cursor cursor)
		{
			if (owner == null || !(owner is Form)) return;
			this.owner = owner;
			this.cursor = (this.owner as Form).Cursor;
			(this.owner as Form).Cursor = cursor;
		}
		public SetCursorScope(IWin32Window owner) : this(owner, Cursors.WaitCursor) { }

		#endregion

		#region IDisposable Members

		/// <summary>
		/// Explicit implementation, callable only through IDisposable, as a using block does.
		/// </summary>
		void IDisposable.Dispose()
		{
			if (owner == null || !(owner is Form)) return;
			(owner as Form).Cursor = cursor;
		}

		#endregion
	}

	#endregion
}
