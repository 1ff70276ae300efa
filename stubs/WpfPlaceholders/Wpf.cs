// Stand-in for WPF (PresentationFramework, PresentationCore) under Mono, which has none. The runtime
// loads an assembly when it compiles a method that names one of its types, so a method that shows a
// message box on one of its branches cannot even start. Install() answers a failed load of either
// assembly with a placeholder built at run time that holds only these names: System.Windows.MessageBox
// (its Show(text, caption, button[, image]) hands the text to ShowMessage) with MessageBoxButton,
// MessageBoxImage and MessageBoxResult, System.Windows.Data.IValueConverter,
// System.Windows.Input.KeyEventArgs, System.Windows.Visibility, System.Windows.Application (no
// application runs: Current is null), and Control and UserControl of System.Windows.Controls, so that a
// field or a command of a control's type can be declared. Nothing of WPF runs: a window still fails to
// load, and a control or application fails to be made (TypeLoadException, as where WPF is missing).
// Where WPF is there (Windows), the placeholder is never made.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using System.Windows.Threading;

namespace WpfPlaceholders
{
    public static class Wpf
    {
        static readonly Dictionary<string, Assembly> made = new Dictionary<string, Assembly>();
        static bool installed;

        /// <summary>
        /// What a message box does here: by default it writes "caption: text" to the console and
        /// answers OK (1). The button and image come as their numbers.
        /// </summary>
        public static Func<string, string, int, int, int> ShowMessage = (text, caption, button, image) =>
        {
            Console.WriteLine(caption + ": " + text);
            return 1;
        };

        public static void Install()
        {
            lock (made)
            {
                if (installed) return;
                installed = true;
                AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
                {
                    var name = new AssemblyName(e.Name).Name;
                    if (name != "PresentationFramework" && name != "PresentationCore") return null;
                    lock (made)
                    {
                        if (!made.TryGetValue(name, out var assembly)) made[name] = assembly = Make(name);
                        return assembly;
                    }
                };
            }
        }

        /// <summary>Called by the placeholder's MessageBox.Show.</summary>
        public static int Show(string text, string caption, int button, int image) => ShowMessage(text, caption, button, image);

        static Assembly Make(string name)
        {
            var assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName(name), AssemblyBuilderAccess.Run);
            var module = assembly.DefineDynamicModule(name);
            if (name == "PresentationCore")
            {
                module.DefineType("System.Windows.Input.KeyEventArgs", TypeAttributes.Public, typeof(EventArgs)).CreateType();
                module.DefineEnum("System.Windows.Visibility", TypeAttributes.Public, typeof(int)).CreateType();
                return assembly;
            }

            module.DefineType("System.Windows.Data.IValueConverter", TypeAttributes.Public | TypeAttributes.Interface | TypeAttributes.Abstract).CreateType();
            Type control = Unmade(module, "System.Windows.Controls.Control", null).CreateType();
            Unmade(module, "System.Windows.Controls.UserControl", control).CreateType();
            var application = Unmade(module, "System.Windows.Application", null);
            var get = application.DefineMethod("get_Current", MethodAttributes.Public | MethodAttributes.Static | MethodAttributes.SpecialName, application, Type.EmptyTypes).GetILGenerator();
            get.Emit(OpCodes.Ldnull);
            get.Emit(OpCodes.Ret);
            get = application.DefineMethod("get_Dispatcher", MethodAttributes.Public | MethodAttributes.SpecialName, typeof(Dispatcher), Type.EmptyTypes).GetILGenerator();
            get.Emit(OpCodes.Ldnull);
            get.Emit(OpCodes.Ret);
            application.CreateType();
            var result = module.DefineEnum("System.Windows.MessageBoxResult", TypeAttributes.Public, typeof(int)).CreateType();
            var button = module.DefineEnum("System.Windows.MessageBoxButton", TypeAttributes.Public, typeof(int)).CreateType();
            var image = module.DefineEnum("System.Windows.MessageBoxImage", TypeAttributes.Public, typeof(int)).CreateType();
            var messageBox = module.DefineType("System.Windows.MessageBox", TypeAttributes.Public | TypeAttributes.Abstract | TypeAttributes.Sealed);
            var il = messageBox.DefineMethod("Show", MethodAttributes.Public | MethodAttributes.Static, result, new[] { typeof(string), typeof(string), button, image }).GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldarg_1);
            il.Emit(OpCodes.Ldarg_2);
            il.Emit(OpCodes.Ldarg_3);
            il.Emit(OpCodes.Call, typeof(Wpf).GetMethod(nameof(Show)));
            il.Emit(OpCodes.Ret);
            il = messageBox.DefineMethod("Show", MethodAttributes.Public | MethodAttributes.Static, result, new[] { typeof(string), typeof(string), button }).GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldarg_1);
            il.Emit(OpCodes.Ldarg_2);
            il.Emit(OpCodes.Ldc_I4_0);
            il.Emit(OpCodes.Call, typeof(Wpf).GetMethod(nameof(Show)));
            il.Emit(OpCodes.Ret);
            messageBox.CreateType();
            return assembly;
        }

        /// <summary>A class whose constructor throws what a missing WPF throws.</summary>
        static TypeBuilder Unmade(ModuleBuilder module, string name, Type parent)
        {
            var type = module.DefineType(name, TypeAttributes.Public, parent);
            var il = type.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, Type.EmptyTypes).GetILGenerator();
            il.Emit(OpCodes.Ldstr, name + " is WPF's, and this runtime has no WPF");
            il.Emit(OpCodes.Newobj, typeof(TypeLoadException).GetConstructor(new[] { typeof(string) }));
            il.Emit(OpCodes.Throw);
            return type;
        }
    }
}
