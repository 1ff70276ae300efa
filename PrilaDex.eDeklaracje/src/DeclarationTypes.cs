using PrilaDex.EDK.Definition;

namespace PrilaDex.eDeklaracje
{
	//Operacje na typach deklaracji
	public static class DeclarationTypes 
	{
		//Zwraca tablicę ze wszystkimi typami deklaracji
		public static string[] GetAllTypes()
		{
            // Only dashed codes appear here, while the signing check also accepts forms without
            // the dash.
            return new string[] { "CIT-8", "PIT-11", "PIT-16A", "PIT-28", "PIT-28S", "PIT-36", "PIT-36S", "PIT-36L", "PIT-36LS", "PIT-40", "PIT-4R", 
                                    "PIT-8AR", "PIT-8C", "VAT-7", "VAT-7D", "VAT-7K", "VAT-8", "VAT-9", "VAT-9M", "VAT-12", "VAT-27", "VAT-UE", "VAT-UEK"};
		}
	}
}
