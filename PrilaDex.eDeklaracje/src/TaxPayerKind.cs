/*
 * Values start at 1, so the zero default matches no named kind.
 */
namespace PrilaDex.eDeklaracje
{
	public enum TaxPayerKind
	{
		NaturalPerson	= 1,
		LegalEntity		= 2
	}
}
