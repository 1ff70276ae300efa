using System.Collections.Generic;

namespace PrilaDex.JPK.ApplicationLayer.Domain
{
    /// <summary>
    /// The archival folder list of a module's settings, as the used-paths view edits it.
    /// </summary>
    public interface IArchivalPathSettings
    {
        List<ArchivalPath> ArchivalPathList { get; set; }

        bool Save();
    }
}
