/*
 * Computes a digest from a security token and a security code, and returns it as raw bytes, Base64
 * or uppercase hex. Both string forms call CalculateHash. The hash algorithm comes from a factory
 * delegate, which is SHA-256 unless the constructor is given another, and each call takes a fresh
 * instance from it.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using PrilaDex.Puchatek.Core;

namespace PrilaDex.Puchatek.AppClient
{
    internal class XHash
    {
        private static readonly Function<HashAlgorithm> DEFAULT_HASH_ALGORITHM = delegate() { return SHA256.Create(); };

        private Function<HashAlgorithm> getHashAlg;

        public XHash()
        {
            getHashAlg = DEFAULT_HASH_ALGORITHM;
        }

        /// <summary>
        /// The delegate replaces the SHA-256 default; it is called once for each hash that is
        /// computed.
        /// </summary>
        public XHash(Function<HashAlgorithm> createHashAlgorithDelegate)
        {
            getHashAlg = createHashAlgorithDelegate;
        }

        public string CalculateHashAsBase64(Guid securityCode, Guid securityToken)
        {
            return Convert.ToBase64String(CalculateHash(securityCode, securityToken), Base64FormattingOptions.None);
        }

        public string CalculateHashAsHexString(Guid securityCode, Guid securityToken)
        {
            byte[] hash = CalculateHash(securityCode, securityToken);

            StringBuilder sb = new StringBuilder();
            foreach (byte hexByte in hash)
            {
                // X2 gives two uppercase hex digits per byte, so a 32-byte SHA-256 digest becomes
                // 64 characters; the Base64 form of the same digest is 44.
                sb.AppendFormat("{0:X2}", hexByte);
            }

            return sb.ToString();
        }

        public byte[] CalculateHash(Guid securityCode, Guid securityToken)
        {
            HashAlgorithm hashAlg = getHashAlg();
            // The text is the token's 32 hex digits with no hyphens, followed by the code's
            // GetHashCode in decimal, which may start with a minus sign. That text is then encoded
            // as UTF-8.
            string securityText = securityToken.ToString("N") + securityCode.GetHashCode().ToString();
            byte[] securityTextBuffer = Encoding.UTF8.GetBytes(securityText);

            return hashAlg.ComputeHash(securityTextBuffer);
        }
    }
}
