/*
 * Shows a grid of tax declarations and runs the user's actions on the selected rows: filter,
 * refresh, validate, sign, send, confirm, delete, move to another repository or module, and open
 * details. On construction it makes sure the settings file exists and loads the path cache.
 * Loading runs on a background task through a DeclarationLoader, which also fills the repository,
 * module and NIP lists used by the filter form. The filter is applied twice:
 * DeclarationFilter.Match chooses which loaded declarations become rows, and AdjustFilterCriteria
 * sets matching equality criteria on the grid. Row operations go through a
 * DeclarationOperationInvoker, whose events drive Status, Progress and ProgressBarVisible.
 */
namespace PrilaDex.EDK.UI.ViewModels
{
    #region Using Directives

    using PrilaDex.eDeklaracje;
    using PrilaDex.eDeklaracje.UI;
    using PrilaDex.EDK.Definition;
    using PrilaDex.EDK.Service.Send;
    using PrilaDex.JPK.ApplicationLayer.Domain;
    using PrilaDex.JPK.ApplicationLayer.Helpers;
    using PrilaDex.JPK.ViewLayer.Views;
    using PrilaDex.JPK.ViewLayer.ViewModels;

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Input;
    using DevExpress.Data.Filtering;
    using DevExpress.Mvvm;
    using DevExpress.Xpf.Grid;

    #endregion

    /// <summary>
    /// Bindable view model. Commands receive the GridControl as their parameter and read the
    /// selection from it, so the view must pass the grid to each command.
    /// </summary>
    public class DeclarationViewModel : DevExpress.Mvvm.ViewModelBase
    {
        #region Private Members

        /// <summary>
        /// Replaced by a new instance on each reload. Without a reload, LoadDeclarations,
        /// OnSetRepositoryAndModule and OnCancel keep using the previous instance.
        /// </summary>
        private DeclarationLoader declarationLoader;
        /// <summary>
        /// Number of steps announced by BeginAction. ActionProgress divides by it to get a
        /// percentage.
        /// </summary>
        private int progressSteps;
        /// <summary>
        /// These three lists are replaced as out parameters whenever LoadDeclarations reloads.
        /// OnSetRepositoryAndModule can also add entries to repositories and modules.
        /// </summary>
        private List<string> repositories;
        private List<string> modules;
        /// <summary>
        /// Passed to the filter form as the choices for the NIP field.
        /// </summary>
        private List<string> nips;
        private ObservableCollection<DeclarationWraper> declaration;
        private IDeclarationFilter declarationFilter;
        /// <summary>
        /// True when the constructor got a non-empty context. It locks repository and module in the
        /// filter form, stops the filter from replacing clientContext, and hides the repository and
        /// module change.
        /// </summary>
        private bool fixedClientContext;
        /// <summary>
        /// Never null after construction. When the context is not fixed, AskFilterCriteria replaces
        /// it with the repository and module the user picked.
        /// </summary>
        private ClientContext clientContext;
        private string status;
        private int progress;
        private Visibility progressBarVisible;
        private double zoom;
        private bool isBusy;
        private SetRepositoryAndModuleView setRepAndModuleView;

        #endregion

        #region Public Properties

        /// <summary>
        /// The setter also raises DeclarationsCount, because that count is derived from the
        /// collection and has no change notification of its own.
        /// </summary>
        public ObservableCollection<DeclarationWraper> Declarations
        {
            get { return this.declaration; }
            set
            {
                this.SetProperty(ref this.declaration, value, () => this.Declarations);
                this.RaisePropertyChanged("DeclarationsCount");
            }
        }

        public int DeclarationsCount
        {
            // Reads the field directly. The constructor creates an empty collection, so this
            // returns 0 before the first load.
            get { return this.declaration.Count; }
        }

        public IDeclarationFilter DeclarationFilter
        {
            get { return this.declarationFilter; }
            set { this.declarationFilter = value; }
        }

        public string Module
        {
            // Comes from the current client context, so it can change after a filter is applied to
            // a context that is not fixed.
            get { return this.clientContext.Module; }
        }

        public string Status
        {
            get { return this.status; }
            set { this.SetProperty(ref this.status, value, () => this.Status); }
        }

        public int Progress
        {
            get { return this.progress; }
            set { this.SetProperty(ref this.progress, value, () => this.Progress); }
        }

        public Visibility ProgressBarVisible
        {
            get { return this.progressBarVisible; }
            set { this.SetProperty(ref this.progressBarVisible, value, () => this.ProgressBarVisible); }
        }

        public double Zoom
        {
            get { return this.zoom; }
            set { this.SetProperty(ref this.zoom, value, () => this.Zoom); }
        }

        public bool IsBusy
        {
            get { return this.isBusy; }
            set { this.SetProperty(ref this.isBusy, value, () => this.IsBusy); }
        }

        #endregion

        #region Commands

        public ICommand RefreshCommand { get; private set; }

        public ICommand VerifyCommand { get; private set; }

        public ICommand SignCommand { get; private set; }

        public ICommand SendCommand { get; private set; }

        public ICommand DeleteCommand { get; private set; }

        public ICommand DownloadUpoCommand { get; private set; }

        public ICommand ShowDetailsCommand { get; private set; }

        public ICommand DetailsCommand { get; private set; }

        public ICommand FilterCommand { get; private set; }

        public ICommand OpenFolderCommand { get; private set; }

        public ICommand SetRepositoryAndModuleCommand { get; set; }

        public ICommand CancelCommand { get; private set; }

        public ICommand LoadedCommand { get; private set; }

        #endregion

        public bool SetRepositoryAndModuleVisible
        {
            // The inverse of fixedClientContext: the change option shows only when the view was
            // opened without a repository and module.
            get { return !this.fixedClientContext; }
        }

        /// <summary>
        /// Order matters: LoadSettings creates the settings file before DeclarationsSettings.Load
        /// reads it. A null context becomes an empty one, so later code never needs to check
        /// clientContext for null.
        /// </summary>
        public DeclarationViewModel(ClientContext clientContext)
        {
            LoadSettings();

            // Evaluates to 1.0, which means 100% zoom.
            this.Zoom = 1000 / 1000.0;
            this.declaration = new ObservableCollection<DeclarationWraper>();

            this.clientContext = clientContext == null ? new ClientContext() : clientContext;
            this.fixedClientContext = !this.clientContext.IsEmpty();
            // Loads the path cache for the context's module and repository. OnRefresh and
            // AskFilterCriteria later read the repository and module lists from it.
            DeclarationsPathCache.LoadPaths(this.clientContext.Module, this.clientContext.Repository, DeclarationsSettings.Load());

            this.repositories = new List<string>();
            this.modules = new List<string>();
            this.nips = new List<string>();

            // The bar stays hidden until an operation's BeginAction event shows it.
            this.ProgressBarVisible = Visibility.Hidden;

            // All commands that act on a selection share CanExecute. ShowDetails and Cancel take
            // an object parameter because they can be called with a row or with nothing.
            this.RefreshCommand = new DelegateCommand<GridControl>(this.OnRefresh);
            this.VerifyCommand = new DelegateCommand<GridControl>(this.OnVerify, this.CanExecute);
            this.SignCommand = new DelegateCommand<GridControl>(this.OnSign, this.CanExecute);
            this.SendCommand = new DelegateCommand<GridControl>(this.OnSend, this.CanExecute);
            this.DeleteCommand = new DelegateCommand<GridControl>(this.OnDelete, this.CanExecute);
            this.DetailsCommand = new DelegateCommand<GridControl>(this.OnDetails, this.CanExecute);
            this.DownloadUpoCommand = new DelegateCommand<GridControl>(this.OnDownloadUpo, this.CanExecute);
            this.ShowDetailsCommand = new DelegateCommand<object>(this.OnShowDetails);
            this.FilterCommand = new DelegateCommand<GridControl>(this.OnFilter);
            this.OpenFolderCommand = new DelegateCommand<GridControl>(this.OnOpenFolder);
            // Unlike the others, this property has a public setter, so a view can replace this
            // command.
            this.SetRepositoryAndModuleCommand = new DelegateCommand<GridControl>(this.OnSetRepositoryAndModule, this.CanExecute);
            this.CancelCommand = new DelegateCommand<object>(this.OnCancel);
            this.LoadedCommand = new DelegateCommand<GridControl>(this.OnLoaded);
        }

        private void LoadSettings()
        {
            // The older config folder under local application data. A settings file found there is
            // copied into place on first run.
            string jpkConfig = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"Sage\Config\");

            // The settings file that DeclarationsSettings reads and writes.
            string settingsFile = DeclarationsSettings.ConfigFile;
            // Creates the settings directory first, so both File.Copy and Save have a target
            // folder.
            string edkDirectory = Path.GetDirectoryName(settingsFile);
            if (!Directory.Exists(edkDirectory))
                Directory.CreateDirectory(edkDirectory);

            // The short-circuit matters here. An existing settings file, or one just copied from
            // eDeklaracje.config, is cleaned up. Default settings are written only when neither
            // file exists.
            if (!File.Exists(settingsFile) && !this.CopyFile(Path.Combine(jpkConfig, "eDeklaracje.config"), settingsFile))
                DeclarationsSettings.GetDefaultSettings().Save();
            else
                DeclarationsSettings.CleanupSettings();
        }

        /// <summary>
        /// Returns true only when the source file existed and was copied. The caller then falls
        /// through to CleanupSettings.
        /// </summary>
        private bool CopyFile(string oldFilePath, string newFilePath)
        {
            if (File.Exists(oldFilePath))
            {
                // File.Copy without overwrite throws if the target exists. The caller only reaches
                // this when the settings file is absent.
                File.Copy(oldFilePath, newFilePath);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Opens Windows Explorer with the focused declaration's folder path selected. The focused
        /// row has to wrap a DeclarationInFiles, because the cast requires that type.
        /// </summary>
        private void OnOpenFolder(GridControl obj)
        {
            IDeclaration declaration;
            if (obj.SelectedItems != null && obj.GetFocusedRow() != null)
            {
                declaration = (DeclarationInFiles)((DeclarationWraper)obj.GetFocusedRow()).Declaration;

                if (declaration != null)
                {
                    // The path is wrapped in quotes so Explorer reads a path containing spaces as
                    // one argument.
                    var arg = "/select, \"" + (declaration as DeclarationInFiles).GetDeclarationFolderPath() + "\"";
                    System.Diagnostics.Process.Start("explorer.exe", arg);
                }
            }
        }

        /// <summary>
        /// Asks for a target repository and module, then moves each selected declaration whose gate
        /// folder is writable. Validation in dialog_closing runs before ShowDialog returns.
        /// </summary>
        private void OnSetRepositoryAndModule(GridControl obj)
        {
            if (obj.SelectedItems != null)
            {
                // Stored in a field so dialog_closing can reach the same view model while the
                // dialog is open.
                this.setRepAndModuleView = new SetRepositoryAndModuleView();
                this.setRepAndModuleView.ViewModel = new SetRepositoryAndModuleViewModel();

                var DialogWindow = new DevExpress.Xpf.Core.DXDialog("Zmień zbiór oraz moduł", DevExpress.Xpf.Core.DialogButtons.OkCancel, true)
                {
                    Content = setRepAndModuleView,
                    MinHeight = 180,
                    MinWidth = 300,
                    Height = 180, Width = 300,
                    WindowStyle = WindowStyle.ToolWindow,
                    Owner = Window.GetWindow(obj),
                    WindowStartupLocation = WindowStartupLocation.CenterOwner
                };
                // Subscribed before ShowDialog so that an OK press with invalid input keeps the
                // dialog open.
                DialogWindow.Closing += new CancelEventHandler(this.dialog_closing);

                var validatedDeclarations = new List<DeclarationWraper>();

                // ShowDialog returns true only for OK, and only once dialog_closing has let the
                // close happen.
                if (DialogWindow.ShowDialog() == true)
                {
                    foreach (DeclarationWraper item in obj.SelectedItems)
                    {
                        var credentials = FileHelper.GetPathCredentials((item.Declaration as DeclarationInFiles).GetDeclarationGateFolder());

                        // A declaration is skipped when its gate folder is not writable.
                        // Every other combination is accepted into
                        // validatedDeclarations.
                        if (!credentials.CanWrite)
                        {
                            // With several rows selected, OK skips this declaration and goes on to
                            // the next, and Cancel stops the loop. Declarations already validated
                            // are still moved.
                            if (obj.SelectedItems.Count > 1)
                            {
                                if (System.Windows.Forms.MessageBox.Show(null, String.Format(Resources.OperationContinueOrAbort, "Operacja nie może zostać wykonana. Brak uprawnień do zapisu."), "Błąd", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Error) == System.Windows.Forms.DialogResult.Cancel)
                                    break;
                            }
                            else
                                System.Windows.Forms.MessageBox.Show(null, "Operacja nie może zostać wykonana. Brak uprawnień do zapisu.", "Błąd", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        }
                        else
                            validatedDeclarations.Add(item);
                    }

                    if (validatedDeclarations.Count > 0)
                    {
                        // Repository names are compared ignoring case, while module names use
                        // List.Contains, which is case-sensitive. A new target is added at most
                        // once per dialog.
                        if (!this.repositories.Any(s => s.Equals(this.setRepAndModuleView.ViewModel.Repository, StringComparison.OrdinalIgnoreCase)))
                            this.repositories.Add(this.setRepAndModuleView.ViewModel.Repository);

                        if (!this.modules.Contains(this.setRepAndModuleView.ViewModel.Module))
                            this.modules.Add(this.setRepAndModuleView.ViewModel.Module);
                    }

                    foreach (var item in validatedDeclarations)
                    {
                        // Calls ChangeInfo on a new DeclarationInFiles, using the old name,
                        // repository and module and the new pair. The wrapper is then pointed at
                        // that instance.
                        var decl = new DeclarationInFiles();
                        Result.Verify(decl.ChangeInfo((item.Declaration as DeclarationInFiles).Name, item.Declaration.Repository, item.Declaration.Module,
                                                      this.setRepAndModuleView.ViewModel.Repository, this.setRepAndModuleView.ViewModel.Module));
                        item.Declaration = decl;
                        // Entries in the loader's list with the same name are told to Update.
                        // ToList takes a snapshot before the loop.
                        foreach (var x in this.declarationLoader.Declarations.Where(x => x.Name == item.Name).ToList())
                            x.Update();
                    }
                }
            }
        }

        /// <summary>
        /// Cancel and the close button pass straight through. On OK, the dialog stays open while
        /// the view model's CanSave returns false.
        /// </summary>
        private void dialog_closing(object sender, CancelEventArgs e)
        {
            var DialogWindow = (DevExpress.Xpf.Core.DXDialog)sender;
            if (DialogWindow.DialogResult == false || DialogWindow.DialogResult == null)
                return;

            if (!setRepAndModuleView.ViewModel.CanSave())
            {
                e.Cancel = true;
                return;
            }

            e.Cancel = false;
        }

        /// <summary>
        /// With no context and more than 20 repositories in the path cache, the filter form is
        /// shown first. If the user closes it without OK, nothing is loaded. For example, 25
        /// repositories and an empty context lead to the form, while 20 repositories lead straight
        /// to loading.
        /// </summary>
        private void OnRefresh(GridControl obj)
        {
            if (obj != null && this.clientContext.IsEmpty() && DeclarationsPathCache.Set.Repositories().Count() > 20)
            {
                // Starts a task, and that task hands the form and the load back through
                // DispatchService.Invoke.
                Task.Factory.StartNew(() => DispatchService.Invoke(() =>
                {
                    if (this.AskFilterCriteria())
                    {
                        this.AdjustFilterCriteria(obj);
                        LoadCollection(true);
                    }
                }));
            }
            else
                LoadCollection(true);
        }

        /// <summary>
        /// Copies the context before the form can change it, so the code can tell afterwards
        /// whether repository or module changed.
        /// </summary>
        private void OnFilter(GridControl obj)
        {
            var controlContext = new ClientContext(this.clientContext.Module, this.clientContext.Repository);

            if (this.AskFilterCriteria())
            {
                this.AdjustFilterCriteria(obj);
                var reload = true;
                // When the context is not fixed and Check matches the copy, the declarations
                // already loaded are filtered again without a new load. A fixed context always
                // reloads.
                if (!this.fixedClientContext && this.clientContext.Check(controlContext.Module, controlContext.Repository))
                    reload = false;
                LoadCollection(reload);
            }
        }

        /// <summary>
        /// Builds a filter from the current one. Empty repository and module become null, and both
        /// are locked when the context is fixed. Returns true only when the user confirms with OK.
        /// </summary>
        private bool AskFilterCriteria()
        {
            var filter = new DeclarationFilter(this.DeclarationFilter)
            {
                Repository = string.IsNullOrEmpty(this.clientContext.Repository) ? null : this.clientContext.Repository,
                Module = string.IsNullOrEmpty(this.clientContext.Module) ? null : this.clientContext.Module,
                FixedRepository = this.fixedClientContext,
                FixedModule = this.fixedClientContext
            };

            // The choices come from the path cache, the known declaration types and the NIPs from
            // the last load.
            var form = new DeclarationFilterForm(filter, DeclarationsPathCache.Set.Repositories().ToArray(), DeclarationsPathCache.Set.Modules().ToArray(), DeclarationTypes.GetAllTypes(), this.nips.ToArray());
            if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.DeclarationFilter = form.Filter;
                // Moves the chosen repository and module into the context, which the next reload
                // passes to the loader.
                if (!this.fixedClientContext)
                    this.clientContext = new ClientContext(this.DeclarationFilter.Module, this.DeclarationFilter.Repository);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Turns the filter into grid criteria: one equality operator for each field that is set,
        /// joined with AND. For example, Repository "A" and Signed true give two operators joined
        /// by AND, and a filter with nothing set clears the grid filter.
        /// </summary>
        private void AdjustFilterCriteria(GridControl obj)
        {
            if (this.DeclarationFilter == null)
            {
                obj.FilterCriteria = null;
                return;
            }

            var expressions = new List<CriteriaOperator>();

            if (!string.IsNullOrEmpty(this.DeclarationFilter.Repository))
                expressions.Add(new BinaryOperator("Repository", this.DeclarationFilter.Repository, BinaryOperatorType.Equal));

            if (!string.IsNullOrEmpty(this.DeclarationFilter.Module))
                expressions.Add(new BinaryOperator("Module", this.DeclarationFilter.Module, BinaryOperatorType.Equal));

            if (!string.IsNullOrEmpty(this.DeclarationFilter.DeclarationType))
                expressions.Add(new BinaryOperator("Code", this.DeclarationFilter.DeclarationType, BinaryOperatorType.Equal));

            if (!string.IsNullOrEmpty(this.DeclarationFilter.TaxPayerName))
                expressions.Add(new BinaryOperator("TaxPayerOrRemitterName", this.DeclarationFilter.TaxPayerName, BinaryOperatorType.Equal));

            if (!string.IsNullOrEmpty(this.DeclarationFilter.NIP))
                expressions.Add(new BinaryOperator("NIP", this.DeclarationFilter.NIP, BinaryOperatorType.Equal));

            // Nullable flags: null means "any"; true or false restricts to that state. The row shows
            // them as text, so they are compared on the declaration it wraps.
            if (this.DeclarationFilter.Signed.HasValue)
                expressions.Add(new BinaryOperator("Declaration.Signed", this.DeclarationFilter.Signed, BinaryOperatorType.Equal));

            if (this.DeclarationFilter.Sent.HasValue)
                expressions.Add(new BinaryOperator("Declaration.Sent", this.DeclarationFilter.Sent, BinaryOperatorType.Equal));

            if (this.DeclarationFilter.Confirmed.HasValue)
                expressions.Add(new BinaryOperator("Declaration.Confirmed", this.DeclarationFilter.Confirmed, BinaryOperatorType.Equal));

            if (expressions.Count == 0)
                obj.FilterCriteria = null;
            else
                obj.FilterCriteria = CriteriaOperator.And(expressions);
        }

        /// <summary>
        /// Sets IsBusy before the task starts, so the UI is marked busy right away. The success
        /// path clears IsBusy inside the task. The continuation runs only when the task faults, so
        /// IsBusy is also cleared after an exception.
        /// </summary>
        private void LoadCollection(bool reload)
        {
            this.IsBusy = true;
            Task.Factory.StartNew(() =>
            {
                this.Status = String.Empty;
                this.ProgressBarVisible = Visibility.Hidden;

                this.LoadDeclarations(reload);

                this.IsBusy = false;

            }).ContinueWith((task) =>
            {
                this.IsBusy = false;
            }, TaskContinuationOptions.OnlyOnFaulted);
        }

        /// <summary>
        /// With reload, a new loader reads the declarations for the current context and replaces
        /// the three lists. Without reload, the previous loader's results are reused. On a first
        /// call without reload, declarationLoader would still be null here.
        /// </summary>
        private void LoadDeclarations(bool reload)
        {
            if (reload)
            {
                this.declarationLoader = new DeclarationLoader();
                this.declarationLoader.LoadDeclarations(this.clientContext, out this.repositories, out this.modules, out this.nips);
            }

            // A new collection is filled and assigned once. The grid gets one replacement instead
            // of an event for each row.
            var declarations = new ObservableCollection<DeclarationWraper>();

            if (declarationLoader.Declarations != null)
            {
                foreach (var item in declarationLoader.Declarations)
                {
                    // Declarations that Match rejects get no row. With no filter, every loaded
                    // declaration is shown.
                    if (this.DeclarationFilter != null)
                    {
                        if (this.DeclarationFilter.Match(item))
                            declarations.Add(new DeclarationWraper(item));
                    }
                    else
                        declarations.Add(new DeclarationWraper(item));
                }
            }

            this.Declarations = declarations;
        }

        /// <summary>
        /// Only sets CancellationPending on the current loader, and only while IsBusy is true.
        /// Whatever the loader does with the flag is up to the loader.
        /// </summary>
        private void OnCancel(object obj)
        {
            if (this.IsBusy)
            {
                this.declarationLoader.CancellationPending = true;
            }
        }

        private void OnLoaded(GridControl obj)
        {
            // Refreshes only when the grid is first shown with no rows, so returning to the view
            // keeps rows already loaded.
            if (this.Declarations.Count == 0)
            {
                this.RefreshCommand.Execute(obj);
            }
        }

        /// <summary>
        /// Checks SelectedItem but passes the focused row, which can be a different row when
        /// several are selected.
        /// </summary>
        private void OnDetails(GridControl obj)
        {
            if (obj.SelectedItem != null)
                this.OnShowDetails(obj.GetFocusedRow());
        }

        /// <summary>
        /// Accepts a row wrapper or a grid. For a grid, the last selected row is used. Any other
        /// parameter type does nothing.
        /// </summary>
        private void OnShowDetails(object obj)
        {
            if (obj != null)
            {
                DeclarationWraper declaration = null;

                if (obj is DeclarationWraper)
                    declaration = obj as DeclarationWraper;
                else if (obj is GridControl)
                {
                    var selectedItems = new DeclarationWraper[(obj as GridControl).SelectedItems.Count];

                    (obj as GridControl).SelectedItems.CopyTo(selectedItems, 0);
                    declaration = selectedItems.LastOrDefault();
                }
                else
                    return;

                if (declaration != null && declaration.Declaration != null)
                {
                    var df = new DeclarationForm();
                    df.Declaration = declaration.Declaration;
                    df.ShowDialog();

                    // If the form deleted the declaration, its row is found by reference and
                    // removed. Otherwise all of the row's bindings are refreshed.
                    if (df.IsDeclarationDeleted)
                    {
                        var wraper = this.Declarations.FirstOrDefault(x => x.Declaration == df.Declaration);
                        if (wraper != null)
                            this.Declarations.Remove(wraper);
                    }
                    else
                        declaration.RiseAllPropertyChanged();
                }
            }
        }

        /// <summary>
        /// These five handlers differ only in the DeclarationOperationType they pass.
        /// </summary>
        private void OnDownloadUpo(GridControl obj)
        {
            this.DoDeclarationOperation(obj, DeclarationOperationType.Confirm);
        }

        private void OnSign(GridControl obj)
        {
            this.DoDeclarationOperation(obj, DeclarationOperationType.Sign);
        }

        private void OnDelete(GridControl obj)
        {
            this.DoDeclarationOperation(obj, DeclarationOperationType.Delete);
        }

        private void OnSend(GridControl obj)
        {
            this.DoDeclarationOperation(obj, DeclarationOperationType.Send);
        }

        private void OnVerify(GridControl obj)
        {
            this.DoDeclarationOperation(obj, DeclarationOperationType.Validate);
        }

        /// <summary>
        /// Does nothing when no row is selected. Otherwise all selected rows are copied into an
        /// array, which is not affected by later changes to the grid's selection.
        /// </summary>
        private void DoDeclarationOperation(GridControl obj, DeclarationOperationType operationType)
        {
            if (obj.SelectedItem != null)
            {
                var items = new DeclarationWraper[obj.SelectedItems.Count];
                obj.SelectedItems.CopyTo(items, 0);
                this.DoDeclarationOperation(items, operationType);
            }
        }

        /// <summary>
        /// Runs one operation over the selected declarations on the calling thread. The progress
        /// handlers are attached before the call so the first BeginAction is caught.
        /// </summary>
        private void DoDeclarationOperation(DeclarationWraper[] items, DeclarationOperationType operationType)
        {
            var invoker = new DeclarationOperationInvoker();
            invoker.BeginAction += new ProgressActionEventHandler(this.invoker_BeginAction);
            invoker.ActionProgress += new ProgressActionEventHandler(this.invoker_ActionProgress);
            invoker.EndAction += new ProgressActionEventHandler(this.invoker_EndAction);

            IDeclaration[] declToRemove;
            // The invoker reports through declToRemove the declarations that no longer belong in
            // the grid. They are removed by reference.
            invoker.DoDeclarationOperation(null, operationType, items.Select(x => x.Declaration).ToArray(), out declToRemove);

            if (declToRemove != null)
            {
                foreach (var declaration in declToRemove)
                {
                    var wrapper = this.Declarations.FirstOrDefault(x => x.Declaration == declaration);
                    if (wrapper != null)
                        this.Declarations.Remove(wrapper);
                }
            }

            // Every processed row raises change notification afterwards, including rows that were
            // just removed.
            foreach (var declaration in items)
                declaration.RiseAllPropertyChanged();
        }

        /// <summary>
        /// Shows the time taken and hides the bar. TimeSpan.Minutes is only the minutes part, so 90
        /// seconds shows 1m30s, while 1 h 2 min 5 s shows 2m5s.
        /// </summary>
        private void invoker_EndAction(object sender, ProgressActionEventArgs e)
        {
            TimeSpan? actionTime = null;
            if (e != null && e.Info != null)
            {
                actionTime = e.Info.ActionTime;

                this.Status = String.Format("Czas wykonania: {0}m{1}s", actionTime.Value.Minutes, actionTime.Value.Seconds);
                this.ProgressBarVisible = Visibility.Hidden;
            }
        }

        private void invoker_ActionProgress(object sender, ProgressActionEventArgs e)
        {
            if (e != null && e.Info != null)
            {
                // Percentage from the current step. For example, step 3 of 12 gives (3 / 12.0) *
                // 100 = 25.
                this.Progress = (int)((e.Info.Value / (double)this.progressSteps) * 100.0);
            }
        }

        /// <summary>
        /// Resets the step count and shows the bar. Missing event info leaves 0 steps and a null
        /// status, but the bar is still shown.
        /// </summary>
        private void invoker_BeginAction(object sender, ProgressActionEventArgs e)
        {
            var steps = 0;
            string actionName = null;

            if (e != null && e.Info != null)
            {
                actionName = e.Info.ActionName;
                steps = e.Info.Count;
            }

            this.progressSteps = steps;
            this.Status = actionName;
            this.ProgressBarVisible = Visibility.Visible;
        }

        /// <summary>
        /// Returns true for any grid, including null, so every command that uses it is always
        /// enabled.
        /// </summary>
        private bool CanExecute(GridControl gridControl)
        {
            return true;
        }
    }
}
