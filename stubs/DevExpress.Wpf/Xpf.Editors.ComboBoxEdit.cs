// Stand-in for the DevExpress.Xpf.Editors combo box members that 025's views bind (commercial DevExpress library):
// the selected item beside the edit value, whether text may be typed, and the check-list style, with which
// EditValue holds the list of the items checked.
using System.Windows;

namespace DevExpress.Xpf.Editors
{
    public partial class ComboBoxEdit
    {
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(nameof(SelectedItem), typeof(object), typeof(ComboBoxEdit),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        public bool IsTextEditable { get; set; } = true;

        public BaseEditStyleSettings StyleSettings { get; set; }
    }

    public class BaseEditStyleSettings : DependencyObject
    {
    }

    /// <summary>Items with check boxes; EditValue is the list of those checked.</summary>
    public class CheckedComboBoxStyleSettings : BaseEditStyleSettings
    {
    }
}
