/*
 * Lets the user pick the certificate store location and store name from two sorted dropdowns.
 * After the base class has loaded the settings, InitCombo fills both dictionaries and preselects
 * the pairs whose values match the loaded storeLocation and storeName. Each selection setter
 * copies the chosen enum back into the base field that Save writes, and it notifies a Certificates
 * property for bindings. Validation accepts any choice.
 */
using PrilaDex.JPK.ApplicationLayer.Interface;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace PrilaDex.JPK.ViewLayer.ViewModels
{
    public class CertificateStoreSettingsViewModel : BaseSettingsViewModel
    {
        #region Private Fields
        /// <summary>
        /// The selected pairs mirror the base fields. Their setters compare them by display
        /// caption, not by enum value.
        /// </summary>
        private KeyValuePair<string, StoreLocation> selectedStoreLocation;
        private KeyValuePair<string, StoreName> selectedStoreName;
        #endregion

        #region Public Properties
        /// <summary>
        /// Słownik z dostępnymi lokalizacjami magazynu certyfikatów.
        /// </summary>
        public SortedDictionary<string, StoreLocation> StoreLocations { get; set; }


        /// <summary>
        /// Słownik z dostępnymi magazynami certyfikatów.
        /// </summary>
        public SortedDictionary<string, StoreName> StoreNames { get; set; }

        /// <summary>
        /// Wybrana lokalizacja magazynu certyfikatów.
        /// </summary>
        public KeyValuePair<string, StoreLocation> SelectedStoreLocation
        {
            get
            {
                return selectedStoreLocation;
            }
            set
            {
                // Each caption maps to one value, so a changed key means a changed location.
                if (selectedStoreLocation.Key != value.Key)
                {
                    selectedStoreLocation = value;
                    storeLocation = value.Value;
                    OnPropertyChanged("SelectedStoreLocation");
                    OnPropertyChanged("Certificates");
                }
            }
        }



        /// <summary>
        /// Wybrany magazyn certyfikatów.
        /// </summary>
        public KeyValuePair<string, StoreName> SelectedStoreName
        {
            get
            {
                return selectedStoreName;
            }
            set
            {
                if (selectedStoreName.Key != value.Key)
                {
                    selectedStoreName = value;
                    storeName = value.Value;
                    OnPropertyChanged("SelectedStoreName");
                    OnPropertyChanged("Certificates");
                }
            }
        }
        #endregion

        public CertificateStoreSettingsViewModel(IJpkSettingsService jpkSettingsService) : base(jpkSettingsService)
        {
            InitCombo();
        }

        #region Private
        /// <summary>
        /// Inicjalizuje listę dostępnych lokalizacji i magazynów certyfikatów
        /// </summary>
        private void InitCombo()
        {
            // SortedDictionary keeps the captions in alphabetical order, and that is the order in
            // which the dropdowns list them.
            StoreLocations = new SortedDictionary<string, StoreLocation>();
            StoreNames = new SortedDictionary<string, StoreName>();

            StoreLocations["Użytkownika"] = StoreLocation.CurrentUser;
            StoreLocations["Lokalny komputer"] = StoreLocation.LocalMachine;

            // Assigned to the field directly, so no notification is raised and storeLocation stays
            // as loaded. If no value matches, the pair is the default one with a null key.
            selectedStoreLocation = StoreLocations.FirstOrDefault(x => x.Value == storeLocation);

            StoreNames["Inne osoby"] = StoreName.AddressBook;
            StoreNames["Zaufane główne urzędy certyfikacji"] = StoreName.AuthRoot;
            StoreNames["Zaufane pośrednie urzędy certyfikacji"] = StoreName.CertificateAuthority;
            StoreNames["Osobiste"] = StoreName.My;
            StoreNames["Zaufane urzędy certyfikacji"] = StoreName.Root;
            StoreNames["Osoby zaufane"] = StoreName.TrustedPeople;
            StoreNames["Wystawcy zaufani"] = StoreName.TrustedPublisher;

            // Goes through the setter. The field starts with a null key, so a match is stored and
            // storeName is rewritten with the same value. With no match, the default pair also has
            // a null key and nothing changes.
            SelectedStoreName = StoreNames.FirstOrDefault(x => x.Value == storeName);
        }

        #endregion


        /// <summary>
        /// Sprawdza, czy ustawienia są poprawne
        /// </summary>
        /// <returns>True, jeżeli wszystkie kontrolki passują walidację</returns>
        public override bool Validate()
        {
            return true;
        }
    }
}
