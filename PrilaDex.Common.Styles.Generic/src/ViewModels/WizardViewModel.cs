using PrilaDex.Common.Styles.Generic.Properties;
using PrilaDex.Common.Styles.Generic.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;

namespace PrilaDex.Common.Styles.Generic.ViewModels
{
    /// <summary>
    /// The page flow of a wizard, created with ViewModelSource: its public methods are the commands
    /// of the wizard's buttons (Next, Back, Skip, Cancel) and of its window's Closing. The wizard
    /// ends by setting DialogResult, which the view hands to its window: true when Next passes the
    /// last page, false when cancelled.
    /// </summary>
    public abstract class WizardViewModel
    {
        readonly Stack<WizardPageViewModel> shownPages = new Stack<WizardPageViewModel>();

        protected WizardViewModel(ISageMessageBoxService sageMessageBoxService)
        {
            SageMessageBoxService = sageMessageBoxService;
        }

        protected ISageMessageBoxService SageMessageBoxService { get; private set; }

        public virtual string Title { get; set; }

        /// <summary>The pages in the order Next goes through them.</summary>
        public virtual ObservableCollection<WizardPageViewModel> Pages { get; set; }

        public virtual WizardPageViewModel CurrentPage { get; set; }

        public virtual bool? DialogResult { get; set; }

        /// <summary>True while the background work of Next runs; BusyMessage says what it does.</summary>
        public virtual bool IsBusy { get; set; }

        public virtual string BusyMessage { get; set; }

        public virtual string ProductName => string.Empty;

        public virtual string HeaderTitle => Title;

        public virtual string ProductVersion => string.Empty;

        WizardPageViewModel NextPage => Pages.ElementAtOrDefault(Pages.IndexOf(CurrentPage) + 1);

        /// <summary>
        /// Called once the pages are set: the last page's Next reads as finishing, and the first page
        /// is shown.
        /// </summary>
        protected virtual void Init()
        {
            shownPages.Clear();
            if (Pages.Count > 0)
            {
                Pages[Pages.Count - 1].NextButtonText = Resources.Wizard_BottomButton_Next_Finish;
            }
            Show(Pages.FirstOrDefault());
        }

        public bool CanNext() => CurrentPage != null && !IsBusy && DialogResult == null;

        /// <summary>
        /// Checks the page, runs its background work, saves it, then shows the next page, or closes
        /// the wizard on the last page or when the page says so.
        /// </summary>
        public async Task Next()
        {
            var page = CurrentPage;
            if (page.ValidateOnNext && page.NextDoClose != false)
            {
                var errors = ValidationErrors(page);
                if (errors.Count > 0)
                {
                    ShowValidationErrors(errors);
                    return;
                }
            }

            Func<bool> func = null;
            string msg = null;
            page.NextBackgroundOperation(ref func, ref msg);
            if (func != null)
            {
                BusyMessage = msg;
                IsBusy = true;
                try
                {
                    if (!await Task.Run(func))
                    {
                        return;
                    }
                }
                finally
                {
                    IsBusy = false;
                    BusyMessage = null;
                }
            }

            page.Save();
            bool? close = page.NextDoClose ?? (NextPage == null ? true : (bool?)null);
            if (close.HasValue)
            {
                DialogResult = close;
            }
            else
            {
                GoForward();
            }
        }

        public bool CanBack() => shownPages.Count > 0 && CurrentPage.CanGoBack && !IsBusy && DialogResult == null;

        /// <summary>Shows again the page that was shown before this one.</summary>
        public void Back() => Show(shownPages.Pop());

        public bool CanSkip() => CurrentPage != null && CurrentPage.CanSkip && NextPage != null && !IsBusy && DialogResult == null;

        /// <summary>Goes on to the next page without checking or saving this one.</summary>
        public void Skip() => GoForward();

        public bool CanCancel() => (CurrentPage == null || CurrentPage.CanCancel) && !IsBusy && DialogResult == null;

        public void Cancel()
        {
            if (ConfirmClose())
            {
                DialogResult = false;
            }
        }

        /// <summary>Closing the window before the wizard ends asks first.</summary>
        public void Closing(CancelEventArgs e)
        {
            if (DialogResult == null && !ConfirmClose())
            {
                e.Cancel = true;
            }
        }

        void GoForward()
        {
            var next = NextPage;
            shownPages.Push(CurrentPage);
            Show(next);
        }

        void Show(WizardPageViewModel page)
        {
            CurrentPage = page;
            page?.Initialize();
        }

        /// <summary>The errors of the page's properties that carry validation attributes.</summary>
        static List<string> ValidationErrors(WizardPageViewModel page)
        {
            if (!(page is IDataErrorInfo info))
            {
                return new List<string>();
            }
            return page.GetType().GetProperties()
                .Where(p => p.GetIndexParameters().Length == 0 && p.IsDefined(typeof(ValidationAttribute), true))
                .Select(p => info[p.Name])
                .Where(error => !string.IsNullOrEmpty(error))
                .ToList();
        }

        // The message boxes are kept in methods of their own: only they need WPF.
        [MethodImpl(MethodImplOptions.NoInlining)]
        void ShowValidationErrors(List<string> errors)
            => SageMessageBoxService.ShowWarning(Resources.Wizard_ValidationErrors, string.Join(Environment.NewLine, errors));

        [MethodImpl(MethodImplOptions.NoInlining)]
        bool ConfirmClose() => SageMessageBoxService.ShowQuestion(Resources.Wizard_ConfirmClose) == MessageBoxResult.Yes;
    }
}
