/*
 * None comes first, so it is zero and the default value.
 */
namespace PrilaDex.eDeklaracje
{
	public enum InternalDeclarationStatus
	{
		None,		
		Valid,
		Invalid,
		Signed,
		Sent
	}
}
