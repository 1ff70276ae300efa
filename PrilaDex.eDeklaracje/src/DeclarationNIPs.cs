/*
 * Collects the distinct non-empty tax IDs of the declarations' taxpayers and remitters, in
 * first-seen order, with duplicates found by exact string equality. NIPs stays null for null input
 * or when no ID is found, and exceptions go into the returned result rather than being thrown.
 */
using System;
using System.Collections.Generic;
using PrilaDex.EDK.Definition;

namespace PrilaDex.eDeklaracje
{
	#region Klasa statyczna umożliwia operwacje na deklaracjach związane z numerami NIP

	public static class DeclarationNIPs
	{
		public static IResult GetNIPs(IDeclaration[] declarations, out string[] NIPs)
		{
			NIPs = null;
			IResult res = new SResult(DeclarationFilterRes.GetNIPs);
			try
			{
				if (declarations == null) return res;

				List<string> ls = new List<string>();
				foreach (IDeclaration d in declarations)
				{
					// A null array element throws here and is reported through the result.
					if (d.TaxPayer != null && !string.IsNullOrEmpty(d.TaxPayer.NIP) &&
						!ls.Contains(d.TaxPayer.NIP))
						ls.Add(d.TaxPayer.NIP);
					if (d.TaxRemitter != null && !string.IsNullOrEmpty(d.TaxRemitter.NIP) &&
						!ls.Contains(d.TaxRemitter.NIP))
						ls.Add(d.TaxRemitter.NIP);
				}

				if (ls.Count > 0) NIPs = ls.ToArray();
			}
			catch(Exception ex)
			{
				res.Add(ex);
			}
			return res;
		}
	}

	#endregion
}
