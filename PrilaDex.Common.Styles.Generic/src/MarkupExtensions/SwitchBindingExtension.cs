/*
 * A Binding that turns its source value into a bool and yields one of two fixed results. A private
 * converter reads these results from the owning extension, so setting them after construction
 * affects later conversions. The source is never written back.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace PrilaDex.Common.Styles.Generic.MarkupExtensions
{
    /// <summary>
    /// Class allows for declarative usage of a converter that switches based on a bool binding
    /// </summary>
    public class SwitchBindingExtension : Binding
    {
        [ConstructorArgument("valueIfTrue")]
        public object ValueIfTrue { get; set; }

        [ConstructorArgument("valueIfFalse")]
        public object ValueIfFalse { get; set; }

        /// <summary>
        /// Without a false value, a false source yields UnsetValue, so the target shows its
        /// FallbackValue or its default.
        /// </summary>
        public SwitchBindingExtension(string path, object valueIfTrue)
            : this(path, valueIfTrue, DependencyProperty.UnsetValue)
        {
        }

        public SwitchBindingExtension(string path, object valueIfTrue, object valueIfFalse)
            : base(path)
        {
            this.ValueIfTrue = valueIfTrue;
            this.ValueIfFalse = valueIfFalse;
            this.Converter = new SwitchConverter(this);
        }

        private class SwitchConverter : IValueConverter
        {
            private SwitchBindingExtension switchBindingExtension;

            public SwitchConverter(SwitchBindingExtension switchBindingExtension)
            {
                this.switchBindingExtension = switchBindingExtension;
            }

            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                try
                {
                    // Convert.ToBoolean accepts bools, numbers (non-zero is true) and the strings
                    // "True" and "False" in any case; null gives false.
                    return System.Convert.ToBoolean(value) ? this.switchBindingExtension.ValueIfTrue : this.switchBindingExtension.ValueIfFalse;
                }
                catch
                {
                    // Other strings and non-convertible objects make ToBoolean throw, and that
                    // becomes UnsetValue here.
                    return DependencyProperty.UnsetValue;
                }
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                return Binding.DoNothing;
            }
        }
    }
}
