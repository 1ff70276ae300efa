using System;

namespace PrilaDex.EDK.Crypto
{
    /// <summary>
    /// An X.509 certificate stored on a token: its DER encoding and the Id that links it to its
    /// key pair.
    /// </summary>
    public class CertificateX509 : Storage
    {
        /// <summary>
        /// Gets the DER-encoded certificate.
        /// </summary>
        public byte[] Value
        {
            get { return GetAttributeValue<byte[]>(typeof(ValueAttribute), null); }
        }

        /// <summary>
        /// Gets the certificate identifier, equal to the Id of its keys.
        /// </summary>
        public byte[] Id
        {
            get { return GetAttributeValue<byte[]>(typeof(IdAttribute), new byte[0]); }
        }

        public CertificateX509(uint certificateHandle, IObjectAttribute[] attributes)
            : base(certificateHandle, attributes)
        {
        }
    }
}
