/*
 * Bit flags for months, so any set of months fits in one value, with named groups for quarters,
 * the whole year and even or odd months.
 */
using System;

namespace PrilaDex.eDeklaracje
{
	[Flags]
	public enum Months
	{
		None		= 0,
		January		= 1,
		February	= 2,
		March		= 4,
		April		= 8,
		May			= 16,
		June		= 32,
		July		= 64,
		August		= 128,
		September	= 256,
		October		= 512,
		November	= 1024,
		December	= 2048,

		/// <summary>
		/// For example, Quarter1 is 1 | 2 | 4 = 7, and WholeYear is 4095.
		/// </summary>
		Quarter1	= January | February | March,
		Quarter2	= April | May | June,
		Quarter3	= July | August | September,
		Quarter4	= October | November | December,
		WholeYear	= January | February | March | April | May | June | July | August | September | October | November | December,

		Even		= February | April | June | August | October | December,
		Odd			= January | March | May | July | September | November,
	}
}
