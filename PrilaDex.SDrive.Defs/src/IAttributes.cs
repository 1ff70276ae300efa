using System;

namespace PrilaDex.SDrive.Defs
{
	/// <summary>
	/// Document attributes that travel with a file on the drive as its labels.
	/// </summary>
	public interface IAttributes
	{
		String DocumentNumber { get; }

		String ContractorNIP { get; }

		String ContractorName { get; }

		String EvidenceNumberExternal { get; }

		String EvidenceNumberFK { get; }

		DateTime DocumentDate { get; }

		DocumentKind DocumentKind { get; }

		DocumentState State { get; }

		Boolean HasElectronicForm { get; }

		/// <summary>
		/// Version accepted by the receiver; set when the label is rewritten.
		/// </summary>
		Int32 AcceptedVersion { get; set; }
	}
}
