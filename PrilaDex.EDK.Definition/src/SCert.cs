using System.Security.Cryptography.X509Certificates;

namespace PrilaDex.EDK.Definition
{
    /// <summary> User signing Certificate (wrapper over X509Certificate2)</summary>
    public class SCert : ICert
    {
        // Certyfikat
        private X509Certificate2 m_cert;
        private bool _ok;

        /// <summary> Default constructor </summary>
        public SCert()
        {
            // The default constructor stores an empty certificate but marks it as not properly
            // set.
            X509Certificat = new X509Certificate2();
            _ok = false;
        }

        /// <summary> Konstruktor SCert</summary>
        /// <param name="cert">Certyfikat klienta</param>
        public SCert(X509Certificate2 cert)
        {
            // The setter sets IsProperlySet to true for any non-null certificate.
            X509Certificat = cert;
        }

        ///<summary> Gettery i setery</summary>
        public X509Certificate2 X509Certificat
        {
            get { return m_cert; }
            set
            {
                m_cert = value;
                // IsProperlySet only tracks whether a certificate is present, not whether it is
                // valid.
                _ok = (m_cert != null);
            }
        }

        public bool IsProperlySet
        {
            get { return _ok; }
        }
    }
}
