/*
 * A Binding that compares its source value with a fixed value and yields one of two fixed results.
 * It does this through a private converter that reads all three settings back from the owning
 * extension. Because the converter holds the extension itself rather than copies, setting
 * ValueToCompare, ValueIfTrue or ValueIfFalse after construction affects later conversions. Values
 * flow only from source to target.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace PrilaDex.Common.Styles.Generic.MarkupExtensions
{
    /// <summary>
    /// Class allows for testing a standard binding for equality against a specified value and returning a specific value if the supplied testValue is equal to the specified value
    /// </summary>
    public class CompareSwitchBindingExtension : Binding
    {
        [ConstructorArgument("valueToCompare")]
        public object ValueToCompare { get; set; }

        [ConstructorArgument("valueIfTrue")]
        public object ValueIfTrue { get; set; }

        [ConstructorArgument("valueIfFalse")]
        public object ValueIfFalse { get; set; }

        /// <summary>
        /// With no false value, a mismatch yields DependencyProperty.UnsetValue, so the target
        /// shows its FallbackValue or its default.
        /// </summary>
        public CompareSwitchBindingExtension(string path, object valueToCompare, object valueIfTrue)
            : this(path, valueToCompare, valueIfTrue, DependencyProperty.UnsetValue)
        {
        }

        public CompareSwitchBindingExtension(string path, object valueToCompare, object valueIfTrue, object valueIfFalse)
            : base(path)
        {
            this.ValueToCompare = valueToCompare;
            this.ValueIfTrue = valueIfTrue;
            this.ValueIfFalse = valueIfFalse;
            this.Converter = new CompareSwitchConverter(this);
        }

        private class CompareSwitchConverter : IValueConverter
        {
            private CompareSwitchBindingExtension compareSwitchBindingExtension;

            public CompareSwitchConverter(CompareSwitchBindingExtension compareSwitchBindingExtension)
            {
                this.compareSwitchBindingExtension = compareSwitchBindingExtension;
            }

            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                try
                {
                    object valueToCompare = this.compareSwitchBindingExtension.ValueToCompare;
                    // The comparison value, often a string from XAML, is first converted to the
                    // source value's runtime type; for example, "3" becomes int 3 for an int
                    // source, so Equals can match. A null comparison value matches only a null
                    // source.
                    if (valueToCompare != null)
                        valueToCompare = System.Convert.ChangeType(valueToCompare, value.GetType(), culture);

                    return object.Equals(value, valueToCompare) ? this.compareSwitchBindingExtension.ValueIfTrue : this.compareSwitchBindingExtension.ValueIfFalse;
                }
                catch
                {
                    // A null source with a non-null comparison value, or a value ChangeType cannot
                    // convert, ends here as UnsetValue instead of an exception.
                    return DependencyProperty.UnsetValue;
                }
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                // DoNothing leaves the source untouched even in a two-way binding.
                return Binding.DoNothing;
            }
        }
    }
}
