/*
 * Lets a GetSerialInfo subscriber supply the extra text shown with the serial number. LocalSecur
 * copies SerialInfo back to the component, even when it is null, and uses its own text only when
 * nobody subscribes.
 */
using System;

namespace PrilaDex.EDK.Activation
{
    /// <summary>
    /// Dostarcza dane do zdarzenia wywoływanego podczas pobierania dodatkowych informacji o wersji.
    /// </summary>
    public class GetSerialInfoEventArgs : EventArgs
    {
        private string serialInfo;

        /// <summary>
        /// Zawiera informacje dodatkowe do numeru seryjnego np. "Serwis" , "Pilot" itd.
        /// </summary>
        public string SerialInfo
        {
            get { return serialInfo; }
            set { serialInfo = value; }
        }
    }
}
