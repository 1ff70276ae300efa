using System.ComponentModel;

namespace PrilaDex.SDrive.Defs
{
	/// <summary>
	/// Download state of a document in the lists; a filter holding Read lets every state through.
	/// </summary>
	public enum AcquireState
	{
		[Description("Brak")]
		None = 0,

		[Description("Odczytany")]
		Read = 1,

		/// <summary>
		/// Waiting for download, or the drive returned no content for it.
		/// </summary>
		[Description("Do pobrania / błąd dokumentu na serwerze")]
		ReadyToDownloadServerDocError = 2
	}
}
