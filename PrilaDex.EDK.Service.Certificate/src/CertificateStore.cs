/*
 * Static entry point that asks eCertificatStore for a user-chosen certificate. It returns that
 * call's result and records any exception in the result instead of throwing.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using PrilaDex.EDK.Crypto;
using PrilaDex.EDK.Definition;

namespace PrilaDex.EDK.Service.Certificate
{
    public static class CertificateStore
    {
        /// <summary>
        /// Pobranie certyfikatu wybranego przez użytkownika
        /// </summary>
        /// <param name="cert"></param>
        /// <returns></returns>
        public static PrilaDex.EDK.Definition.IResult GetCertificate(
             out PrilaDex.EDK.Definition.ICert cert)
        {
            // Assigned before the try block so the out parameter is set even when an exception
            // occurs.
            cert = null;
            PrilaDex.EDK.Definition.IResult result = new SResult();
            try
            {
                eCertificatStore worker = new eCertificatStore();
                result = worker.GetCert(out cert);
                if (result.Error)
                {
                    return result;
                }
            }
            catch (System.Exception e)
            {
                // If GetCert threw, result is still the fresh SResult, so the exception is
                // recorded there.
                result.Add(e);
            }
            return result;
        }
    }
}
