// Stand-in for DevExpress.Xpf.Bars (commercial DevExpress library): the command that a bar item stands for
// (the e-declarations list's toolbar and menu), with its parameter.
using System.Windows;
using System.Windows.Input;

namespace DevExpress.Xpf.Bars
{
    public abstract partial class BarItem
    {
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register(nameof(Command), typeof(ICommand), typeof(BarItem));
        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.Register(nameof(CommandParameter), typeof(object), typeof(BarItem));

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }
    }
}
