using System;
using Interop.SydaVia;

namespace PrilaDex.EDK.Activation
{
    /// <summary>
    /// Argumenty events  z klasy SDMObject.
    /// </summary>
    class GetDocPathEventArgs : EventArgs
    {
        /// <summary>
        /// Stays null until a handler assigns it, so the raiser gets no path without a handler.
        /// </summary>
        private string docPath;

        /// <summary>
        /// Ścieżka do folderu danych programu.
        /// </summary>
        public string DocPath
        {
            get { return docPath; }
            set { docPath = value; }
        }

    }
}
