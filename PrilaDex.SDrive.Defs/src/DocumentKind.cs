using System;
using System.ComponentModel;

namespace PrilaDex.SDrive.Defs
{
	/// <summary>
	/// Kind of a document; stored as a number in SdFileRecord.DocumentKind. Info is the short name
	/// used in the document counts.
	/// </summary>
	public enum DocumentKind
	{
		[Description("Nieokreślony")]
		[DocumentKindInfo("Dokument")]
		Undefined = 0,

		[Description("Faktura")]
		[DocumentKindInfo("Faktura")]
		Invoice = 1,

		[Description("Faktura korygująca")]
		[DocumentKindInfo("Korekta")]
		CorrectiveInvoice = 2,

		[Description("Paragon")]
		[DocumentKindInfo("Paragon")]
		Receipt = 3
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class DocumentKindInfoAttribute : Attribute
	{
		public DocumentKindInfoAttribute(String info)
		{
			Info = info;
		}

		public String Info { get; }
	}
}
