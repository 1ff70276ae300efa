using System;
using Interop.SydaVia;

namespace PrilaDex.EDK.Activation
{
    /// <summary>
    /// Argumenty events ActivationGetBlob z klasy SDMObject.
    /// </summary>
    class AcGetBlobEventArgs : EventArgs
    {
        private byte[] blob;
        /// <summary>
        /// Size is stored apart from the array, so a handler should set both; nothing here checks
        /// Size against Blob.Length.
        /// </summary>
        private int size;

        /// <summary>
        /// Bajt z zakodowaną nazwą firmy.
        /// </summary>
        public byte[] Blob
        {
            get { return blob; }
            set { blob = value; }
        }

        /// <summary>
        /// Rozmiar bajta.
        /// </summary>
        public int Size
        {
            get { return size; }
            set { size = value; }
        }
    }
}
