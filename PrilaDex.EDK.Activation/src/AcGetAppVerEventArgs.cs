using System;
using Interop.SydaVia;

namespace PrilaDex.EDK.Activation
{
    /// <summary>
    /// Argumenty events ActivationGetAppVer z klasy SDMObject.
    /// </summary>
    class AcGetAppVerEventArgs : EventArgs
    {
        /// <summary>
        /// Stays null until a handler assigns it, so the raiser reads whatever value the last
        /// handler set.
        /// </summary>
        private string appVer;

        /// <summary>
        /// Numer wersji aplikacji.
        /// </summary>
        public string AppVer
        {
            get { return appVer; }
            set { appVer = value; }
        }

    }
}
