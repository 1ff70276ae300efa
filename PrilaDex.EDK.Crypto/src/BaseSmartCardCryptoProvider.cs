using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace PrilaDex.EDK.Crypto
{
    /// <summary>
    /// Finds the key container of a card's CSP (CryptoAPI, advapi32) that holds the key of a
    /// certificate on the card, so that the certificate can be registered with it.
    /// </summary>
    internal static class BaseSmartCardCryptoProvider
    {
        private const uint PROV_RSA_FULL = 1;
        private const uint PP_ENUMCONTAINERS = 2;
        private const uint CRYPT_FIRST = 1;
        private const uint CRYPT_VERIFYCONTEXT = 0xF0000000;

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool CryptAcquireContext(out IntPtr hProv, string pszContainer, string pszProvider, uint dwProvType, uint dwFlags);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool CryptGetProvParam(IntPtr hProv, uint dwParam, byte[] pbData, ref uint pdwDataLen, uint dwFlags);

        [DllImport("advapi32.dll")]
        private static extern bool CryptReleaseContext(IntPtr hProv, uint dwFlags);

        /// <summary>
        /// Gets the name of the container of cspName whose signature key is the certificate's
        /// public key, or null when there is none.
        /// </summary>
        public static string GetContainerName(string cspName, X509Certificate2OnSmartCard certificate)
        {
            IntPtr hProv;
            if (!CryptAcquireContext(out hProv, null, cspName, PROV_RSA_FULL, CRYPT_VERIFYCONTEXT))
                return null;
            try
            {
                string publicKey = certificate.PublicKey.Key.ToXmlString(false);
                byte[] name = new byte[1024];
                uint length = (uint)name.Length;
                for (uint flags = CRYPT_FIRST; CryptGetProvParam(hProv, PP_ENUMCONTAINERS, name, ref length, flags); flags = 0, length = (uint)name.Length)
                {
                    string container = Encoding.Default.GetString(name, 0, (int)length).TrimEnd('\0');
                    CspParameters parameters = new CspParameters((int)PROV_RSA_FULL, cspName, container);
                    parameters.KeyNumber = (int)KeyNumber.Signature;
                    parameters.Flags = CspProviderFlags.UseExistingKey;
                    try
                    {
                        using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(parameters))
                        {
                            if (rsa.ToXmlString(false) == publicKey)
                                return container;
                        }
                    }
                    catch (CryptographicException)
                    {
                        // A container without a signature key is passed over.
                    }
                }
            }
            finally
            {
                CryptReleaseContext(hProv, 0);
            }
            return null;
        }
    }
}
