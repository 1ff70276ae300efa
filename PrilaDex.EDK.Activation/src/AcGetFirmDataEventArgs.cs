using System;
using Interop.SydaVia;

namespace PrilaDex.EDK.Activation
{
    /// <summary>
    /// Argumenty events ActivationGetFirmData z klasy SDMObject.
    /// </summary>
    class AcGetFirmDataEventArgs : EventArgs
    {
        /// <summary>
        /// These fields are public as well as wrapped by properties, so a handler may write either
        /// way and both hold the same value.
        /// </summary>
        public string firmName;
        public string firmNip;
        
        /// <summary>
        /// Nazwa firmy.
        /// </summary>
        public string FirmName
        {
            get { return firmName; }
            set { firmName = value; }
        }
        
        /// <summary>
        /// Nip firmy.
        /// </summary>
        public string FirmNIP
        {
            get { return firmNip; }
            set { firmNip = value; }
        }
    }
}
