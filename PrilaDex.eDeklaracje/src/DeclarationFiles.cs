/*
 * Finds a declaration XML file, works out the paths of the files kept beside it, and lists
 * declarations, repositories and modules under the configured folders. An instance is filled by
 * one of the GetFilesInfo overloads. The by-name overload builds candidate paths and passes each
 * one to the by-path routine. That routine fills every path field, creates the gate subfolder, and
 * then reads or creates the status file to get the repository and module. The instance fields are
 * shared state, overwritten by each attempt and cleared when a public call fails. The public
 * Result-returning methods catch exceptions into their Result instead of letting them escape.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using PrilaDex.EDK.Definition;
using PrilaDex.EDK.Service.File;
using PrilaDex.JPK.ApplicationLayer.Domain;
using static System.String;

namespace PrilaDex.eDeklaracje
{
    /// <summary>
    /// Each successful GetFilesInfo call replaces whatever the instance described before; earlier
    /// values are not kept alongside.
    /// </summary>
    public class DeclarationFiles : IDeclarationFiles
    {
        //
        // Informacje o bieżącej plikach
        //

        private string repository;
        /// <summary>
        /// Together with repository, this is set only by _GetRepositoryModule, from the status file
        /// or from the declaration folder; Clear does not reset either of them.
        /// </summary>
        private string module;
        private string declarationFolder = null;
        private string gateFolder = null;
        private string declarationName = null;
        private string declarationFileName = null;
        private string declarationPath = null;
        private string signedPath = null;
        private string sentPath = null;
        private string statusPath = null;
        private string upoPath = null;

        /// <summary>
        /// These stay null until a GetFilesInfo call succeeds and go back to null when one fails.
        /// </summary>
        public string DeclarationFolder { get { return declarationFolder; } }
        public string DeclarationGateFolder { get { return gateFolder; } }
        public string Repository { get { return this.repository; } }
        public string Module { get { return this.module; } }
        public string DeclarationName { get { return declarationName; } }
        public string DeclarationFileName { get { return declarationFileName; } }
        public string DeclarationPath { get { return declarationPath; } }
        public string SignedPath { get { return signedPath; } }
        public string SentPath { get { return sentPath; } }
        public string StatusPath { get { return statusPath; } }
        public string UpoPath { get { return upoPath; } }

        /// <summary>
        /// Catches any failure of the lookup, clears the path fields so no half-filled state is
        /// left, and adds the exception to the returned result; on success the result comes back
        /// with nothing added.
        /// </summary>
        public IResult GetFilesInfo(string declarationPath)
        {
            Result result = new Result(DeclarationFilesRes.GetFilesInfo);

            try
            {
                _GetFilesInfo(declarationPath);
            }
            catch(Exception ex)
            {
                Clear();
                result.Add(ex);
            }

            return result;
        }

        /// <summary>
        /// Same error handling as the path overload, but the lookup goes by name inside a
        /// repository and module, trying the main folder first and then the cached archival
        /// folders.
        /// </summary>
        public IResult GetFilesInfo(string declarationName, string repository, string module)
        {
            Result result = new Result(DeclarationFilesRes.GetFilesInfo);

            try
            {
                _GetFilesInfo(declarationName, repository, module);
            }
            catch(Exception ex)
            {
                Clear();
                result.Add(ex);
            }
            
            return result;
        }

        ///////////////////////////////////////////////////////////////////////////
        //  deklaracja

        public DeclarationFiles()
        {
            Clear();
        }

        /// <summary>
        /// Resets the nine path fields only; Repository and Module keep the values from the last
        /// successful status read.
        /// </summary>
        private void Clear()
        {
            declarationFolder = null;
            gateFolder = null;
            declarationName = null;
            declarationFileName = null;
            declarationPath = null;
            signedPath = null;
            sentPath = null;
            statusPath = null;
            upoPath = null;
        }

        private void _GetFilesInfo(string declarationPath)
        {
            // The existence check comes before any field is written, so a missing file throws with
            // the old state intact, which the public wrapper then clears.
            if (!File.Exists(declarationPath))
                throw new DeclarationNotFoundException(declarationPath);

            this.declarationPath = declarationPath;
            declarationName = Path.GetFileNameWithoutExtension(declarationPath);
            declarationFileName = Path.GetFileName(declarationPath);
            declarationFolder = Path.GetDirectoryName(declarationPath);
            gateFolder = Path.Combine(declarationFolder, DeclarationFilesRes.GateFolderName);

            // The gate folder is created before the paths inside it are used, so that
            // _GetRepositoryModule can write the status file there; the new folder gets the rules
            // from ConfigBase.GetDirectorySecurity.
            if (!Directory.Exists(gateFolder))
                Directory.CreateDirectory(gateFolder, ConfigBase.GetDirectorySecurity());

            // Signed, sent and status names extend the full file name with its extension, while
            // the UPO name extends the bare name: for a.xml the gate folder gets a.xml plus
            // SignedExt, but a plus UpoExt.
            string signedName = declarationFileName + DeclarationFilesRes.SignedExt;
            signedPath = Path.Combine(gateFolder, signedName);
            string sentName = declarationFileName + DeclarationFilesRes.SentExt;
            sentPath = Path.Combine(gateFolder, sentName);
            string statusName = declarationFileName + DeclarationFilesRes.StatusExt;
            statusPath = Path.Combine(gateFolder, statusName);
            string upoName = declarationName + DeclarationFilesRes.UpoExt;
            upoPath = Path.Combine(gateFolder, upoName);

            // Must run last, because it reads statusPath and declarationFolder and may write the
            // status file into gateFolder.
            _GetRepositoryModule();
        }

        private void _GetRepositoryModule()
        {
            // Na podstawie pliku statrus próbujemy wczytac repositry i module 
            // jeżeli plik statusu istnieje i dane nie są nullami wtedy kończymy,
            // reszta idzie poprawiając ścieżkę 
            var status = new EdkStatus();
            
            if (File.Exists(statusPath)) 
            {
                status.Read(statusPath);
            }
            
            // The folder path is used only when both stored values are empty. If the status file
            // holds just one of them, the else branch copies both, the empty one included. When
            // the status file is missing, nothing is read before this check.
            if (IsNullOrEmpty(status.repository) && IsNullOrEmpty(status.module))
            {
                PathSpliter.GetRepositoryModuleFromPath(declarationFolder, out repository, out module);
                
                // Pomimo tego, że jesteśmy zmuszeni nadpisywać zawartość pliku statusu
                // zapisujemy repository i module - inaczej następnym razem ścieżki się
                // nie zgodzą i powyższe porównanie nie przejdzie. 
                status.repository = repository;
                status.module = module;
                status.Write(statusPath);
            }
            else
            {
                repository = status.repository;
                module = status.module;
            }
        }

        /// <summary>
        /// Returns false without touching any state when the file is missing. Otherwise it fills
        /// all fields from that file, letting any exception from the fill propagate, and reports
        /// whether the repository and module found there match the requested ones.
        /// </summary>
        private bool _TryGetFilesInfo(string declarationPath, string repository, string module)
        {
            if (!File.Exists(declarationPath))
                return false;

            // This fill happens before the comparison, so after a mismatch the fields still
            // describe this candidate. The repository is compared ignoring case, the module with
            // case.
            _GetFilesInfo(declarationPath);

            return string.Compare(this.repository, repository, true) == 0 &&
                   string.Compare(this.module, module) == 0;
        }

        private void _GetFilesInfo(string declarationName, string repository, string module)
        {
            if (IsNullOrEmpty(declarationName))
                throw new EmptyDeclarationNameException();

            // For name D1, repository R and module M, the first candidate is the main folder
            // joined with R, M and D1 followed by XmlExt.
            string declarationFileName = declarationName + DeclarationFilesRes.XmlExt;
            string declarationPath = Path.Combine(DeclarationsSettings.GetMainFolder(),
                repository, module, declarationFileName);
            
            if (_TryGetFilesInfo(declarationPath, repository, module))
                return;

            // zaczytujemy uniklane sciezki w repo/module ale tylko te co sa aktywowane
            IEnumerable<string> paths = DeclarationsPathCache.Set.Get(module, repository);
            foreach(var path in paths)
            {
                declarationPath = Path.Combine(path, declarationFileName);
                if (_TryGetFilesInfo(declarationPath, repository, module))
                    return;
            }
      
            // Reached when no candidate matched; the fields may still hold the last candidate
            // tried until the public wrapper clears them.
            throw new DeclarationNotFoundException(declarationName);
        }

        /// <summary>
        /// Walks the tree depth first, putting subfolder results before the files of the folder
        /// itself. Gate folders (GateFolderName) are skipped with everything below them. A
        /// subfolder that cannot be read is logged and skipped, but an unreadable top path throws
        /// to the caller. Returns an empty array for a null or empty path.
        /// </summary>
        private static string[] GetFiles(string path)
        {
            List<string> retList = new List<string>();
            if(IsNullOrEmpty(path))
                return retList.ToArray();

            var topDir = Directory.GetDirectories(path);
            if(topDir != null)
            {
                foreach(string dir in topDir)
                {
                    // This is a substring test on the separator plus the gate name, ignoring case,
                    // so any subfolder whose full path contains that text anywhere is skipped.
                    if(dir.IndexOf(Path.DirectorySeparatorChar + DeclarationFilesRes.GateFolderName, StringComparison.OrdinalIgnoreCase) >= 0)
                        continue;
                    
                    try
                    {
                        string[] files = GetFiles(dir);
                        // The UPO filter drops any path containing UpoExt anywhere in it, not only
                        // at the end.
                        retList.AddRange(files.Where(k => !k.Contains(DeclarationFilesRes.UpoExt)));
                    }
                    catch (UnauthorizedAccessException)
                    {
                        // Only UnauthorizedAccessException is absorbed here; any other IO error in
                        // a subfolder ends the whole walk.
                        etdTrace.WriteToLogFile(
                            $"Użytkownik \"{WindowsIdentity.GetCurrent().Name}\" nie posiada praw do odczytu katalogu \"{dir}\". ",
                            new object[]
                            {
                                WindowsIdentity.GetCurrent().Name,
                                dir
                            });
                    }
                }
            }

            string[] subFile = Directory.GetFiles(path, "*.xml");
            if(subFile != null)
                retList.AddRange(subFile.Where(k => !k.Contains(DeclarationFilesRes.UpoExt)));

            return retList.ToArray();
        }

        private static bool HasReadPermissionOnDir(string path)
        {
            var readAllow = false;
            var readDeny = false;
            var accessControl = Directory.GetAccessControl(path);
            if(accessControl == null)
                return false;
            var accessRules =
                accessControl.GetAccessRules(true, true, typeof (SecurityIdentifier));
            if(accessRules == null)
                return false;
            foreach (FileSystemAccessRule rule in accessRules)
            {
                // A rule counts only if it carries all four read rights at once, and both explicit
                // and inherited rules are checked. An Allow rule with ReadData alone counts for
                // nothing, while one full-read Deny rule makes the result false even when
                // full-read Allow rules exist.
                if(((FileSystemRights.ReadData |
                     FileSystemRights.ReadAttributes |
                     FileSystemRights.ReadExtendedAttributes |
                     FileSystemRights.ReadPermissions) & rule.FileSystemRights) ==
                    (FileSystemRights.ReadData |
                     FileSystemRights.ReadAttributes |
                     FileSystemRights.ReadExtendedAttributes |
                     FileSystemRights.ReadPermissions))
                {
                    if (rule.AccessControlType == AccessControlType.Allow)
                        readAllow = true;
                    else if (rule.AccessControlType == AccessControlType.Deny)
                        readDeny = true;
                }
            }
            return readAllow && !readDeny;
        }

        public static string MakeValidFileName(string name)
        {
            return PathSpliter.MakeValidFileName(name);
        }

        /// <summary>
        /// Archival entries with Active 0 go to the inactive list and those with Active 1 to the
        /// active list; entries with any other value go to neither. The main DeclarationsPath is
        /// always added to the active list.
        /// </summary>
        public static HashSet<string> GetAllPaths() 
        {
            IDeclarationsSettings dSettings = DeclarationsSettings.Load();

            // nie aktywowane ścieżki
            List<string> inactive = dSettings.DeclarationsPathArchivalList
                .Where(k => k.Active == 0)
                .Select(k => k.Path).ToList();

            // aktywowane ścieżki
            List<string> active = dSettings.DeclarationsPathArchivalList
                .Where(k => k.Active == 1)
                .Select(k => k.Path).ToList();
            
            // ścieżki podstawowe
            active.Add(dSettings.DeclarationsPath);

            // wczytaj unikalne ścieżki aktywowane i nie aktywowane
            return new UniquePathLoader().Read(false, active, inactive);
        }

        /// <summary>
        /// On failure paths stays null and the exception is in the result.
        /// </summary>
        public static IResult GetAllDeclarationPaths(out string[] paths)
        {
            paths = null;
            Result result = new Result(DeclarationFilesRes.GetFilesInfo);
             
            try
            {
                paths = GetAllPaths().ToArray();
            }
            catch(Exception ex)
            {
                result.Add(ex);
            }
            
            return result;
        }

        /// <summary>
        /// Reads only the top level of each folder and drops files ending in UpoExt. A null set, or
        /// one missing or unreadable folder, stops the loop and leaves declarations null, throwing
        /// away files already collected.
        /// </summary>
        public static IResult GetAllDeclarations(out string[] declarations, HashSet<string> paths)
        {
            declarations = null;
            List<string> retList = new List<string>();

            Result result = new Result(DeclarationFilesRes.GetFilesInfo);
            try
            {
                foreach( string path in paths)
                {
                    string[] files = Directory.GetFiles(path, "*.xml", SearchOption.TopDirectoryOnly);
                    retList.AddRange(files.Where(f => !f.EndsWith(DeclarationFilesRes.UpoExt)));
                }

                declarations = retList.ToArray();
            }
            catch (Exception ex)
            {
                result.Add(ex);
            }

            return result;
        }

        public static IResult GetDeclarationsPaths(List<ArchivalPath> archivalPaths, out string[] declarationsPaths)
        {
            declarationsPaths = null;
            var retList = new List<string>();
            Result result = new Result(DeclarationFilesRes.GetFilesInfo);

            try
            {
                var rootPath = DeclarationsSettings.GetMainFolder();
                // The main folder is added as an active entry unless it is already present,
                // compared ignoring case; the addition goes into the caller's own list.
                if (false == archivalPaths.Any(k => k.Path.Equals(rootPath, StringComparison.OrdinalIgnoreCase)))
                {
                    archivalPaths.Add(new ArchivalPath() { Active = 1, Path = rootPath});
                }

                var allPaths = new List<string>();
                var outPaths = new List<string>();
                foreach (var p in archivalPaths)
                {
                    // A path is walked only if it exists, is active and contains no gate segment.
                    // GetFiles throws for an unreadable top path, which fails the whole call and
                    // leaves declarationsPaths null.
                    if (Directory.Exists(p.Path) && p.Path.IndexOf(Path.DirectorySeparatorChar + DeclarationFilesRes.GateFolderName, StringComparison.OrdinalIgnoreCase) < 0 &&
                        p.Active == 1)
                    {
                        string[] files = GetFiles(p.Path);
                        allPaths.AddRange(files.Where(k => !k.Contains(DeclarationFilesRes.UpoExt)));
                    }
                }

                // Removes duplicates with an exact, case-sensitive comparison and keeps first
                // occurrences in order, because each candidate is checked against the items
                // already added.
                outPaths.AddRange(allPaths.Where(k => outPaths.All(l => l != k)));
                declarationsPaths = outPaths.ToArray();
            }
            catch (Exception ex)
            {
                result.Add(ex);
            }
            return result;
        }

        /// <summary>
        /// Lists the names of the main folder's immediate subfolders, leaving out the gate folder
        /// by a case-insensitive name match; on failure repositories stays null.
        /// </summary>
        public static IResult GetAllRepositories(out string[] repositories)
        {
            repositories = null;
            Result result = new Result(DeclarationFilesRes.GetFilesInfo);
            
            try
            {
                List<string> retList = new List<string>();
            
                var topDir = Directory.GetDirectories(DeclarationsSettings.GetMainFolder());
                if(topDir != null)
                {
                    foreach(string dir in topDir)
                    {
                        string[] splited = dir.Split(Path.DirectorySeparatorChar);
                        if (splited != null && splited.Length > 0)
                        {
                            string repo = splited[splited.Length - 1];

                            if (!repo.ToLower().Equals(DeclarationFilesRes.GateFolderName.ToLower()))
                                retList.Add(repo);
                        }
                    }

                    repositories = retList.ToArray();
                }
            }
            catch (Exception ex)
            {
                result.Add(ex);
            }
            
            return result;
        }

        /// <summary>
        /// Collects the names of the second-level folders under every repository into one list,
        /// with case-insensitive duplicate removal. The first spelling met wins, so M in one
        /// repository and m in another give just M.
        /// </summary>
        public static IResult GetAllModules(out string[] modules)
        {
            modules = null;
            Result result = new Result(DeclarationFilesRes.GetFilesInfo);

            try
            {
                List<string> retList = new List<string>();

                var topDir = Directory.GetDirectories(DeclarationsSettings.GetMainFolder());
                if (topDir != null)
                {
                    foreach (string dir in topDir)
                    {
                        // An unreadable repository folder throws here and fails the whole call, so
                        // modules stays null.
                        var subDir = Directory.GetDirectories(dir);
                        foreach (string subd in subDir)
                        {
                            string[] splited = subd.Split(Path.DirectorySeparatorChar);
                            if (splited != null && splited.Length > 0)
                            {
                                string repo = splited[splited.Length - 1];

                                if (!repo.ToLower().Equals(DeclarationFilesRes.GateFolderName.ToLower()))
                                {
                                    bool exists = false;
                                    foreach (var r in retList)
                                    {
                                        if (r.ToLower().Equals(repo.ToLower()))
                                        {
                                            exists = true;
                                            break;
                                        }
                                    }

                                    if (!exists)
                                        retList.Add(repo);
                                }
                            }
                        }
                    }

                    modules = retList.ToArray();
                }
            }
            catch (Exception ex)
            {
                result.Add(ex);
            }
            
            return result;
        }
    }

}
