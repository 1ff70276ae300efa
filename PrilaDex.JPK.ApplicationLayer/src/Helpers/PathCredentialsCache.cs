using System;
using System.Collections.Generic;

namespace PrilaDex.JPK.ApplicationLayer.Helpers
{
    /// <summary>
    /// Credentials of the folders shown in a list, filled by a background task and read by the
    /// commands, so every member locks. A folder not in the cache can be neither read nor written.
    /// </summary>
    public class PathCredentialsCache
    {
        readonly Dictionary<string, PathCredentials> cache = new Dictionary<string, PathCredentials>(StringComparer.InvariantCultureIgnoreCase);

        public PathCredentials Get(string path)
        {
            lock (cache)
            {
                PathCredentials credentials;
                return cache.TryGetValue(path, out credentials) ? credentials : new PathCredentials { Path = path };
            }
        }

        public void Add(PathCredentials credentials)
        {
            lock (cache)
            {
                cache[credentials.Path] = credentials;
            }
        }

        public void Update(PathCredentials credentials)
        {
            Add(credentials);
        }

        public void Clear()
        {
            lock (cache)
            {
                cache.Clear();
            }
        }
    }
}
