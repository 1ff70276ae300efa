/*
 * Provides string helpers that identify the machine and normalize and check tax identifiers.
 * TrimDash strips separators, GetCountryPrefix and GetVatNumber split an optional two-letter
 * prefix from the number, and the IsValid methods test formats. Every method that takes a string
 * throws on null input.
 */
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.Text.RegularExpressions;

namespace PrilaDex.Lorvomex.Online.Services.Client.Helpers
{
    public static class Helper
    {
        public static string GetHash()
        {
            // Concatenates user, machine and domain names with no separator and hashes them,
            // giving the same 32-character value for the same user on the same machine.
            return GetMd5Hash($"{System.Environment.UserName}{System.Environment.MachineName}{System.Environment.UserDomainName}");
        }
        public static string GetMd5Hash(string input)
        {
            byte[] data = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(input));
            var sbuilder = new StringBuilder();
            for (int i = 0; i < data.Length; i++)
            {
                // Each of the 16 MD5 bytes becomes two lowercase hex digits, so byte 0x0A yields
                // 0a and the result is always 32 characters.
                sbuilder.Append(data[i].ToString("x2"));
            }
            return sbuilder.ToString();
        }

        public static string TrimDash(string value)
        {
            // Removes every dash and space, so PL 123-456 becomes PL123456; Trim then only strips
            // other whitespace such as tabs at the ends.
            return value.Replace("-", "").Replace(" ", "").Trim();
        }

        public static string GetCountryPrefix(string value)
        {
            // Three characters or fewer give an empty prefix; longer values give their first two
            // characters uppercased when both are letters, otherwise PL, so de123 gives DE and
            // 1234567890 gives PL.
            if (value.Length > 3)
            {
                if (value.Substring(0, 2).All(c => char.IsLetter(c)))
                {
                    return value.Substring(0, 2).ToUpper();
                }
                return "PL";
            }
            else
            {
                return string.Empty;
            }
        }
        public static string GetVatNumber(string value)
        {
            // Mirrors GetCountryPrefix: de123 gives 123, while a value without a letter prefix
            // comes back unchanged and, unlike the stripped case, not uppercased.
            if (value.Length > 3)
            {
                if (value.Substring(0, 2).All(c => char.IsLetter(c)))
                {
                    return value.Substring(2, value.Length - 2).ToUpper();
                }
                return value;
            }
            else
            {
                return string.Empty;
            }
        }

        public static bool IsValidLenght(string type, string value)
        {
            bool isValid = false;

            // The type is compared case-insensitively, and any other type returns false.
            if (type.ToLower() == "nip" || type.ToLower() == "krs")
                if (value.Length == 10)
                    isValid = true;
            if (type.ToLower() == "regon")
                if (value.Length == 9 || value.Length == 14)
                    isValid = true;

            return isValid;
        }
        public static bool HasPrefixPL(string value)
        {
            if (value.Length > 3)
            {
                // Accepts pl in any case, but only for strings longer than three characters.
                if (value.ToLower().StartsWith("pl"))
                    return true;
            }
            return false;
        }
        public static bool IsValidVies(string vies)
        {
            // The pattern is anchored and case-sensitive, so a lowercase prefix, spaces or dashes
            // make the match fail.
            var regex = new Regex(@"^(ATU[0-9]{8}|BE0[0-9]{9}|BG[0-9]{9,10}|CY[0-9]{8}[A-Z]{1}|CZ[0-9]{8,10}|DE[0-9]{9}|DK[0-9]{8}|EE[0-9]{9}|(EL|GR)[0-9]{9}|ES[0-9A-Z][0-9]{7}[0-9A-Z]|FI[0-9]{8}|FR[0-9A-Z]{2}[0-9]{9}|HU[0-9]{8}|HR[0-9]{11}|IE[0-9][A-Z0-9+*][0-9]{5}[A-Z]{1,2}|IT[0-9]{11}|LT([0-9]{9}|[0-9]{12})|LU[0-9]{8}|LV[0-9]{11}|MT[0-9]{8}|NL[0-9]{9}B[0-9]{2}|PL[0-9]{10}|PT[0-9]{9}|RO[0-9]{2,10}|(SE)?[0-9]{12}|SI[0-9]{8}|SK[0-9]{10}|XI[0-9]{9}([0-9]{3})?|XIGD[0-9]{3}|XIHA[0-9]{3})$");

            var match = regex.Match(vies);

            return match.Success;
        }

        public static bool IsValidNip(string nip)
        {
            // Requires exactly ten digits and nothing else, so a value with a PL prefix fails.
            var regex = new Regex(@"^\d{10}$");

            var match = regex.Match(nip);

            return match.Success;
        }
    }
}
