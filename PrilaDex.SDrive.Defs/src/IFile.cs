using System;

namespace PrilaDex.SDrive.Defs
{
	/// <summary>
	/// A document file as the drive returns it.
	/// </summary>
	public interface IFile : IAttributes
	{
		/// <summary>
		/// Name under which the sender keeps the document (the real name of its local files).
		/// </summary>
		String FileName { get; }

		/// <summary>
		/// Name of the document's record; versions of one document share it.
		/// </summary>
		String OriginalName { get; }

		Int32 Version { get; }

		InternalState InternalState { get; }

		DateTime FileCreationDate { get; }

		DateTime FileUpdateDate { get; }

		Guid? ArchiveUUID { get; }
	}
}
