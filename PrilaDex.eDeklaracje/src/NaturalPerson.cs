/*
 * Holds the identity data of a natural-person taxpayer behind ITaxPayer; its setters are limited
 * to this assembly.
 */
using System;

namespace PrilaDex.eDeklaracje
{
	public class NaturalPerson : ITaxPayer
	{
		string firstName;
		string familyName;
		string nip;
		string pesel;
		DateTime? dateOfBirth;

		TaxPayerRole role;
		public TaxPayerRole Role { get { return role; } internal set { role = value; } }

		public TaxPayerKind Kind { get { return TaxPayerKind.NaturalPerson; } }

		public string Name
		{
			get
			{
				// Both parts must be non-empty: "Jan" and "Kowalski" give "Jan Kowalski", while a
				// missing first name gives null rather than a partial name.
				if (!string.IsNullOrEmpty(familyName) && !string.IsNullOrEmpty(firstName))
					return string.Format("{0} {1}", firstName, familyName);

				return null;
			}
		}

		public string NIP
        { get { return nip; } internal set { nip = value; } }

		public string FirstName { get { return firstName; } internal set { firstName = value; } }
		public string FamilyName { get { return familyName; } internal set { familyName = value; } }
		
		public DateTime? DateOfBirth { get { return dateOfBirth; } internal set { dateOfBirth = value; } }
		public string PESEL { get { return pesel; } internal set { pesel = value; } }

		public NaturalPerson(TaxPayerRole role, string nip, string firstName, string familyName, DateTime? dateOfBirth, string pesel)
		{
			this.role = role;
			this.nip = nip;
			this.firstName = firstName;
			this.familyName = familyName;
			this.dateOfBirth = dateOfBirth;
			this.pesel = pesel;
		}

		/// <summary>
		/// Yields an Unknown-role person with every field null, so Name stays null until both names
		/// are set.
		/// </summary>
		public NaturalPerson() : this(TaxPayerRole.Unknown, null, null, null, null, null)
		{
		}

		public override string ToString()
		{
			// A null Name formats as empty text, so a person with no names and NIP 123 gives "
			// NIP:123".
			return string.Format("{0} NIP:{1}", Name, NIP);
		}
	}
}
