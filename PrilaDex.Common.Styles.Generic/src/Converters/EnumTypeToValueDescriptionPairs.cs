/*
 * Turns an enum Type into a list of ValueDescriptionPair items, one for each enum value whose
 * field carries a DescriptionAttribute. Values without the attribute are left out. A null value or
 * a non-enum value gives an empty list, never null. ConvertBack is not supported.
 */
using PrilaDex.Common.Styles.Generic.DTO;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Windows.Data;

namespace PrilaDex.Common.Styles.Generic.Converters
{
    public class EnumTypeToValueDescriptionPairs : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            List<ValueDescriptionPair> descList = new List<ValueDescriptionPair>();

            Type valType = value as Type;

            if (valType != null && valType.IsEnum)
            {
                foreach (object val in valType.GetEnumValues())
                {

                    // The field is found through the value's name, so enum members that share one
                    // number resolve to the same field and its description.
                    DescriptionAttribute attr = Attribute.GetCustomAttribute(valType.GetField(val.ToString()), typeof(DescriptionAttribute))
                        as DescriptionAttribute;
                    if (attr != null)
                    {
                        descList.Add(new ValueDescriptionPair { Description = attr.Description, Value = val });
                    }
                }
            }

            return descList;

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
