// Stand-in for DevExpress.Mvvm (commercial DevExpress library): view model bases with property change
// notification, commands that run and report CanExecute, UI commands for dialogs, the service interfaces
// that view models ask for, and the container that views register their services in.
// Nothing here touches a WPF type outside the members that show something, so view models load under Mono.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;

namespace DevExpress.Mvvm
{
    public abstract class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public static string GetPropertyName<T>(Expression<Func<T>> expression)
        {
            var body = expression.Body is UnaryExpression unary ? unary.Operand : expression.Body;
            return ((MemberExpression)body).Member.Name;
        }

        /// <summary>Stores the value and raises PropertyChanged when it differs; true when it changed.</summary>
        protected bool SetProperty<T>(ref T storage, T value, Expression<Func<T>> expression)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
            {
                return false;
            }
            storage = value;
            RaisePropertyChanged(GetPropertyName(expression));
            return true;
        }

        protected void RaisePropertyChanged<T>(Expression<Func<T>> expression) => RaisePropertyChanged(GetPropertyName(expression));

        protected void RaisePropertyChanged(string propertyName) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    public abstract class ViewModelBase : BindableBase, ISupportServices
    {
        IServiceContainer serviceContainer;

        /// <summary>True inside a XAML designer; there is no designer where WPF itself is missing (Mono).</summary>
        public static bool IsInDesignMode => DesignMode.Value.Value;

        /// <summary>The services that the view registers for this view model.</summary>
        protected IServiceContainer ServiceContainer => serviceContainer ?? (serviceContainer = new ServiceContainer());

        IServiceContainer ISupportServices.ServiceContainer => ServiceContainer;
    }

    static class DesignMode
    {
        internal static readonly Lazy<bool> Value = new Lazy<bool>(() =>
        {
            try
            {
                return Read();
            }
            catch (Exception e) when (e is System.IO.FileNotFoundException || e is TypeLoadException)
            {
                return false;
            }
        });

        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool Read() => (bool)DesignerProperties.IsInDesignModeProperty
            .GetMetadata(typeof(FrameworkElement)).DefaultValue;
    }

    public interface ISupportServices
    {
        IServiceContainer ServiceContainer { get; }
    }

    public interface IServiceContainer
    {
        void RegisterService(string key, object service);
        void UnregisterService(object service);
        T GetService<T>() where T : class;
        T GetService<T>(string key) where T : class;
    }

    /// <summary>Services by key; the last one registered of a type wins.</summary>
    public class ServiceContainer : IServiceContainer
    {
        readonly List<KeyValuePair<string, object>> services = new List<KeyValuePair<string, object>>();

        public void RegisterService(string key, object service)
        {
            UnregisterService(service);
            services.Add(new KeyValuePair<string, object>(key, service));
        }

        public void UnregisterService(object service) => services.RemoveAll(s => ReferenceEquals(s.Value, service));

        public T GetService<T>() where T : class => services.Select(s => s.Value).OfType<T>().LastOrDefault();

        public T GetService<T>(string key) where T : class
            => services.Where(s => s.Key == key).Select(s => s.Value).OfType<T>().LastOrDefault();
    }

    public class DelegateCommand<T> : ICommand
    {
        readonly Action<T> execute;
        readonly Func<T, bool> canExecute;
        EventHandler canExecuteChanged;

        public DelegateCommand(Action<T> execute) : this(execute, null)
        {
        }

        public DelegateCommand(Action<T> execute, Func<T, bool> canExecute)
        {
            this.execute = execute ?? throw new ArgumentNullException(nameof(execute));
            this.canExecute = canExecute;
        }

        /// <summary>Besides RaiseCanExecuteChanged, WPF asks again whenever its CommandManager suggests it.</summary>
        public event EventHandler CanExecuteChanged
        {
            add
            {
                canExecuteChanged += value;
                if (canExecute != null) CommandManagerHook.Add(value);
            }
            remove
            {
                canExecuteChanged -= value;
                if (canExecute != null) CommandManagerHook.Remove(value);
            }
        }

        public bool CanExecute(T parameter) => canExecute == null || canExecute(parameter);

        public void Execute(T parameter)
        {
            if (CanExecute(parameter))
            {
                execute(parameter);
            }
        }

        public void RaiseCanExecuteChanged() => canExecuteChanged?.Invoke(this, EventArgs.Empty);

        bool ICommand.CanExecute(object parameter) => CanExecute(Convert(parameter));

        void ICommand.Execute(object parameter) => Execute(Convert(parameter));

        static T Convert(object parameter)
        {
            if (parameter == null || parameter is T)
            {
                return parameter == null ? default(T) : (T)parameter;
            }
            var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            return (T)(type.IsEnum ? Enum.Parse(type, parameter.ToString()) : System.Convert.ChangeType(parameter, type));
        }
    }

    public class DelegateCommand : DelegateCommand<object>
    {
        public DelegateCommand(Action execute) : this(execute, null)
        {
        }

        public DelegateCommand(Action execute, Func<bool> canExecute)
            : base(_ => execute(), canExecute == null ? (Func<object, bool>)null : _ => canExecute())
        {
        }
    }

    static class CommandManagerHook
    {
        // Kept apart so that a command only needs PresentationCore once a WPF control listens to it.
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Add(EventHandler handler) => CommandManager.RequerySuggested += handler;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Remove(EventHandler handler) => CommandManager.RequerySuggested -= handler;
    }

    /// <summary>A button of a dialog shown through IDialogService: what it shows and the command it runs.</summary>
    public class UICommand : BindableBase
    {
        public object Id { get; set; }
        public object Caption { get; set; }
        public ICommand Command { get; set; }
        public bool IsDefault { get; set; }
        public bool IsCancel { get; set; }
    }

    public interface IMessageBoxService
    {
        MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult = MessageBoxResult.None);
    }

    public interface IDialogService
    {
        /// <summary>Shows the view model in a dialog with the commands as its buttons; returns the command chosen, or null.</summary>
        UICommand ShowDialog(IEnumerable<UICommand> dialogCommands, string title, object viewModel);
    }

    public interface IDispatcherService
    {
        void BeginInvoke(Action action);
    }

    public interface ICurrentWindowService
    {
        void Close();
    }
}
