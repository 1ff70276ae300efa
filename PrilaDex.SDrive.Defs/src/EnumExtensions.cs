using System;
using System.Linq;

namespace PrilaDex.SDrive.Defs
{
	public static class EnumExtensions
	{
		/// <summary>
		/// The first attribute of the given type on the enum member, or null (also for a value that
		/// names no member).
		/// </summary>
		public static TAttr GetAttribute<TAttr>(this Enum value) where TAttr : Attribute
		{
			var field = value.GetType().GetField(value.ToString());
			return field?.GetCustomAttributes(typeof(TAttr), false).OfType<TAttr>().FirstOrDefault();
		}
	}
}
