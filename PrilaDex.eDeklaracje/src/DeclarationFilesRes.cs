using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;

namespace PrilaDex.eDeklaracje
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [DebuggerNonUserCode]
    internal class DeclarationFilesRes
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal DeclarationFilesRes()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("PrilaDex.eDeklaracje.DeclarationFilesRes", typeof(DeclarationFilesRes).Assembly);
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string ArchiveFolderName { get { return ResourceManager.GetString("ArchiveFolderName", resourceCulture); } }
        internal static string DefaultMainFolder { get { return ResourceManager.GetString("DefaultMainFolder", resourceCulture); } }
        internal static string GateFolderName { get { return ResourceManager.GetString("GateFolderName", resourceCulture); } }
        internal static string GetFilesInfo { get { return ResourceManager.GetString("GetFilesInfo", resourceCulture); } }
        internal static string SentExt { get { return ResourceManager.GetString("SentExt", resourceCulture); } }
        internal static string SignedExt { get { return ResourceManager.GetString("SignedExt", resourceCulture); } }
        internal static string StatusExt { get { return ResourceManager.GetString("StatusExt", resourceCulture); } }
        internal static string UpoExt { get { return ResourceManager.GetString("UpoExt", resourceCulture); } }
        internal static string XmlExt { get { return ResourceManager.GetString("XmlExt", resourceCulture); } }
    }
}
