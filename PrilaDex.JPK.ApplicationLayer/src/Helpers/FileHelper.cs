using System;
using System.IO;

namespace PrilaDex.JPK.ApplicationLayer.Helpers
{
    public static class FileHelper
    {
        /// <summary>
        /// Found by trying, not from the access rules, so that it holds on every file system: the
        /// folder can be read when its entries can be listed, and written when a file can be
        /// created in it (the file is deleted at once). A missing folder can be neither.
        /// </summary>
        public static PathCredentials GetPathCredentials(string path)
        {
            PathCredentials credentials = new PathCredentials { Path = path };
            try
            {
                Directory.GetFileSystemEntries(path);
                credentials.CanRead = true;
            }
            catch (Exception) { }
            try
            {
                using (new FileStream(System.IO.Path.Combine(path, Guid.NewGuid().ToString("N") + ".tmp"), FileMode.CreateNew, FileAccess.Write, FileShare.None, 1, FileOptions.DeleteOnClose)) { }
                credentials.CanWrite = true;
            }
            catch (Exception) { }
            return credentials;
        }
    }
}
