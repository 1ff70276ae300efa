using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace PrilaDex.JPK.ApplicationLayer.Domain
{
    /// <summary>
    /// Process-wide map of the folders that hold JPK reports to their module and repository, with
    /// one loader per "module:repository" key (the JPK twin of the declarations' path cache).
    /// Loading is done when a call returns, since the repository lists the set right after.
    /// </summary>
    public static class JpkReportsPathCache
    {
        static readonly PathContextSet set = new PathContextSet();
        static readonly Dictionary<string, JpkPathContextLoader> loaders = new Dictionary<string, JpkPathContextLoader>();

        public static PathContextSet Set
        {
            get { return set; }
        }

        static JpkPathContextLoader ContextLoader(string module, string repository)
        {
            string key = string.Format("{0}:{1}", module, repository);
            lock (loaders)
            {
                if (!loaders.ContainsKey(key))
                    loaders[key] = new JpkPathContextLoader(module, repository);
                return loaders[key];
            }
        }

        /// <summary>
        /// Adds a folder and the folders below it.
        /// </summary>
        public static void LoadPath(string module, string repository, string path)
        {
            ContextLoader(module, repository).Load(set, path);
        }

        /// <summary>
        /// Loads the folders of the settings for a module and repository, and drops those that the
        /// settings no longer name.
        /// </summary>
        public static void LoadPaths(string module, string repository, SendJpkSettings settings)
        {
            ContextLoader(module, repository).Adjust(set, settings);
        }

        public static void AdjustPaths(SendJpkSettings settings)
        {
            lock (loaders)
            {
                foreach (JpkPathContextLoader loader in loaders.Values)
                    loader.Adjust(set, settings);
            }
        }
    }

    /// <summary>
    /// Finds the folders of one module and repository (all of them for an empty context): by the
    /// folder names (main folder\repository\module) and by the state files in their gate folders.
    /// </summary>
    public class JpkPathContextLoader
    {
        readonly ClientContext context;
        HashSet<string> branches = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase);

        public JpkPathContextLoader(string module, string repository)
        {
            context = new ClientContext(module, repository);
        }

        /// <summary>
        /// The archival folders and the main folder; with a context, the main folder is replaced by
        /// its repository\module folder, so only that client's part is searched.
        /// </summary>
        HashSet<string> Branches(SendJpkSettings settings)
        {
            List<string> paths = settings.DocumentsPathsArchivalList.Select(k => k.Path).ToList();
            if (context.IsEmpty())
                paths.Add(settings.DocumentsPath);
            else
            {
                paths.Remove(settings.DocumentsPath);
                paths.Add(Path.Combine(settings.DocumentsPath, context.Repository, context.Module));
            }
            return UniquePathLoader.Branches(paths);
        }

        void LoadFromPathName(HashSet<string> paths, PathContextSet set)
        {
            foreach (string path in paths)
            {
                PathSpliter.GetRepositoryModuleFromPath(path, out string repository, out string module);
                if (context.IsEmpty() || context.Check(module, repository))
                    set.Put(path, module, repository);
            }
        }

        /// <summary>
        /// With a context, one matching state file is enough for a folder. A folder that cannot be
        /// read, or a state file that does not parse, is passed over.
        /// </summary>
        void LoadFromStateFiles(HashSet<string> paths, PathContextSet set)
        {
            var serializer = new XmlSerializer(typeof(JpkReportState));
            foreach (string path in paths)
            {
                try
                {
                    foreach (string file in Directory.GetFiles(Path.Combine(path, "Bramka"), "*.xml.state"))
                    {
                        JpkReportState state;
                        try
                        {
                            using (var stream = File.OpenRead(file))
                                state = (JpkReportState)serializer.Deserialize(stream);
                        }
                        catch (InvalidOperationException)
                        {
                            continue;
                        }
                        if (context.IsEmpty())
                            set.Put(path, state.Module, state.Repository);
                        else if (context.Check(state.Module, state.Repository))
                        {
                            set.Put(path, state.Module, state.Repository);
                            break;
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        public void Load(PathContextSet set, string path)
        {
            HashSet<string> paths = new UniquePathLoader().Read(true, path);
            LoadFromPathName(paths, set);
            LoadFromStateFiles(paths, set);
        }

        public void Adjust(PathContextSet set, SendJpkSettings settings)
        {
            HashSet<string> current = Branches(settings);
            foreach (string p in branches)
            {
                if (!current.Contains(p))
                    set.Remove(p);
            }
            foreach (string p in current)
            {
                if (!branches.Contains(p))
                    Load(set, p);
            }
            branches = current;
        }
    }
}
