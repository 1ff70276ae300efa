using System.ComponentModel;

namespace PrilaDex.SDrive.Defs
{
	/// <summary>
	/// State of a document on the drive; stored as a number in SdFileRecord.State.
	/// </summary>
	public enum DocumentState
	{
		[Description("Nieokreślony")]
		Undefined = 0,

		[Description("Szkic")]
		Draft = 1,

		[Description("Wysłany")]
		Sended = 2,

		[Description("Zaakceptowany")]
		Accepted = 3,

		[Description("Anulowany")]
		Cancelled = 4,

		[Description("Usunięty")]
		Deleted = 5,

		[Description("Plik zaimportowany")]
		FileImported = 6,

		[Description("Plik przyjęty")]
		FileAccepted = 7
	}
}
