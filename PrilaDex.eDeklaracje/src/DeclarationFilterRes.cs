/*
 * Lazily creates one ResourceManager for this assembly's DeclarationFilterRes resources and
 * returns the GetNIPs string through it.
 */
using System.Globalization;
using System.Resources;

namespace PrilaDex.eDeklaracje
{
    internal class DeclarationFilterRes
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal static ResourceManager ResourceManager
        {
            get
            {
                // Created on first access. Lookups pass resourceCulture, and a null culture means
                // the current UI culture is used.
                if (resourceMan == null)
                    resourceMan = new ResourceManager("PrilaDex.eDeklaracje.DeclarationFilterRes", typeof(DeclarationFilterRes).Assembly);
                return resourceMan;
            }
        }

        internal static string GetNIPs { get { return ResourceManager.GetString("GetNIPs", resourceCulture); } }
    }
}
