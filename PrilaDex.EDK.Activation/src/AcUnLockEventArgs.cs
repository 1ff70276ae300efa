using System;
using Interop.SydaVia;

namespace PrilaDex.EDK.Activation
{
    /// <summary>
    /// Argumenty events ActivationUnLock z klasy SDMObject.
    /// </summary>
    class AcUnLockEventArgs : EventArgs
    {
        /// <summary>
        /// Defaults to false, so when no handler answers the unlock request the section reads as
        /// still locked.
        /// </summary>
        private bool unLocked;

        /// <summary>
        /// True - sekcja "chroniona" blokady została odblokowana dla pozostałych użytkowników, false - sekcja "chroniona" blokady nie została odblokowana.
        /// </summary>
        public bool UnLocked
        {
            get { return unLocked; }
            set { unLocked = value; }
        }

    }
}
