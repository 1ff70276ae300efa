using System;
using System.ComponentModel;

namespace PrilaDex.SDrive.Defs
{
	/// <summary>
	/// Ordinal number for internal processig states
	/// </summary>
	public enum InternalState
	{
		/// <summary>
		/// Niezdefiniowany
		/// </summary>
		[Description(InternalStateDsc.UndefinedDsc)]
		Undefined = 0,

		/// <summary>
		/// Oczekujący
		/// </summary>
		[Description(InternalStateDsc.AwaitingDsc)]
		Awaiting = 1,

		/// <summary>
		/// Wyeksportowany
		/// </summary>
		[Description(InternalStateDsc.ExportedDsc)]
		Exported = 2,

		/// <summary>
		/// Wysłany
		/// </summary>
		[Description(InternalStateDsc.UploadedDsc)]
		Uploaded = 3,

		/// <summary>
		/// Pobrany
		/// </summary>
		[Description(InternalStateDsc.DownloadedDsc)]
		Downloaded = 4,

		/// <summary>
		/// Zaimportowany
		/// </summary>
		[Description(InternalStateDsc.ImportedDsc)]
		Imported = 5,

		/// <summary>
		/// Przyjęty
		/// </summary>
		[Description(InternalStateDsc.AdoptedDsc)]
		Adopted = 6,

		/// <summary>
		/// Usunięty
		/// </summary>
		[Description(InternalStateDsc.DeletedDsc)]
		Deleted = 7,

		/// <summary>
		/// Do pobrania
		/// </summary>
		[Description(InternalStateDsc.DownloadingDsc)]
		Downloading = 8,

		/// <summary>
		/// Oczekuje na akceptację
		/// </summary>
		[Description(InternalStateDsc.WaitingForApprovalDsc)]
		WaitingForApproval = 9,

		/// <summary>
		/// Do zaimportowania
		/// </summary>
		[Description(InternalStateDsc.ToBeImportedDsc)]
		ToBeImported = 10,

		/// <summary>
		/// Problem
		/// </summary>
		[Description(InternalStateDsc.ProblemDsc)]
		Problem = 11,

		/// <summary>
		/// Dokument zaimportowany
		/// </summary>
		[Description(InternalStateDsc.ImportedDocumentDsc)]
		ImportedDocument = 12,

		/// <summary>
		/// Zaimportowany do e-Dokumentów
		/// </summary>
		[Description(InternalStateDsc.EDSDocumentImportedDsc)]
		EDSDocumentImported = 13,

		/// <summary>
		/// Brak w magazynie
		/// </summary>
		[Description(InternalStateDsc.NotExistInStoreDsc)]
		NotExistInStore = 14
	}

	/// <summary>
	/// <see cref="InternalState"/> enum descriptions (only for enum property filling)
	/// </summary>
	public static class InternalStateDsc
	{
		/// <summary>
		/// AwaitingDsc=Oczekujący
		/// </summary>
		public const String AwaitingDsc = "Oczekujący";

		/// <summary>
		/// AdoptedDsc=Przyjęty
		/// </summary>
		public const String AdoptedDsc = "Przyjęty";

		/// <summary>
		/// DeletedDsc=Usunięty
		/// </summary>
		public const String DeletedDsc = "Usunięty";

		/// <summary>
		/// DownloadedDsc=Pobrany
		/// </summary>
		public const String DownloadedDsc = "Pobrany";

		/// <summary>
		/// ExportedDsc=Wyeksportowany
		/// </summary>
		public const String ExportedDsc = "Wyeksportowany";

		/// <summary>
		/// ImportedDsc=Zaimportowany
		/// </summary>
		public const String ImportedDsc = "Zaimportowany";

		/// <summary>
		/// UndefinedDsc=Niezdefiniowany
		/// </summary>
		public const String UndefinedDsc = "Niezdefiniowany";

		/// <summary>
		/// UploadedDsc=Wysłany
		/// </summary>
		public const String UploadedDsc = "Wysłany";

		public const String DownloadingDsc = "Do pobrania";

		public const String WaitingForApprovalDsc = "Oczekuje na akceptację";

		public const String ToBeImportedDsc = "Do zaimportowania";

		public const String ProblemDsc = "Problem";

		public const String ImportedDocumentDsc = "Dokument zaimportowany";

		public const String EDSDocumentImportedDsc = "Zaimportowany do e-Dokumentów";

		public const String NotExistInStoreDsc = "Brak w magazynie";
	}
}
