/*
 * Turns a password into Base64 text and back with AES, deriving key and IV on every call from
 * fixed values through Rfc2898DeriveBytes, so equal passwords always give equal output. Encrypt
 * encodes the string as UTF-16 before encrypting; Decrypt reverses this and returns an empty
 * string when decryption fails.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace PrilaDex.PWF.Defs
{
    /// <summary>
    /// Klasa służąca do zaszyfrowania treści hasła.
    /// Szyfr nie jest bezpieczny i zdeterminowany użytkownik może go zniwelować lub wyeliminować,
    /// Jest to sposób na to żeby hasło nie było przeczytane w sposób jawny.
    /// </summary>
    internal class Encryption
    {

        /// <summary>
        /// Each call returns a fresh generator; since GetBytes continues one derived stream, the
        /// first 32 bytes become the key and the next 16 the IV, and both methods must take them in
        /// this order to agree.
        /// </summary>
        private Rfc2898DeriveBytes GetDerivebytes()
        {
            byte[] entropy = System.Text.Encoding.ASCII.GetBytes("SALT_PLACEHOLDER");
            //password must be constant to make sure that is always same
            //any change will make fail
            Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes("PASSWORD_PLACEHOLDER", entropy);
            return pdb;
        }

        internal string Encrypt(string password)
        {
            byte[] clearBytes;
            clearBytes = System.Text.Encoding.Unicode.GetBytes(password);

            using (Aes encryptor = Aes.Create())
            {
                Rfc2898DeriveBytes pdb = this.GetDerivebytes();
                encryptor.Key = pdb.GetBytes(32);
                encryptor.IV = pdb.GetBytes(16);
                using (MemoryStream ms = new MemoryStream())
                {
                    using (CryptoStream cs = new CryptoStream(ms, encryptor.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(clearBytes, 0, clearBytes.Length);
                        cs.Close();
                    }
                    password = Convert.ToBase64String(ms.ToArray());
                }
            }
            return password;
        }

        internal string Decrypt(string encryptedPassword)
        {
            // Base64 decoding sits outside the try, so text that isn't Base64 throws
            // FormatException to the caller instead of giving an empty string.
            byte[] cipherBytes = Convert.FromBase64String(encryptedPassword);
            string result = string.Empty;
            try
            {
                using (Aes encryptor = Aes.Create())
                {
                    Rfc2898DeriveBytes pdb = this.GetDerivebytes();
                    encryptor.Key = pdb.GetBytes(32);
                    encryptor.IV = pdb.GetBytes(16);
                    using (MemoryStream ms = new MemoryStream())
                    {
                        using (CryptoStream cs = new CryptoStream(ms, encryptor.CreateDecryptor(), CryptoStreamMode.Write))
                        {
                            cs.Write(cipherBytes, 0, cipherBytes.Length);
                            cs.Close();
                        }
                        result = System.Text.Encoding.Unicode.GetString(ms.ToArray());
                    }
                }
            }
            catch { }
            return result;

        }
    }
}
