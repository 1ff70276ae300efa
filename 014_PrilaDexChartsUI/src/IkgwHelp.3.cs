using System.Windows.Forms;

namespace PrilaDex.Charts.UI
{
    public interface IkgwHelp
    {
        HelpProvider HelpProvider { get; }
        /// <summary>
        /// Attribute array exposing the form's help settings, paired with the HelpProvider above.
        /// </summary>
        eldelorHelpSettingsAttribute[] HelpSettingsAttribute { get; }
    }
}
