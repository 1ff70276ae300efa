/*
 * Swaps a Form's cursor (the wait cursor by default) for the life of a using block and puts back
 * the previous cursor on Dispose. An owner that is not a Form is ignored.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace PrilaDex.EDK.Crypto
{
	internal class SetCursorScope : IDisposable
	{
		private IWin32Window owner;

		private Cursor cursor;

		public SetCursorScope(IWin32Window owner, Cursor cursor)
		{
			if (owner != null && owner is Form)
			{
				this.owner = owner;
				this.cursor = (this.owner as Form).Cursor;
				(this.owner as Form).Cursor = cursor;
			}
		}

		public SetCursorScope(IWin32Window owner)
			: this(owner, Cursors.WaitCursor)
		{
		}

		void IDisposable.Dispose()
		{
			if (owner != null && owner is Form)
			{
				(owner as Form).Cursor = cursor;
			}
		}
	}
}
