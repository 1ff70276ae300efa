using System;

namespace PrilaDex.SDrive.Defs
{
	/// <summary>
	/// Log of the drive client and the document flow.
	/// </summary>
	public interface ILogRepository
	{
		void SaveException(Exception ex);

		void SaveMessage(String message);
	}
}
