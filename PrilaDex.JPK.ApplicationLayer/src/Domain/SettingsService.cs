using System.IO;

namespace PrilaDex.JPK.ApplicationLayer.Domain
{
    /// <summary>
    /// Keeps each named settings stream as the file "name.xml" in the user's application data
    /// folder.
    /// </summary>
    public class SettingsService : ISettingsService
    {
        IApplicationFolders applicationFolders;

        public SettingsService(IApplicationFolders applicationFolders)
        {
            this.applicationFolders = applicationFolders;
        }

        string SettingsPath(string name)
        {
            return Path.Combine(applicationFolders.WindowsUserApplicationDataFolder, name + ".xml");
        }

        public bool IsExist(string name)
        {
            return File.Exists(SettingsPath(name));
        }

        public void ReadSettings(string name, out MemoryStream stream)
        {
            stream = new MemoryStream(File.ReadAllBytes(SettingsPath(name)));
        }

        /// <summary>
        /// Writes the whole stream: a stream just written to is rewound first.
        /// </summary>
        public void SaveSettings(string name, Stream stream)
        {
            Directory.CreateDirectory(applicationFolders.WindowsUserApplicationDataFolder);
            if (stream.CanSeek)
                stream.Position = 0;
            using (FileStream file = File.Create(SettingsPath(name)))
            {
                stream.CopyTo(file);
            }
        }
    }
}
