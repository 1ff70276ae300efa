/*
 * Turns three command-line verbs into WPF screens: each verb checks or defaults its arguments,
 * then hands a show method to Wpf, which runs it and turns a missing WPF runtime into exit code 1.
 * Every show method first builds its settings service and view models. It then starts the WinForms
 * interop with the shared theme dictionary, shows its screen modally, and stops the interop in a
 * finally block, so a screen that throws still leaves the interop stopped. The params and settings
 * verbs save default settings first when none are stored yet. Results reach the caller only as
 * console lines and the returned exit code.
 */
using System;
using System.Configuration;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Core;
using PrilaDex.App.Interfaces;
using PrilaDex.Common.Styles.Generic.Behaviors;
using PrilaDex.Common.Styles.Generic.Commons;
using PrilaDex.EDK.Activation;
using PrilaDex.EDK.Definition;
using PrilaDex.EDK.Service.Signature;
using PrilaDex.JPK.ApplicationLayer.Domain;
using PrilaDex.JPK.ApplicationLayer.Services;
using PrilaDex.JPK.ApplicationLayer.Upload;
using PrilaDex.JPK.Infrastructure;
using PrilaDex.JPK.Infrastructure.SQL.Repositories;
using PrilaDex.JPK.ViewLayer.Services;
using PrilaDex.JPK.ViewLayer.ViewModels;
using PrilaDex.JPK.ViewLayer.Views;
using PrilaDex.JPK.ViewLayer.Windows;
using PrilaDex.JPK_SF.Interfaces.DTO;
using PrilaDex.Navigation.Interfaces;

namespace PrilaDexHost
{
    /// <summary>
    /// The JPK screens (025) as the accounting program opens them: the send list of a module and
    /// company data set, the parameters dialog that writes the files, and the settings windows. The
    /// program shows WPF views in its shell (IShellNavigator, here HostShell) after starting the WPF
    /// interop. WPF does not run under Mono: there each verb stops with a message and exit code 1.
    /// </summary>
    static class JpkVerbs
    {
        /// <summary>
        /// Pack URI of the resource dictionary passed to every StartWinFormsInterop call, so all
        /// three screens load the same styles.
        /// </summary>
        const string ThemeDictionary = "pack://application:,,,/PrilaDex.Common.Styles.Generic;component/All.xaml";

        [Verb("jpk-send-list", "MODULE REPO")]
        static int SendList(string[] args)
        {
            // Exactly two arguments are required; any other count prints usage and returns 2
            // without touching WPF, the same code Main gives an unknown verb.
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: jpk-send-list MODULE REPO");
                return 2;
            }
            return Wpf("jpk-send-list", () => ShowSendList(args[0], args[1]));
        }

        [Verb("jpk-params", "[MODULE REPO [DECLARATION-ID]]")]
        static int Params(string[] args)
        {
            // Two or more arguments build the context from the first two, otherwise an empty
            // context is used; a declaration id is read only when there are exactly three. A
            // single argument is therefore ignored, and a third that is not a number makes
            // int.Parse throw inside the lambda, which Wpf does not catch, so Main prints it and
            // returns 1.
            return Wpf("jpk-params", () => ShowParams(args.Length >= 2 ? new ClientContext(args[0], args[1]) : new ClientContext(), args.Length == 3 ? int.Parse(args[2]) : 0));
        }

        [Verb("jpk-settings", "[folder|sign|store|gate|control|paths]")]
        static int Settings(string[] args)
        {
            // With no argument the folder page opens; arguments after the first are ignored.
            return Wpf("jpk-settings", () => ShowSettings(args.Length > 0 ? args[0] : "folder"));
        }

        /// <summary>
        /// Runs a show method and maps only the two exceptions raised when the runtime cannot load
        /// the WPF assemblies to exit code 1; every other exception passes to the caller unchanged.
        /// </summary>
        static int Wpf(string verb, Func<int> show)
        {
            try
            {
                // The load failure can surface here and not in the verb method, because the lambda
                // reaches the WPF types only through the separately compiled show methods.
                return show();
            }
            catch (Exception e) when (e is FileNotFoundException || e is TypeLoadException)
            {
                Console.Error.WriteLine(verb + ": WPF is missing in this runtime (" + e.Message + ")."
                    + " The WPF screens need the .NET Framework on Windows; Mono has no WPF.");
                return 1;
            }
        }

        // Kept apart, as the methods below: the runtime loads WPF when it compiles them.
        [MethodImpl(MethodImplOptions.NoInlining)]
        static int ShowSendList(string module, string repository)
        {
            var settings = new JpkSettingsService();
            // The same settings instance goes to the send manager, the file repository and the
            // view model.
            var sendManager = new SendManager(settings, new AuthorizationDataProvider());
            // Signing the metadata (024) asks the user to confirm what is signed.
            eSignature.ShowDeclaration += ShowDeclaration;
            // The interop starts only after the declaration handler is attached; the finally
            // undoes both, interop first, so a throwing screen leaves neither running nor
            // subscribed.
            WpfInterop.StartWinFormsInterop(ThemeDictionary);
            try
            {
                // The file repository gets the module and data set from the command line as its
                // ClientContext.
                var model = new SendJpkViewModel(new JpkFileRepository(settings, new ClientContext(module, repository)), sendManager, settings,
                    new CanExecuteService(), new EdkActivation());
                // HostShell shows the view through DialogProvider.ShowDialog and disposes it
                // afterwards; the count below is read once that call returns.
                new HostShell().ShowView(() =>
                {
                    var view = new SendJpkView { DataContext = model };
                    // Without these open parameters HostShell adds no DialogBehavior, so the
                    // dialog would get no title from here.
                    ViewHelper.SetOpenViewParameters(view, new OpenViewParams { Title = "Wysyłka JPK" });
                    return view;
                });
                // JpkRecords is read from the model after its view was disposed, so the count is
                // what the model holds at close.
                Console.WriteLine("jpk-send-list: closed, " + model.JpkRecords.Count + " files listed");
                return 0;
            }
            finally
            {
                WpfInterop.StopWinFormsInterop();
                eSignature.ShowDeclaration -= ShowDeclaration;
            }
        }

        /// <summary>
        /// Matches the ShowDeclaration event's signature, forwards the document to the default
        /// handler with a null sender, and hands back the flag that handler sets.
        /// </summary>
        static void ShowDeclaration(object sender, IDokument declaration, out bool iHaveSeenDeclaration)
        {
            eSignature.ShowDeclarationDefault(null, declaration, out iHaveSeenDeclaration);
        }

        /// <summary>
        /// The company's NIP and name (settings CompanyNip, CompanyName) and its card (company.xml
        /// beside the program) for the files' taxpayer; the files go to the module's folder. The module's
        /// VAT declarations are declarations.xml beside the program; the one named is the user's pick.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static int ShowParams(ClientContext context, int declarationId)
        {
            var settings = new JpkSettingsService();
            // When nothing is stored yet the defaults are saved first, so the ReadSettings calls
            // that build the path below get a settings object rather than null.
            if (settings.ReadSettings() == null)
                settings.SaveSettings(settings.GetDefaultSettings());
            var repository = new JpkFileRepository(settings, context);
            // Both values come from the appSettings section of the program's configuration file; a
            // missing key leaves the field null, and the NIP is also handed to the attendant.
            var company = new CompanyData { Nip = ConfigurationManager.AppSettings["CompanyNip"], Name = ConfigurationManager.AppSettings["CompanyName"] };
            // The data files are looked up beside the host's own assembly, not in the current
            // directory, so the verb finds them wherever it is started from.
            string folder = Path.GetDirectoryName(typeof(JpkVerbs).Assembly.Location);
            var subject = new JpkSubjectRepository(new CompanyCard(Path.Combine(folder, "company.xml")));
            var attendant = new JpkParametersAttendant(Path.Combine(folder, "jpk-params.xml"), repository, company.Nip);
            // The export service and the attendant share the repository built from the
            // command-line context, and a fresh HostShell shows any view the service opens.
            var service = new JpkParametersUIService(new ExportJpkToXmlService(company, repository), attendant, subject, new HostShell(), new VatDeclarations(Path.Combine(folder, "declarations.xml")));
            WpfInterop.StartWinFormsInterop(ThemeDictionary);
            try
            {
                // The program announces the declaration its user picks; the host, the one named, once the dialog is open.
                if (declarationId != 0)
                    Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() => attendant.SelectDeclaration(declarationId)));
                // The period is named after the current year Y and runs from 1 January of Y-1 to
                // 31 December of Y, since year.AddYears(1).AddDays(-1) is the last day of Y; it
                // spans two whole years.
                DateTime year = new DateTime(DateTime.Today.Year, 1, 1);
                // An empty context gives the main documents folder itself; otherwise the path is
                // main folder, then Repository, then Module, e.g. main\R\M for repository R and
                // module M. The selection queued above at ApplicationIdle cannot run before the
                // dispatcher processes its queue, which this thread does only once a message loop
                // is running.
                service.ShowParamsWindow(new JpkParamsViewArgs
                {
                    // The module's folder: main folder\data set\module.
                    path = context.IsEmpty() ? settings.ReadSettings().DocumentsPath : Path.Combine(settings.ReadSettings().DocumentsPath, context.Repository, context.Module),
                    show = ReportTypeToShow.DeclarationsEditor | ReportTypeToShow.Creator | ReportTypeToShow.ReportsCreator,
                    period = new DatePeriod(year.Year.ToString(), year.AddYears(-1), year.AddYears(1).AddDays(-1)),
                    helpParams = new HelpParams { ProductLine = "ERP" },
                    systemName = "PrilaDexHost"
                });
                // Reached only when the window returns normally; an exception skips it but still
                // stops the interop.
                Console.WriteLine("jpk-params: closed");
                return 0;
            }
            finally
            {
                WpfInterop.StopWinFormsInterop();
            }
        }

        /// <summary>
        /// Opens one settings page modally, then reads the settings back and prints their main
        /// fields, so the caller sees what the page saved.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static int ShowSettings(string page)
        {
            var settings = new JpkSettingsService();
            // Defaults are saved when nothing is stored, so each page's view model and the summary
            // below start from a settings object rather than null.
            if (settings.ReadSettings() == null)
                settings.SaveSettings(settings.GetDefaultSettings());
            WpfInterop.StartWinFormsInterop(ThemeDictionary);
            try
            {
                // folder and sign have windows of their own; the other four pages are plain views
                // wrapped in a dialog by ShowDialog.
                switch (page)
                {
                    case "folder":
                        new PathToJpkDirectoryWindow(new JpkDirectorySettingsViewModel(settings)).ShowDialog();
                        break;
                    case "sign":
                        new JpkSignSettingsWindow(new JpkSignSettingsViewModel(settings)).ShowDialog();
                        break;
                    case "store":
                        ShowDialog<CertificateStoreSettingsView>("Magazyn certyfikatów", new CertificateStoreSettingsViewModel(settings));
                        break;
                    case "gate":
                        ShowDialog<GateTypeSettingsView>("Bramka", new GateTypeSettingsViewModel(settings));
                        break;
                    case "control":
                        ShowDialog<ControlTypeSettingsView>("Typ wysyłki", new ControlTypeSettingsViewModel(settings));
                        break;
                    case "paths":
                        ShowDialog<UsedPathsJpkView>("Używane ścieżki", new UsedPathsJpkViewModel(settings));
                        break;
                    default:
                        Console.Error.WriteLine("jpk-settings: unknown page " + page);
                        // Returning inside the try still runs the finally, so the interop stops,
                        // but the summary below is skipped.
                        return 2;
                }
            }
            finally
            {
                WpfInterop.StopWinFormsInterop();
            }
            // Settings are read again through the service rather than taken from a view model, so
            // the printout shows what the service returns after the dialog closed.
            SendJpkSettings saved = settings.ReadSettings();
            Console.WriteLine("jpk-settings: folder {0}, authorisation {1}, gate {2}, control {3}, store {4}/{5}, {6} used paths",
                saved.DocumentsPath, saved.Authorization, saved.GateType, saved.ControlType, saved.StoreLocation, saved.StoreName, saved.DocumentsPathsArchivalList.Count);
            return 0;
        }

        /// <summary>
        /// A settings page in a dialog with its view model's buttons (DialogCommands).
        /// </summary>
        static void ShowDialog<TView>(string title, BaseSettingsViewModel model)
        {
            // The template's visual tree is a factory for TView, so the dialog creates the view
            // from its type, and the model passed below becomes its view model.
            var dialog = new DialogService { ViewTemplate = new DataTemplate { VisualTree = new FrameworkElementFactory(typeof(TView)) } };
            var command = dialog.ShowDialog(model.DialogCommands, title, model);
            // ShowDialog returns the command whose button closed the dialog, or null when it was
            // closed another way, which prints as closed.
            Console.WriteLine("jpk-settings: " + (command?.Caption ?? "closed"));
        }

        /// <summary>
        /// The program's shell: it shows a view in a dialog of its own and disposes it when closed.
        /// </summary>
        class HostShell : IShellNavigator
        {
            /// <summary>
            /// Builds the view, lets showAction adjust it, adds a titled DialogBehavior when the
            /// view carries OpenViewParams, shows it modally through DialogProvider, and disposes
            /// it once that returns.
            /// </summary>
            public TView ShowView<TView>(Func<TView> viewSupplier, bool createNew = false, Action<TView> showAction = null) where TView : class
            {
                TView view = viewSupplier();
                showAction?.Invoke(view);
                var control = view as UserControl;
                if (ViewHelper.GetOpenViewParameters(control) is OpenViewParams openViewParams)
                    Interaction.GetBehaviors(control).Add(new DialogBehavior { Title = openViewParams.Title });
                DialogProvider.ShowDialog(control);
                (view as IDisposable)?.Dispose();
                return view;
            }
        }
    }
}
