using PrilaDex.JPK_SF.Interfaces.Repositories;
using PrilaDex.JPK_SF.Interfaces.Services;

namespace PrilaDex.JPK_SF.Interfaces
{
    /// <summary>
    /// Interfejs do przechowywania nazwy modułu z którego uruchomiono Edytor (np. KHF, UPO, SKD ...)
    /// </summary>
    public interface IJPK_SFEditorWorkContext
    {
        /// <summary>
        /// Flaga czy jest to rozszerzenie samodzielne
        /// </summary>
        bool Standalone { get; }

        /// <summary>
        /// Name of the host module that launched the editor.
        /// </summary>
        string ModuleName { get; }

        /// <summary>
        /// Tells whether accounting data may be pulled from the host system.
        /// </summary>
        bool FetchingFKDataAllowed { get; }
    }
}
