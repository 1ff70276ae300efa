/*
 * Edits the folder that holds the JPK data files and opens the window of used paths. The
 * constructor replaces the base Save button with one bound to this class's OnOKCommand and puts
 * the used-paths button first. The buttons then appear in the order used paths, Save, Cancel.
 * Validation goes through the IDataErrorInfo indexer, which checks the folder with the base
 * ValidateDirectoryPath and may offer to create it. Before saving, the archival path list is read
 * again from the settings service, so Save writes the current list instead of the one loaded when
 * the dialog opened.
 */
using DevExpress.Mvvm;
using PrilaDex.JPK.ApplicationLayer.Domain;
using PrilaDex.JPK.ApplicationLayer.Interface;
using PrilaDex.JPK.ViewLayer.Views;
using System.ComponentModel;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;

namespace PrilaDex.JPK.ViewLayer.ViewModels
{
    public class JpkDirectorySettingsViewModel : BaseSettingsViewModel, IDataErrorInfo
    {
        #region Private Constants
        /// <summary>
        /// showErrors stays false until the first Validate, so the path isn't flagged when the
        /// dialog first shows. validateDirectory is true only inside Validate, and it lets
        /// ValidateDirectoryPath prompt and warn.
        /// </summary>
        private bool showErrors;
        private bool validateDirectory;
        /// <summary>
        /// Set when the used-paths window closes with a true result; exposed read-only through
        /// UsedPathsChanged.
        /// </summary>
        private bool usedPathsChanged;
        /// <summary>
        /// Public field with the same name as the base's private one. This class uses it to re-read
        /// the settings and to build the used-paths model.
        /// </summary>
        public IJpkSettingsService jpkSettingsService;
        #endregion
        #region Public Properties
        /// <summary>
        /// Ścieżka do katalogu, w którym przechowywane są pliki z danymi JPK.
        /// </summary>
        public string DocumentsPath
        {
            get
            {
                return documentsPath;
            }
            set
            {
                if (documentsPath != value)
                {
                    documentsPath = value;
                    OnPropertyChanged("DocumentsPath");
                }
            }
        }

        public bool UsedPathsChanged
        {
            get { return usedPathsChanged; }
            private set { usedPathsChanged = value; }
        }

        #endregion
        #region Commands

        /// <summary>
        /// Komenda wyboru katalogu
        /// </summary>
        public ICommand BrowseFolderCommand { get; private set; }

        /// <summary>
        /// Komenda używanych ścieżek
        /// </summary>
        public UICommand UsedPathsCommand { get; private set; }
        #endregion
        public JpkDirectorySettingsViewModel(IJpkSettingsService jpkSettingsService) : base(jpkSettingsService)
        {
            BrowseFolderCommand = new DelegateCommand(OnBrowseFolder);
            // Its handler always sets Cancel, so the settings dialog stays open after the
            // used-paths window closes.
            UsedPathsCommand = new UICommand { Caption = "Używane ścieżki", IsDefault = true, Id = MessageBoxResult.None, Command = new DelegateCommand<CancelEventArgs>(OnUsedPaths) };
            var okCmd = new UICommand { Caption = "Zapisz", IsDefault = true, Id = MessageBoxResult.OK, Command = new DelegateCommand<CancelEventArgs>(OnOKCommand) };
          
            // At this point index 0 holds the base Save command. Replacing it routes Save through
            // this class's OnOKCommand, and the insert that follows shifts Save and Cancel to
            // positions 1 and 2.
            DialogCommands[0] = okCmd; //ustawiam swój command dla przycisku OK
            DialogCommands.Insert(0, UsedPathsCommand); //dodaję command używane ścieżki
            this.jpkSettingsService = jpkSettingsService;

        }
        #region privates
        //po kliknięciu w OK w oknie ustawień
        private void OnOKCommand(CancelEventArgs obj)
        {
            if (Validate())
            {
                // Only the archival list comes from the freshly read settings; every other value
                // comes from this dialog's fields.
                var xmlSettings = jpkSettingsService.ReadSettings();
                documentsPathsArchivalList = xmlSettings.DocumentsPathsArchivalList;
                Save(); //zapisujemy/
            }
            else
                obj.Cancel = true; //anulujemy domyślną akcję okna

        }
        //po kliknięciu w OnBrowseFolder
        private void OnBrowseFolder()
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            // Starts the browser at the current path when one is set. Cancelling the browser
            // leaves DocumentsPath unchanged.
            if (!string.IsNullOrWhiteSpace(DocumentsPath))
            {
                dlg.SelectedPath = DocumentsPath;
            }
            if(dlg.ShowDialog()== DialogResult.OK)
            {
                DocumentsPath = dlg.SelectedPath;
            }
                
        }

        //po kliknięciu używane ścieżki
        private void OnUsedPaths(CancelEventArgs obj)
        {
            // The child view model gets a new archival-path model built on the same settings
            // service.
            var model = new JpkArchivalPathSettings(this.jpkSettingsService);
            Window wnd = new Window
            {
                Content = new UsedPathsView(),
                DataContext = new UsedPathsViewModel(model as IArchivalPathSettings),
                Height = 300,
                Width = 600,
                Title = "Używane ścieżki",
                WindowStyle = WindowStyle.ToolWindow,
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };
                
            var result = wnd.ShowDialog();
            // A null or false result leaves the flag as it is, so once set it stays true for the
            // life of this instance.
            if (result.HasValue && result.Value)
                usedPathsChanged = true;
            obj.Cancel = true;
        }



        #endregion
        #region Public Methods

        /// <summary>
        /// Sprawdza, czy ustawienia są poprawne 
        /// </summary>
        /// <returns>True, jeżeli wszystkie kontrolki passują walidację</returns>
        public override bool Validate()
        {
            // Raising the notification while validateDirectory is true lets bound controls query
            // the indexer again, which may prompt to create the folder. The final lookup runs with
            // the flag cleared, so it reports the state without asking again.
            showErrors = true;            
            validateDirectory = true;
            OnPropertyChanged("DocumentsPath");
            validateDirectory = false;
            return this["DocumentsPath"] == null;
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
                    if (paramName == "DocumentsPath")
                    {
                        // Checked before touching the file system, so a null or empty path never
                        // reaches ValidateDirectoryPath.
                        if (string.IsNullOrEmpty(DocumentsPath)) { return "Lokalizacja pliku nie może być pusta"; }

                        return ValidateDirectoryPath(paramName, DocumentsPath, validateDirectory);
                    }
                    else
                        return null;
                }
                else
                    return null;
            }
        }
        #endregion
    }
}
