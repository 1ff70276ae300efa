using System;
using Interop.SydaVia;

namespace PrilaDex.EDK.Activation
{
    /// <summary>
    /// Argumenty events ActivationSetFirmData z klasy SDMObject.
    /// </summary>
    class AcSetFirmDataEventArgs : EventArgs
    {
        private string firmName;
        private string firmNip;

        /// <summary>
        /// The values are fixed at construction and the properties have no setters, so handlers
        /// receive the firm data but cannot change it.
        /// </summary>
        public AcSetFirmDataEventArgs(string firmName, string firmNip)
        {
            this.firmName = firmName;
            this.firmNip = firmNip;
        }

       /// <summary>
       ///  Nazwa firmy.
       /// </summary>
        public string FirmName
        {
            get { return firmName; }
        }
        
        /// <summary>
        /// Nip firmy.
        /// </summary>
        public string FirmNIP
        {
            get { return firmNip; }
        }
    }
}
