using System;

namespace PrilaDex.eDeklaracje
{
	/// <summary>
	/// The state of a declaration as the host sees it (eDeklaracjeUI): the flags of what was done,
	/// Unknown when nothing was; Deleted when the details form removed it.
	/// </summary>
	[Flags]
	public enum DeclarationStatus
	{
		Unknown		= 0,
		Valid		= 1,
		Signed		= 2,
		Sent		= 4,
		Confirmed	= 8,
		Deleted		= 16
	}
}
