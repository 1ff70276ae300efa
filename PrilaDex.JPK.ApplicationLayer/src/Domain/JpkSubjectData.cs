using System;

namespace PrilaDex.JPK.ApplicationLayer.Domain
{
    /// <summary>
    /// The taxpayer's data that a JPK_V7 file carries: the contact, and the person's data when the
    /// taxpayer is a natural person.
    /// </summary>
    public class JpkSubjectData
    {
        public string Telephone { get; set; }

        public string Email { get; set; }

        public bool IsNaturalPerson { get; set; }

        public string NaturalPersonFirstName { get; set; }

        public string NaturalPersonSurname { get; set; }

        public DateTime NaturalPersonBirthDate { get; set; }
    }
}
