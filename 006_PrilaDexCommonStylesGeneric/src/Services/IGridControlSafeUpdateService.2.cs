namespace PrilaDex.Common.Styles.Generic.Services
{
	/// <summary>
	/// Brackets grid changes; each BeginUpdate is expected to be paired with EndUpdate.
	/// </summary>
	public interface IGridControlSafeUpdateService
	{
		void BeginUpdate();

		void EndUpdate();
	}
}
