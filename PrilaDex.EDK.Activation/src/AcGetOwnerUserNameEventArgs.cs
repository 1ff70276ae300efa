using System;
using Interop.SydaVia;

namespace PrilaDex.EDK.Activation
{
    /// <summary>
    /// Argumenty events ActivationGetOwnerUserName z klasy SDMObject.
    /// </summary>
    class AcGetOwnerUserNameEventArgs : EventArgs
    {
        /// <summary>
        /// Stays null until a handler assigns it, so the raiser reads only what the last handler
        /// wrote here.
        /// </summary>
        private string ownerUserName;
        
        /// <summary>
        /// Nazwa uzytkownika z licencji.
        /// </summary>
        public string OwnerUserName
        {
            get { return ownerUserName; }
            set { ownerUserName = value; }
        }

    }
}
