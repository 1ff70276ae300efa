using System;
using System.ComponentModel;
using System.Reflection;
using PrilaDex.JPK.ApplicationLayer.Domain;
using PrilaDex.JPK.ApplicationLayer.Helpers;

namespace PrilaDex.JPK.ApplicationLayer.Extensions
{
    public static class EnumExtensions
    {
        /// <summary>
        /// The text shown for the value (its Description); empty for a value without one.
        /// </summary>
        public static string GetStringValue(this Enum value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            return field?.GetCustomAttribute<DescriptionAttribute>()?.Description ?? string.Empty;
        }

        /// <summary>
        /// The name that the kind's files and style sheets go by: its system code.
        /// </summary>
        public static string GetXslPrefix(this ReportType reportType)
        {
            return EnumHelper.GetSystemCode(reportType);
        }

        public static bool Has(this ReportTypeToShow value, ReportTypeToShow flag)
        {
            return (value & flag) == flag;
        }
    }
}
