/*
 * A dialog view model for creating or editing a file-record filter whose RecordFrom and RecordTo
 * records hold the lower and upper bounds. Open date bounds are stored as DateTime.MinValue or
 * MaxValue and shown through unchecked checkboxes. Enum choices are shown as description strings
 * and stored as numeric codes. The constructor either loads an existing filter or builds a new one
 * with current-time bounds. Apply and Save write the selections back through
 * PrepareFilterAndReturnIfSuccess, record the filter as Repository.Last and close the window,
 * while Cancel restores the loaded dates and clears RecordFilter.
 */
#region Using Directives

using PrilaDex.PWF.Defs;
using PrilaDex.PWF.UI.Converters;
using PrilaDex.SDrive.Defs;

using System;
using System.Collections.Generic;
using System.Linq;

using DevExpress.Mvvm;
using DevExpress.Mvvm.POCO;

#endregion Using Directives

namespace PrilaDex.PWF.UI.ViewModels
{
    public class FileListImportFilterViewModel
    {
        #region Properties

        private ISdFileFiltersRepository Repository { get; set; }

        /// <summary>
        /// Assigned only by LoadFilter, so Cancel on a new filter has no dates to put back.
        /// </summary>
        private Action restoreLoadedDates;

        /// <summary>
        /// Description lists for the combo boxes, built on each read; only CardIndexStates is
        /// sorted alphabetically, the rest keep the order Enum.GetValues returns.
        /// </summary>
        public virtual IEnumerable<string> DocumentKinds => GetEnumDescriptions<DocumentKind>();

        public virtual IEnumerable<string> AcquireStates => GetEnumDescriptions<AcquireState>();

        public virtual IEnumerable<string> CardIndexStates => GetEnumDescriptions<CardIndexState>().OrderBy(d => d);

        public virtual IEnumerable<string> DocumentStates => GetEnumDescriptions<DocumentState>();

        /// <summary>
        /// Each value is parsed back from its own name into a boxed Enum so the GetDesctiption
        /// extension can be called on it; the result has one entry per enum value.
        /// </summary>
        private List<string> GetEnumDescriptions<T>()
        {
            List<string> desctiptions = new List<string>();
            foreach (object val in Enum.GetValues(typeof(T)))
            {
                Enum value = Enum.Parse(typeof(T), val.ToString()) as Enum;
                desctiptions.Add(value.GetDesctiption());
            }
            return desctiptions;
        }

        public virtual string SelectedDocKind { get; set; }

        public virtual string SelectedDocStatus { get; set; }

        public virtual string SelectedAcquireState { get; set; }

        public virtual string SelectedCardIndexState { get; set; }

        /// <summary>
        /// A true flag keeps the picked date as a bound; false makes
        /// PrepareFilterAndReturnIfSuccess overwrite it with MinValue (lower bounds) or MaxValue
        /// (upper bounds).
        /// </summary>
        public virtual bool FileDateFromChecked { get; set; }

        public virtual bool FileDateToChecked { get; set; }

        public virtual bool DocDateFromChecked { get; set; }

        public virtual bool DocDateToChecked { get; set; }

        /// <summary>
        /// Item1 is the visibility flag and Item2 the message; Save sets it when the name is
        /// missing and clears it on success.
        /// </summary>
        public virtual Tuple<bool, string> ErrorLabel { get; set; }

        /// <summary>
        /// True only for a new filter; LoadFilter turns it off so an existing filter keeps its
        /// name.
        /// </summary>
        public bool FilterNameChangingEnabled { get; set; }

        /// <summary>
        /// Resolved from the DevExpress service container on each access; Apply, Save and Cancel
        /// all close the dialog through it.
        /// </summary>
        private ICurrentWindowService CurrentWindowService => this.GetService<ICurrentWindowService>();

        #endregion Properties

        #region Methods

        #region Public Methods

        /// <summary>
        /// Edited in place and set to null by Cancel.
        /// </summary>
        public virtual SDFileRecordFilter RecordFilter { get; set; }

        /// <summary>
        /// Set to true only by Apply and Save, so after the dialog closes a false value means it
        /// was cancelled.
        /// </summary>
        public virtual bool IsFilterApplied { get; set; }

        public virtual string HeaderText { get; set; }

        public virtual bool IsSaveBtnVisible { get; set; }

        public virtual bool TextUnderlineAndToolTipEnabled { get; set; }

        /// <summary>
        /// Leaves every property at its default, including a null Repository and RecordFilter.
        /// </summary>
        public FileListImportFilterViewModel()
        {
        }

        public FileListImportFilterViewModel(ISdFileFiltersRepository repo, SDFileRecordFilter filter2Load = null, bool isSaveMode = true)
        {
            Repository = repo;
            RecordFilter = new SDFileRecordFilter();
            if (filter2Load != null)
            {
                LoadFilter(filter2Load);
            }
            else
            {
                // A new filter starts with both bounds at the current time and all four checkboxes
                // on, so by default it spans from now to now.
                RecordFilter.RecordFrom = new SDFileRecordUI((SDFileRecordUI)null) { DocumentDate = DateTime.Now, FileCreationDate = DateTime.Now };
                RecordFilter.RecordTo = new SDFileRecordUI((SDFileRecordUI)null) { DocumentDate = DateTime.Now, FileCreationDate = DateTime.Now };
                DocDateFromChecked = DocDateToChecked = FileDateToChecked = FileDateFromChecked = true;
                SelectedDocKind = null;
                SelectedDocStatus = null;
                SelectedAcquireState = null;
                SelectedCardIndexState = null;
                FilterNameChangingEnabled = true;
                HeaderText = "NOWY FILTR";
            }
            // Both the save button and the underline/tooltip behaviour follow the same mode flag.
            IsSaveBtnVisible = isSaveMode;
            TextUnderlineAndToolTipEnabled = isSaveMode;
        }

        /// <summary>
        /// Unlike Save, no name is required and the filter is not written with SaveFilter; it only
        /// becomes Repository.Last.
        /// </summary>
        public void Apply()
        {
            PrepareFilterAndReturnIfSuccess(false);
            Repository.Last = RecordFilter;
            IsFilterApplied = true;
            CurrentWindowService.Close();
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// RecordFilter refers to the caller's object, so the date substitutions below change that
        /// object. The four original dates are captured first so Cancel can write them back.
        /// </summary>
        private void LoadFilter(SDFileRecordFilter filter)
        {
            RecordFilter = filter;
            var docFrom = filter.RecordFrom.DocumentDate;
            var docTo = filter.RecordTo.DocumentDate;
            var fileFrom = filter.RecordFrom.FileCreationDate;
            var fileTo = filter.RecordTo.FileCreationDate;
            restoreLoadedDates = () =>
            {
                filter.RecordFrom.DocumentDate = docFrom;
                filter.RecordTo.DocumentDate = docTo;
                filter.RecordFrom.FileCreationDate = fileFrom;
                filter.RecordTo.FileCreationDate = fileTo;
            };
            // MinValue means no lower bound: the checkbox stays false and the picker gets the
            // current time. For example, a loaded MinValue document date shows today unchecked,
            // and it becomes MinValue again on Apply or Save if still unchecked.
            if (!RecordFilter.RecordFrom.DocumentDate.Equals(DateTime.MinValue))
            {
                DocDateFromChecked = true;
            }
            else
            {
                RecordFilter.RecordFrom.DocumentDate = DateTime.Now;
            }
            if (!RecordFilter.RecordTo.DocumentDate.Equals(DateTime.MaxValue))
            {
                DocDateToChecked = true;
            }
            else
            {
                RecordFilter.RecordTo.DocumentDate = DateTime.Now;
            }
            if (!RecordFilter.RecordFrom.FileCreationDate.Equals(DateTime.MinValue))
            {
                FileDateFromChecked = true;
            }
            else
            {
                RecordFilter.RecordFrom.FileCreationDate = DateTime.Now;
            }
            if (!RecordFilter.RecordTo.FileCreationDate.Equals(DateTime.MaxValue))
            {
                FileDateToChecked = true;
            }
            else
            {
                RecordFilter.RecordTo.FileCreationDate = DateTime.Now;
            }
            // A code of 0 means no selection for kind, state and acquire state. For the card index
            // the "no selection" code is CardIndexState.None compared as an int.
            SelectedDocKind = RecordFilter.CommonDocumentKind == 0 ? null : EnumConverter.GetDescriptionFromInt<DocumentKind>(RecordFilter.CommonDocumentKind);
            SelectedDocStatus = RecordFilter.CommonState == 0 ? null : EnumConverter.GetDescriptionFromInt<DocumentState>(RecordFilter.CommonState);
            SelectedCardIndexState = RecordFilter.CommonCardIndex == (int)CardIndexState.None ? null : EnumConverter.GetDescriptionFromInt<CardIndexState>(RecordFilter.CommonCardIndex);
            SelectedAcquireState = RecordFilter.CommonAcquireState == 0 ? null : EnumConverter.GetDescriptionFromInt<AcquireState>((short)RecordFilter.CommonAcquireState);
            // The filter is edited, not created, so its name is locked.
            FilterNameChangingEnabled = false;
            HeaderText = "EDYTUJ FILTR";
        }

        public void Save()
        {
            // Only an empty name makes the preparation fail, and in that case nothing on the
            // filter has been changed yet.
            if (!PrepareFilterAndReturnIfSuccess(true))
            {
                ErrorLabel = Tuple.Create(true, "Podaj nazwę filtra!");
                return;
            }
            ErrorLabel = null;
            // Persisted first, then remembered as the last used filter.
            Repository.SaveFilter(RecordFilter);
            Repository.Last = RecordFilter;
            IsFilterApplied = true;
            CurrentWindowService.Close();
        }

        private bool PrepareFilterAndReturnIfSuccess(bool IsSaveMode)
        {
            // The name is checked only in save mode and before any field is written, so a rejected
            // save leaves the filter untouched.
            if (IsSaveMode && RecordFilter.Name.Equals(string.Empty)) return false;

            // Selections are written to RecordFrom only; a null selection becomes 0 or the enum's
            // None value.
            RecordFilter.RecordFrom.DocumentKind = SelectedDocKind == null ? (short)0 : (short)EnumConverter.GetValueFromDescription<DocumentKind>(SelectedDocKind);
            RecordFilter.RecordFrom.State = SelectedDocStatus == null ? (short)0 : (short)EnumConverter.GetValueFromDescription<DocumentState>(SelectedDocStatus);
            RecordFilter.RecordFrom.AcquireState = SelectedAcquireState == null ? AcquireState.None : EnumConverter.GetValueFromDescription<AcquireState>(SelectedAcquireState);
            RecordFilter.RecordFrom.CardIndexState = SelectedCardIndexState == null ? CardIndexState.None : (CardIndexState)EnumConverter.GetValueFromDescription<CardIndexState>(SelectedCardIndexState);
            // This reverses LoadFilter's handling. For example, with DocDateToChecked false,
            // RecordTo.DocumentDate becomes MaxValue, and a later LoadFilter reads that back as an
            // unchecked bound. Checked bounds keep the picker's date.
            if (!DocDateFromChecked)
            {
                RecordFilter.RecordFrom.DocumentDate = DateTime.MinValue;
            }
            if (!DocDateToChecked)
            {
                RecordFilter.RecordTo.DocumentDate = DateTime.MaxValue;
            }
            if (!FileDateFromChecked)
            {
                RecordFilter.RecordFrom.FileCreationDate = DateTime.MinValue;
            }
            if (!FileDateToChecked)
            {
                RecordFilter.RecordTo.FileCreationDate = DateTime.MaxValue;
            }
            return true;
        }

        /// <summary>
        /// Dates that LoadFilter replaced with the current time are put back on the caller's
        /// filter, and RecordFilter is set to null to show that nothing was chosen.
        /// </summary>
        public void Cancel()
        {
            restoreLoadedDates?.Invoke();
            RecordFilter = null;
            CurrentWindowService.Close();
        }

        #endregion Private Methods

        #endregion Methods
    }
}
