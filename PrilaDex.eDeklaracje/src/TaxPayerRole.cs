/*
 * Unknown is zero and so the default; the other roles match IDeclaration's two ITaxPayer
 * properties.
 */
namespace PrilaDex.eDeklaracje
{
	public enum TaxPayerRole
	{
		Unknown,
		TaxPayer,
		TaxRemitter
	}
}
