using System;

namespace PrilaDex.SDrive.Defs
{
	/// <summary>
	/// Prefixes of the drive labels that carry a document's attributes; a label is the prefix
	/// followed by the value.
	/// </summary>
	public static class Labels
	{
		public const String SdDocNumber = "SdDocNumber:";

		public const String SdAcceptedVersion = "SdAcceptedVersion:";

		public const String SdEvidenceNumberFK = "SdEvidenceNumberFK:";

		public const String SdContractorName = "SdContractorName:";
	}
}
