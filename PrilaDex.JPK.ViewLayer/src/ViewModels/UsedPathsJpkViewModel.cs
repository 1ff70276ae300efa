/*
 * Exposes the inherited archival path list as a bindable property for the used-paths screen. Reads
 * and writes go straight to the base field loaded at construction, so the base Save writes a
 * replaced list back together with the other settings.
 */
using PrilaDex.JPK.ApplicationLayer.Domain;
using PrilaDex.JPK.ApplicationLayer.Interface;
using System.Collections.Generic;
using System.Windows;

namespace PrilaDex.JPK.ViewLayer.ViewModels
{
    /// <summary>
    /// Exposes the inherited archival path list for the used-paths screen.
    /// </summary>
    public class UsedPathsJpkViewModel : BaseSettingsViewModel
    {
        private bool buttonsVisibility;

        public UsedPathsJpkViewModel(IJpkSettingsService jpkSettingsService) : base(jpkSettingsService)
        {
        }

        #region Public Properties

        /// <summary>
        /// ogóle adresów używanych do wysyłki
        /// </summary>
        public List<ArchivalPath> UsedPathsList
        {
            get
            {
                return this.documentsPathsArchivalList;
            }
            set
            {
                // This is a reference comparison: assigning the same list instance, or editing the
                // list in place, raises no notification.
                if (value != documentsPathsArchivalList)
                {
                    documentsPathsArchivalList = value;
                    OnPropertyChanged("UsedPathsList");
                }
            }
        }

        #endregion
        public bool ButtonsVisibility
        {
            get { return buttonsVisibility; }
            set { buttonsVisibility = value; }
        }

        public override bool Validate()
        {
            // Always passing lets the base OK command save without cancelling the dialog.
            return true;
        }
    }
}
