using System.Collections.Generic;
using PrilaDex.JPK.ApplicationLayer.Interface;

namespace PrilaDex.JPK.ApplicationLayer.Domain
{
    /// <summary>
    /// The archival folder list of the JPK settings, as the used-paths view edits it: read once
    /// from the settings service, saved back whole.
    /// </summary>
    public class JpkArchivalPathSettings : IArchivalPathSettings
    {
        readonly IJpkSettingsService settingsService;
        readonly SendJpkSettings settings;

        public JpkArchivalPathSettings(IJpkSettingsService settingsService)
        {
            this.settingsService = settingsService;
            settings = settingsService.ReadSettings();
        }

        public List<ArchivalPath> ArchivalPathList
        {
            get { return settings.DocumentsPathsArchivalList; }
            set { settings.DocumentsPathsArchivalList = value; }
        }

        public bool Save()
        {
            settingsService.SaveSettings(settings);
            return true;
        }
    }
}
