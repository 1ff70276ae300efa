using System.Windows.Forms;

namespace PrilaDex.Charts.UI
{
    /// <summary>
    /// Implemented by screens that carry help; HelpProvider must be non-null for help settings to
    /// apply.
    /// </summary>
    public interface IkgwHelp
    {
        HelpProvider HelpProvider { get; set; }
        eldelorHelpSettingsAttribute[] HelpSettingsAttribute { get; }
    }

}
