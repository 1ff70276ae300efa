/*
 * An X509Certificate2 tied to a token and to the ID of its key there, which signs through that
 * token. SignHash opens a session and logs in on its first call, then keeps the session in a field
 * for later calls. It finds the private key whose ID equals the certificate's, puts a DigestInfo
 * prefix before the hash and signs with RSA_PKCS. The finalizer logs out of that session and
 * closes it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
namespace PrilaDex.EDK.Crypto
{
	public class X509Certificate2OnSmartCard : X509Certificate2
	{
		/* --------------- fields -----------------*/
		private Token		token;
		private byte[]		id;
		/// <summary>
		/// Null until the first SignHash; a call that fails before login leaves it null, so the
		/// next call opens a new one.
		/// </summary>
		private Session		session;
		#region properties
		public byte[] Id
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}
		public Token Token
		{
			get
			{
				return token;
			}
			set
			{
				token = value;
			}
		}
		#endregion
		/* --------------- constructors ---------------*/
		public X509Certificate2OnSmartCard(byte[] rawData) : base(rawData) {}
		public X509Certificate2OnSmartCard(byte[] rawData, byte[] certificateId) : this(rawData)
		{
			id = certificateId;
		}
		public X509Certificate2OnSmartCard(byte[] rawData, byte[] certificateId, Token token) : this(rawData, certificateId)
		{
			this.token = token;
			if (token != null)
				token.CloseAllSessions();
		}
		/* --------------- destructor ------------------*/
		~X509Certificate2OnSmartCard()
		{
			// Logs out before closing, the reverse of the order SignHash uses.
			if (session != null)
			{
				if (session.IsLoggedIn)
					session.Logout();
				if (session.IsOpen)
					session.Close();
			}
		}
		/* --------------- methods ---------------------*/
		public virtual int SignData(byte[] data, out byte[] signature)
		{
            // Goes through FCryptoki with SHA_1 and does not use the kept session.
            return FCryptoki.SignData(token, MechanismType.SHA_1, data, out signature);
        }
		public virtual int SignHash(string pin, byte[] data, out byte[] signature, IWin32Window owner)
		{
			//parameters checking
			signature = null;
			int result = 0;
			//function body
			try
			{
				// The scope is disposed on every return below, the early ones included.
				using (SetCursorScope cursor = new SetCursorScope(owner))
				{
					//use object data
					if (token == null)
						return (int)PKCS11.CK_RV.CKR_SLOT_ID_INVALID;
					// The mechanism list is read only when it has not been loaded yet.
					if (token.Mechanisms == null)
					{
						if ((result = token.GetAllMechanisms()) != 0)
							return result;
					}
					Mechanism mechanism;
					if ((mechanism = token.FindMechanism(MechanismType.RSA_PKCS)) == null)
						return (int)PKCS11.CK_RV.CKR_MECHANISM_INVALID;
					// A session that is still open is reused as it is: no PIN, no login and no new
					// FindObjects, so keys added later are not seen.
					if (session == null || !session.IsOpen)
					{
						if ((result = token.OpenSession(true, out session)) != 0)
							return result;
						// With no PIN given the user is asked for one; cancelling closes the
						// session and returns CKR_PIN_INVALID.
						if (pin == null)
						{
							if ((pin = FCryptokiUI.EnterPin(token, CryptokiRes.EnterPin, owner)) == null)
							{
								session.Close();
								session = null;
								return (int)PKCS11.CK_RV.CKR_PIN_INVALID;
							}
						}
						// Any failure after opening closes the session and clears the field, so
						// the next call starts over.
						if ((result = session.Login(UserType.User, pin)) != 0)
						{
							session.Close();
							session = null;
							return result;
						}
						if ((result = session.FindObjects()) != 0)
						{
							if (session.IsLoggedIn)
								session.Logout();
							session.Close();
							session = null;
							return result;
						}
					}
					// Stays 0 unless a private key's ID equals id; when several keys match, the
					// last one wins.
					uint privateKeyHandle = 0u;
					foreach (CryptokiObject obj in session.Objects)
					{
						if (obj is PrilaDex.EDK.Crypto.PrivateKey)
						{
							if (FCryptoki.ArraysEqual((obj as PrilaDex.EDK.Crypto.PrivateKey).Id, id))
								privateKeyHandle = (obj as PrilaDex.EDK.Crypto.PrivateKey).ObjectHandle;
						}
						if (obj is PrilaDex.EDK.Crypto.PublicKey)
						{
							if (FCryptoki.ArraysEqual((obj as PrilaDex.EDK.Crypto.PublicKey).Id, id))
								_ = (obj as PrilaDex.EDK.Crypto.PublicKey).ObjectHandle;
						}
					}
					//DigestInfo of the hash algorithm, told by the hash length: SHA-256 or SHA-1
					List<byte> encodedData = new List<byte>(data.Length == 32 ?
																			new byte[] {	0x30, 0x31, 0x30, 0x0D, 0x06, 0x09, 0x60, 0x86, 0x48, 0x01,
																							0x65, 0x03, 0x04, 0x02, 0x01, 0x05, 0x00, 0x04, 0x20	} :
																			new byte[] {	0x30, 0x21, 0x30, 0x09, 0x06, 0x05, 0x2B, 0x0E,
																							0x03, 0x02, 0x1A, 0x05, 0x00, 0x04, 0x14	});
					// The hash goes after its prefix. A 32-byte hash gives 19 + 32 = 51 bytes and
					// a 20-byte hash gives 15 + 20 = 35; any length other than 32 gets the shorter
					// prefix.
					encodedData.AddRange(data);
					if ((result = session.Sign(mechanism, privateKeyHandle, encodedData.ToArray(), out signature)) != 0)
						return result;
				}
			}
			catch (Exception exc)
			{
				if (exc is CryptokiException)
					return (exc as CryptokiException).ErrorCode;
				else
					return -1;
			}
			return 0;
		}
	}
}
