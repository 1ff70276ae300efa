/*
 * Edits how the JPK file is signed and where the metadata and signed metadata files go. The
 * signing choice is a dictionary of three authorization types, and choosing the trusted profile
 * type makes the ePUAP controls visible. Both folder paths are optional. When filled in, each is
 * checked through the base ValidateDirectoryPath from the IDataErrorInfo indexer. Validate runs
 * once at the end of the constructor, which turns error display on from the start, and again when
 * Save is pressed, through the base OnOKCommand.
 */
using DevExpress.Mvvm;
using PrilaDex.JPK.ApplicationLayer.Domain;
using PrilaDex.JPK.ApplicationLayer.Interface;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;

namespace PrilaDex.JPK.ViewLayer.ViewModels
{
    public class JpkSignSettingsViewModel : BaseSettingsViewModel, IDataErrorInfo
    {
        #region Private Constants
        /// <summary>
        /// The constructor's Validate call switches showErrors on, and nothing here turns it off.
        /// validateDirectory is true only while Validate raises its notifications.
        /// </summary>
        private bool showErrors;
        private bool validateDirectory;
        private KeyValuePair<AuthorizationType, string> selectedAuthorization;
        /// <summary>
        /// Public field holding the same service passed to the base; it is set at the end of the
        /// constructor.
        /// </summary>
        public IJpkSettingsService jpkSettingsService;
        #endregion
        #region Public Properties

        /// <summary>
        /// Słownik z dostępnymi typami podpisu w definicji JPK
        /// </summary>
        public Dictionary<AuthorizationType, string> Authorizations { get; set; }

        /// <summary>
        /// Wybrany typ podpisu
        /// </summary>
        public KeyValuePair<AuthorizationType, string> SelectedAuthorization
        {
            get
            {
                return selectedAuthorization;
            }
            set
            {
                // On a key change, the base authorization field is updated and EpuapControlVisible
                // is notified too, because its value is derived from that field.
                if (selectedAuthorization.Key != value.Key)
                {
                    selectedAuthorization = value;
                    authorization = selectedAuthorization.Key;
                    OnPropertyChanged("SelectedAuthorization");
                    OnPropertyChanged("EpuapControlVisible");
                }
            }
        }

        public Visibility EpuapControlVisible
        {
            get
            {
                // Hidden rather than Collapsed keeps the layout space of the ePUAP controls. Only
                // AuthProfile shows them.
                if (authorization != AuthorizationType.AuthProfile)
                    return Visibility.Hidden;
                else
                    return Visibility.Visible;
            }
        }


        /// <summary>
        /// Katalog do zapisu plików metadanych JPK.
        /// </summary>
        public string MetadataDocumentsPath
        {
            get
            {
                return metadataDocumentsPath;
            }
            set
            {
                if (metadataDocumentsPath != value)
                {
                    metadataDocumentsPath = value;
                    OnPropertyChanged("MetadataDocumentsPath");
                }
            }
        }
        /// <summary>
        /// Katalog do zapisu podpisanych plików metadanych JPK.
        /// </summary>
        public string SignedMetadataDocumentsPath
        {
            get
            {
                return signedMetadataDocumentsPath;
            }
            set
            {
                if (signedMetadataDocumentsPath != value)
                {
                    signedMetadataDocumentsPath = value;
                    OnPropertyChanged("SignedMetadataDocumentsPath");
                }
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Komenda wyboru katalogu metadanych
        /// </summary>
        public ICommand BrowseFolderForMetadataCommand { get; private set; }

        public ICommand BrowseFolderForSignedMetadataCommand { get; private set; }

        public UICommand UsedPathsCommand { get; private set; }

        #endregion

        public JpkSignSettingsViewModel(IJpkSettingsService jpkSettingsService) : base(jpkSettingsService)
        {
            Authorizations = new Dictionary<AuthorizationType, string>();
            Authorizations.Add(AuthorizationType.AuthJpk, "Podpisu kwalifikowanego");
            Authorizations.Add(AuthorizationType.AuthString, "Danych autoryzujących");
            Authorizations.Add(AuthorizationType.AuthProfile, "Profilu zaufanego (ePUAP)");
            // The base constructor has already turned AuthUndefined into AuthJpk, so an unset
            // stored value selects the qualified signature entry. A value outside the three keys
            // leaves the selection at its default.
            SelectedAuthorization = Authorizations.Where(x => x.Key == authorization).FirstOrDefault();
            BrowseFolderForMetadataCommand = new DelegateCommand(OnBrowseFolderForMetadata);
            BrowseFolderForSignedMetadataCommand = new DelegateCommand(OnBrowseFolderForSignedMetadata);
            // No view is bound yet, so the notifications reach no control that could prompt. The
            // final lookups run with validateDirectory cleared, so the folders are checked without
            // asking, and error display is switched on.
            Validate();
            this.jpkSettingsService = jpkSettingsService;
        }



        #region privates
        private void OnBrowseFolderForMetadata()
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            // Falls back to the JPK documents folder when no metadata folder is set.
            if (!string.IsNullOrWhiteSpace(MetadataDocumentsPath))
            {
                dlg.SelectedPath = MetadataDocumentsPath;
            }
            else
                dlg.SelectedPath = documentsPath;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                MetadataDocumentsPath = dlg.SelectedPath;
            }

        }
        private void OnBrowseFolderForSignedMetadata()
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            // The start folder falls back from the signed folder to the metadata folder, then to
            // the documents folder.
            if (!string.IsNullOrWhiteSpace(SignedMetadataDocumentsPath))
            {
                dlg.SelectedPath = SignedMetadataDocumentsPath;
            }
            else if (!string.IsNullOrWhiteSpace(MetadataDocumentsPath))
            {
                dlg.SelectedPath = MetadataDocumentsPath;
            }
            else
                dlg.SelectedPath = documentsPath;

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                SignedMetadataDocumentsPath = dlg.SelectedPath;
            }

        }

        #endregion
        #region Public Methods
        
        public override bool Validate()
        {
            showErrors = true;
            validateDirectory = true;
            // Both paths are notified while validateDirectory is true, so bound controls can
            // prompt to create each missing folder in turn.
            OnPropertyChanged("MetadataDocumentsPath");
            OnPropertyChanged("SignedMetadataDocumentsPath");
            validateDirectory = false;
            // The && short-circuits: if the metadata path fails, the signed path lookup is
            // skipped.
            return this["MetadataDocumentsPath"] == null
                && this["SignedMetadataDocumentsPath"] == null;
        }

        #endregion
        #region IDataErrorInfo
        public string Error { get { return null; } } //W implementacji zawsze zwraca null

        public string this[string paramName]
        {
            get
            {
                if (showErrors)
                {
                    switch (paramName)
                    {
                        case "MetadataDocumentsPath":
                            // An empty path means the folder isn't used and is accepted; only a
                            // filled-in path is checked on disk.
                            if (string.IsNullOrEmpty(MetadataDocumentsPath))
                            {
                                return null;
                            }
                            return ValidateDirectoryPath(paramName, MetadataDocumentsPath, validateDirectory);
                        case "SignedMetadataDocumentsPath":
                            // Same rule as the metadata folder: an empty path is accepted, and a
                            // filled-in one goes through the shared folder check.
                            if (string.IsNullOrEmpty(SignedMetadataDocumentsPath))
                            {
                                return null;
                            }
                            return ValidateDirectoryPath(paramName, SignedMetadataDocumentsPath, validateDirectory);
                        default: return null;
                    }
                }
                else
                    return null;
            }
        }
        #endregion
    }
}
