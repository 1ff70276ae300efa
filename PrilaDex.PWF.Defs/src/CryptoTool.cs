/*
 * Encrypts a string to bytes and decrypts such bytes back to the string using Rijndael with a key
 * and IV held in static fields. encrypt writes the text through a StreamWriter (UTF-8) into a
 * CryptoStream over memory, and decrypt reads along the reverse path. Only bytes produced by
 * encrypt with the same key fields can be read back.
 */
using System.IO;
using System.Security.Cryptography;

namespace PrilaDex.PWF.Defs
{
    internal static class CryptoTool
    {
        // Placeholder key material; supply the real values.
        private static byte[] iniv = new byte[16];
        /// <summary>
        /// The 32-byte key gives a 256-bit key, and the 16-byte IV above matches the default
        /// 128-bit block; both methods read these fields, so they must not differ between encrypt
        /// and decrypt.
        /// </summary>
        private static byte[] inik = new byte[32];

        internal static byte[] encrypt(string str)
        {
            using (RijndaelManaged rijndael = new RijndaelManaged())
            {
                rijndael.IV = iniv;
                rijndael.Key = inik;
                ICryptoTransform encryptor = rijndael.CreateEncryptor();

                using (MemoryStream memoryStream = new MemoryStream())
                {
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                    {
                        using (StreamWriter writer = new StreamWriter(cryptoStream))
                        {
                            // Disposing the writer here flushes it and closes the CryptoStream,
                            // which writes the final padded block. Calling ToArray before this
                            // would return truncated ciphertext. ToArray still works after the
                            // MemoryStream has been closed.
                            writer.Write(str);
                        }
                        return memoryStream.ToArray();
                    }
                }
            }
        }

        internal static string decrypt(byte[] str)
        {
            using (RijndaelManaged rijndael = new RijndaelManaged())
            {
                rijndael.IV = iniv;
                rijndael.Key = inik;
                ICryptoTransform decryptor = rijndael.CreateDecryptor();

                using (MemoryStream memoryStream = new MemoryStream(str))
                {
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
                    {
                        using (StreamReader reader = new StreamReader(cryptoStream))
                        {
                            // ReadToEnd decrypts and removes the padding. Input of the wrong
                            // length, or made with other key material, typically throws
                            // CryptographicException instead of returning text.
                            return reader.ReadToEnd();
                        }
                    }
                }
            }
        }
    }
}
