using System.Text.RegularExpressions;

namespace PrilaDex.JPK.ApplicationLayer.Helpers
{
    public static class EmailValidator
    {
        static readonly Regex email = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s.]+$");

        /// <summary>
        /// True for one address of the form name@domain.tld; false for an empty one.
        /// </summary>
        public static bool IsEmailValid(string address)
        {
            return !string.IsNullOrEmpty(address) && email.IsMatch(address);
        }
    }
}
