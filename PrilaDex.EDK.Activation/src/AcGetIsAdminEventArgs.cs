using System;
using Interop.SydaVia;

namespace PrilaDex.EDK.Activation
{
    /// <summary>
    ///  Argumenty events ActivationGetIsAdmin z klasy SDMObject.
    /// </summary>
    class AcGetIsAdminEventArgs : EventArgs
    {
        /// <summary>
        /// Defaults to false, so if no handler sets it the raiser gets a non-administrator answer.
        /// </summary>
        private bool isAdmin;
        
        /// <summary>
        /// Indentyfikanor administratora.
        /// </summary>
        public bool IsAdmin
        {
            get { return isAdmin; }
            set { isAdmin = value; }
        }

    }
}
