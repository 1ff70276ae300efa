/*
 * Hands a company name and tax number from the component to SetFirmData subscribers. Both values
 * are fixed in the constructor and exposed read-only, so a handler can read them but cannot send
 * changed values back through this object.
 */
using System;

namespace PrilaDex.EDK.Activation
{
    /// <summary>
    /// Dostarcza dane do zdarzenia wywoływanego podczas zapisywania danych firmy.
    /// </summary>
    public class SetFirmDataEventArgs : EventArgs
    {
        private string firmName;
        private string firmNip;
        
        /// <summary>
        /// Tworzy nowe wystąpienie klasy.
        /// </summary>
        /// <param name="firmName">Nazwa firmy.</param>
        /// <param name="firmNip">Numer NIP firmy</param>
        public SetFirmDataEventArgs(string firmName, string firmNip)
        {
            // Stored as given, so a null from the component stays null for the handler.
            this.firmName = firmName;
            this.firmNip = firmNip;
        }
        /// <summary>
        /// Nazwa firmy.
        /// </summary>
        public string FirmName
        {
            get { return firmName; }
        }
        /// <summary>
        /// Numer NIP firmy.
        /// </summary>
        public string FirmNIP
        {
            get { return firmNip; }
        }
    }
}
