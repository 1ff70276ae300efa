/*
 * Holds a major and a minor version number as ints, set by hand or taken from a CK_VERSION, and
 * prints them as major.minor, so 2 and 20 give "2.20".
 */
using System;
using static PrilaDex.EDK.Crypto.PKCS11;
namespace PrilaDex.EDK.Crypto
{
	/// <summary>
	/// Wrapping class of a CK_VERSION structure
	/// </summary>
	public class Version
	{
		int				major;
		int				minor;
		public int Major { get { return major; } set { major = value; } }
		public int Minor { get { return minor; } set { minor = value; } }
		public Version(int major, int minor)
		{
			this.major = major;
			this.minor = minor;
		}
		internal Version(CK_VERSION ver) : this((int) ver.major, (int) ver.minor){}
		public override string ToString(){return string.Format("{0}.{1}", major, minor);}
	}
}
