using System;
using System.ComponentModel;

namespace PrilaDex.SDrive.Defs
{
	public static class Helpers
	{
		/// <summary>
		/// The member's Description, or its name (the number for a value that names no member).
		/// </summary>
		public static String GetDesctiption(this Enum value)
		{
			return value.GetAttribute<DescriptionAttribute>()?.Description ?? value.ToString();
		}

		/// <summary>
		/// Name of a document version's package on the drive, as the sender uploads it
		/// ("FV.3.drv" for file FV, version 3); the document number travels as its label.
		/// </summary>
		public static String GenerateSmfFileName(String documentNumber, String fileName, String version)
		{
			return String.Format("{0}.{1}.drv", fileName, version);
		}
	}
}
