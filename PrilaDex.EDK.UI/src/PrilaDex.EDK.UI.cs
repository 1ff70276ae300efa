using System;
using System.ComponentModel;
using PrilaDex.eDeklaracje;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Configuration;
using PrilaDex.EDK.UI.ViewModels;
using PrilaDex.JPK.ApplicationLayer.Domain;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors;
using System.Windows.Media.Imaging;
using System.Reflection;

namespace PrilaDex.EDK.UI
{
    public class DeclarationWraper : INotifyPropertyChanged
    {
        private IDeclaration declaration;

        public IDeclaration Declaration
        {
            get => declaration;
            set
            {
                declaration = value;
                RiseAllPropertyChanged();
            }
        }

        public string Code => declaration.Code;

        public string Confirmed
        {
            get
            {
                string value = declaration.StatusGate == 1
                    ? "OK - BRAMKA TESTOWA"
                    : "OK";

                return declaration.Confirmed ? value : null;
            }
        }

        public DateTime? CreatedTime => declaration.CreatedTime;

        public string Module => declaration.Module;

        public string Name => declaration.Name;

        public string Sent
        {
            get
            {
                string value = declaration.StatusGate == 1
                    ? "OK - BRAMKA TESTOWA"
                    : "OK";

                return declaration.Sent ? value : null;
            }
        }

        public DateTime? SentTime => declaration.SentTime;

        public string Signed => declaration.Signed ? "OK" : null;

        public string State
        {
            get
            {
                string value = null;

                if (declaration.StatusCode == 0)
                {
                    if (declaration.Signed)
                        value = "Podpisana";
                    if (declaration.Sent)
                        value = "Wysłana";
                    if (declaration.Confirmed)
                        value = "Potwierdzona";
                    return value;
                }

                if (declaration.StatusCode > 0 && declaration.StatusCode < 100)
                {
                    switch ((InternalDeclarationStatus)declaration.StatusCode)
                    {
                        case InternalDeclarationStatus.Valid:
                            value = "Poprawna";
                            break;
                        case InternalDeclarationStatus.Invalid:
                            value = "Niepoprawna";
                            break;
                        case InternalDeclarationStatus.Signed:
                            value = "Podpisana";
                            break;
                        case InternalDeclarationStatus.Sent:
                            value = "Wysłana";
                            break;
                    }

                    return value;
                }

                if (declaration.StatusCode >= 200 && declaration.StatusCode < 299)
                {
                    if (declaration.StatusCode == 200)
                        return "Potwierdzona";
                }

                if (declaration.StatusCode >= 300 && declaration.StatusCode < 399)
                    return "Przetwarzana";

                if (declaration.StatusCode >= 400 && declaration.StatusCode < 499)
                    return "Odrzucona";

                return value;
            }
        }

        public string Repository => declaration.Repository;

        public string ForPeriodString => declaration.ForPeriodString;

        public string SubmittingPurpose
        {
            get
            {
                switch (declaration.SubmittingPurpose)
                {
                    case 1:
                        return "Złożenie";
                    case 2:
                        return "Korekta";
                    default:
                        return null;
                }
            }
        }

        public string NIP
        {
            get
            {
                string value = null;

                if (declaration.TaxPayer != null && declaration.TaxRemitter != null)
                {
                    value = $"{declaration.TaxRemitter.NIP} / {declaration.TaxPayer.NIP}";
                }
                else
                {
                    if (declaration.TaxPayer == null && declaration.TaxRemitter == null)
                        return value;

                    if (declaration.TaxPayer != null)
                        value = declaration.TaxPayer.NIP;

                    if (declaration.TaxRemitter != null)
                        value = declaration.TaxRemitter.NIP;
                }
                return value;
            }
        }

        public string TaxPayerOrRemitterName
        {
            get
            {
                string value = null;
                if (declaration == null)
                    return value;
                if (declaration.TaxPayer != null && declaration.TaxRemitter != null)
                {
                    value = $"{declaration.TaxRemitter.Name} / {declaration.TaxPayer.Name}";
                }
                else
                {
                    if (declaration.TaxPayer == null && declaration.TaxRemitter == null)
                        return value;

                    if (declaration.TaxPayer != null)
                        value = declaration.TaxPayer.Name;

                    if (declaration.TaxRemitter != null)
                        value = declaration.TaxRemitter.Name;
                }
                return value;
            }
        }

        public BitmapImage Image
        {
            get
            {
                BitmapImage value = null;

                if (declaration.Valid == true)
                    value = GetImage("Validate16.png");

                if (declaration.Valid == false)
                    value = GetImage("error16.png");

                if (declaration.Signed)
                    value = GetImage("Signed.png");

                if (declaration.Sent == true)
                    value = GetImage("Sent32.png");

                if (declaration.Confirmed == true)
                    value = GetImage("new_confirm_16.png");

                if (declaration.StatusCode == 300)
                    value = GetImage("NoDoc.png");

                if (declaration.StatusCode >= 400)
                    value = GetImage("warning16.png");

                return value;
            }
        }
        public string ToolTip
        {
            get
            {
                string value = declaration.StatusCode >= 100
                    ? $"{declaration.StatusCode} - {declaration.StatusDescription}"
                    : declaration.StatusDescription;

                return !string.IsNullOrEmpty(value) ? value : Name;
            }
        }

        public DeclarationWraper(IDeclaration declaration)
        {
            this.declaration = declaration;
        }

        public void RiseAllPropertyChanged()
        {
            foreach (PropertyInfo item in typeof(DeclarationWraper).GetProperties())
                OnPropertyChanged(item.Name);

        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        private BitmapImage GetImage(string value)
        {
            return new BitmapImage(new Uri(string.Format("pack://application:,,,/PrilaDex.EDK.UI;component/Resources/{0}", value), UriKind.Absolute));
        }
    }
}

namespace PrilaDex.EDK.UI
{
    /// <summary>
    ///  A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // This class was auto-generated by the StronglyTypedResourceBuilder
    // class via a tool like ResGen or Visual Studio.
    // To add or remove a member, edit your .ResX file then rerun ResGen
    // with the /str option, or rebuild your VS project.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        /// <summary>
        ///  Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PrilaDex.EDK.UI.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///  Overrides the current thread's CurrentUICulture property for all
        ///  resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///  Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static Bitmap Details16
        {
            get
            {
                object obj = ResourceManager.GetObject("Details16", resourceCulture);
                return ((Bitmap)(obj));
            }
        }

        /// <summary>
        ///  Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static Bitmap error16
        {
            get
            {
                object obj = ResourceManager.GetObject("error16", resourceCulture);
                return ((Bitmap)(obj));
            }
        }

        /// <summary>
        ///  Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static Bitmap Filter
        {
            get
            {
                object obj = ResourceManager.GetObject("Filter", resourceCulture);
                return ((Bitmap)(obj));
            }
        }

        /// <summary>
        ///  Looks up a localized string.
        /// </summary>
        internal static string FolderNotExist
        {
            get
            {
                return ResourceManager.GetString("FolderNotExist", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string.
        /// </summary>
        internal static string GateDirectoryName
        {
            get
            {
                return ResourceManager.GetString("GateDirectoryName", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static Bitmap new_confirm_16
        {
            get
            {
                object obj = ResourceManager.GetObject("new_confirm_16", resourceCulture);
                return ((Bitmap)(obj));
            }
        }

        /// <summary>
        ///  Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static Bitmap NoDoc
        {
            get
            {
                object obj = ResourceManager.GetObject("NoDoc", resourceCulture);
                return ((Bitmap)(obj));
            }
        }

        /// <summary>
        ///  Looks up a localized string.
        /// </summary>
        internal static string OperationContinueOrAbort
        {
            get
            {
                return ResourceManager.GetString("OperationContinueOrAbort", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static Bitmap Sent32
        {
            get
            {
                object obj = ResourceManager.GetObject("Sent32", resourceCulture);
                return ((Bitmap)(obj));
            }
        }

        /// <summary>
        ///  Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static Bitmap Sign16
        {
            get
            {
                object obj = ResourceManager.GetObject("Sign16", resourceCulture);
                return ((Bitmap)(obj));
            }
        }

        /// <summary>
        ///  Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static Bitmap Signed
        {
            get
            {
                object obj = ResourceManager.GetObject("Signed", resourceCulture);
                return ((Bitmap)(obj));
            }
        }

        /// <summary>
        ///  Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static Bitmap Validate16
        {
            get
            {
                object obj = ResourceManager.GetObject("Validate16", resourceCulture);
                return ((Bitmap)(obj));
            }
        }

        /// <summary>
        ///  Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static Bitmap warning16
        {
            get
            {
                object obj = ResourceManager.GetObject("warning16", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
    }
}

namespace PrilaDex.EDK.UI.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        /// <summary>
        ///  Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PrilaDex.EDK.UI.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///  Overrides the current thread's CurrentUICulture property for all
        ///  resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }
    }
}

namespace PrilaDex.EDK.UI.Properties
{
    [CompilerGenerated]
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.9.0.0")]
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get
            {
                Settings defaultInstance = Settings.defaultInstance;
                return defaultInstance;
            }
        }
    }
}

namespace PrilaDex.EDK.UI.Controls
{
    /// <summary>
    /// Interaction logic for DeclarationControl.xaml
    /// </summary>
    public partial class DeclarationControl : UserControl
    {
        private class ApplicationFolders : IApplicationFolders
        {
            public string GetApplicationDataSpecialFolder(Environment.SpecialFolder specialFolder)
            {
                return Path.Combine(Environment.GetFolderPath(specialFolder), ApplicationFolderPart);
            }

            public string ApplicationFolderPart => "Sage\\Config\\EDK";

            public string WindowsUserApplicationDataFolder => GetApplicationDataSpecialFolder(Environment.SpecialFolder.ApplicationData);
        }

        public DeclarationViewModel ViewModel => (DeclarationViewModel)DataContext;

        private ISettingsService settingsService = new JPK.ApplicationLayer.Domain.SettingsService(new ApplicationFolders());

        public DeclarationControl()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            RestoreGridLayout();
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            SaveGridLayout();
        }

        public void SaveGridLayout()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                Grid.SaveLayoutToStream(ms);
                settingsService.SaveSettings(GetSettingsName(), ms);
            }
        }

        private void RestoreGridLayout()
        {
            if (settingsService.IsExist(GetSettingsName()))
            {
                MemoryStream ms = null;

                settingsService.ReadSettings(GetSettingsName(), out ms);

                if (ms != null)
                {
                    Grid.RestoreLayoutFromStream(ms);
                    ms.Close();
                }
            }
            else
            {
                if (GetModule() != "Edk")
                {
                    Grid.Columns["Repository"].Visible = false;
                    Grid.Columns["Module"].Visible = false;
                    Grid.Columns["TaxPayerOrRemitterName"].Visible = false;
                    Grid.Columns["NIP"].Visible = false;
                }
            }
        }

        private string GetSettingsName()
        {
            return $"{GetModule()}Control";
        }

        private string GetModule()
        {
            if (ViewModel != null && !string.IsNullOrEmpty(ViewModel.Module))
            {
                char[] moduleChars = ViewModel.Module.ToCharArray();
                return $"{char.ToUpper(moduleChars[0])}{char.ToLower(moduleChars[1])}";
            }
            return "Edk";
        }
    }
}
