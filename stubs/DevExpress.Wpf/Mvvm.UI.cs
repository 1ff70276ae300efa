// Stand-in for DevExpress.Mvvm.UI (commercial DevExpress library): services that a view registers for its view
// model (the view model finds them by type, or by name, in its ServiceContainer) and EventToCommand, which runs
// a command when an event of the element fires.
using System;
using Expression = System.Linq.Expressions.Expression;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;
using DevExpress.Mvvm.UI.Interactivity;

namespace DevExpress.Mvvm.UI
{
    /// <summary>Registers itself, under its Name, in the ServiceContainer of the data context of the element it is attached to.</summary>
    [RuntimeNameProperty(nameof(Name))]
    public abstract class ServiceBase : Behavior<FrameworkElement>
    {
        public string Name { get; set; }

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.DataContextChanged += OnDataContextChanged;
            Register(AssociatedObject.DataContext);
        }

        protected override void OnDetaching()
        {
            AssociatedObject.DataContextChanged -= OnDataContextChanged;
            (AssociatedObject.DataContext as ISupportServices)?.ServiceContainer.UnregisterService(this);
            base.OnDetaching();
        }

        void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (e.OldValue as ISupportServices)?.ServiceContainer.UnregisterService(this);
            Register(e.NewValue);
        }

        void Register(object viewModel) => (viewModel as ISupportServices)?.ServiceContainer.RegisterService(Name, this);
    }

    public class DispatcherService : ServiceBase, IDispatcherService
    {
        public void BeginInvoke(Action action) => Dispatcher.BeginInvoke(action);
    }

    public class CurrentWindowService : ServiceBase, ICurrentWindowService
    {
        public void Close() => Window.GetWindow(AssociatedObject)?.Close();
    }

    public interface IEventArgsConverter
    {
        object Convert(object sender, object args);
    }

    public abstract class EventArgsConverterBase<TArgs> : IEventArgsConverter
    {
        protected abstract object Convert(object sender, TArgs args);

        object IEventArgsConverter.Convert(object sender, object args) => args is TArgs typed ? Convert(sender, typed) : null;
    }

    /// <summary>Runs Command when the element's event EventName fires, passing CommandParameter, or the event args
    /// (converted by EventArgsConverter when there is one) when PassEventArgsToCommand is set or a converter is given.</summary>
    public class EventToCommand : Behavior<DependencyObject>
    {
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register(nameof(Command), typeof(ICommand), typeof(EventToCommand));

        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.Register(nameof(CommandParameter), typeof(object), typeof(EventToCommand));

        Delegate handler;

        public string EventName { get; set; }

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

        public bool PassEventArgsToCommand { get; set; }

        public IEventArgsConverter EventArgsConverter { get; set; }

        protected override void OnAttached()
        {
            base.OnAttached();
            var eventInfo = AssociatedObject.GetType().GetEvent(EventName)
                ?? throw new ArgumentException(AssociatedObject.GetType().Name + " has no event " + EventName);
            var parameters = eventInfo.EventHandlerType.GetMethod("Invoke").GetParameters();
            var sender = Expression.Parameter(parameters[0].ParameterType);
            var args = Expression.Parameter(parameters[1].ParameterType);
            handler = Expression.Lambda(eventInfo.EventHandlerType,
                Expression.Call(Expression.Constant(this), typeof(EventToCommand).GetMethod(nameof(Invoke), System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic),
                    Expression.Convert(sender, typeof(object)), Expression.Convert(args, typeof(object))),
                sender, args).Compile();
            eventInfo.AddEventHandler(AssociatedObject, handler);
        }

        protected override void OnDetaching()
        {
            AssociatedObject.GetType().GetEvent(EventName).RemoveEventHandler(AssociatedObject, handler);
            base.OnDetaching();
        }

        protected virtual void Invoke(object sender, object eventArgs)
        {
            bool passArgs = PassEventArgsToCommand || EventArgsConverter != null;
            object parameter = !passArgs ? CommandParameter
                : EventArgsConverter != null ? EventArgsConverter.Convert(sender, eventArgs) : eventArgs;
            if (Command != null && Command.CanExecute(parameter))
            {
                Command.Execute(parameter);
            }
        }
    }
}
