using System.ComponentModel;
using System.Windows;

namespace PrilaDex.Common.Styles.Generic.Commons
{
    /// <summary>
    /// usefult to perform design time ui serving
    /// </summary>
    public static class DesignTimeHelpers
    {
        public static bool IsInDesignMode
        {
            get
            {
                // A new DependencyObject is used each call, so this reflects the designer's
                // default for the property, not any particular element.
                var value = DesignerProperties.GetIsInDesignMode(new DependencyObject());
                return value;
            }
        }
    }
}
