using System;
using System.IO;

namespace PrilaDex.SDrive.Defs
{
	/// <summary>
	/// Local record of a document exchanged over the drive. State, InternalState, DocumentKind and
	/// CardIndex hold the numbers of DocumentState, InternalState, DocumentKind and CardIndexState.
	/// </summary>
	public class SdFileRecord
	{
		public Int32 Id { get; set; }

		public Int32 CompanyId { get; set; }

		/// <summary>
		/// Name of the document's record; the drive file's OriginalName.
		/// </summary>
		public String FileName { get; set; }

		/// <summary>
		/// Name of the local files of this version ("FV.3" for version 3 of FV): RealName.txt,
		/// RealName.edp and the RealName.txt_Files folder.
		/// </summary>
		public String RealName { get; set; }

		public String DocumentNumber { get; set; }

		public String ContractorName { get; set; }

		public String ContractorNIP { get; set; }

		public String EvidenceNumberFK { get; set; }

		public String EvidenceNumberExternal { get; set; }

		public Int16 Version { get; set; }

		public Int16 AcceptedVersion { get; set; }

		public Int16 State { get; set; }

		public Int16 InternalState { get; set; }

		public Int16 DocumentKind { get; set; }

		public Int16 CardIndex { get; set; }

		/// <summary>
		/// Type and id of the program's document made from this file; 0 when none.
		/// </summary>
		public Int16 DocumentType { get; set; }

		public Int32 DocumentId { get; set; }

		public Guid DocumentGuid { get; set; }

		public DateTime DocumentDate { get; set; }

		public DateTime FileCreationDate { get; set; }

		public DateTime FileUpdateDate { get; set; }

		public DateTime SynchronizationDate { get; set; }

		public Boolean HasElectronicForm { get; set; }

		public Guid ArchiveGuid { get; set; }

		public SdFileRecord()
		{
			FileName = String.Empty;
			RealName = String.Empty;
			DocumentNumber = String.Empty;
			ContractorName = String.Empty;
			ContractorNIP = String.Empty;
			EvidenceNumberFK = String.Empty;
			EvidenceNumberExternal = String.Empty;
		}

		public SdFileRecord(SdFileRecord source)
			: this()
		{
			CopyFrom(source);
		}

		public void CopyFrom(SdFileRecord source)
		{
			if (source == null)
				return;

			Id = source.Id;
			CompanyId = source.CompanyId;
			FileName = source.FileName;
			RealName = source.RealName;
			DocumentNumber = source.DocumentNumber;
			ContractorName = source.ContractorName;
			ContractorNIP = source.ContractorNIP;
			EvidenceNumberFK = source.EvidenceNumberFK;
			EvidenceNumberExternal = source.EvidenceNumberExternal;
			Version = source.Version;
			AcceptedVersion = source.AcceptedVersion;
			State = source.State;
			InternalState = source.InternalState;
			DocumentKind = source.DocumentKind;
			CardIndex = source.CardIndex;
			DocumentType = source.DocumentType;
			DocumentId = source.DocumentId;
			DocumentGuid = source.DocumentGuid;
			DocumentDate = source.DocumentDate;
			FileCreationDate = source.FileCreationDate;
			FileUpdateDate = source.FileUpdateDate;
			SynchronizationDate = source.SynchronizationDate;
			HasElectronicForm = source.HasElectronicForm;
			ArchiveGuid = source.ArchiveGuid;
		}

		/// <summary>
		/// Takes the drive file's data; the record's own ids, company and card index stay.
		/// </summary>
		public void CopyFrom(IFile file)
		{
			if (file == null)
				return;

			FileName = file.OriginalName;
			RealName = file.FileName;
			DocumentNumber = file.DocumentNumber;
			ContractorName = file.ContractorName;
			ContractorNIP = file.ContractorNIP;
			EvidenceNumberFK = file.EvidenceNumberFK;
			EvidenceNumberExternal = file.EvidenceNumberExternal;
			Version = (Int16)file.Version;
			AcceptedVersion = (Int16)file.AcceptedVersion;
			State = (Int16)file.State;
			InternalState = (Int16)file.InternalState;
			DocumentKind = (Int16)file.DocumentKind;
			DocumentDate = file.DocumentDate;
			FileCreationDate = file.FileCreationDate;
			FileUpdateDate = file.FileUpdateDate;
			HasElectronicForm = file.HasElectronicForm;
			ArchiveGuid = file.ArchiveUUID ?? Guid.Empty;
		}

		/// <summary>
		/// Whether the drive file is the same document version as this record.
		/// </summary>
		public Boolean IsCopiedFrom(IFile file)
		{
			return file != null && FileName == file.OriginalName && Version == file.Version;
		}

		/// <summary>
		/// Name of this version's package on the drive.
		/// </summary>
		public String GenerateSmfFileName()
		{
			return Helpers.GenerateSmfFileName(DocumentNumber, FileName, Version.ToString());
		}

		/// <summary>
		/// Sprawdza czy istnieje kompletny zestaw plików do importu w lokalizacji ogólnej konfiguracji programu
		/// </summary>
		public Boolean ExistsFileToImport(String folderPath)
		{
			var filePath = Path.Combine(folderPath, $"{RealName}.txt");
			if (!File.Exists(filePath))
			{
				return false;
			}

			if (HasElectronicForm)
			{
				filePath = Path.Combine(folderPath, $"{RealName}.edp");
				if (!File.Exists(filePath))
				{
					return false;
				}
			}

			return true;
		}
	}
}
