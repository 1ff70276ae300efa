/*
 * Carries a company name and tax number back from a subscriber of LocalSecur.GetFirmData.
 * LocalSecur creates an empty instance, raises the event, then copies both properties into the
 * component's own event arguments.
 */
using System;

namespace PrilaDex.EDK.Activation
{
    /// <summary>
    /// Dostarcza dane do zdarzenia wywoływanego podczas odczytywania danych firmy.
    /// </summary>
    public class GetFirmDataEventArgs : EventArgs
    {
        /// <summary>
        /// Both fields stay null unless a handler sets them, and LocalSecur then passes that null
        /// on to the component.
        /// </summary>
        private string firmName;
        private string firmNip;

        /// <summary>
        /// Zawiera nazwę firmy.
        /// </summary>
        public string FirmName
        {
            get { return firmName; }
            set { firmName = value; }
        }
        /// <summary>
        /// Zawiera numer NIP firmy.
        /// </summary>
        public string FirmNIP
        {
            get { return firmNip; }
            set { firmNip = value; }
        }
    }
}
