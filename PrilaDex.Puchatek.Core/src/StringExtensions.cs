/*
 * Encodes text with Encoding.Default and decodes the bytes as UTF-8. Null text throws
 * ArgumentNullException.
 */
using System.Text;

namespace PrilaDex.Puchatek.Core
{
    public static class StringExtensions
    {
        public static string ConvertToUtf8(this string text)
        {
            var bytes = Encoding.Default.GetBytes(text);
            return Encoding.UTF8.GetString(bytes);
        }
    }
}
