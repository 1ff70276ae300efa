/*
 * Holds settable search criteria for declarations, such as repository, module, period, taxpayer
 * and processing-state flags, and tests one IDeclaration against them through Match.
 */
namespace PrilaDex.eDeklaracje
{
	public interface IDeclarationFilter
	{
		string					Repository		{ get; set; }
		string					Module			{ get; set; }
		bool					FixedRepository	{ get; set; }
		bool					FixedModule		{ get; set; }

		string					DeclarationType	{ get; set; }
		/// <summary>
		/// IDeclaration exposes the purpose as int and the year as int?, so comparing them with
		/// these FormSubmittingPurpose and string values needs a conversion.
		/// </summary>
		FormSubmittingPurpose	SubmittingPurpose{ get; set; }
		string					ReportYear		{ get; set; }
		Months					ReportPeriod	{ get; set; }
		string					TaxPayerName	{ get; set; }
		string					NIP				{ get; set; }
		string					SignedBy		{ get; set; }

		/// <summary>
		/// Nullable flags give a third, unset state besides true and false.
		/// </summary>
		bool?					Valid			{ get; set; }
		bool?					Signed			{ get; set; }
		bool?					Sent			{ get; set; }
		bool?					Confirmed		{ get; set; }

		bool					Match			(IDeclaration declaration);
		void					Default			();
	}
}
