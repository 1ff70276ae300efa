/*
 * Result types: creation results copy all creation parameters through CopyFrom, while editing
 * results carry only the two loading file paths.
 */
namespace PrilaDex.JPK_SF.Interfaces.DTO
{
	public class JPK_SF_CreationResult : JPK_SF_CreationParameters
	{
		public JPK_SF_CreationResult()
			: base()
		{
		}

		public JPK_SF_CreationResult(JPK_SF_CreationParameters cp)
			:base()
		{
			this.CopyFrom(cp);
		}
	}

	public class JPK_SF_EditingResult : JPK_SF_LoadingParameters
	{
		public JPK_SF_EditingResult()
			: base()
		{
		}
	}
}
