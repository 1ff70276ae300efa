using PrilaDex.Common.Styles.Generic.Properties;
using PrilaDex.Common.Styles.Generic.Services;
using System;

namespace PrilaDex.Common.Styles.Generic.ViewModels
{
    /// <summary>
    /// A page of a WizardViewModel, created with ViewModelSource so that its virtual properties
    /// notify the view. The wizard calls Initialize each time the page is shown, and on Next it runs
    /// NextBackgroundOperation and then Save.
    /// </summary>
    public abstract class WizardPageViewModel
    {
        protected WizardPageViewModel(ISageMessageBoxService sageMessageBoxService, bool validateOnNext)
        {
            SageMessageBoxService = sageMessageBoxService;
            ValidateOnNext = validateOnNext;
            NextButtonText = Resources.Wizard_BottomButton_Next;
        }

        protected ISageMessageBoxService SageMessageBoxService { get; private set; }

        /// <summary>
        /// Next stays on the page while the validation attributes of its properties report errors.
        /// </summary>
        public bool ValidateOnNext { get; private set; }

        public virtual string Title => string.Empty;

        public virtual bool CanGoBack => true;

        public virtual bool CanCancel => true;

        public virtual bool CanSkip => false;

        /// <summary>
        /// null: Next goes on to the following page, or finishes the wizard on the last one; true or
        /// false: Next closes the wizard with that result.
        /// </summary>
        public virtual bool? NextDoClose => null;

        public virtual string NextButtonText { get; set; }

        protected internal virtual void Initialize()
        {
        }

        protected internal virtual void Save()
        {
        }

        /// <summary>
        /// Sets func to work that Next runs in the background while msg is shown; the wizard goes on
        /// only when func returns true.
        /// </summary>
        protected internal virtual void NextBackgroundOperation(ref Func<bool> func, ref string msg)
        {
        }
    }
}
