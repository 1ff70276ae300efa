using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Caching;

namespace PrilaDex.PWF.Defs
{
    /// <summary>
    /// Static cache shared by the whole process; entries expire at an absolute time measured in
    /// seconds from when they were added.
    /// </summary>
    public class CacheObject
    {
        /// <summary>
        /// A fresh GUID name per process keeps this MemoryCache from sharing its name with any
        /// other instance.
        /// </summary>
        private static readonly string uid = Guid.NewGuid().ToString("N", CultureInfo.InvariantCulture);
        private static readonly ObjectCache Cache = new MemoryCache(uid);

        /// <summary>
        /// Zwraca wartość z cache z magazynu pamięci
        /// </summary>
        /// <param name="key">klucz</param>
        /// <returns></returns>
        public static T Get<T>(string key) where T : class
        {
            // A missing key yields null; a value of another type makes the cast throw, and that
            // also yields null.
            try
            {
                return (T)Cache[key];
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Zwraca obiekt z cache z magazynu pamięci
        /// </summary>
        /// <param name="key">klucz</param>
        public static object Get(string key)
        {
            return Get<object>(key);
        }

        /// <summary>
        /// Dodaje obiekt do cache
        /// </summary>
        /// <param name="objectToCache">obiekt dodawany do cache</param>
        /// <param name="key">klucz</param>
        /// <param name="validity">ważność danych w sekundach</param>
        public static void Add<T>(T objectToCache, string key, int validity = 60) where T : class
        {
            // Add leaves an existing entry untouched, so an earlier value and its expiry win; use
            // Set to replace.
            Cache.Add(key, objectToCache, DateTime.Now.AddSeconds(validity));
        }

        /// <summary>
        /// Dodaje obiekt do cache
        /// </summary>
        /// <param name="objectToCache">obiekt dodawany do cache</param>
        /// <param name="key">klucz</param>
        /// <param name="validity">ważność danych w sekundach</param>
        public static void Set(object objectToCache, string key, int validity = 60)
        {
            // Set overwrites any existing entry and restarts its expiry.
            Cache.Set(key, objectToCache, DateTime.Now.AddSeconds(validity));
        }

        /// <summary>
        /// usuwa obiekt z cache
        /// </summary>
        /// <param name="key"> klucz do obiektu w cache</param>
        public static void Clear(string key)
        {
            Cache.Remove(key);
        }

        /// <summary>
        /// sprawdza czy istnieje wpis o takim kluczu w cache
        /// </summary>
        /// <param name="key">Key do wpisu w cache</param>
        public static bool Exists(string key)
        {
            return Cache.Contains(key);
        }

        public static List<string> GetAll()
        {
            return Cache.Select(keyValuePair => keyValuePair.Key).ToList();
        }

        public static void ClearCache()
        {
            // The keys are copied to a list first so that entries are not removed while the cache
            // is being enumerated.
            foreach (string item in Cache.Select(x => x.Key).ToList())
            {
                Cache.Remove(item);
            }
        }
    }
}
