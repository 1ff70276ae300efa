using System.Windows.Forms;

namespace PrilaDex.eDeklaracje.UI
{
	/// <summary>
	/// A legal entity of a declaration (OsobaNiefizyczna): full name, NIP and REGON.
	/// </summary>
	public class LegalEntityControl : TaxPayerControl
	{
		readonly TextBox fullName, nip, regon;
		LegalEntity entity;

		public LegalEntityControl()
		{
			fullName = AddRow("Pełna nazwa:");
			nip = AddRow("NIP:");
			regon = AddRow("REGON:");
		}

		public LegalEntity Entity
		{
			get { return entity; }
			set
			{
				entity = value;
				fullName.Text = value?.FullName;
				nip.Text = value?.NIP;
				regon.Text = value?.REGON;
			}
		}
	}
}
