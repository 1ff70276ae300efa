/*
 * Exposes a signing X509 certificate and whether one is set.
 */
using System.Security.Cryptography.X509Certificates;

namespace PrilaDex.EDK.Definition
{
    public interface ICert
    {
        X509Certificate2 X509Certificat { get; }

        bool IsProperlySet { get; }
    }
}
