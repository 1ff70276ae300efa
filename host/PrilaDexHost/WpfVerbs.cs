using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Mvvm.UI.Interactivity;
using PrilaDex.Common.Styles.Generic.Behaviors;
using PrilaDex.Common.Styles.Generic.Commons;

namespace PrilaDexHost
{
    /// <summary>
    /// The WPF screens as the accounting program (a WinForms program) shows them: it starts the WPF
    /// interop with its theme dictionary, then shows a view as a dialog through DialogProvider.
    /// </summary>
    static class WpfVerbs
    {
        const string ThemeDictionary = "pack://application:,,,/PrilaDex.Common.Styles.Generic;component/All.xaml";

        [Verb("wpf-dialog", "[TEXT]")]
        static int WpfDialog(string[] args)
        {
            try
            {
                return ShowDialog(args.Length > 0 ? string.Join(" ", args) : "PrilaDex");
            }
            catch (Exception e) when (e is FileNotFoundException || e is TypeLoadException)
            {
                Console.Error.WriteLine("wpf-dialog: WPF is missing in this runtime (" + e.Message + ")."
                    + " The WPF screens need the .NET Framework on Windows; Mono has no WPF.");
                return 1;
            }
        }

        // Kept apart: the runtime loads WPF when it compiles this method.
        [MethodImpl(MethodImplOptions.NoInlining)]
        static int ShowDialog(string text)
        {
            WpfInterop.StartWinFormsInterop(ThemeDictionary);
            try
            {
                var view = new UserControl { Content = new TextBlock { Text = text, Margin = new Thickness(20) } };
                Interaction.GetBehaviors(view).Add(new DialogBehavior { Title = "PrilaDex" });
                bool? result = DialogProvider.ShowDialog(view);
                Console.WriteLine("wpf-dialog: closed, result " + (result?.ToString() ?? "none"));
                return 0;
            }
            finally
            {
                WpfInterop.StopWinFormsInterop();
            }
        }
    }
}
