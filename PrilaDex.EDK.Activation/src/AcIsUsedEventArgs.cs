using System;
using Interop.SydaVia;

namespace PrilaDex.EDK.Activation
{
    /// <summary>
    /// Argumenty events ActivationIsUsed z klasy SDMObject.
    /// </summary>
    class AcIsUsedEventArgs : EventArgs
    {
        /// <summary>
        /// Defaults to false, so when no handler answers the lock reads as not in use.
        /// </summary>
        private bool isUsed;

        /// <summary>
        /// True - blokada jest aktualnie używana, false - blokada nie jest używana.
        /// </summary>
        public bool IsUsed
        {
            get { return isUsed; }
            set { isUsed = value; }
        }

    }
}
