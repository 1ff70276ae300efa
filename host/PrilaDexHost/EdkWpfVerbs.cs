using System;
using System.IO;
using System.Runtime.CompilerServices;
using DevExpress.Mvvm.UI.Interactivity;
using PrilaDex.Common.Styles.Generic.Behaviors;
using PrilaDex.Common.Styles.Generic.Commons;
using PrilaDex.EDK.Definition;
using PrilaDex.EDK.UI.Controls;
using PrilaDex.EDK.UI.ViewModels;
using PrilaDex.eDeklaracje;
using PrilaDex.JPK.ApplicationLayer.Domain;

namespace PrilaDexHost
{
    /// <summary>
    /// The WPF list of e-declarations (031) as the accounting program shows it for a module and register: the
    /// e-declarations module opened for them (032 eDeklaracjeUI.Initialize), then the list control with its view
    /// model over the client context, in a dialog.
    /// </summary>
    static class EdkWpfVerbs
    {
        [Verb("edk-wpf-list", "MODULE REPO")]
        static int List(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: edk-wpf-list MODULE REPO");
                return 2;
            }
            try
            {
                IResult init = eDeklaracjeUI.Initialize(args[1], args[0]);
                if (!init.Success)
                {
                    Console.WriteLine("edk-wpf-list: " + init);
                    return 1;
                }
                return ShowList(args[0], args[1]);
            }
            catch (Exception e) when (e is FileNotFoundException || e is TypeLoadException)
            {
                Console.Error.WriteLine("edk-wpf-list: WPF is missing in this runtime (" + e.Message + ")."
                    + " The WPF screens need the .NET Framework on Windows; Mono has no WPF.");
                return 1;
            }
            finally
            {
                eDeklaracjeUI.Deinitialize();
            }
        }

        // Kept apart: the runtime loads WPF when it compiles this method.
        [MethodImpl(MethodImplOptions.NoInlining)]
        static int ShowList(string module, string repository)
        {
            WpfInterop.StartWinFormsInterop("pack://application:,,,/PrilaDex.Common.Styles.Generic;component/All.xaml");
            try
            {
                var model = new DeclarationViewModel(new ClientContext(module, repository));
                var control = new DeclarationControl { DataContext = model };
                Interaction.GetBehaviors(control).Add(new DialogBehavior { Title = "e-Deklaracje" });
                DialogProvider.ShowDialog(control);
                Console.WriteLine("edk-wpf-list: closed, " + model.DeclarationsCount + " declarations listed");
                return 0;
            }
            finally
            {
                WpfInterop.StopWinFormsInterop();
            }
        }
    }
}
