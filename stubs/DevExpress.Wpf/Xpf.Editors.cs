// Stand-in for DevExpress.Xpf.Editors (commercial DevExpress library): the editors as WPF controls that hold
// their value and state. They draw nothing of their own. The value and the popup raise their events
// (EditValueChanging before a new value, which may cancel it; PopupOpening, which may cancel, PopupOpened, PopupClosed).
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Editors
{
    public class CustomDisplayTextEventArgs : EventArgs
    {
        public object Value { get; set; }
        public string DisplayText { get; set; }
        public bool Handled { get; set; }
    }

    public class EditValueChangingEventArgs : EventArgs
    {
        public EditValueChangingEventArgs(object oldValue, object newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public object OldValue { get; }
        public object NewValue { get; }
        public bool IsCancel { get; set; }
    }

    public delegate void EditValueChangingEventHandler(object sender, EditValueChangingEventArgs e);

    public class OpenPopupEventArgs : EventArgs
    {
        public bool Cancel { get; set; }
    }

    public delegate void OpenPopupEventHandler(object sender, OpenPopupEventArgs e);

    public enum PopupCloseMode
    {
        Normal,
        Cancel
    }

    public class ClosePopupEventArgs : EventArgs
    {
        public ClosePopupEventArgs(PopupCloseMode closeMode) => CloseMode = closeMode;

        public PopupCloseMode CloseMode { get; }
    }

    public delegate void ClosePopupEventHandler(object sender, ClosePopupEventArgs e);

    public class BaseEdit : Control
    {
        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register(nameof(EditValue), typeof(object), typeof(BaseEdit),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, null, CoerceEditValue));

        public static readonly DependencyProperty IsReadOnlyProperty =
            DependencyProperty.Register(nameof(IsReadOnly), typeof(bool), typeof(BaseEdit));

        public object EditValue
        {
            get => GetValue(EditValueProperty);
            set => SetValue(EditValueProperty, value);
        }

        public bool IsReadOnly
        {
            get => (bool)GetValue(IsReadOnlyProperty);
            set => SetValue(IsReadOnlyProperty, value);
        }

        /// <summary>Whether the editor is being edited; the stand-in has no editing mode of its own.</summary>
        public bool IsEditorActive => IsKeyboardFocusWithin;

        /// <summary>
        /// This stub never raises CustomDisplayText; DevExpress raises it so that a handler can
        /// replace the text an editor shows for its value.
        /// </summary>
        public event EventHandler<CustomDisplayTextEventArgs> CustomDisplayText;

        public event EditValueChangingEventHandler EditValueChanging;

        static object CoerceEditValue(DependencyObject d, object value)
        {
            var edit = (BaseEdit)d;
            var old = edit.EditValue;
            if (edit.EditValueChanging == null || Equals(old, value)) return value;
            var args = new EditValueChangingEventArgs(old, value);
            edit.EditValueChanging(edit, args);
            return args.IsCancel ? old : value;
        }
    }

    public class TextEditBase : BaseEdit
    {
        /// <summary>
        /// Text is a value of its own in this stub and is not kept in step with EditValue, as it is
        /// in DevExpress text editors.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(nameof(Text), typeof(string), typeof(TextEditBase),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }
    }

    public class TextEdit : TextEditBase
    {
        public bool AcceptsReturn { get; set; }
    }

    public class PasswordBoxEdit : TextEditBase
    {
    }

    public class ButtonEdit : TextEdit
    {
    }

    public class PopupBaseEdit : ButtonEdit
    {
        public static readonly DependencyProperty IsPopupOpenProperty = DependencyProperty.Register(nameof(IsPopupOpen), typeof(bool), typeof(PopupBaseEdit),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsPopupOpenChanged, CoerceIsPopupOpen));

        public bool IsPopupOpen
        {
            get => (bool)GetValue(IsPopupOpenProperty);
            set => SetValue(IsPopupOpenProperty, value);
        }

        public event OpenPopupEventHandler PopupOpening;

        public event RoutedEventHandler PopupOpened;

        public event ClosePopupEventHandler PopupClosed;

        static object CoerceIsPopupOpen(DependencyObject d, object value)
        {
            var edit = (PopupBaseEdit)d;
            if (!(bool)value || edit.IsPopupOpen) return value;
            var args = new OpenPopupEventArgs();
            edit.PopupOpening?.Invoke(edit, args);
            return !args.Cancel;
        }

        static void OnIsPopupOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var edit = (PopupBaseEdit)d;
            // Closing always reports PopupCloseMode.Normal in this stub, while DevExpress reports
            // Cancel when the user cancels the popup, as with Escape.
            if ((bool)e.NewValue) edit.PopupOpened?.Invoke(edit, new RoutedEventArgs());
            else edit.PopupClosed?.Invoke(edit, new ClosePopupEventArgs(PopupCloseMode.Normal));
        }
    }

    public class LookUpEditBase : PopupBaseEdit
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register(nameof(ItemsSource), typeof(object), typeof(LookUpEditBase));

        public object ItemsSource
        {
            get => GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public ObservableCollection<object> Items { get; } = new ObservableCollection<object>();

        public ObservableCollection<object> SelectedItems { get; } = new ObservableCollection<object>();

        public string DisplayMember { get; set; }
    }

    /// <summary>An item of a combo box that shows DisplayValue and stands for EditValue.</summary>
    public class CustomComboBoxItem
    {
        public object DisplayValue { get; set; }
        public object EditValue { get; set; }

        public override string ToString() => DisplayValue?.ToString() ?? string.Empty;
    }

    public partial class ComboBoxEdit : LookUpEditBase
    {
    }

    public class DateEdit : PopupBaseEdit
    {
    }

    public class CheckEdit : BaseEdit
    {
    }

    public class TrackBarEdit : BaseEdit
    {
    }
}
