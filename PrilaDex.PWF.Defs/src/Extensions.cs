/*
 * Extension helpers for copying a SecureString into a normal string, reading typed appSettings
 * values, and reinterpreting text as UTF-8.
 */
using System;
using System.Configuration;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.ComponentModel;

namespace PrilaDex.PWF.Defs
{
    public static class Extensions
    {
        /// <summary>
        /// Copies the secret into unmanaged memory and builds a managed string from it. The finally
        /// block zeroes and frees the unmanaged copy even if the conversion throws.
        /// </summary>
        public static string ConvertToUnsecureString(this SecureString securePassword)
        {
            if (securePassword == null)
                throw new ArgumentNullException("securePassword");

            IntPtr unmanagedString = IntPtr.Zero;
            try
            {
                unmanagedString = Marshal.SecureStringToGlobalAllocUnicode(securePassword);
                return Marshal.PtrToStringUni(unmanagedString);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(unmanagedString);
            }
        }

        /// <summary>
        /// Converts with the type's TypeDescriptor converter using the invariant culture, so "1.5"
        /// reads as 1.5 whatever the locale. A missing or blank key and any conversion error both
        /// return default(T); for example, "abc" read as int gives 0.
        /// </summary>
        public static T GetAppSettings<T>(string key)
        {
            try
            {
                var strValue = ConfigurationManager.AppSettings[key];
                if (String.IsNullOrWhiteSpace(strValue))
                {
                    return default(T);
                }

                var converter = TypeDescriptor.GetConverter(typeof(T));
                return (T)converter.ConvertFromInvariantString(strValue);
            }
            catch
            {
                return default(T);
            }
        }

        /// <summary>
        /// Turns the text into bytes with Encoding.Default, which is the ANSI code page on .NET
        /// Framework, then decodes those bytes as UTF-8. This repairs UTF-8 text that was earlier
        /// decoded as ANSI.
        /// </summary>
        public static string ConvertToUtf8(this string text)
        {
            var bytes = Encoding.Default.GetBytes(text);
            return Encoding.UTF8.GetString(bytes);
        }
    }
}
