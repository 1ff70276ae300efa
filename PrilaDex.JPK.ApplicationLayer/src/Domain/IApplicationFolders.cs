namespace PrilaDex.JPK.ApplicationLayer.Domain
{
    /// <summary>
    /// The folders of the application that the host part hands to SettingsService.
    /// </summary>
    public interface IApplicationFolders
    {
        string WindowsUserApplicationDataFolder { get; }
    }
}
