/*
 * Lets a GetIsAdmin subscriber answer the component's administrator query. LocalSecur reads
 * IsAdmin after the handlers run and hands it back to the component.
 */
using System;

namespace PrilaDex.EDK.Activation
{
    /// <summary>
    /// Dostarcza dane do zdarzenia wywoływanego próbie uzyskania dostępu do uprawnień administratora.
    /// </summary>
    public class GetIsAdminEventArgs : EventArgs
    {
        /// <summary>
        /// Defaults to false, so a subscriber that never sets it tells the component the user is
        /// not an administrator.
        /// </summary>
        private bool isAdmin;

        /// <summary>
        /// Zawiera wartość true, gdy uzytkownik posiada uprawnienia administratora, w przeciwnym wypadku
        /// jet to wartość false. Domyślna wartość to false.
        /// </summary>
        public bool IsAdmin
        {
            get { return isAdmin; }
            set { isAdmin = value; }
        }
    }
}
