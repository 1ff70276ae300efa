using System;
using System.ComponentModel.DataAnnotations;
using System.Text.RegularExpressions;

namespace PrilaDex.Common.Styles.Generic.Validations
{
    /// <summary>
    /// An e-mail address: one @ between a name and a domain with a dot, no spaces. Null passes (Required
    /// checks that), any other value must be such an address.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter)]
    public class EmailAddressAttribute : ValidationAttribute
    {
        static readonly Regex Address = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s.]+$");

        public EmailAddressAttribute() : base("Niepoprawny adres e-mail.")
        {
        }

        public override bool IsValid(object value) => value == null || value is string text && Address.IsMatch(text);
    }
}
