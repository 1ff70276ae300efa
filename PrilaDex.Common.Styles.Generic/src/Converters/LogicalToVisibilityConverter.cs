using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace PrilaDex.Common.Styles.Generic.Converters
{
    /// <summary>
    /// Convert multiple value (boolean) to Visible or Collapsed
    /// You can pass and,or parameters
    /// </summary>
    [ValueConversion(typeof(bool[]), typeof(Visibility))]
    public class LogicalToVisibilityConverter : IMultiValueConverter
    {
        #region Implementation of IMultiValueConverter

        /// <summary>
        /// Converts source values to a value for the binding target. The data binding engine calls this method when it propagates the values from source bindings to the binding target.
        /// </summary>
        /// <returns>
        /// A converted value.If the method returns null, the valid null value is used.A return value of <see cref="T:System.Windows.DependencyProperty"/>.UnsetValue indicates that the converter did not produce a value, and that the binding will use the <see cref="P:System.Windows.Data.BindingBase.FallbackValue"/> if it is available, or else will use the default value.A return value of <see cref="T:System.Windows.Data.Binding"/>.DoNothing indicates that the binding does not transfer the value or use the <see cref="P:System.Windows.Data.BindingBase.FallbackValue"/> or the default value.
        /// </returns>
        /// <param name="values">The array of values that the source bindings in the <see cref="T:System.Windows.Data.MultiBinding"/> produces. The value <see cref="F:System.Windows.DependencyProperty.UnsetValue"/> indicates that the source binding has no value to provide for conversion.</param><param name="targetType">The type of the binding target property.</param><param name="parameter">The converter parameter to use.</param><param name="culture">The culture to use in the converter.</param>
        [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes",Justification="This Methods returns data (not Exception) in the program")]
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Null until the first value is read, so an empty values array gives Collapsed.
            bool? result = null;
            // Operation names are compared without regard to case; an unknown operation gives
            // Collapsed, not an error.
            var operation = parameter as string ?? "and"; //Default to 'AND'

            //Validate parameter
            if (!operation.Equals("or", StringComparison.InvariantCultureIgnoreCase)
                && !operation.Equals("xor", StringComparison.InvariantCultureIgnoreCase)
                && !operation.Equals("and", StringComparison.InvariantCultureIgnoreCase))
            {
                return Visibility.Collapsed;
            }

            foreach (var value in values)
            {
                // A value that is not a bool, including UnsetValue or null, counts as false.
                var currentValue = value is bool && (bool)value;

                if (null == result) //First time
                {
                    result = currentValue;
                    continue;
                }

                //Second or rest values
                if (operation.Equals("or", StringComparison.InvariantCultureIgnoreCase)) //OR
                {
                    // Values fold left to right; with xor the result is true when an odd number
                    // are true, e.g. true, true, true gives Visible.
                    result |= currentValue;
                }
                else if (operation.Equals("xor", StringComparison.InvariantCultureIgnoreCase)) //XOR
                {
                    result ^= currentValue;
                }
                else //AND
                {
                    result &= currentValue;
                }
            }
            // Only Visible or Collapsed is ever returned; Hidden is never produced.
            return result.HasValue && result.Value ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Converts a binding target value to the source binding values.
        /// </summary>
        /// <returns>
        /// An array of values that have been converted from the target value back to the source values.
        /// </returns>
        /// <param name="value">The value that the binding target produces.</param><param name="targetTypes">The array of types to convert to. The array length indicates the number and types of values that are suggested for the method to return.</param><param name="parameter">The converter parameter to use.</param><param name="culture">The culture to use in the converter.</param>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
