/*
 * XAML markup extension that turns an enum type into items pairing each value with its
 * description, usable as an ItemsSource.
 */
using System;
using System.Linq;
using System.Windows.Markup;
using PrilaDex.SDrive.Defs;

namespace PrilaDex.PWF.UI.MarkupExtensions
{
    public class EnumToItemsSource : MarkupExtension
    {
        private Type enumType;

        public EnumToItemsSource(Type type)
        {
            enumType = type;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Items follow Enum.GetValues order and are produced lazily.
            return Enum.GetValues(enumType).Cast<Enum>()
                .Select(e => new { Value = e, Description = e.GetDesctiption() });
        }
    }
}
