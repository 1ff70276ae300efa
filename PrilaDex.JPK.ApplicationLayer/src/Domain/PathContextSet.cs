using System;
using System.Collections.Generic;
using System.Linq;

namespace PrilaDex.JPK.ApplicationLayer.Domain
{
    /// <summary>
    /// Folders known to hold documents, each with the module and repository it belongs to. Loaders
    /// put into it from several tasks at once, so every member locks.
    /// </summary>
    public class PathContextSet
    {
        readonly object sync = new object();
        readonly List<KeyValuePair<string, ClientContext>> entries = new List<KeyValuePair<string, ClientContext>>();

        public void Put(string path, string module, string repository)
        {
            lock (sync)
            {
                if (!entries.Any(e => string.Equals(e.Key, path, StringComparison.InvariantCultureIgnoreCase) && e.Value.Check(module, repository)))
                    entries.Add(new KeyValuePair<string, ClientContext>(path, new ClientContext(module, repository)));
            }
        }

        public void Remove(string path)
        {
            lock (sync)
            {
                entries.RemoveAll(e => string.Equals(e.Key, path, StringComparison.InvariantCultureIgnoreCase));
            }
        }

        /// <summary>
        /// A new set of the folders of a module and repository; an empty module or repository
        /// matches every one. The module compare is case-sensitive, the repository compare ignores
        /// case. Callers may change the set.
        /// </summary>
        public HashSet<string> Get(string module, string repository)
        {
            lock (sync)
            {
                return new HashSet<string>(from e in entries
                                           where string.IsNullOrEmpty(module) || string.Equals(module, e.Value.Module, StringComparison.Ordinal)
                                           where string.IsNullOrEmpty(repository) || string.Equals(repository, e.Value.Repository, StringComparison.OrdinalIgnoreCase)
                                           select e.Key, StringComparer.InvariantCultureIgnoreCase);
            }
        }

        public IEnumerable<string> Modules()
        {
            lock (sync)
            {
                return entries.Select(e => e.Value.Module).Where(m => !string.IsNullOrEmpty(m)).Distinct().ToList();
            }
        }

        public IEnumerable<string> Repositories()
        {
            lock (sync)
            {
                return entries.Select(e => e.Value.Repository).Where(r => !string.IsNullOrEmpty(r)).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            }
        }
    }
}
