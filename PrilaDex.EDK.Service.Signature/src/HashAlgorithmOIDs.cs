/*
 * Defines the dotted object identifiers of signature and digest algorithms as string constants,
 * grouped by the arc they come from: PKCS #1 RSA under 1.2.840.113549, OIW under 1.3.14, NIST
 * hashes under 2.16.840.1.101.3.4.2 and ECDSA under 1.2.840.10045.4.
 */
using System;

namespace PrilaDex.EDK.Service.Signature
{
    internal static class HashAlgorithmOIDs
    {
        /// <summary>
        /// Several pairings appear twice, once under the PKCS arc and once under OIW, so matching
        /// only one constant misses the other spelling.
        /// </summary>
        internal const String Sha1RsaPkcs1 = "1.2.840.113549.1.1.5";
        internal const String Sha1WithRsaOiw = "1.3.14.3.2.29";
        internal const String ShaWithRsaOiw = "1.3.14.3.2.15";
        internal const String Sha1WithDsa = "1.2.840.10040.4.3";
        internal const String Sha1DsaOiw = "1.3.14.3.2.13";
        internal const String Md5RsaPkcs1 = "1.2.840.113549.1.1.4";
        internal const String Md5WithRsaOiw = "1.3.14.3.2.3";
        internal const String Md2RsaPkcs1 = "1.2.840.113549.1.1.2";
        internal const String Md2WithRsaOiw = "1.3.14.7.2.3.1";
        internal const String Md4RsaPkcs1 = "1.2.840.113549.1.1.3";
        internal const String Md4WithRsaOiw = "1.3.14.3.2.2";
        internal const String Md4WithRsaOiwAlternate = "1.3.14.3.2.4";
        internal const String DsaWithSha1 = "1.3.14.3.2.27";
        internal const String mosaicUpdatedSig = "2.16.840.1.101.2.1.1.19";
        /// <summary>
        /// The NoSign entries name a digest on its own, with no signature algorithm attached.
        /// </summary>
        internal const String sha1NoSign = "1.3.14.3.2.26";
        internal const String md5NoSign = "1.2.840.113549.2.5";
        internal const String sha256NoSign = "2.16.840.1.101.3.4.2.1";
        internal const String sha384NoSign = "2.16.840.1.101.3.4.2.2";
        internal const String sha512NoSign = "2.16.840.1.101.3.4.2.3";
        internal const String Sha256RsaPkcs1 = "1.2.840.113549.1.1.11";
        internal const String Sha384RsaPkcs1 = "1.2.840.113549.1.1.12";
        internal const String Sha512RsaPkcs1 = "1.2.840.113549.1.1.13";
        internal const String Sha224RsaPkcs1 = "1.2.840.113549.1.1.14";
        internal const String RSASSA_PSS = "1.2.840.113549.1.1.10";
        internal const String Sha1Ecdsa = "1.2.840.10045.4.1";
        internal const String Sha256Ecdsa = "1.2.840.10045.4.3.2";
        internal const String Sha384Ecdsa = "1.2.840.10045.4.3.3";
        internal const String Sha512Ecdsa = "1.2.840.10045.4.3.4";
        /// <summary>
        /// This value is a prefix of the three ECDSA identifiers above it, so a StartsWith test
        /// against it would match them all; only an exact comparison tells them apart.
        /// </summary>
        internal const String specifiedECDSA = "1.2.840.10045.4.3";
    }
}
