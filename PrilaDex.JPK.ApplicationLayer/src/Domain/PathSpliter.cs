using System.IO;
using System.Linq;

namespace PrilaDex.JPK.ApplicationLayer.Domain
{
    /// <summary>
    /// Documents lie in main folder\repository\module: the names are read back from a path and
    /// made fit for a folder name.
    /// </summary>
    public static class PathSpliter
    {
        /// <summary>
        /// The last folder of the path is the module, the one before it the repository; a name the
        /// path does not hold is empty.
        /// </summary>
        public static void GetRepositoryModuleFromPath(string path, out string repository, out string module)
        {
            string[] parts = (path ?? string.Empty).Split(new[] { '\\', '/' }, System.StringSplitOptions.RemoveEmptyEntries);
            module = parts.Length > 0 ? parts[parts.Length - 1] : string.Empty;
            repository = parts.Length > 1 ? parts[parts.Length - 2] : string.Empty;
        }

        /// <summary>
        /// Replaces each character that a file name cannot hold with '_'.
        /// </summary>
        public static string MakeValidFileName(string name)
        {
            char[] invalid = Path.GetInvalidFileNameChars();
            return new string(name.Select(c => invalid.Contains(c) ? '_' : c).ToArray());
        }
    }
}
