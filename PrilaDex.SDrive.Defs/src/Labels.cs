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

		public const String SdContractorNIP = "SdContractorNIP:";

		public const String SdEvidenceNumberExternal = "SdEvidenceNumberExternal:";

		public const String SdDocumentDate = "SdDocumentDate:";

		public const String SdDocumentKind = "SdDocumentKind:";

		public const String SdState = "SdState:";

		public const String SdInternalState = "SdInternalState:";

		public const String SdElectronicForm = "SdElectronicForm:";
	}
}
