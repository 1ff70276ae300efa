using System;
using Interop.SydaVia;

namespace PrilaDex.EDK.Activation
{
    /// <summary>
    /// Argumenty events ActivationLock z klasy SDMObject.
    /// </summary>
    class AcLockEventArgs : EventArgs
    {
        /// <summary>
        /// Defaults to false, so when no handler answers the lock request the section reads as not
        /// locked.
        /// </summary>
        private bool locked;

        /// <summary>
        /// True - sekcja "chroniona" blokady jest zablokowana dla pozostałych użytkowników, false - sekcja "chroniona" blokady nie jest zablokowana.
        /// </summary>
        public bool Locked
        {
            get { return locked; }
            set { locked = value; }
        }

    }
}
