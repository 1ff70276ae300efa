using System;

namespace PrilaDex.EDK.Activation
{
    /// <summary>
    /// Dostarcza dane do zdarzenia wymuszającego zakończenie działania aplikacji.
    /// </summary>
    public class ForceCloseEventArgs : EventArgs
    {
        private int error;
        private string message;

        /// <summary>
        /// Tworzy nowe wystąpienie klasy.
        /// </summary>
        /// <param name="error">Kod błędu.</param>
        /// <param name="message">Opis błędu.</param>
        public ForceCloseEventArgs(int error, string message)
        {
            this.error = error;
            this.message = message;
        }
        /// <summary>
        /// Kod błędu.
        /// </summary>
        public int Error
        {
            get { return error; }
        }
        /// <summary>
        /// Opis błędu.
        /// </summary>
        public string Message
        {
            get { return message; }
        }
    }
}
