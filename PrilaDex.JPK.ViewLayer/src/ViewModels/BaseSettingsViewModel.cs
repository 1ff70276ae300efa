/*
 * Holds the shared state and behaviour of the JPK settings dialogs. The constructor reads the
 * saved settings once through the settings service and copies them into protected fields that
 * derived view models edit. It also builds the Save and Cancel buttons for the hosting dialog.
 * Save runs only when the derived Validate passes, and it then writes every field back through the
 * same service. ValidateDirectoryPath is the common folder check used by the derived error
 * indexers. It parses the path and tests whether the folder exists. When asked, it offers to
 * create a missing folder, and it then probes read and write access.
 */
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using PrilaDex.JPK.ApplicationLayer.Domain;
using PrilaDex.JPK.ApplicationLayer.Interface;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Windows;

namespace PrilaDex.JPK.ViewLayer.ViewModels
{
    public abstract class BaseSettingsViewModel : ViewModelBase
    {
        #region Private Constants
        /// <summary>
        /// Settings source and sink: it is read once in the constructor through Load and written by
        /// Save.
        /// </summary>
        private IJpkSettingsService jpkSettingsService;
        #endregion

        #region Settings properties
        /// <summary>
        /// Working copy of every persisted setting, filled in the constructor and written back as a
        /// whole by Save. Derived dialogs edit only their own subset, but Save still writes all of
        /// them, so untouched values are stored as they were when this instance was built.
        /// </summary>
        protected ControlType controlType;
        protected GateType gateType;
        protected string documentsPath;
        protected string metadataDocumentsPath;
        protected string signedMetadataDocumentsPath;
        protected AuthorizationType authorization;
        protected List<ArchivalPath> documentsPathsArchivalList;
        protected StoreLocation storeLocation;
        protected StoreName storeName;


        #endregion

        #region Public Methods

        /// <summary>
        /// Sprawdza, czy ustawienia są poprawne
        /// </summary>
        /// <returns>True, jeżeli wszystkie kontrolki passują walidację</returns>
        public abstract bool Validate();

        #endregion

        #region Public Properties
        /// <summary>
        /// Buttons for the hosting dialog, in display order. Derived constructors run after the
        /// base adds Save and Cancel, so they can replace or insert entries.
        /// </summary>
        public List<UICommand> DialogCommands { get; private set; }
        protected UICommand SaveUICommand { get; private set; }
        protected UICommand CancelUICommand { get; private set; }
        #endregion
        #region Constructor
        public BaseSettingsViewModel(IJpkSettingsService jpkSettingsService)
        {
            if (jpkSettingsService == null)
                throw new ArgumentException("JpkSettingsService");
            this.jpkSettingsService = jpkSettingsService;
            // When the service returns null, all fields keep their default values.
            var settings = Load();
            if (settings != null)
            {
                controlType = settings.ControlType;
                gateType = settings.GateType;
                documentsPath = settings.DocumentsPath;
                metadataDocumentsPath = settings.MetadataDocumentsPath;
                signedMetadataDocumentsPath = settings.SignedMetadataDocumentsPath;
                authorization = settings.Authorization;
                documentsPathsArchivalList = settings.DocumentsPathsArchivalList;
                storeLocation = settings.StoreLocation;
                storeName = settings.StoreName;
            }
            // Runs whether or not settings were loaded, so derived classes never start with
            // AuthUndefined. A stored AuthUndefined comes up as AuthJpk and is saved that way.
            if (authorization == AuthorizationType.AuthUndefined) authorization = AuthorizationType.AuthJpk;


            DialogCommands = new List<UICommand>();

            // The handler receives the dialog's CancelEventArgs, which lets OnOKCommand keep the
            // window open when validation fails.
            SaveUICommand = new UICommand
            {
                Caption = "Zapisz",
                IsDefault = true,
                Id = MessageBoxResult.OK,
                Command = new DelegateCommand<CancelEventArgs>(OnOKCommand)
            };
            // No Command is set, so Cancel only closes the dialog with MessageBoxResult.Cancel and
            // nothing is saved.
            CancelUICommand = new UICommand
            {
                Caption = "Anuluj",
                IsCancel = true,
                IsDefault = false,
                Id = MessageBoxResult.Cancel
            }; //można użyć MessageBoxResult.ok i nie definować jeśli jest to przycisk domyślny. 
            DialogCommands.Add(SaveUICommand);
            DialogCommands.Add(CancelUICommand);
        }
        /// <summary>
        /// Validate is the derived override, so each dialog decides on its own whether Save may
        /// run.
        /// </summary>
        private void OnOKCommand(CancelEventArgs obj)
        {
            if (Validate())
                Save(); //zapisujemy/
            else
                obj.Cancel = true; //anulujemy domyślną akcję okna

        }
        #endregion
        #region
        /// <summary>
        /// Save changes in settings file xml
        /// </summary>
        public void Save()
        {
            // Builds a fresh settings object from the working fields, so every setting is written,
            // including the archival paths list as this instance holds it.
            SendJpkSettings set = new SendJpkSettings
            {
                DocumentsPath = documentsPath,
                MetadataDocumentsPath = metadataDocumentsPath,
                SignedMetadataDocumentsPath = signedMetadataDocumentsPath,
                Authorization = authorization,
                GateType = gateType,
                ControlType = controlType,
                StoreLocation = storeLocation,
                StoreName = storeName,
                DocumentsPathsArchivalList = documentsPathsArchivalList
            };

            jpkSettingsService.SaveSettings(set);
        }
        #endregion
        #region privates

        /// <summary>
        /// Load data from xml file
        /// </summary>
        /// <returns></returns>
        SendJpkSettings Load()
        {
            // May return null; the constructor treats that as no saved settings.
            return jpkSettingsService.ReadSettings();
        }

        //testuje katalog, czy jest dostępny i jeżeli nie względnie brak istnieje zwraca komunikat błędu
        //parametr propertyName to określa jaką właściwość odświeżyć po wykrytej poprawie definicji. 
        protected string ValidateDirectoryPath(string propertyName, string path, bool validateDirectory)
        {
            // Reading FileInfo.Directory only parses the path. The catch blocks below turn
            // malformed, too long or inaccessible paths into user messages before any disk check.
            try
            {
                DirectoryInfo directory = new FileInfo(path).Directory;
            }
            catch (ArgumentException)
            {
                return "Ścieżka ma niedozwolony format";
            }
            catch (PathTooLongException)
            {
                return "Ścieżka jest za długa";
            }
            catch (NotSupportedException)
            {
                return "Ścieżka ma niedozwolony format";
            }
            catch (UnauthorizedAccessException)
            {
                return "Nie można uzyskać dostępu do katalogu";
            }
            catch (System.Security.SecurityException)
            {
                return "Nie można uzyskać dostępu do katalogu";
            }

            //jeżeli katalog nie istnieje
            if (!Directory.Exists(path))
            {
                // Reached only for folders that don't exist. A missing relative path is reported
                // as a format error instead of being offered for creation.
                if (!Path.IsPathRooted(path))
                    return "Ścieżka ma niedozwolony format";
                else if (validateDirectory)
                {
                    // The prompt appears only when validateDirectory is true, which the derived
                    // Validate methods set just while raising their notifications. Ordinary
                    // binding lookups get the plain "does not exist" message.
                    if (DXMessageBox.Show("Podany katalog nie istnieje. Czy utworzyć katalog w podanej lokalizacji?", "Jednolity Plik Kontrolny", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        try
                        {
                            Directory.CreateDirectory(path);
                            // The notification lets bindings query the error again; the folder now
                            // exists, so the error clears.
                            OnPropertyChanged(propertyName);
                        }
                        catch
                        {
                            DXMessageBox.Show("Nie można utworzyć katalogu w podanej lokalizacji", "Jednolity Plik Kontrolny", MessageBoxButton.OK, MessageBoxImage.Error);
                            return "Nie można utworzyć katalogu w podanej lokalizacji";
                        }
                    }
                    else
                    {
                        validateDirectory = false;
                        return "Podany katalog nie istnieje";
                    }
                }
                else
                    return "Podany katalog nie istnieje";

            }

            // The write test runs only after the read test succeeds, so a failed read always
            // leaves write false and triggers the error below. A readable but read-only folder
            // passes with null.
            bool uaReadPermissions = false;
            bool uaWritePermissions = false;

            //test przez odczyt AccessControl
            try
            {
                // GetAccessControl throws when the ACL can't be read. Where ACLs aren't supported,
                // listing the entries serves as the read check. Any other failure leaves read
                // false.
                DirectoryInfo diAuth = new DirectoryInfo(path);
                diAuth.GetAccessControl();
                uaReadPermissions = true;
            }
            catch (PlatformNotSupportedException)
            {
                // No ACLs on this platform (Mono on Unix): a folder that can be listed is readable.
                try { Directory.GetFileSystemEntries(path); uaReadPermissions = true; } catch { }
            }
            catch
            { }

            //test przez utworzenie próbnego pliku
            if (uaReadPermissions)
            {
                // A GUID-based name avoids clashing with existing files. The finally block removes
                // the probe file even if the write check fails after creating it.
                string testFilePath = Path.Combine(path, "test_" + Guid.NewGuid().ToString("N") + ".txt");
                try
                {
                    using (File.Create(testFilePath))
                    {
                    }
                    uaWritePermissions = true;
                }
                catch (Exception)
                { }
                finally
                {
                    if (File.Exists(testFilePath))
                        File.Delete(testFilePath);
                }
            }

            if (!uaReadPermissions && !uaWritePermissions)
            {
                return "Brak uprawnień do odczytu i zapisu w wybranym katalogu";
            }
            else
            {

                // The read-only warning is shown only during an explicit Validate, so repeated
                // binding lookups don't pop it up. The path is still accepted: a readable folder
                // without write rights returns null.
                if (validateDirectory && uaReadPermissions && !uaWritePermissions)
                {
                    DXMessageBox.Show("Brak uprawnień do zapisu w wybranym katalogu. Brak uprawnień blokuje opcje generowania plików metadanych.", "Wysyłka JPK", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
                return null;
            }
        }

        #endregion

    }
}
