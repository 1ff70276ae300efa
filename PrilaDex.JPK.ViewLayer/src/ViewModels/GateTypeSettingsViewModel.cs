/*
 * Offers the choice of submission gateway (the official Ministry of Finance gateway or a test
 * gateway) as a dictionary of enum values mapped to captions. The constructor runs after the base
 * has loaded the settings and selects the entry matching the loaded gateType. The setter writes
 * the choice back into the base field that Save persists. An undefined gateway is reported through
 * IDataErrorInfo only while showErrors is true.
 */
using PrilaDex.JPK.ApplicationLayer.Domain;
using PrilaDex.JPK.ApplicationLayer.Interface;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace PrilaDex.JPK.ViewLayer.ViewModels
{
    public class GateTypeSettingsViewModel : BaseSettingsViewModel, IDataErrorInfo
    {
        #region Private Constants
        /// <summary>
        /// Gates the indexer: while it is false, every lookup returns null.
        /// </summary>
        private bool showErrors;
        #endregion
        #region Public Properties
        /// <summary>
        /// Słownik z dostępnymi typami bramek
        /// </summary>
        public Dictionary<GateType, string> GateTypes { get; set; }

        /// <summary>
        /// Wybrany typ bramki
        /// </summary>
        public KeyValuePair<GateType, string> SelectedGateType
        {
            get
            {
                return selectedGateType;
            }
            set
            {
                // Only a change of enum key updates gateType and raises the notification.
                if (selectedGateType.Key != value.Key)
                {
                    selectedGateType = value;
                    gateType = selectedGateType.Key;
                    OnPropertyChanged("SelectedGateType");
                }
            }
        }

        private KeyValuePair<GateType, string> selectedGateType;
        #endregion
        public GateTypeSettingsViewModel(IJpkSettingsService jpkSettingsService) : base(jpkSettingsService)
        {
            GateTypes = new Dictionary<GateType, string>();
            GateTypes.Add(GateType.GateOfficialJpk, "Bramka Ministerstwa Finansów");
            GateTypes.Add(GateType.GateTest, "Bramka testowa");
            // A loaded value outside the two entries yields a default pair whose key equals the
            // field's default key, so the setter leaves the selection untouched.
            SelectedGateType = GateTypes.Where(x => x.Key == gateType).FirstOrDefault();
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
                    if (columnName == "SelectedGateType")
                    {
                        // Reads through the property, which returns the same field; GateUndefined
                        // is the only case flagged.
                        if (SelectedGateType.Key == GateType.GateUndefined) { return "Ustaw bramkę"; }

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
