/*
 * Operations on declarations, each with an explicit code; Unknown is zero and so the default.
 */
namespace PrilaDex.eDeklaracje.UI
{
	public enum DeclarationOperationType
	{
		Unknown		= 0,
		Validate	= 1,
		Sign		= 2,
		Send		= 3,
		Confirm		= 4,
		Delete		= 5,
		Details		= 6,
		Filter		= 7
	}
}
