using System.ComponentModel;

namespace PrilaDex.SDrive.Defs
{
	/// <summary>
	/// Seat types.
	/// </summary>
	public enum SeatTypes
	{
		/// <summary>
		/// HM => SDriveModuleId = 401
		/// </summary>
		[Description("Faktura / Handel")]
		HM = 401,

		/// <summary>
		/// FK => SDriveModuleId = 402
		/// </summary>
		[Description("Księgowośc")]
		FK = 402,

		/// <summary>
		/// RAP => SDriveModuleId = 403
		/// </summary>
		[Description("Raporty")]
		RAP = 403,

		/// <summary>
		/// Unknwon = 0.
		/// </summary>
		[Description("Nieznane")]
		Unknown = 0,

		/// <summary>
		/// Inherit: the seat is taken from the session that reads the configuration.
		/// </summary>
		[Description("Dziedziczone")]
		Inherit = 1
	}
}
