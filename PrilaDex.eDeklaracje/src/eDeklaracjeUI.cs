/*
 * Static entry point that other modules call to work with declarations for a repository and
 * module. Each public operation first calls Initialize and returns that result if it failed. It
 * then works through DeclarationInFiles and records any exception in the returned SResult; the
 * dialog methods show the exception in a message box instead. Initialize sets things up once under
 * a lock: it makes sure settings with a declarations path exist, asking the user if needed, picks
 * the handler eSignature uses to show a declaration before signing, and loads the path cache.
 * Later calls only load the cache for module and repository pairs not loaded yet. Deinitialize
 * detaches the signing handlers and clears the flag, and the two flags live in a lazily created
 * ServiceData.
 */
using System;
using System.Windows.Forms;
using PrilaDex.EDK.Activation;
using PrilaDex.EDK.Definition;
using PrilaDex.EDK.Service.Main;
using PrilaDex.EDK.Service.Send;
using PrilaDex.EDK.Service.Signature;
using PrilaDex.JPK.ApplicationLayer.Domain;

namespace PrilaDex.eDeklaracje {
    public static class eDeklaracjeUI {
        /// <summary>
        /// Holds the two flags shared by Initialize and Deinitialize.
        /// </summary>
        private class ServiceData {
            public BoolLock initialized = false;
            public bool initializing = false;
        }

        static private ServiceData serviceData;
        /// <summary>
        /// Created on first access, so the flags start as not initialized and not initializing.
        /// </summary>
        static ServiceData SData { get { return serviceData == null ? serviceData = new ServiceData() : serviceData; } set { serviceData = value; } }

        /// <summary>
        /// Guards against re-entry: a nested call on the same thread passes the lock, because
        /// Monitor locks are re-entrant, sees this flag and returns at once instead of starting
        /// setup again.
        /// </summary>
        static bool Initializing { get { return SData.initializing; } set { SData.initializing = value; } }
        static BoolLock Initialized { get { return SData.initialized; } set { SData.initialized = value; } }

        static eDeklaracjeUI() { }

        /// <summary>
        /// Errors during first-time setup are added to the result and leave Initialized false, so
        /// the next call tries the whole setup again.
        /// </summary>
        public static IResult Initialize(string repository, string module)
        {
            SResult result = new SResult(eDeklaracjeUIRes.Initialize);
            lock (Initialized) {
                if (Initialized) {
                    // Once initialized, another module and repository pair only needs its paths
                    // loaded into the cache.
                    if (!DeclarationsPathCache.IsLoaded(module, repository)) {
                        IDeclarationsSettings settings = DeclarationsSettings.Load();
                        DeclarationsPathCache.LoadPaths(module, repository, settings);
                    }
                    return result;
                }
                else {
                    if (Initializing)
                        return result;
                    try {
                        Initializing = true;

                        // The prompt handler is attached only while settings are loaded here, and
                        // the finally block below detaches it even if loading throws.
                        DeclarationsSettings.AskForDeclarationsSettings += DeclarationsSettings_AskForDeclarationsSettings;
                        try {
                            IDeclarationsSettings settings = DeclarationsSettings.Load();
                            if (settings == null || String.IsNullOrEmpty(settings.DeclarationsPath)) {
                                // With no stored path, defaults are requested with the true
                                // argument, and a null result stops setup with
                                // DeclarationsPathNotSetException.
                                IDeclarationsSettings temp = DeclarationsSettings.GetDefaultSettings(true);
                                if (temp == null)
                                    throw new DeclarationsPathNotSetException();
                                // Saved and then reloaded, so the rest of setup uses the settings
                                // as stored.
                                temp.Save();
                                settings = DeclarationsSettings.Load();
                            }

                            // A positive DontShowDeclarationsAtSigning attaches the handler that
                            // reports the declaration as seen without showing it.
                            if (settings.DontShowDeclarationsAtSigning > 0)
                                eSignature.ShowDeclaration += eSignature_ConfirmDeclarationSeen;
                            else
                                eSignature.ShowDeclaration += eSignature_ShowDeclaration;

                            //inicjalizacja ścieżek  
                            DeclarationsPathCache.LoadPaths(module, repository, settings);
                        }
                        finally {
                            DeclarationsSettings.AskForDeclarationsSettings -= DeclarationsSettings_AskForDeclarationsSettings;
                        }

                        // Reached only when no step above threw.
                        Initialized = true;
                    }
                    catch (Exception e) {
                        result.Add(e);
                    }
                    finally {
                        Initializing = false;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns true only when the user answers Yes and GetDefaultSettings, called without an
        /// argument here, returns settings; otherwise settings is null.
        /// </summary>
        static bool DeclarationsSettings_AskForDeclarationsSettings(object sender, out IDeclarationsSettings settings)
        {
            settings = null;
            if (MessageBox.Show(eDeklaracjeUIRes.AskForDeclarationPath, eDeklaracjeUIRes.MessageTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                settings = DeclarationsSettings.GetDefaultSettings();
            return settings != null;
        }

        static void eSignature_ShowDeclaration(object sender, IDokument declaration, out bool iHaveSeenDeclaration)
        {
            // The declaration is shown over whichever form is active at that moment.
            eSignature.ShowDeclarationDefault(Form.ActiveForm, declaration, out iHaveSeenDeclaration);
        }

        static void eSignature_ConfirmDeclarationSeen(object sender, IDokument declaration, out bool iHaveSeenDeclaration)
        {
            iHaveSeenDeclaration = true;
        }

        public static IResult Deinitialize()
        {
            SResult result = new SResult(eDeklaracjeUIRes.Deinitialize);
            lock (Initialized) {
                // Calling it when not initialized does nothing and returns an empty result.
                if (!Initialized)
                    return result;
                else {
                    if (Initializing)
                        return result;
                    try {
                        Initializing = true;
                        // Detaches both handlers, since the setting may have changed after
                        // Initialize and only one of them is attached.
                        eSignature.ShowDeclaration -= eSignature_ConfirmDeclarationSeen;
                        eSignature.ShowDeclaration -= eSignature_ShowDeclaration;

                        Initialized = false;
                    }
                    catch (Exception e) {
                        result.Add(e);
                    }
                    finally {
                        Initializing = false;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The flags are ORed onto Unknown. For example, a valid and signed declaration that was
        /// never sent yields Unknown | Valid | Signed, and a null declaration yields Unknown alone.
        /// </summary>
        static DeclarationStatus GetStatus(IDeclaration declaration)
        {
            DeclarationStatus status = DeclarationStatus.Unknown;
            if (declaration == null)
                return status;

            if (declaration.Valid == true)
                status |= DeclarationStatus.Valid;
            if (declaration.Signed)
                status |= DeclarationStatus.Signed;
            if (declaration.Sent)
                status |= DeclarationStatus.Sent;
            if (declaration.Confirmed)
                status |= DeclarationStatus.Confirmed;
            return status;
        }

        public static IResult GetDeclarationStatus(string declarationName, string repository, string module, out DeclarationStatus status)
        {
            // Status stays Unknown when initialization or reading the declaration fails.
            status = DeclarationStatus.Unknown;
            SResult result = new SResult(eDeklaracjeUIRes.GetDeclarationStatus);
            result.Check(Initialize(repository, module));
            if (!result.Success)
                return result;

            try {
                DeclarationInFiles declaration = new DeclarationInFiles();
                Result.Verify(declaration.GetInfo(declarationName, repository, module));
                status = GetStatus(declaration);
            }
            catch (Exception e) {
                result.Add(e);
            }

            return result;
        }

        public static IResult GetDeclarationReferenceNumber(string declarationName, string repository, string module, out string referenceNumber)
        {
            // The out value stays empty when initialization or the lookup fails.
            referenceNumber = String.Empty;

            SResult result = new SResult(eDeklaracjeUIRes.GetDeclarationReferenceNumber);
            result.Check(Initialize(repository, module));
            if (!result.Success)
                return result;

            try {
                DeclarationInFiles declaration = new DeclarationInFiles();
                Result.Verify(declaration.GetInfo(declarationName, repository, module));
                // The reference number is read from the UPO held for this declaration.
                referenceNumber = declaration.GetReferenceNumberFromUPO();
            }
            catch (Exception e) {
                result.Add(e);
            }

            return result;
        }

        public static IResult AddDeclaration(string declarationFile, string repository, string module, out string declarationId)
        {
            SResult result = new SResult(eDeklaracjeUIRes.AddDeclaration);
            declarationId = "";
            result.Check(Initialize(repository, module));
            if (!result.Success)
                return result;

            try {
                Result.Verify(DeclarationInFiles.AddDeclaration(declarationFile, repository, module, out declarationId));
            }
            catch (Exception e) {
                result.Add(e);
            }
            return result;
        }

        public static IResult AddDeclaration(string declarationFile, ClientContext clientContext, out string declarationId)
        {
            SResult result = new SResult(eDeklaracjeUIRes.AddDeclaration);
            declarationId = "";
            // Initialize takes the repository first and the module second, the reverse of the
            // client context's usual reading order.
            result.Check(Initialize(clientContext.Repository, clientContext.Module));
            if (!result.Success)
                return result;

            try {
                Result.Verify(DeclarationInFiles.AddDeclaration(declarationFile, clientContext, out declarationId));
            }
            catch (Exception e) {
                result.Add(e);
            }
            return result;
        }

        public static IResult AttachDeclaration(string declarationFile, string declarationGate, string repository, string module, out string declarationId)
        {
            SResult result = new SResult(eDeklaracjeUIRes.AttachDeclaration);
            declarationId = "";
            result.Check(Initialize(repository, module));
            if (!result.Success)
                return result;

            try {
                // The declaration gate is passed through with the file to
                // DeclarationInFiles.AttachDeclaration.
                Result.Verify(DeclarationInFiles.AttachDeclaration(declarationFile, declarationGate, repository, module, out declarationId));
            }
            catch (Exception e) {
                result.Add(e);
            }
            return result;
        }

        public static IResult DeclarationExists(string declarationId, string repository, string module, out bool exists)
        {
            SResult result = new SResult(eDeklaracjeUIRes.DeclaratioExists);
            exists = false;
            result.Check(Initialize(repository, module));
            if (!result.Success)
                return result;

            try {
                DeclarationInFiles declaration = new DeclarationInFiles();
                Result.Verify(declaration.GetInfo(declarationId, repository, module));
                // True only when File.Exists finds a file at the path GetDeclarationFolderPath
                // returns.
                exists = System.IO.File.Exists(declaration.GetDeclarationFolderPath());
            }
            catch (Exception) {
            }
            // Errors after initialization are swallowed and not added to the result, so the caller
            // sees exists as false with no error.
            return result;
        }

        public static IResult DeleteDeclaration(string declarationId, string repository, string module)
        {
            SResult result = new SResult(eDeklaracjeUIRes.DeleteDeclaration);
            result.Check(Initialize(repository, module));
            if (!result.Success)
                return result;

            try {
                DeclarationInFiles declaration = new DeclarationInFiles();
                Result.Verify(declaration.GetInfo(declarationId, repository, module));
                // When nothing exists at that path, no removal is attempted and no error is
                // reported.
                if (System.IO.File.Exists(declaration.GetDeclarationFolderPath()))
                    Result.Verify(declaration.RemoveDeclaration());
            }
            catch (Exception e) {
                result.Add(e);
            }

            return result;
        }

        /// <summary>
        /// Returns Unknown when initialization fails or an error is shown. Otherwise the status is
        /// read from the form's declaration after the dialog closes, so it reflects changes made in
        /// the dialog.
        /// </summary>
        public static DeclarationStatus ShowDeclaration(IWin32Window owner, string declarationName, string repository, string module)
        {
            DeclarationStatus status = DeclarationStatus.Unknown;
            if (!Initialize(repository, module).Success)
                return status;

            try {
                DeclarationInFiles declaration = new DeclarationInFiles();
                Result.Verify(declaration.GetInfo(declarationName, repository, module));
                UI.DeclarationForm frm = new UI.DeclarationForm(declaration);
                frm.ShowDialog(owner);
                status = GetStatus(frm.Declaration);
                // Deleted is added on top of the other flags when the user removed the declaration
                // in the dialog.
                if (frm.IsDeclarationDeleted)
                    status |= DeclarationStatus.Deleted;
            }
            catch (Exception e) {
                MessageBox.Show(owner, e.Message, eDeklaracjeUIRes.ErrorMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return status;
        }

        public static void ShowDeclarationList(IWin32Window owner, string repository, string module)
        {
            if (!Initialize(repository, module).Success)
                return;

            try {
                UI.DeclarationsListForm frm = new UI.DeclarationsListForm();
                DeclarationFilter filter = null;
                // An empty repository or module becomes null and stays editable in the list; a
                // given one is fixed, so the user cannot switch away from it.
                filter = new DeclarationFilter() {
                    Repository = String.IsNullOrEmpty(repository) ? null : repository,
                    Module = String.IsNullOrEmpty(module) ? null : module,
                    FixedRepository = !String.IsNullOrEmpty(repository),
                    FixedModule = !String.IsNullOrEmpty(module)
                };

                frm.DeclarationFilter = filter;
                frm.ShowDialog(owner);
            }
            catch (Exception e) {
                MessageBox.Show(owner, e.Message, eDeklaracjeUIRes.ErrorMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
