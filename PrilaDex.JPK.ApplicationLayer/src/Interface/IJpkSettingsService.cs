/*
 * Contract for keeping SendJpkSettings. It can read the stored value, save one, build defaults,
 * clean a settings object and record another archival path.
 */
using PrilaDex.JPK.ApplicationLayer.Domain;

namespace PrilaDex.JPK.ApplicationLayer.Interface
{
    public interface IJpkSettingsService
    {
        /// <summary>
        /// Null when nothing is stored yet.
        /// </summary>
        SendJpkSettings ReadSettings();

        void SaveSettings(SendJpkSettings settings);

        SendJpkSettings GetDefaultSettings();

        void CleanupSettings(SendJpkSettings settings);

        void AddNewArchivalPath(string newPath);
    }
}
