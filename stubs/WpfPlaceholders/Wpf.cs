// Stand-in for WPF (PresentationFramework, PresentationCore) under Mono, which has none. The runtime
// loads an assembly when it compiles a method that names one of its types, so a method that shows a
// message box on one of its branches cannot even start. Install() answers a failed load of either
// assembly with a placeholder built at run time that holds only these names: System.Windows.MessageBox
// (its Show(text, caption, button, image) hands the text to ShowMessage) with MessageBoxButton,
// MessageBoxImage and MessageBoxResult, System.Windows.Data.IValueConverter, and
// System.Windows.Input.KeyEventArgs. Nothing of WPF runs: a window or control still fails to load.
// Where WPF is there (Windows), the placeholder is never made.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;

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
                return assembly;
            }

            module.DefineType("System.Windows.Data.IValueConverter", TypeAttributes.Public | TypeAttributes.Interface | TypeAttributes.Abstract).CreateType();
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
            messageBox.CreateType();
            return assembly;
        }
    }
}
