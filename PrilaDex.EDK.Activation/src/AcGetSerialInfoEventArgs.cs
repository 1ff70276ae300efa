using System;
using Interop.SydaVia;

namespace PrilaDex.EDK.Activation
{
    /// <summary>
    ///  Argumenty events ActivationGetSerialInfo z klasy SDMObject.
    /// </summary>
    class AcGetSerialInfoEventArgs : EventArgs
    {
        /// <summary>
        /// Stays null until a handler assigns it, so the raiser reads only what the last handler
        /// wrote here.
        /// </summary>
        private string serialInfo;
        
        /// <summary>
        /// Numer seryjny z licencji.
        /// </summary>
        public string SerialInfo
        {
            get { return serialInfo; }
            set { serialInfo = value; }
        }

    }
}
