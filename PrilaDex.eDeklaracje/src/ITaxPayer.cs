using PrilaDex.EDK.Definition;

namespace PrilaDex.eDeklaracje
{
	/// <summary>
	/// Podstawowy interfejs danych deklaracji eDeklaracje.
	/// </summary>
	public interface ITaxPayer
	{
		/// <summary>
		/// Tells whether this object holds the declaration's TaxPayer or its TaxRemitter data.
		/// </summary>
		TaxPayerRole							Role				{ get; }
		TaxPayerKind							Kind				{ get; }
		string									NIP					{ get; }
		string									Name				{ get; }		
	}
}
