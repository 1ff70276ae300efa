using System.ComponentModel;

namespace PrilaDex.SDrive.Defs
{
	/// <summary>
	/// User types.
	/// </summary>
	public enum UserTypes
	{
		/// <summary>
		/// Admin => UserTypeId = 401.
		/// </summary>
		[Description("Administrator")]
		Admin = 401,

		/// <summary>
		/// AdminUser => UserTypeId = 402.
		/// </summary>
		[Description("Administrator & Użytkownik")]
		AdminUser = 402,

		/// <summary>
		/// User => UserTypeId = 403.
		/// </summary>
		[Description("Użytkownik")]
		User = 403
	}
}
