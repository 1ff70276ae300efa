using System;
using Interop.SydaVia;

namespace PrilaDex.EDK.Activation
{
    /// <summary>
    /// Argumenty events ActivationGetAppFamily z klasy SDMObject.
    /// </summary>
    class AcGetAppFamilyEventArgs : EventArgs
    {
        /// <summary>
        /// Defaults to 0 if no handler assigns it; the meaning of each number is not defined here.
        /// </summary>
        private int appFamily;
        
        /// <summary>
        /// Rodzina aplikacji.
        /// </summary>
        public int AppFamily
        {
            get { return appFamily; }
            set { appFamily = value; }
        }

    }
}
