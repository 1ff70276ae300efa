using System.ComponentModel;

namespace PrilaDex.SDrive.Defs
{
	/// <summary>
	/// Kind of drive server; Uknown when the address is none of the known ones.
	/// </summary>
	public enum EnvironmentType
	{
		[Description("Nieznany")]
		Uknown = 0,

		[Description("Deweloperski")]
		DEV = 1,

		[Description("Pre-produkcyjny")]
		PRE_PRODUCTION = 2,

		[Description("Produkcyjny")]
		PRODUCTION = 3
	}
}
