using System;
using Interop.SydaVia;

namespace PrilaDex.EDK.Activation
{
    /// <summary>
    /// Argumenty events ActivationGetOwnerFirmName z klasy SDMObject.
    /// </summary>
    class AcGetOwnerFirmNameEventArgs : EventArgs
    {
        /// <summary>
        /// Stays null until a handler assigns it, so the raiser reads only what the last handler
        /// wrote here.
        /// </summary>
        private string ownerFirmName;

        /// <summary>
        /// Nazwa firmy z licencii użytkownika.
        /// </summary>
        public string OwnerFirmName
        {
            get { return ownerFirmName; }
            set { ownerFirmName = value; }
        }

    }
}
