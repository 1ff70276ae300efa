using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace PrilaDex.JPK.ViewLayer.Controls
{
    /// <summary>
    /// Shows a field of the parameters dialog for the report kinds named in the parameter
    /// (separated by spaces) and hides it for the others.
    /// </summary>
    public class ReportTypeVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null && ((string)parameter).Split(' ').Contains(value.ToString()) ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
