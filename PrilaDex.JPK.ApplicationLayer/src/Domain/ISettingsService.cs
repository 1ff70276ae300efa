using System.IO;

namespace PrilaDex.JPK.ApplicationLayer.Domain
{
    /// <summary>
    /// Named settings streams, such as a saved grid layout.
    /// </summary>
    public interface ISettingsService
    {
        bool IsExist(string name);

        void ReadSettings(string name, out MemoryStream stream);

        void SaveSettings(string name, Stream stream);
    }
}
