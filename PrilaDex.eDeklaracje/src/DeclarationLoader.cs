/*
 * Loads declaration files from the folders active for a client context, keeps those whose module
 * and repository match it, and gathers the distinct repositories, modules and NIP numbers found in
 * the kept ones. LoadActivePaths takes the cached folder set for the context's module and
 * repository and strips folders marked inactive in the archival settings. LoadDeclarations passes
 * that set to the file search, reads each file, filters it, and stores the kept list for the
 * Declarations property. Callers follow the load through the BeginLoading, LoadingProgress and
 * EndLoading events, and can stop it from a handler or through CancellationPending.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using PrilaDex.EDK.Definition;
using PrilaDex.JPK.ApplicationLayer.Domain;
using PrilaDex.eDeklaracje.Properties;

namespace PrilaDex.eDeklaracje {
    public class DeclarationLoader {
        /// <summary>
        /// Holds the list from the last load that ran to completion; a cancelled load returns
        /// before assigning it, so the previous list stays.
        /// </summary>
        List<IDeclaration> declarations;

        /// <summary>
        /// Raised once, with value and count 0, before files are searched; setting Cancel stops the
        /// load before any file is read.
        /// </summary>
        public event ProgressActionEventHandler BeginLoading;
        /// <summary>
        /// Raised on every tenth file and on the last one; setting Cancel stops the load and leaves
        /// the stored list unchanged.
        /// </summary>
        public event ProgressActionEventHandler LoadingProgress;
        /// <summary>
        /// Raised from the finally block, so it also fires after a cancel or an error, carrying the
        /// elapsed time.
        /// </summary>
        public event ProgressActionEventHandler EndLoading;

        public DeclarationLoader()
        {
            CancellationPending = false;
        }

        /// <summary>
        /// Checked before the search, after it and before each file; LoadDeclarations resets it to
        /// false on entry, so a cancel set before the call has no effect.
        /// </summary>
        public bool CancellationPending { get; set; }

        public IDeclaration[] Declarations
        {
            // Returns a copy, so callers cannot change the loaded list. The value is null until
            // a load finds at least one file, and again after a load that finds none or fails.
            get { return declarations == null ? null : declarations.ToArray(); }
        }
        /// <summary>
        /// The archival list marks a folder inactive with Active equal to 0, and those paths are
        /// compared ignoring case.
        /// </summary>
        public HashSet<string> LoadActivePaths(ClientContext clientContext)
        {
            // Settings are read again on each call, so changes to the archival list apply to the
            // next load.
            IDeclarationsSettings settings = DeclarationsSettings.Load();
            /* pobranie ze słownika listy ścieżek dla danego modułu i rejestru */
            HashSet<string> paths = DeclarationsPathCache.Set.Get(clientContext.Module, clientContext.Repository);
            /* pobranie ze słownika listy nieaktywnych ścieżek dla danego modułu i rejestru */
            HashSet<string> inactiv = new HashSet<string>(settings.DeclarationsPathArchivalList.Where(k => k.Active == 0).Select(k => k.Path), StringComparer.InvariantCultureIgnoreCase);

            // Folder match: an inactive folder C:\Decl hides C:\Decl and C:\Decl\2020, but not C:\Decl2. This
            // call changes the set the cache returns, not a copy of it.
            foreach (string p in inactiv)
                paths.RemoveWhere(p2 => p2.Equals(p, StringComparison.InvariantCultureIgnoreCase) || UniquePathLoader.IsBelow(p2, p));

            // The caller gets the cache's own set with the inactive folders already removed.
            return paths;
        }

        /// <summary>
        /// The out lists are filled while files are read, so after a cancel or an error they hold
        /// what was gathered up to that point. Repositories are deduplicated ignoring case, while
        /// modules and NIPs are deduplicated by exact match.
        /// </summary>
        public void LoadDeclarations(ClientContext clientContext, out List<string> repositories,
            out List<string> modules, out List<string> nips)
        {
            repositories = new List<string>();
            modules = new List<string>();
            nips = new List<string>();
            // Start time for the duration reported by EndLoading.
            DateTime start = DateTime.Now;
            CancellationPending = false;
            try
            {
                if (BeginLoading != null) {
                    ProgressActionEventArgs e = new ProgressActionEventArgs(new ProgressInfo(Resources.LoadingDeclarations, 0, 0));
                    BeginLoading(this, e);

                    if (e.Cancel)
                        return;
                }

                if (CancellationPending)
                    return;

                string[] files;
                // Any exception thrown here or by the search goes to the catch below, which clears
                // the stored list and shows the message.
                Result.Verify(DeclarationFiles.GetAllDeclarations(out files, LoadActivePaths(clientContext)));

                if (CancellationPending)
                    return;

                // When no file is found, the stored value becomes null rather than an empty list.
                if (files != null && files.Length > 0) {
                    List<IDeclaration> list = new List<IDeclaration>();
                    int count = 0;
                    foreach (string file in files) {
                        if (CancellationPending)
                            return;

                        ++count;
                        // Example: with 25 files, progress is reported at 10, 20 and 25.
                        if (count%10 == 0 || count == files.Length) {
                            if (LoadingProgress != null) {
                                ProgressActionEventArgs e = new ProgressActionEventArgs(new ProgressInfo(Resources.LoadingDeclarations, count, files.Length));
                                LoadingProgress(this, e);

                                if (e.Cancel)
                                    return;
                            }
                        }

                        DeclarationInFiles declaration = new DeclarationInFiles();
                        // A file whose info cannot be read is skipped without a report.
                        if (declaration.GetInfo(file).Success) {
                            // An empty context module accepts every declaration; otherwise the
                            // module must match exactly, including case.
                            if (String.IsNullOrEmpty(clientContext.Module) || String.Compare(clientContext.Module, declaration.Module) == 0) {
                                // The repository match ignores case, and an empty context
                                // repository accepts all repositories.
                                if (String.IsNullOrEmpty(clientContext.Repository) || String.Compare(clientContext.Repository, declaration.Repository, true) == 0) {
                                    if (!String.IsNullOrEmpty(declaration.Repository) && !repositories.Any(s => s.Equals(declaration.Repository, StringComparison.OrdinalIgnoreCase)))
                                        repositories.Add(declaration.Repository);

                                    if (!String.IsNullOrEmpty(declaration.Module) && !modules.Contains(declaration.Module))
                                        modules.Add(declaration.Module);

                                    if (declaration.TaxPayer != null && !String.IsNullOrEmpty(declaration.TaxPayer.NIP) && !nips.Contains(declaration.TaxPayer.NIP))
                                        nips.Add(declaration.TaxPayer.NIP);

                                    // Both the taxpayer and the remitter NIP are collected, and a
                                    // NIP shared by both is added only once.
                                    if (declaration.TaxRemitter != null && !String.IsNullOrEmpty(declaration.TaxRemitter.NIP) && !nips.Contains(declaration.TaxRemitter.NIP))
                                        nips.Add(declaration.TaxRemitter.NIP);

                                    list.Add(declaration);
                                }
                            }
                        }
                    }
                    // Assigned only after every file has been processed, so a load that stops
                    // halfway never replaces the stored list.
                    declarations = list;
                }
                else
                    declarations = null;
            }
            catch (Exception e) {
                // A failure clears the stored list even if an earlier load had filled it.
                declarations = null;
                MessageBox.Show(e.Message, Resources.LoadingDeclarations, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (EndLoading != null) {
                    // Value and count are 0 here; only ActionTime carries information.
                    ProgressActionEventArgs e = new ProgressActionEventArgs(new ProgressInfo(Resources.LoadingDeclarations, 0, 0, DateTime.Now - start));
                    EndLoading(this, e);
                }
            }
        }
    }
}
