using System.Windows.Forms;

namespace PrilaDex.eDeklaracje.UI
{
	/// <summary>
	/// A natural person of a declaration (OsobaFizyczna): names, NIP, PESEL and date of birth.
	/// </summary>
	public class NaturalPersonControl : TaxPayerControl
	{
		readonly TextBox firstName, familyName, nip, pesel, dateOfBirth;
		NaturalPerson person;

		public NaturalPersonControl()
		{
			firstName = AddRow("Imię:");
			familyName = AddRow("Nazwisko:");
			nip = AddRow("NIP:");
			pesel = AddRow("PESEL:");
			dateOfBirth = AddRow("Data urodzenia:");
		}

		public NaturalPerson Person
		{
			get { return person; }
			set
			{
				person = value;
				firstName.Text = value?.FirstName;
				familyName.Text = value?.FamilyName;
				nip.Text = value?.NIP;
				pesel.Text = value?.PESEL;
				dateOfBirth.Text = value?.DateOfBirth?.ToShortDateString();
			}
		}
	}
}
