namespace PrilaDex.JPK.ApplicationLayer.Helpers
{
    /// <summary>
    /// What the current user may do in a folder.
    /// </summary>
    public class PathCredentials
    {
        public string Path { get; set; }

        public bool CanRead { get; set; }

        public bool CanWrite { get; set; }
    }
}
