// Stand-in for DevExpress.Mvvm.POCO (commercial DevExpress library): POCO view models. ViewModelSource.Create
// builds, at run time, a subclass of a plain class that
// - raises PropertyChanged from the setters of its virtual properties and calls On<Property>Changed() after them,
// - offers each public method (none or one parameter) as a <Method>Command, enabled by Can<Method>() when there is one,
// - answers its virtual "...Service" interface properties from the services its view registered,
// - implements IDataErrorInfo from the validation attributes when [POCOViewModel(ImplementIDataErrorInfo = true)].
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using DevExpress.Mvvm.DataAnnotations;

namespace DevExpress.Mvvm.POCO
{
    public interface IPOCOViewModel
    {
        void RaisePropertyChanged(string propertyName);
    }

    public static class ViewModelSource
    {
        static readonly ConcurrentDictionary<Type, Type> Types = new ConcurrentDictionary<Type, Type>();
        static readonly Lazy<ModuleBuilder> Module = new Lazy<ModuleBuilder>(() => AppDomain.CurrentDomain
            .DefineDynamicAssembly(new AssemblyName("DevExpress.Mvvm.POCO.ViewModels"), AssemblyBuilderAccess.Run)
            .DefineDynamicModule("ViewModels"));

        /// <summary>Creates the POCO view model, calling the constructor that the expression calls, e.g. () => new VM(a, b).</summary>
        public static T Create<T>(Expression<Func<T>> constructorExpression) where T : class
        {
            var newExpression = constructorExpression.Body as NewExpression
                ?? throw new ArgumentException("Expected () => new ViewModel(...)", nameof(constructorExpression));
            var pocoType = GetPOCOType(typeof(T));
            var constructor = pocoType.GetConstructor(newExpression.Constructor.GetParameters().Select(p => p.ParameterType).ToArray());
            return Expression.Lambda<Func<T>>(Expression.New(constructor, newExpression.Arguments)).Compile()();
        }

        public static Type GetPOCOType(Type type) => Types.GetOrAdd(type, Build);

        static Type Build(Type type)
        {
            bool dataErrors = type.GetCustomAttributes(typeof(POCOViewModelAttribute), true)
                .Cast<POCOViewModelAttribute>().Any(a => a.ImplementIDataErrorInfo);
            var interfaces = new List<Type> { typeof(INotifyPropertyChanged), typeof(IPOCOViewModel), typeof(ISupportServices) };
            if (dataErrors) interfaces.Add(typeof(IDataErrorInfo));
            var tb = Module.Value.DefineType(type.FullName + "_" + Guid.NewGuid().ToString("N"),
                TypeAttributes.Public | TypeAttributes.Class, type, interfaces.ToArray());

            foreach (var constructor in type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(c => c.IsPublic || c.IsFamily || c.IsFamilyOrAssembly))
            {
                var types = constructor.GetParameters().Select(p => p.ParameterType).ToArray();
                var il = tb.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, types).GetILGenerator();
                for (int i = 0; i <= types.Length; i++) il.Emit(OpCodes.Ldarg_S, (byte)i);
                il.Emit(OpCodes.Call, constructor);
                il.Emit(OpCodes.Ret);
            }

            var names = new HashSet<string>();
            foreach (var property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!names.Add(property.Name) || property.GetIndexParameters().Length > 0) continue;
                var getter = property.GetGetMethod(true);
                var setter = property.GetSetMethod(true);
                if (getter == null || !Overridable(getter)) continue;
                if (setter != null && Overridable(setter))
                {
                    OverrideSetter(tb, type, property, getter, setter);
                }
                else if (setter == null && property.PropertyType.IsInterface && property.Name.EndsWith("Service"))
                {
                    var il = Override(tb, getter);
                    il.Emit(OpCodes.Ldarg_0);
                    il.Emit(OpCodes.Call, Helper(nameof(POCOState.GetService)).MakeGenericMethod(property.PropertyType));
                    il.Emit(OpCodes.Ret);
                }
            }

            foreach (var method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public))
            {
                string name = method.Name + "Command";
                if (method.IsSpecialName || method.DeclaringType == typeof(object) || method.IsGenericMethodDefinition
                    || (method.ReturnType != typeof(void) && !typeof(Task).IsAssignableFrom(method.ReturnType))
                    || method.GetParameters().Length > 1 || method.GetParameters().Any(p => p.ParameterType.IsByRef)
                    || names.Contains(name) || type.GetProperty(name) != null) continue;
                names.Add(name);
                var get = tb.DefineMethod("get_" + name, MethodAttributes.Public | MethodAttributes.HideBySig | MethodAttributes.SpecialName,
                    typeof(ICommand), Type.EmptyTypes);
                var il = get.GetILGenerator();
                il.Emit(OpCodes.Ldarg_0);
                il.Emit(OpCodes.Ldstr, method.Name);
                il.Emit(OpCodes.Call, typeof(POCOState).GetMethod(nameof(POCOState.GetCommand)));
                il.Emit(OpCodes.Ret);
                tb.DefineProperty(name, PropertyAttributes.None, typeof(ICommand), null).SetGetMethod(get);
            }

            Implement(tb, typeof(INotifyPropertyChanged).GetEvent(nameof(INotifyPropertyChanged.PropertyChanged)).GetAddMethod(), nameof(POCOState.AddHandler));
            Implement(tb, typeof(INotifyPropertyChanged).GetEvent(nameof(INotifyPropertyChanged.PropertyChanged)).GetRemoveMethod(), nameof(POCOState.RemoveHandler));
            Implement(tb, typeof(IPOCOViewModel).GetMethod(nameof(IPOCOViewModel.RaisePropertyChanged)), nameof(POCOState.RaisePropertyChanged));
            Implement(tb, typeof(ISupportServices).GetProperty(nameof(ISupportServices.ServiceContainer)).GetGetMethod(), nameof(POCOState.GetServiceContainer));
            if (dataErrors)
            {
                Implement(tb, typeof(IDataErrorInfo).GetProperty(nameof(IDataErrorInfo.Error)).GetGetMethod(), nameof(POCOState.GetErrors));
                Implement(tb, typeof(IDataErrorInfo).GetProperty("Item").GetGetMethod(), nameof(POCOState.GetError));
            }
            return tb.CreateType();
        }

        static bool Overridable(MethodInfo m) => m.IsVirtual && !m.IsFinal && (m.IsPublic || m.IsFamily || m.IsFamilyOrAssembly);

        static MethodInfo Helper(string name) => typeof(POCOState).GetMethod(name, BindingFlags.Static | BindingFlags.Public);

        static ILGenerator Override(TypeBuilder tb, MethodInfo method)
        {
            var access = method.IsPublic ? MethodAttributes.Public : MethodAttributes.Family;
            return tb.DefineMethod(method.Name, access | MethodAttributes.Virtual | MethodAttributes.HideBySig | MethodAttributes.SpecialName,
                method.ReturnType, method.GetParameters().Select(p => p.ParameterType).ToArray()).GetILGenerator();
        }

        /// <summary>set { if (Equals(base.P, value)) return; base.P = value; RaisePropertyChanged("P"); OnPChanged(); }</summary>
        static void OverrideSetter(TypeBuilder tb, Type type, PropertyInfo property, MethodInfo getter, MethodInfo setter)
        {
            var il = Override(tb, setter);
            var end = il.DefineLabel();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Call, getter);
            il.Emit(OpCodes.Ldarg_1);
            il.Emit(OpCodes.Call, Helper(nameof(POCOState.AreEqual)).MakeGenericMethod(property.PropertyType));
            il.Emit(OpCodes.Brtrue, end);
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldarg_1);
            il.Emit(OpCodes.Call, setter);
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldstr, property.Name);
            il.Emit(OpCodes.Call, Helper(nameof(POCOState.RaisePropertyChanged)));
            // Only a parameterless On<Property>Changed is looked up here, and nothing runs before
            // the value is stored. DevExpress also accepts an On<Property>Changed that takes the
            // old value, and calls an On<Property>Changing method before the setter.
            var changed = type.GetMethod("On" + property.Name + "Changed", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null, Type.EmptyTypes, null);
            if (changed != null)
            {
                il.Emit(OpCodes.Ldarg_0);
                il.Emit(changed.IsVirtual ? OpCodes.Callvirt : OpCodes.Call, changed);
            }
            il.MarkLabel(end);
            il.Emit(OpCodes.Ret);
        }

        /// <summary>Implements the interface method explicitly by handing the call and its arguments to POCOState.</summary>
        static void Implement(TypeBuilder tb, MethodInfo interfaceMethod, string helper)
        {
            var types = interfaceMethod.GetParameters().Select(p => p.ParameterType).ToArray();
            var method = tb.DefineMethod(interfaceMethod.DeclaringType.FullName + "." + interfaceMethod.Name,
                MethodAttributes.Private | MethodAttributes.Virtual | MethodAttributes.Final | MethodAttributes.HideBySig | MethodAttributes.NewSlot,
                interfaceMethod.ReturnType, types);
            var il = method.GetILGenerator();
            for (int i = 0; i <= types.Length; i++) il.Emit(OpCodes.Ldarg_S, (byte)i);
            il.Emit(OpCodes.Call, Helper(helper));
            il.Emit(OpCodes.Ret);
            tb.DefineMethodOverride(method, interfaceMethod);
        }
    }

    /// <summary>What a POCO view model holds beside its own fields; its generated members call in here.</summary>
    public sealed class POCOState
    {
        static readonly ConditionalWeakTable<object, POCOState> States = new ConditionalWeakTable<object, POCOState>();

        PropertyChangedEventHandler propertyChanged;
        readonly ServiceContainer services = new ServiceContainer();
        readonly Dictionary<string, ICommand> commands = new Dictionary<string, ICommand>();

        static POCOState Of(object viewModel) => States.GetValue(viewModel, _ => new POCOState());

        public static bool AreEqual<T>(T oldValue, T newValue) => EqualityComparer<T>.Default.Equals(oldValue, newValue);

        public static void AddHandler(object viewModel, PropertyChangedEventHandler handler) => Of(viewModel).propertyChanged += handler;

        public static void RemoveHandler(object viewModel, PropertyChangedEventHandler handler) => Of(viewModel).propertyChanged -= handler;

        public static void RaisePropertyChanged(object viewModel, string propertyName)
            => Of(viewModel).propertyChanged?.Invoke(viewModel, new PropertyChangedEventArgs(propertyName));

        public static IServiceContainer GetServiceContainer(object viewModel) => Of(viewModel).services;

        public static T GetService<T>(object viewModel) where T : class => Of(viewModel).services.GetService<T>();

        public static ICommand GetCommand(object viewModel, string methodName)
        {
            var state = Of(viewModel);
            if (!state.commands.TryGetValue(methodName, out var command))
            {
                state.commands[methodName] = command = CreateCommand(viewModel, methodName);
            }
            return command;
        }

        static ICommand CreateCommand(object viewModel, string methodName)
        {
            var type = viewModel.GetType();
            var method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .First(m => m.Name == methodName && m.GetParameters().Length <= 1);
            var can = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => m.Name == "Can" + methodName && m.ReturnType == typeof(bool)
                    && m.GetParameters().Length == method.GetParameters().Length);
            var parameter = Expression.Parameter(typeof(object));
            Expression Call(MethodInfo m) => Expression.Call(Expression.Constant(viewModel), m,
                m.GetParameters().Select(p => (Expression)Expression.Convert(parameter, p.ParameterType)));
            var execute = Expression.Lambda<Action<object>>(Call(method), parameter).Compile();
            var canExecute = can == null ? null : Expression.Lambda<Func<object, bool>>(Call(can), parameter).Compile();
            // Methods that return a Task also end up as this DelegateCommand, whose execute drops
            // the returned task, so the command never waits for it or tracks whether it is
            // running. DevExpress builds an AsyncCommand for such methods.
            return new DelegateCommand<object>(execute, canExecute);
        }

        public static string GetError(object viewModel, string propertyName)
        {
            var property = viewModel.GetType().GetProperty(propertyName);
            if (property == null || property.GetIndexParameters().Length > 0) return string.Empty;
            var results = new List<ValidationResult>();
            Validator.TryValidateProperty(property.GetValue(viewModel), new ValidationContext(viewModel) { MemberName = propertyName }, results);
            return string.Join(Environment.NewLine, results.Select(r => r.ErrorMessage));
        }

        public static string GetErrors(object viewModel) => string.Join(Environment.NewLine, viewModel.GetType().GetProperties()
            .Where(p => p.GetIndexParameters().Length == 0 && p.IsDefined(typeof(ValidationAttribute), true))
            .Select(p => GetError(viewModel, p.Name)).Where(e => e.Length > 0));
    }

    public static class POCOViewModelExtensions
    {
        static IPOCOViewModel POCO(object viewModel) => viewModel as IPOCOViewModel
            ?? throw new InvalidOperationException("The view model was not created by ViewModelSource.Create: " + viewModel);

        /// <summary>Tells the view that every property may have changed.</summary>
        public static void RaisePropertiesChanged<T>(this T viewModel) => POCO(viewModel).RaisePropertyChanged(string.Empty);

        public static void RaisePropertyChanged<T, TProperty>(this T viewModel, Expression<Func<T, TProperty>> propertyExpression)
            => POCO(viewModel).RaisePropertyChanged(((MemberExpression)propertyExpression.Body).Member.Name);

        public static T GetService<T>(this object viewModel) where T : class
            => ((ISupportServices)POCO(viewModel)).ServiceContainer.GetService<T>();

        public static bool IsInDesignMode(this object viewModel) => ViewModelBase.IsInDesignMode;
    }
}

namespace DevExpress.Mvvm.DataAnnotations
{
    [AttributeUsage(AttributeTargets.Class)]
    public class POCOViewModelAttribute : Attribute
    {
        public bool ImplementIDataErrorInfo { get; set; }
    }
}
