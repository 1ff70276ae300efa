/*
 * Builds a read-only view of a drive package from an ArchiveItem. The constructor splits the file
 * name into OriginalName and Version and reads each attribute from the item's labels by prefix.
 * LabelsOf writes the same prefix-plus-value strings from an SdFileRecord, so it is the writing
 * side of what the constructor reads. Only items that pass IsPackage should be given to the
 * constructor. Every property except AcceptedVersion is fixed after construction.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using PrilaDex.Puchatek.AppClient.Archives;
using PrilaDex.SDrive.Defs;

namespace PrilaDex.SmfDrive
{
	/// <summary>
	/// A document package on the drive: an archive item named "{OriginalName}.{Version}.drv" whose
	/// attributes travel as its labels (a Labels prefix followed by the value).
	/// </summary>
	internal sealed class DriveFile : IFile
	{
		public const String Extension = ".drv";

		public DriveFile(ArchiveItem item)
		{
			// A missing label list counts as empty, so every attribute then falls back to its
			// default.
			var labels = (item.TagLabels ?? new Taglabel[0]).Select(l => l.Name).ToList();
			// Returns the text after the first label that starts with prefix (ordinal,
			// case-sensitive), or an empty string when no label matches.
			String Label(String prefix) => labels.FirstOrDefault(l => l.StartsWith(prefix, StringComparison.Ordinal))?.Substring(prefix.Length) ?? String.Empty;
			// Missing or non-numeric label text gives 0.
			Int32 Number(String prefix) => Int32.TryParse(Label(prefix), out var n) ? n : 0;

			// Cuts off as many characters as the extension has, without checking them, so the name
			// must already have passed IsPackage. A name shorter than the extension throws
			// ArgumentOutOfRangeException.
			FileName = item.fileName.Substring(0, item.fileName.Length - Extension.Length);
			var dot = FileName.LastIndexOf('.');
			OriginalName = dot < 0 ? FileName : FileName.Substring(0, dot);
			// The part after the last dot is the version. "report.pdf.3" gives OriginalName
			// "report.pdf" and Version 3. "report.pdf" gives OriginalName "report" and Version 0,
			// because "pdf" is not a number.
			Version = dot < 0 ? 0 : Int32.TryParse(FileName.Substring(dot + 1), out var version) ? version : 0;
			ArchiveUUID = item.ArchiveUUID;
			FileCreationDate = item.CreationDate;
			// Every change of the labels is a history entry: the newest one is the last update.
			FileUpdateDate = (item.History ?? new History[0]).Select(h => h.CreatedOn).DefaultIfEmpty(item.CreationDate).Max();

			DocumentNumber = Label(Labels.SdDocNumber);
			AcceptedVersion = Number(Labels.SdAcceptedVersion);
			EvidenceNumberFK = Label(Labels.SdEvidenceNumberFK);
			EvidenceNumberExternal = Label(Labels.SdEvidenceNumberExternal);
			ContractorName = Label(Labels.SdContractorName);
			ContractorNIP = Label(Labels.SdContractorNIP);
			// Parsed with the invariant culture, matching the sortable "s" format that LabelsOf
			// writes. A missing or unreadable date gives DateTime.MinValue.
			DocumentDate = DateTime.TryParse(Label(Labels.SdDocumentDate), CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) ? date : DateTime.MinValue;
			// The three enums below are cast from the label's number. Missing or non-numeric text
			// gives each enum's zero value.
			DocumentKind = (DocumentKind)Number(Labels.SdDocumentKind);
			State = (DocumentState)Number(Labels.SdState);
			InternalState = (InternalState)Number(Labels.SdInternalState);
			// Only the exact number 1 means true. LabelsOf writes 1 or 0.
			HasElectronicForm = Number(Labels.SdElectronicForm) == 1;
		}

		/// <summary>
		/// Whether the archive item is a document package.
		/// </summary>
		public static Boolean IsPackage(ArchiveItem item)
		{
			// The suffix test ignores case, so ".DRV" counts too. A null file name is not a
			// package.
			return item.fileName != null && item.fileName.EndsWith(Extension, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// The labels that carry the record's attributes.
		/// </summary>
		public static List<String> LabelsOf(SdFileRecord record)
		{
			// The order of these labels does not matter to the reader, because it looks each one
			// up by prefix.
			return new List<String>
			{
				Labels.SdDocNumber + record.DocumentNumber,
				Labels.SdAcceptedVersion + record.AcceptedVersion,
				Labels.SdEvidenceNumberFK + record.EvidenceNumberFK,
				Labels.SdEvidenceNumberExternal + record.EvidenceNumberExternal,
				Labels.SdContractorName + record.ContractorName,
				Labels.SdContractorNIP + record.ContractorNIP,
				Labels.SdDocumentDate + record.DocumentDate.ToString("s", CultureInfo.InvariantCulture),
				Labels.SdDocumentKind + record.DocumentKind,
				Labels.SdState + record.State,
				Labels.SdInternalState + record.InternalState,
				Labels.SdElectronicForm + (record.HasElectronicForm ? 1 : 0)
			};
		}

		public String FileName { get; }

		public String OriginalName { get; }

		public Int32 Version { get; }

		public InternalState InternalState { get; }

		public DateTime FileCreationDate { get; }

		public DateTime FileUpdateDate { get; }

		public Guid? ArchiveUUID { get; }

		public String DocumentNumber { get; }

		public String ContractorNIP { get; }

		public String ContractorName { get; }

		public String EvidenceNumberExternal { get; }

		public String EvidenceNumberFK { get; }

		public DateTime DocumentDate { get; }

		public DocumentKind DocumentKind { get; }

		public DocumentState State { get; }

		public Boolean HasElectronicForm { get; }

		/// <summary>
		/// The only settable property, so a reader can change the accepted version after
		/// construction.
		/// </summary>
		public Int32 AcceptedVersion { get; set; }
	}
}
