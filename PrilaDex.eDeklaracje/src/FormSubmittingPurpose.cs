namespace PrilaDex.eDeklaracje
{
	/// <summary>
	/// The purpose of a declaration, the number of its header's CelZlozenia; 0 when the file has none.
	/// </summary>
	public enum FormSubmittingPurpose
	{
		Unknown					= 0,
		SubmittingInformation	= 1,
		CorrectionOfInformation	= 2
	}
}
