/*
 * Holds the library information from a CK_INFO structure as .NET values. The internal constructor
 * turns its version pairs into Version objects and its byte-array fields into trimmed strings. The
 * public constructor takes the values directly, and all properties stay settable afterwards.
 */
using System;
using System.Security.Cryptography;
using static PrilaDex.EDK.Crypto.PKCS11;
namespace PrilaDex.EDK.Crypto
{
	/// <summary>
	/// Wrapping class of a CK_INFO structure
	/// </summary>
	public class CryptokiInfo
	{
		private Version		cryptokiVersion;
		private string		manufacturerID;
		private uint		flags;
		private string		libraryDescription;
		private Version		libraryVersion;
		#region PROPERTIES
		public Version CryptokiVersion { get { return cryptokiVersion; } set { cryptokiVersion = value; } }
		public string ManufacturerID { get { return manufacturerID; } set { manufacturerID = value; } }
		public uint Flags { get { return flags; } set { flags = value; } }
		public string LibraryDescription { get { return libraryDescription; } set { libraryDescription = value; } }
		public Version LibraryVersion { get { return libraryVersion; } set { libraryVersion = value; } }
		#endregion
		public CryptokiInfo(Version cryptokiVersion, string manufacturerID, uint flags, string libraryDescription, Version libraryVersion)
		{
			this.cryptokiVersion	= cryptokiVersion;
			this.manufacturerID		= manufacturerID;
			this.flags				= flags;
			this.libraryDescription	= libraryDescription;
			this.libraryVersion		= libraryVersion;
		}
		/// <summary>
		/// Each version becomes a two-part Version, e.g. major 2 and minor 20 print as 2.20. The
		/// byte fields are decoded as UTF-8 and their trailing whitespace is cut.
		/// </summary>
		internal CryptokiInfo(CK_INFO info) : this(
			new Version((int) info.cryptokiVersion.major, (int) info.cryptokiVersion.minor),
			System.Text.Encoding.UTF8.GetString(info.manufacturerID).TrimEnd(),
			info.flags,
			System.Text.Encoding.UTF8.GetString(info.libraryDescription).TrimEnd(),
			new Version((int) info.libraryVersion.major, (int) info.libraryVersion.minor)){}
		public override string ToString()
		{
			// Gives e.g. "Desc Version: 2.20 by Maker".
			return string.Format("{0} Version: {1} by {2}", libraryDescription, libraryVersion, manufacturerID);
		}
	}
}
