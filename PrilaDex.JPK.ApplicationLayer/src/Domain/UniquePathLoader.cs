using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace PrilaDex.JPK.ApplicationLayer.Domain
{
    /// <summary>
    /// Reads the folders that may hold documents, each once (case ignored). Folders that do not
    /// exist or cannot be read are left out, and so is every gate folder ("Bramka"), which holds
    /// only the side files of its parent.
    /// </summary>
    public class UniquePathLoader
    {
        const string GateFolder = "Bramka";

        /// <summary>
        /// The folder, and with subfolders all folders below it.
        /// </summary>
        public HashSet<string> Read(bool subfolders, string path)
        {
            HashSet<string> ret = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase);
            Add(ret, subfolders, path);
            return ret;
        }

        /// <summary>
        /// The active and the inactive folders together; the caller hides the inactive ones where
        /// it needs to.
        /// </summary>
        public HashSet<string> Read(bool subfolders, List<string> active, List<string> inactive)
        {
            HashSet<string> ret = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase);
            foreach (string path in active.Concat(inactive))
                Add(ret, subfolders, path);
            return ret;
        }

        static void Add(HashSet<string> ret, bool subfolders, string path)
        {
            if (string.IsNullOrEmpty(path) || !Directory.Exists(path) || !ret.Add(path) || !subfolders)
                return;
            string[] dirs;
            try { dirs = Directory.GetDirectories(path); }
            catch (Exception) { return; }
            foreach (string dir in dirs)
            {
                if (!string.Equals(System.IO.Path.GetFileName(dir), GateFolder, StringComparison.OrdinalIgnoreCase))
                    Add(ret, true, dir);
            }
        }

        /// <summary>
        /// The top-level branches of the paths: a path that lies under another one is dropped, and
        /// so are repeats (case ignored) and empty entries.
        /// </summary>
        public static HashSet<string> Branches(IEnumerable<string> paths)
        {
            List<string> list = paths.Where(p => !string.IsNullOrEmpty(p)).ToList();
            return new HashSet<string>(list.Where(p => !list.Any(a => IsBelow(p, a))), StringComparer.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// True when path lies in a folder under ancestor, not when it merely starts with its name.
        /// </summary>
        public static bool IsBelow(string path, string ancestor)
        {
            string a = ancestor.TrimEnd('\\', '/');
            return path.Length > a.Length + 1 && path.StartsWith(a, StringComparison.InvariantCultureIgnoreCase)
                && (path[a.Length] == '\\' || path[a.Length] == '/');
        }
    }
}
