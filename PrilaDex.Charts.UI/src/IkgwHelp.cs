using System.Windows.Forms;

namespace PrilaDex.Charts.UI
{
    /// <summary>
    /// Interfejs dla formatek obsługujących pomoc systemową
    /// </summary>
    public interface IkgwHelp
    {
        /// <summary>
        /// Provider pomocy
        /// </summary>
        HelpProvider HelpProvider { get; }

        /// <summary>
        /// Ustawienia pomocy dla danej formatki
        /// </summary>
        eldelorHelpSettingsAttribute[] HelpSettingsAttribute { get; }
    }
}
