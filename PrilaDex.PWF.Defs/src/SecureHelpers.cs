/*
 * Extension that appends each character of a plain string to an existing SecureString; a null or
 * empty string appends nothing.
 */
using System.Security;

namespace PrilaDex.PWF.Defs
{
    public static class SecureHelpers
    {
        public static void ConvertToSecureString(this SecureString secureString, string password)
        {
            if (string.IsNullOrEmpty(password))
                return;

            foreach (var c in password)
            {
                secureString.AppendChar(c);
            }
        }
    }
}
