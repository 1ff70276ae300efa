/*
 * Offers the JPK transmission type (cyclic or on demand) as a dictionary of enum values mapped to
 * captions. The constructor runs after the base has loaded the settings and selects the entry
 * matching the loaded controlType. The setter writes the choice back into the base field that Save
 * persists. Through IDataErrorInfo, a missing choice is reported only while showErrors is true.
 */
using PrilaDex.JPK.ApplicationLayer.Domain;
using PrilaDex.JPK.ApplicationLayer.Interface;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace PrilaDex.JPK.ViewLayer.ViewModels
{
    public class ControlTypeSettingsViewModel : BaseSettingsViewModel, IDataErrorInfo
    {
        #region Private Constants
        /// <summary>
        /// Gates the indexer: while it is false, every lookup returns null.
        /// </summary>
        private bool showErrors;
        #endregion

        #region Public Properties

        /// <summary>
        /// Słownik z dostępnymi typami wysyłek JPK
        /// </summary>
        public Dictionary<ControlType, string> ControlTypes { get; set; }

        /// <summary>
        /// Wybrany typ wysyłki
        /// </summary>
        public KeyValuePair<ControlType, string> SelectedControlType
        {
            get
            {
                return selectedControlType;
            }
            set
            {
                // Only a change of enum key updates controlType and notifies the binding.
                if (selectedControlType.Key != value.Key)
                {
                    selectedControlType = value;
                    controlType = selectedControlType.Key;
                    OnPropertyChanged("SelectedControlType");
                }
            }
        }

        private KeyValuePair<ControlType, string> selectedControlType;
        #endregion

        public ControlTypeSettingsViewModel(IJpkSettingsService jpkSettingsService) : base(jpkSettingsService)
        {
            ControlTypes = new Dictionary<ControlType, string>();
            ControlTypes.Add(ControlType.CyclicJpkTransmission, "Cykliczne przesyłanie dokumentów");
            ControlTypes.Add(ControlType.OnRequestJpkTransmission, "Przesyłanie na żądanie w ramach kontroli");
            // If the loaded value matches neither entry, FirstOrDefault returns a default pair
            // whose key equals the field's own default key. The setter then changes nothing and
            // the selection stays empty.
            SelectedControlType = ControlTypes.Where(x => x.Key == controlType).FirstOrDefault();
        }

        #region Public Methods

        /// <summary>
        /// Sprawdza, czy ustawienia są poprawne
        /// </summary>
        /// <returns>True, jeżeli wszystkie kontrolki passują walidację</returns>
        public override bool Validate()
        {
            return true;
        }

        #endregion
        #region IDataErrorInfo
        public string Error { get { return null; } } //W implementacji zawsze zwraca null

        public string this[string columnName]
        {
            get
            {
                if (showErrors)
                {
                    if (columnName == "SelectedControlType")
                    {
                        // ControlTypeUndefined is the only case reported; either listed type
                        // passes.
                        if (selectedControlType.Key == ControlType.ControlTypeUndefined) { return "Ustaw typ wysyłki"; }

                         return null;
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
