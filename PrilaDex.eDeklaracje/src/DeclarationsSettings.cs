/*
 * Loads, saves and maintains the declaration settings, stored as XML in a file under the
 * application settings folder, and keeps a shared set of path contexts in step with them.
 * ConfigBase does the XML serialization; DeclarationsSettings adds the settings fields, resolves
 * the settings and database folders (install INI first, then per-user defaults) and provides
 * static helpers that load, change and save the settings. Each Load that sees a newer file, and
 * each Save, calls DeclarationsPathCache.AdjustPaths. That call passes the settings to every
 * DeclarationPathContextLoader, which drops stale folders from the shared PathContextSet and scans
 * new ones on background tasks.
 */
using System;
using System.IO;
using System.Security.AccessControl;
using System.Collections.Generic;
using PrilaDex.EDK.Activation;
using System.Xml.Serialization;
using System.Linq;
using System.Threading.Tasks;
using PrilaDex.EDK.Service.File;


namespace PrilaDex.eDeklaracje
{
    /// <summary>
    /// delegate used to get declarations settings from external service
    /// </summary>
    public delegate bool AskForDeclarationsSettingsHandler(object sender, out IDeclarationsSettings settings);

    [Serializable]
    public class ConfigBase
    {
        /// <summary>
        /// Returns null on any failure, whether the file is missing or unreadable or its XML does
        /// not match typeOfObject, so callers only need a null check.
        /// </summary>
        public static object LoadFromConfig(string configFile, Type typeOfObject)
        {
            Stream stream = null;
            object ret = null;
            try
            {
                stream = File.OpenRead(configFile);
                XmlSerializer serializer = new XmlSerializer(typeOfObject);
                try { ret = serializer.Deserialize(stream); }
                catch { ret = null; }
            }
            catch { ret = null; }
            finally { try { if (stream != null) stream.Close(); } catch { } }
            return ret;
        }

        /// <summary>
        /// Always returns null here; every directory creation in this file passes the result along.
        /// </summary>
        internal static DirectorySecurity GetDirectorySecurity()
        {
            DirectorySecurity ret = null;
            return ret;
        }

        /// <summary>
        /// Writes this object as XML, using its runtime type so derived fields are included.
        /// Creates the parent folder when needed and overwrites any existing file. Any exception
        /// yields false rather than propagating.
        /// </summary>
        public virtual bool SaveConfig(string configFile)
        {
            Stream stream = null;
            bool ret = true;
            try
            {
                string path = Path.GetDirectoryName(configFile);
                if (!string.IsNullOrEmpty(path) && !Directory.Exists(path))
                    Directory.CreateDirectory(path, GetDirectorySecurity());
                stream = File.Open(configFile, FileMode.Create);
                XmlSerializer serializer = new XmlSerializer(GetType());
                try { serializer.Serialize(stream, this); }
                catch { ret = false; }
            }
            catch { ret = false; }
            finally { try { stream.Close(); } catch { } }
            return ret;
        }
    }

    [Serializable]
    public class DeclarationsSettings: ConfigBase, IDeclarationsSettings
    {
        /// <summary>
        /// event used to ask for destination folder to search
        /// </summary>
        /// <remarks>If not set AppData database will be used</remarks>
        public static event AskForDeclarationsSettingsHandler AskForDeclarationsSettings;
        /// <summary>
        /// Last write time of the settings file that Load has already acted on; it starts at
        /// DateTime.MinValue, so the first successful Load always adjusts paths.
        /// </summary>
        static DateTime lastModified;
        #region Settings
        string declarationsPath;
        List<JPK.ApplicationLayer.Domain.ArchivalPath> declarationsPathArchivalList;
        JPK.ApplicationLayer.Domain.GateType gate;
        EDK.Service.Send.VerificationType verification;
        int dontShowDeclarationsAtSigning;

        public string DeclarationsPath
        {
            get { return declarationsPath; }
            set { declarationsPath = value; }
        }
        
        public List<JPK.ApplicationLayer.Domain.ArchivalPath> DeclarationsPathArchivalList
        {
            get { return declarationsPathArchivalList; }
            set { declarationsPathArchivalList = value; }
        }

        public JPK.ApplicationLayer.Domain.GateType Gate
        {
            get { return gate; }
            set { gate = value; }
        }

        public EDK.Service.Send.VerificationType Verification
        {
            get { return verification; }
            set { verification = value; }
        }

        public int DontShowDeclarationsAtSigning
        {
            get { return dontShowDeclarationsAtSigning; }
            set { dontShowDeclarationsAtSigning = value; }
        }

        /// <summary>
        /// Defaults are the production gate (GateOfficialJpk), Unappender verification and 0 for
        /// DontShowDeclarationsAtSigning.
        /// </summary>
        public DeclarationsSettings(string declarationsPath): 
            this(declarationsPath, JPK.ApplicationLayer.Domain.GateType.GateOfficialJpk, EDK.Service.Send.VerificationType.Unappender, 0)
        {}
        public DeclarationsSettings():
            this((string)null)
        { }
        /// <summary>
        /// Copies the archival list into a new List, so later Add or Remove calls on this instance
        /// do not change the source's list; the ArchivalPath items themselves are still shared.
        /// </summary>
        public DeclarationsSettings(IDeclarationsSettings settings)
        {
            this.declarationsPath = settings.DeclarationsPath;
            this.declarationsPathArchivalList = new List<JPK.ApplicationLayer.Domain.ArchivalPath>(settings.DeclarationsPathArchivalList);
            this.gate = settings.Gate;
            this.verification = settings.Verification;
            this.dontShowDeclarationsAtSigning = settings.DontShowDeclarationsAtSigning;
        }

        /// <summary>
        /// Starts with an empty archival list rather than null, so callers such as
        /// AddNewDeclarationPath can add to it directly.
        /// </summary>
        public DeclarationsSettings(string declarationsPath, JPK.ApplicationLayer.Domain.GateType gate, EDK.Service.Send.VerificationType verification, int dontShow)
        {
            this.declarationsPath = declarationsPath;
            this.declarationsPathArchivalList = new List<JPK.ApplicationLayer.Domain.ArchivalPath>();
            this.gate = gate;
            this.verification = verification;
            this.dontShowDeclarationsAtSigning = dontShow;
        }
        #endregion
        /// <summary>
        /// Caches for the two folder properties below; they hold only non-empty values, so the
        /// lookup is repeated until it yields a path.
        /// </summary>
        static string appSettingsPath = null;
        static string appDatabasePath = null;
        /// <summary>
        /// Reads a folder from the install INI section named by AppSymbols.APP_EXENAME under the
        /// given key. When the value is set, it makes sure that folder exists and returns it with
        /// AppSymbols.APP_DIR appended. When the value is unset, or creating the folder throws, the
        /// result is null or empty, which callers treat as not configured.
        /// </summary>
        static string ConfigPath(string key)
        {
            string path = new InstallIni().GetProfileString(AppSymbols.APP_EXENAME, key);
            if (!string.IsNullOrEmpty(path))
            {
                try
                {
                    if (!Directory.Exists(path))
                        Directory.CreateDirectory(path, GetDirectorySecurity());
                }
                catch { path = string.Empty; }
                if (!string.IsNullOrEmpty(path))
                    return Path.Combine(path, AppSymbols.APP_DIR);
            }
            return path;
        }
        /// <summary>
        /// Resolution order: cached value, then the INI key AppSettings, then the roaming
        /// ApplicationData folder joined with SettingsRes.ConfigSubDirectory.
        /// </summary>
        static string AppSettingsPath
        {
            get
            {
                // check cache
                if (!string.IsNullOrEmpty(appSettingsPath)) return appSettingsPath;
                // load appinstall
                appSettingsPath = ConfigPath("AppSettings");
                if (!string.IsNullOrEmpty(appSettingsPath)) return appSettingsPath;
                // use AppData default
                appSettingsPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), SettingsRes.ConfigSubDirectory);
                return appSettingsPath;
            }
        }
        /// <summary>
        /// Same order as AppSettingsPath but with the AppDatabase key and a fallback to the user's
        /// Documents folder joined with DeclarationFilesRes.DefaultMainFolder.
        /// </summary>
        static string AppDatabasePath
        {
            get
            {
                // check cache
                if (!string.IsNullOrEmpty(appDatabasePath)) return appDatabasePath;
                // load appinstall
                appDatabasePath = ConfigPath("AppDatabase");
                if (!string.IsNullOrEmpty(appDatabasePath)) return appDatabasePath;
                // use MyDocuments default
                appDatabasePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), DeclarationFilesRes.DefaultMainFolder);
                return appDatabasePath;
            }
        }
        /// <summary>The settings file that Load reads and Save writes.</summary>
        public static string ConfigFile => Path.Combine(AppSettingsPath, SettingsRes.ConfigFileName);

        /// <summary>
        /// Returns null when the file is missing or invalid. Paths are re-adjusted only when the
        /// file is newer than the last one acted on; for example, two loads of an unchanged file
        /// trigger only one AdjustPaths.
        /// </summary>
        public static IDeclarationsSettings Load()
        {
            string cfgFile = ConfigFile;
            IDeclarationsSettings ret = (DeclarationsSettings)LoadFromConfig(cfgFile, typeof(DeclarationsSettings));
            if (ret != null)
            {
                DateTime modified = File.GetLastWriteTime(cfgFile);
                // A failed Save, or a file untouched since the last Load, skips this branch, so
                // loaders are not rescanned needlessly.
                if (lastModified < modified)
                {
                    lastModified = modified;
                    DeclarationsPathCache.AdjustPaths(ret);
                }
            }
            return ret;
        }
        /// <summary>
        /// Path adjustment runs only after the file has been written, so the cache never reflects
        /// settings that were not stored.
        /// </summary>
        public bool Save()
        {
            if (!SaveConfig(ConfigFile)) return false;
            DeclarationsPathCache.AdjustPaths(this);
            return true;
        }

        /// <summary>
        /// Registers a folder as an active archival path and saves. A folder under the main folder
        /// is stored as the main folder itself. Matching against existing entries ignores case, so
        /// an existing entry is reactivated instead of duplicated. Example: with main folder
        /// C:\Dekl, adding C:\Dekl\2020 reactivates or adds C:\Dekl.
        /// </summary>
        public static bool AddNewDeclarationPath(string newPath)
        {
            
            IDeclarationsSettings ret = Load();
            // The prefix must end at a folder boundary, so a sibling whose name starts with the
            // main folder's name does not match.
            if (JPK.ApplicationLayer.Domain.UniquePathLoader.IsBelow(newPath, ret.DeclarationsPath))
            {
                newPath = ret.DeclarationsPath; // replace with master folder to avoid dubbing next together with ArchivalPath folder
            }
            JPK.ApplicationLayer.Domain.ArchivalPath pth = (from a in ret.DeclarationsPathArchivalList
                                where string.Compare(newPath, a.Path, StringComparison.InvariantCultureIgnoreCase) == 0
                                select a).FirstOrDefault();
            if (pth == null)
            {
                ret.DeclarationsPathArchivalList.Add(new JPK.ApplicationLayer.Domain.ArchivalPath() { Active = 1, Path = newPath });
            }
            else
            {
                pth.Active = 1;
            }
            // Save on the loaded instance also triggers AdjustPaths, so the new folder is picked
            // up by every registered loader.
            return ret.Save();
        }

        /// <summary>
        /// Rewrites the archival list with trailing backslashes removed. Active entries and the
        /// main folder are reduced through UniquePathLoader.Branches and stored as active. Inactive
        /// entries whose trimmed path is not among the active results are kept once each, ignoring
        /// case.
        /// </summary>
        public static void CleanupSettings()
        {
            IDeclarationsSettings ret = Load();

            char[] charsToTrim = new char[] { '\\' };

            if (!string.IsNullOrEmpty(ret.DeclarationsPath))
                ret.DeclarationsPath = ret.DeclarationsPath.TrimEnd(charsToTrim);

            // The main folder joins the active candidates so that Branches weighs it together with
            // the active archival folders.
            List<string> lstTmp = (from k in ret.DeclarationsPathArchivalList where k.Active == 1 select k.Path.TrimEnd(charsToTrim)).ToList();
            lstTmp.Add(ret.DeclarationsPath);
            HashSet<string> active = JPK.ApplicationLayer.Domain.UniquePathLoader.Branches(lstTmp);

            lstTmp = (from k in ret.DeclarationsPathArchivalList where k.Active == 0 select k.Path.TrimEnd(charsToTrim)).ToList();
            HashSet<string> inactive = new HashSet<string>((from p in lstTmp
                                                            where !active.Contains(p)
                                                            select p), StringComparer.InvariantCultureIgnoreCase);

            // The list is rebuilt with all active entries first, then the inactive ones, each with
            // its Active flag set explicitly.
            ret.DeclarationsPathArchivalList = new List<JPK.ApplicationLayer.Domain.ArchivalPath>();
            ret.DeclarationsPathArchivalList.AddRange(from p in active
                                                      select new JPK.ApplicationLayer.Domain.ArchivalPath() { Active = 1, Path = p });
            ret.DeclarationsPathArchivalList.AddRange(from p in inactive
                                                      select new JPK.ApplicationLayer.Domain.ArchivalPath() { Active = 0, Path = p });

            ret.Save();
        }

        /// <summary>
        /// Throws DeclarationsPathNotSetException when no settings file can be read or it has no
        /// main folder, so callers never get a null or empty path.
        /// </summary>
        internal static string GetMainFolder()
        {
            IDeclarationsSettings ds = DeclarationsSettings.Load();
            if (ds == null || string.IsNullOrEmpty(ds.DeclarationsPath))
                throw new DeclarationsPathNotSetException();
            return ds.DeclarationsPath;
        }
        public static IDeclarationsSettings GetDefaultSettings()
        {
            return GetDefaultSettings(false);
        }

        /// <summary>
        /// Builds settings that are not saved. The AskForDeclarationsSettings event is raised only
        /// when asked, a handler is attached and the install INI has no AppDatabase entry. The
        /// handler's bool result is ignored; only its out value counts. If that is null, defaults
        /// rooted at AppDatabasePath are used. The main folder and its gate subfolder are then
        /// created. Any exception is logged and null is returned.
        /// </summary>
        public static IDeclarationsSettings GetDefaultSettings(bool askForSettings) 
        {
            IDeclarationsSettings ret = null;
            
            try
            {
            
            if (askForSettings && AskForDeclarationsSettings != null && string.IsNullOrEmpty(ConfigPath("AppDatabase")))
            {
                AskForDeclarationsSettings(null, out ret);
            }
            
            if (ret == null)
            {
                ret = new DeclarationsSettings(AppDatabasePath);
            }

            if (!string.IsNullOrEmpty(ret.DeclarationsPath))
            {
                if (!Directory.Exists(ret.DeclarationsPath))
                    Directory.CreateDirectory(ret.DeclarationsPath, GetDirectorySecurity());
                string gfld = Path.Combine(ret.DeclarationsPath, DeclarationFilesRes.GateFolderName);
                if (!Directory.Exists(gfld))
                    Directory.CreateDirectory(gfld, GetDirectorySecurity());
            }
            }
            catch (Exception ex) { etdTrace.WriteExToLogFile(ex); ret = null; }
            return ret;
        } 
    }

    /// <summary>
    /// Adapter exposing the archival list of an IDeclarationsSettings through
    /// IArchivalPathSettings; reads, writes and Save all go to the wrapped settings instance.
    /// </summary>
    public class DeclarationsArchivalPathSettings : JPK.ApplicationLayer.Domain.IArchivalPathSettings
    {
        IDeclarationsSettings declarationsSettings = null;
        public DeclarationsArchivalPathSettings(IDeclarationsSettings declarationsSettings)
        {
            this.declarationsSettings = declarationsSettings;
        }
        public List<JPK.ApplicationLayer.Domain.ArchivalPath> ArchivalPathList 
        {
            get { return declarationsSettings.DeclarationsPathArchivalList; }
            set { declarationsSettings.DeclarationsPathArchivalList = value; }
        }
        public bool Save()
        {
            return declarationsSettings.Save();
        }
    }

    /// <summary>
    /// Process-wide cache. One PathContextSet is shared by all loaders, and loaders are keyed by
    /// "module:repository", so each pair gets exactly one loader.
    /// </summary>
    public static class DeclarationsPathCache
    {
        static JPK.ApplicationLayer.Domain.PathContextSet set = new JPK.ApplicationLayer.Domain.PathContextSet();
        static Dictionary<string, DeclarationPathContextLoader> loaders = new Dictionary<string, DeclarationPathContextLoader>();

        static DeclarationsPathCache()
        {
        }

        public static JPK.ApplicationLayer.Domain.PathContextSet Set
        {
            get { return set; }
        }

        /// <summary>
        /// Creates the loader for a module and repository pair on first request and reuses it
        /// afterwards.
        /// </summary>
        static DeclarationPathContextLoader ContextLoader(string module, string repository)
        {
            string key = string.Format("{0}:{1}", module, repository);
            if (!loaders.ContainsKey(key))
                loaders[key] = new DeclarationPathContextLoader(module, repository);
            return loaders[key];
        }

        /// <summary>
        /// Reports only whether a loader exists for the pair; its background scans may still be
        /// running.
        /// </summary>
        public static bool IsLoaded(string module, string repository)
        {
            string key = string.Format("{0}:{1}", module, repository);
            return loaders.ContainsKey(key);
        }

        public static void LoadPath(string module, string repository, string path)
        {
            ContextLoader(module, repository).Load(set, path);
        }
        public static void LoadPaths(string module, string repository, IDeclarationsSettings settings)
        {
            ContextLoader(module, repository).Adjust(set, settings);
        }
        /// <summary>
        /// Applies the settings to every registered loader; pairs never requested through LoadPath
        /// or LoadPaths are not affected.
        /// </summary>
        public static void AdjustPaths(IDeclarationsSettings settings)
        {
            foreach (KeyValuePair<string, DeclarationPathContextLoader> l in loaders)
                l.Value.Adjust(set, settings);
        }
    }

    /// <summary>
    /// Tracks which folders one module and repository context has loaded into the shared set.
    /// branches holds the folders from the last Adjust, compared without regard to case.
    /// </summary>
    public class DeclarationPathContextLoader
    {
        JPK.ApplicationLayer.Domain.ClientContext context = null;
        HashSet<string> branches = null;
        public DeclarationPathContextLoader(string module, string repository)
        {
            context = new JPK.ApplicationLayer.Domain.ClientContext(module, repository);
            branches = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Without a module and repository, the main folder is scanned as is. With them, the main
        /// folder is replaced by its repository\module subfolder; for example, main C:\D,
        /// repository R, module M gives C:\D\R\M. Only an exact copy of the main folder is removed
        /// from the list.
        /// </summary>
        HashSet<string> DeclarationsBranches(IDeclarationsSettings settings)
        {
            List<string> paths = (from k in settings.DeclarationsPathArchivalList select k.Path).ToList();
            if (context.IsEmpty())
                paths.Add(settings.DeclarationsPath);
            else
            {
                if (paths.Contains(settings.DeclarationsPath)) paths.Remove(settings.DeclarationsPath);
                paths.Add(Path.Combine(settings.DeclarationsPath, context.Repository, context.Module));
            }
            return JPK.ApplicationLayer.Domain.UniquePathLoader.Branches(paths);
        }

        /// <summary>
        /// Reads every status file in each folder's gate subfolder. An empty context records every
        /// module and repository found. A set context records the folder once, at the first
        /// matching file, and then moves on. Any exception silently skips the rest of that folder.
        /// </summary>
        void LoadFromStatusFiles(HashSet<string> paths, JPK.ApplicationLayer.Domain.PathContextSet set)
        {
            foreach (string path in paths)
            {
                try
                {
                    string[] gpath = Directory.GetFiles(Path.Combine(path, DeclarationFilesRes.GateFolderName), "*" + DeclarationFilesRes.XmlExt + DeclarationFilesRes.StatusExt);
                    foreach (string file in gpath)
                    {
                        EdkStatus st = new EdkStatus();
                        st.Read(file);
                        if (context.IsEmpty())
                            set.Put(path, st.module, st.repository);
                        else if (context.Check(st.module, st.repository))
                        {
                            set.Put(path, st.module, st.repository);
                            break;
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// Derives repository and module from the folder path text alone and records folders that
        /// match the context, or all folders when the context is empty.
        /// </summary>
        void LoadFromPathName(HashSet<string> paths, JPK.ApplicationLayer.Domain.PathContextSet set)
        {
            string repository, module;
            foreach (string path in paths)
            {
                repository = module = string.Empty;
                JPK.ApplicationLayer.Domain.PathSpliter.GetRepositoryModuleFromPath(path, out repository, out module);
                if (context.IsEmpty() || context.Check(module, repository))
                {
                    set.Put(path, module, repository);
                }
            }
        }

        /// <summary>
        /// Expands the path through UniquePathLoader.Read, then starts two independent tasks that
        /// both write to the shared set. Neither task is awaited, so the method returns before
        /// loading finishes, and the two tasks may finish in either order.
        /// </summary>
        public void Load(JPK.ApplicationLayer.Domain.PathContextSet set, string path)
        {
            JPK.ApplicationLayer.Domain.UniquePathLoader up = new JPK.ApplicationLayer.Domain.UniquePathLoader();
            HashSet<string> paths = up.Read(true, path);

            // we try to load by path first cause its much faster
            Task.Factory.StartNew(()=>
            {  
                LoadFromPathName(paths, set);
            }); 
            // the 'slow' method reading XML completes that work
            Task.Factory.StartNew(()=>
            { 
                LoadFromStatusFiles(paths, set);
            }); 
        }

        /// <summary>
        /// method used to remove paths that are not currently used with newly loaded settings
        /// </summary>
        public void Adjust(JPK.ApplicationLayer.Domain.PathContextSet set, IDeclarationsSettings settings)
        {
            // On the first call branches is empty, so nothing is removed and every current folder
            // is loaded.
            HashSet<string> current = DeclarationsBranches(settings);
            foreach (string p in branches)
            {
                if (!current.Contains(p, StringComparer.InvariantCultureIgnoreCase))
                    set.Remove(p);
            }
            foreach (string p in current)
            {
                if (!branches.Contains(p, StringComparer.InvariantCultureIgnoreCase))
                    Load(set, p);
            }
            // Stored only after both loops, so the next Adjust compares against the folders this
            // call loaded.
            branches = current;
        }
    }
}
