/*
 * Property bag implementing IContractorData. It holds one company's name, address, contact
 * details, register numbers and representatives, and has no logic of its own.
 */
using System.Collections.Generic;
using PrilaDex.Puchatek.Core;

namespace PrilaDex.Lorvomex.Online.Services.Client
{
	/// <summary>
	/// A company found in the register by IConnectionService.SearchData: the program's contractor data.
	/// </summary>
	public class ContractorData : IContractorData
	{
		public string					City				{ get; set; }
		public string					FlatNo				{ get; set; }
		public string					Name				{ get; set; }
		public string					Phone				{ get; set; }
		public string					PostCode			{ get; set; }
		public string					SageSerialNumber	{ get; set; }
		public string					Street				{ get; set; }
		public string					StreetNo			{ get; set; }
		public string					NIP					{ get; set; }
		public string					Email				{ get; set; }
		public string					REGON				{ get; set; }
		public string					KRS					{ get; set; }
		/// <summary>
		/// The class never creates this list, so it stays null until whoever fills the object
		/// assigns one.
		/// </summary>
		public List<Representative>		Representatives		{ get; set; }
	}
}
