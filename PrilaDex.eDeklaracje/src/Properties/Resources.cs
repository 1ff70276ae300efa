/*
 * Typed access to the part's resource strings. One lazily created ResourceManager sits behind the
 * Get helper, and each property reads the key that has exactly its own name.
 */
using System.Globalization;
using System.Resources;

namespace PrilaDex.eDeklaracje.Properties
{
    /// <summary>
    /// The part's messages, list texts and the two stylesheets of the details view: xml shows any
    /// XML as HTML, upo shows a UPO.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal static ResourceManager ResourceManager
        {
            get
            {
                // The manager is built once and reused by every property below.
                if (resourceMan == null)
                    resourceMan = new ResourceManager("PrilaDex.eDeklaracje.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// resourceCulture is null unless it is set, so lookups follow the current UI culture. A
        /// key missing from the resources returns null rather than throwing.
        /// </summary>
        static string Get(string name) { return ResourceManager.GetString(name, resourceCulture); }

        /// <summary>
        /// Each text and its Full variant are separate keys, so they can be translated and changed
        /// independently.
        /// </summary>
        internal static string CorrectionOfInformation { get { return Get("CorrectionOfInformation"); } }
        internal static string CorrectionOfInformationFull { get { return Get("CorrectionOfInformationFull"); } }
        /// <summary>
        /// Each wording exists under a singular and a plural key. Choosing one is up to the caller.
        /// </summary>
        internal static string DeleteDeclarationQuestion { get { return Get("DeleteDeclarationQuestion"); } }
        internal static string DeleteDeclarationsQuestion { get { return Get("DeleteDeclarationsQuestion"); } }
        internal static string ErrorMessageTitle { get { return Get("ErrorMessageTitle"); } }
        internal static string InvalidMessage { get { return Get("InvalidMessage"); } }
        internal static string LoadingDeclarations { get { return Get("LoadingDeclarations"); } }
        internal static string OperationOK { get { return Get("OperationOK"); } }
        internal static string SignDeclarationWithoutPresenting { get { return Get("SignDeclarationWithoutPresenting"); } }
        internal static string SignDeclarationsWithoutPresenting { get { return Get("SignDeclarationsWithoutPresenting"); } }
        /// <summary>
        /// Status texts are plain strings. Nothing here maps a status value onto them.
        /// </summary>
        internal static string Status300 { get { return Get("Status300"); } }
        internal static string Status400 { get { return Get("Status400"); } }
        internal static string StatusConfirmed { get { return Get("StatusConfirmed"); } }
        internal static string StatusInvalid { get { return Get("StatusInvalid"); } }
        internal static string StatusSent { get { return Get("StatusSent"); } }
        internal static string StatusSigned { get { return Get("StatusSigned"); } }
        internal static string StatusValid { get { return Get("StatusValid"); } }
        internal static string SubmittingInformation { get { return Get("SubmittingInformation"); } }
        internal static string SubmittingInformationFull { get { return Get("SubmittingInformationFull"); } }
        internal static string TestGateSendDeclarationWarning { get { return Get("TestGateSendDeclarationWarning"); } }
        internal static string TestGateSendDeclarationsWarning { get { return Get("TestGateSendDeclarationsWarning"); } }
        internal static string TestGateString { get { return Get("TestGateString"); } }
        internal static string ValidMessage { get { return Get("ValidMessage"); } }
        /// <summary>
        /// Both stylesheets come back as plain strings like the messages, so the caller gets the
        /// whole stylesheet text.
        /// </summary>
        internal static string upo { get { return Get("upo"); } }
        internal static string xml { get { return Get("xml"); } }
    }
}
