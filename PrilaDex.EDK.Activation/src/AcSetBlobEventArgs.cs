using System;
using Interop.SydaVia;

namespace PrilaDex.EDK.Activation
{
    /// <summary>
    /// Argumenty events ActivationSetBlob z klasy SDMObject.
    /// </summary>
    class AcSetBlobEventArgs : EventArgs
    {
        private byte[] blob;
        private int size;

        /// <summary>
        /// The array reference is stored rather than copied, so later changes to it by the caller
        /// or a handler are seen by every holder.
        /// </summary>
        public AcSetBlobEventArgs(byte[] blob, int size)
        {
            this.blob = blob;
            this.size = size;
        }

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
