/*
 * Serializable XSD and XML file paths, the shared base of creation parameters and editing results;
 * CopyFrom copies both.
 */
using System;
using System.Xml.Serialization;

namespace PrilaDex.JPK_SF.Interfaces.DTO
{
	[Serializable]
	public class JPK_SF_LoadingParameters
	{
		public string XSDFilePath { get; set; }
		public string XMLFilePath { get; set; }

		public void CopyFrom(JPK_SF_LoadingParameters src)
		{
			this.XSDFilePath = src.XSDFilePath;
			this.XMLFilePath = src.XMLFilePath;
		}
	}
}
