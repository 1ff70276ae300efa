// Stand-in for DevExpress.Xpf.Core (commercial DevExpress library): themed windows and dialogs, message boxes,
// the theme registry and the drop-down button, each on the nearest WPF class. Themes are only recorded by name:
// there are no theme assemblies to load.
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using DevExpress.Mvvm;
using DevExpress.Mvvm.UI;

namespace DevExpress.Xpf.Core
{
    public class DXWindow : Window
    {
    }

    public enum DialogButtons
    {
        OkCancel
    }

    /// <summary>A window that shows its Content above OK and Cancel buttons, which set DialogResult when setButtonHandlers is true.</summary>
    public class DXDialog : DXWindow
    {
        public DXDialog(string title, DialogButtons dialogButtons, bool setButtonHandlers)
        {
            Title = title;
            var buttons = new FrameworkElementFactory(typeof(StackPanel));
            buttons.SetValue(DockPanel.DockProperty, Dock.Bottom);
            buttons.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            buttons.SetValue(HorizontalAlignmentProperty, HorizontalAlignment.Right);
            buttons.AppendChild(Button("OK", true, setButtonHandlers));
            buttons.AppendChild(Button("Cancel", false, setButtonHandlers));
            var panel = new FrameworkElementFactory(typeof(DockPanel));
            panel.AppendChild(buttons);
            panel.AppendChild(new FrameworkElementFactory(typeof(ContentPresenter)));
            var adorner = new FrameworkElementFactory(typeof(AdornerDecorator));
            adorner.AppendChild(panel);
            var border = new FrameworkElementFactory(typeof(Border));
            border.SetValue(Border.BackgroundProperty, SystemColors.WindowBrush);
            border.AppendChild(adorner);
            Template = new ControlTemplate(typeof(DXDialog)) { VisualTree = border };
        }

        FrameworkElementFactory Button(string caption, bool result, bool setHandler)
        {
            var button = new FrameworkElementFactory(typeof(Button));
            button.SetValue(ContentControl.ContentProperty, caption);
            button.SetValue(MinWidthProperty, 75.0);
            button.SetValue(MarginProperty, new Thickness(4));
            button.SetValue(result ? System.Windows.Controls.Button.IsDefaultProperty : System.Windows.Controls.Button.IsCancelProperty, true);
            if (setHandler) button.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler((s, e) => DialogResult = result));
            return button;
        }
    }

    public enum FloatingMode
    {
        Adorner
    }

    public static class DXMessageBox
    {
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
            => MessageBox.Show(messageBoxText, caption, button);

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
            => MessageBox.Show(messageBoxText, caption, button, icon);

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult)
            => MessageBox.Show(messageBoxText, caption, button, icon, defaultResult);

        /// <summary>Owned by the window; the stand-in always floats as a window of its own.</summary>
        public static MessageBoxResult Show(Window owner, string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon,
            MessageBoxResult defaultResult, MessageBoxOptions options, FloatingMode floatingMode)
            => MessageBox.Show(owner, messageBoxText, caption, button, icon, defaultResult, options);
    }

    /// <summary>IMessageBoxService for view models, showing DXMessageBox over the window of the element it is attached to.</summary>
    public class DXMessageBoxService : ServiceBase, IMessageBoxService
    {
        public MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult = MessageBoxResult.None)
        {
            var owner = AssociatedObject == null ? null : Window.GetWindow(AssociatedObject);
            return owner == null
                ? DXMessageBox.Show(messageBoxText, caption, button, icon, defaultResult)
                : DXMessageBox.Show(owner, messageBoxText, caption, button, icon, defaultResult, MessageBoxOptions.None, FloatingMode.Adorner);
        }
    }

    public class Theme
    {
        static readonly List<Theme> Themes = new List<Theme>();

        public static readonly Theme Office2013LightGray = Register(new Theme("Office2013LightGray", "Office 2013 Light Gray"));

        public Theme(string name, string fullName)
        {
            Name = name;
            FullName = fullName;
        }

        public string Name { get; }
        public string FullName { get; }
        public string AssemblyName { get; set; }

        public static Theme FindTheme(string name)
        {
            lock (Themes) return Themes.FirstOrDefault(t => t.Name == name);
        }

        public static void RegisterTheme(Theme theme) => Register(theme);

        static Theme Register(Theme theme)
        {
            lock (Themes) Themes.Add(theme);
            return theme;
        }
    }

    public static class ThemeManager
    {
        /// <summary>The name of the theme that the application's windows take.</summary>
        public static string ApplicationThemeName { get; set; }
    }

    /// <summary>A toggle button that opens its PopupContent below itself while it is checked.</summary>
    public class DropDownButton : ToggleButton
    {
        public static readonly DependencyProperty PopupContentProperty =
            DependencyProperty.Register(nameof(PopupContent), typeof(object), typeof(DropDownButton));

        public DropDownButton()
        {
            var content = new ContentPresenter();
            content.SetBinding(ContentPresenter.ContentProperty, new Binding(nameof(PopupContent)) { Source = this });
            var popup = new Popup { Child = content, PlacementTarget = this, Placement = PlacementMode.Bottom, StaysOpen = false };
            popup.SetBinding(Popup.IsOpenProperty, new Binding(nameof(IsChecked)) { Source = this, Mode = BindingMode.TwoWay });
        }

        public object PopupContent
        {
            get => GetValue(PopupContentProperty);
            set => SetValue(PopupContentProperty, value);
        }
    }
}
