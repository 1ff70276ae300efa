/*
 * Maps enum values to their descriptions. Convert takes the enum type from the converter
 * parameter, parses the bound value's text into that type and returns its description. It returns
 * an empty string when the parameter is not an enum type or the value is null. The static helpers
 * use reflection to go from a description or a numeric code to an enum.
 */
using PrilaDex.SDrive.Defs;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace PrilaDex.PWF.UI.Converters
{
    public class EnumConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var originalType = parameter as Type;
            if (originalType != null && originalType.IsEnum && value != null)
            {
                // Enum.Parse accepts a member name or numeric text. Any other text makes it throw.
                return (Enum.Parse(originalType, value.ToString()) as Enum).GetDesctiption();
            }

            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returns the description text unchanged rather than turning it back into an enum
            // value.
            return value;
        }

        /// <summary>
        /// Gets a value from its description
        /// </summary>
        /// <typeparam name="T">The enumerated type</typeparam>
        /// <param name="description">The description for which to return the enum</param>
        public static T GetValueFromDescription<T>(string description)
        {
            // The first field that matches wins, in declaration order. A member with a Description
            // attribute is matched only by that text, never by its name.
            foreach (var field in typeof(T).GetFields())
            {
                if (Attribute.GetCustomAttribute(field,
                    typeof(DescriptionAttribute)) is DescriptionAttribute attribute)
                {
                    if (attribute.Description == description)
                        return (T)field.GetValue(null);
                }
                else
                {
                    if (field.Name == description)
                        return (T)field.GetValue(null);
                }
            }

            // Reached when no member matches.
            throw new ArgumentException("Not found.", nameof(description));
        }

        /// <typeparam name="T">The enumerated type</typeparam>
        public static string GetDescriptionFromInt<T>(short enumCode)
        {
            // Example: code 2 gives the member whose value is 2.
            var enumValue = (T)Enum.ToObject(typeof(T), enumCode);

            var value = enumValue.GetType().GetField(enumValue.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false) as DescriptionAttribute[];
            // Without a Description attribute, the member name from ToString is returned.
            if (value != null && value.Any())
            {
                return value.First().Description;
            }

            return enumValue.ToString();
        }
    }
}
