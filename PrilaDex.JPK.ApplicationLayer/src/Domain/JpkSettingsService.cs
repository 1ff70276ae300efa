using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using PrilaDex.JPK.ApplicationLayer.Interface;

namespace PrilaDex.JPK.ApplicationLayer.Domain
{
    /// <summary>
    /// Keeps the JPK settings as the XML file JpkSettings.xml in the user's application data
    /// (Config\SendJpk, the folder that the send view migrates an older SendJpkSettings.xml into).
    /// Each save also adjusts the folders that JpkReportsPathCache knows.
    /// </summary>
    public class JpkSettingsService : IJpkSettingsService
    {
        readonly string settingsFile;

        /// <param name="settingsFolder">The folder of the file; the application data one when null.</param>
        public JpkSettingsService(string settingsFolder = null)
        {
            settingsFile = Path.Combine(settingsFolder ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Sage", "Config", "SendJpk"), "JpkSettings.xml");
        }

        /// <summary>
        /// Null when the file is missing or does not hold the settings.
        /// </summary>
        public SendJpkSettings ReadSettings()
        {
            try
            {
                using (var stream = File.OpenRead(settingsFile))
                {
                    return (SendJpkSettings)new XmlSerializer(typeof(SendJpkSettings)).Deserialize(stream);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        public void SaveSettings(SendJpkSettings settings)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(settingsFile));
            using (var stream = File.Create(settingsFile))
            {
                new XmlSerializer(typeof(SendJpkSettings)).Serialize(stream, settings);
            }
            JpkReportsPathCache.AdjustPaths(settings);
        }

        /// <summary>
        /// The main folder Contoso\JPK in the user's documents, created with its gate folder, and
        /// the production gate.
        /// </summary>
        public SendJpkSettings GetDefaultSettings()
        {
            var settings = new SendJpkSettings
            {
                DocumentsPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Contoso", "JPK"),
                GateType = GateType.GateOfficialJpk
            };
            Directory.CreateDirectory(Path.Combine(settings.DocumentsPath, "Bramka"));
            return settings;
        }

        /// <summary>
        /// Normalises the archival list and saves it: trailing backslashes go, the active folders
        /// are cut down to their top-level branches together with the main folder, and an inactive
        /// folder stays only when it is not also active. Active entries come first.
        /// </summary>
        public void CleanupSettings(SendJpkSettings settings)
        {
            char[] charsToTrim = new char[] { '\\' };

            if (!string.IsNullOrEmpty(settings.DocumentsPath))
                settings.DocumentsPath = settings.DocumentsPath.TrimEnd(charsToTrim);

            List<string> lstTmp = (from k in settings.DocumentsPathsArchivalList where k.Active == 1 select k.Path.TrimEnd(charsToTrim)).ToList();
            lstTmp.Add(settings.DocumentsPath);
            HashSet<string> active = UniquePathLoader.Branches(lstTmp);

            HashSet<string> inactive = new HashSet<string>(from k in settings.DocumentsPathsArchivalList
                                                           where k.Active == 0
                                                           let p = k.Path.TrimEnd(charsToTrim)
                                                           where !active.Contains(p)
                                                           select p, StringComparer.InvariantCultureIgnoreCase);

            settings.DocumentsPathsArchivalList = new List<ArchivalPath>();
            settings.DocumentsPathsArchivalList.AddRange(from p in active select new ArchivalPath { Active = 1, Path = p });
            settings.DocumentsPathsArchivalList.AddRange(from p in inactive select new ArchivalPath { Active = 0, Path = p });

            SaveSettings(settings);
        }

        /// <summary>
        /// Records a folder that a report was written to. A folder under the main folder is
        /// recorded as the main folder (case ignored); a known folder is made
        /// active again instead of being added twice.
        /// </summary>
        public void AddNewArchivalPath(string newPath)
        {
            SendJpkSettings settings = ReadSettings();
            if (UniquePathLoader.IsBelow(newPath, settings.DocumentsPath))
                newPath = settings.DocumentsPath;

            ArchivalPath path = settings.DocumentsPathsArchivalList.FirstOrDefault(a => string.Compare(newPath, a.Path, StringComparison.InvariantCultureIgnoreCase) == 0);
            if (path == null)
                settings.DocumentsPathsArchivalList.Add(new ArchivalPath { Active = 1, Path = newPath });
            else
                path.Active = 1;
            SaveSettings(settings);
        }
    }
}
