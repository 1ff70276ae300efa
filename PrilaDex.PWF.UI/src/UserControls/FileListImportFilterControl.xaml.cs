/*
 * Hosts the file list import filter editor: the constructor applies the Sage theme, then builds a
 * DevExpress POCO view model from the repository, the optional filter to load and the save-mode
 * flag.
 */
using DevExpress.Mvvm.POCO;
using PrilaDex.PWF.Defs;
using PrilaDex.PWF.UI.ViewModels;
using System.CodeDom.Compiler;
using System.Windows.Controls;
using System.Windows.Markup;

namespace PrilaDex.PWF.UI.UserControls
{
    public partial class FileListImportFilterControl : UserControl
    {
        public FileListImportFilterViewModel ViewModel { get; set; }

        public FileListImportFilterControl( ISdFileFiltersRepository repo, SDFileRecordFilter filter2Load = null, bool isSaveMode = true)
        {
            SmfConfiguration.LoadDevExpressSageThemes();
            DataContext = ViewModelSource.Create(() => new FileListImportFilterViewModel(repo, filter2Load, isSaveMode));
            // ViewModelSource.Create returns a generated subclass, so this cast succeeds and
            // ViewModel is the same object as DataContext.
            ViewModel = DataContext as FileListImportFilterViewModel;
            InitializeComponent();
       }
    }
}
