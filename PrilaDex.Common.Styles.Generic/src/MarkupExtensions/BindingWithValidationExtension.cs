/*
 * A Binding preset to update the source on every property change, to validate through
 * IDataErrorInfo and to raise validation error events, so XAML need not repeat these settings.
 */
using System.Windows.Data;

namespace PrilaDex.Common.Styles.Generic.MarkupExtensions
{
    /// <summary>
    /// Extended Binding class with properties: NotifyOnValidationError,ValidatesOnDataErrors,UpdateSourceTrigger
    /// </summary>
    public class BindingWithValidationExtension : Binding
    {
        public BindingWithValidationExtension()
        {
            NotifyOnValidationError = true;
            ValidatesOnDataErrors = true;
            UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        }

        /// <summary>
        /// Both constructors set the same three flags, so a change to the presets has to be made in
        /// each.
        /// </summary>
        public BindingWithValidationExtension(string path) 
            : base(path)
        {
            NotifyOnValidationError = true;
            ValidatesOnDataErrors = true;
            UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        }


    }
}
