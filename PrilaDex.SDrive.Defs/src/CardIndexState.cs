using System.ComponentModel;

namespace PrilaDex.SDrive.Defs
{
	/// <summary>
	/// Where a document stands in the program's card index; stored as a number in
	/// SdFileRecord.CardIndex.
	/// </summary>
	public enum CardIndexState
	{
		[Description("Brak")]
		None = 0,

		[Description("Bufor")]
		Buffer = 1,

		[Description("Kartoteka")]
		Repository = 2,

		[Description("Zarchiwizowany")]
		Archived = 3,

		[Description("Odczytany")]
		Read = 4,

		[Description("Dodany")]
		Added = 5
	}
}
