/*
 * Finds the Cryptoki libraries installed on the machine, wraps each one in a Cryptoki object, and
 * offers APIs that list slots and tokens and sign data on a token. All shared state lives in one
 * ServiceData instance, created on first access: the library array plus the initialized and
 * initializing flags, guarded by initLock. Each public operation calls Initialize first, so
 * libraries are found and loaded on first use and later calls return at once. Methods return 0 on
 * success, the ErrorCode of a thrown CryptokiException, or -1 for any other exception. Out
 * parameters stay null on failure or when nothing is found.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;
using PrilaDex.EDK.Definition;

namespace PrilaDex.EDK.Crypto
{
	public static class FCryptoki
	{
		private class ServiceData
		{
			public bool initializing;

			public Cryptoki[] cryptokis;

			public BoolLock initialized = (BoolLock)false;
		}

		private static ServiceData serviceData;

		private static readonly object initLock = new object();

		public static Cryptoki[] Cryptokis
		{
			get
			{
				return SData.cryptokis;
			}
			private set
			{
				SData.cryptokis = value;
			}
		}

		private static ServiceData SData
		{
			get
			{
				if (serviceData == null)
				{
					serviceData = new ServiceData();
				}
				return serviceData;
			}
			set
			{
				serviceData = value;
			}
		}

		private static bool Initializing
		{
			get
			{
				return SData.initializing;
			}
			set
			{
				SData.initializing = value;
			}
		}

		private static BoolLock Initialized
		{
			get
			{
				return SData.initialized;
			}
			set
			{
				SData.initialized = value;
			}
		}

		public static int Initialize()
		{
			// Serializes initialization on a dedicated lock object that is never replaced.
			lock (initLock)
			{
				if ((bool)Initialized)
				{
					return 0;
				}
				// Monitor locks are re-entrant, so a call made on the same thread during
				// initialization reaches this check and returns 0 instead of recursing.
				if (Initializing)
				{
					return 0;
				}
				try
				{
					Initializing = true;
					int errorCode = 0;
					// On a non-zero code Initialized stays false, so the next call tries discovery
					// again.
					if ((errorCode = GetCryptokis(out var cryptokis)) != 0)
					{
						return errorCode;
					}
					// When no library is found, GetCryptokis still returns 0 with a null array.
					// The service then counts as initialized with Cryptokis null, and later slot
					// and token queries return null results.
					Cryptokis = cryptokis;
					Initialized = (BoolLock)true;
				}
				catch (Exception ex)
				{
					if (ex is CryptokiException)
					{
						return (ex as CryptokiException).ErrorCode;
					}
					return -1;
				}
				finally
				{
					Initializing = false;
				}
			}
			return 0;
		}

		public static int Deinitialize()
		{
			lock (initLock)
			{
				if (!(bool)Initialized)
				{
					return 0;
				}
				if (Initializing)
				{
					return 0;
				}
				try
				{
					Initializing = true;
					if (Cryptokis != null)
					{
						int result;
						Cryptoki[] cryptokis = Cryptokis;
						foreach (Cryptoki cryptoki in cryptokis)
						{
							// Stops at the first library that returns a non-zero code and returns
							// that code; Cryptokis and the initialized flag are left unchanged.
							if ((result = cryptoki.Deinitialize()) != 0)
							{
								return result;
							}
						}
						Cryptokis = null;
					}
					Initialized = (BoolLock)false;
				}
				catch (Exception ex)
				{
					if (ex is CryptokiException)
					{
						return (ex as CryptokiException).ErrorCode;
					}
					return -1;
				}
				finally
				{
					Initializing = false;
				}
			}
			return 0;
		}

		/// <summary>
		/// Compares the two arrays element by element to match key IDs. A null argument throws,
		/// which callers that catch Exception report as -1.
		/// </summary>
		internal static bool ArraysEqual(byte[] ba1, byte[] ba2)
		{
			if (ba1 == null)
			{
				throw new ArgumentNullException("ba1");
			}
			if (ba2 == null)
			{
				throw new ArgumentNullException("ba2");
			}
			if (ba1.Length != ba2.Length)
			{
				return false;
			}
			for (int i = 0; i < ba1.Length; i++)
			{
				if (ba1[i] != ba2[i])
				{
					return false;
				}
			}
			return true;
		}

		private static int GetAvailableCryptokiLibraries(out Dictionary<string, string> cryptokiDlls)
		{
			cryptokiDlls = null;
			try
			{
				Dictionary<string, string> dictionary = new Dictionary<string, string>();
				// Optional suite: its install folder is read from HKLM and set as the DLL search
				// directory, so the bare DLL name can resolve when it is probed.
				RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(CryptokiRes.CryptoTechCCSuiteRegKey);
				if (registryKey != null)
				{
					object value = registryKey.GetValue(CryptokiRes.CryptoTechCCSuiteFolderNameRegValue);
					if (value != null && DllUtility.SetDllDirectory((string)value) && DllUtility.TryLoadLibrary(CryptokiRes.CryptoTechCryptokiDllName))
					{
						dictionary.Add(CryptokiRes.CryptoTechCryptokiDllName, CryptokiRes.CryptoTechCryptokiCSPName);
					}
				}
				// These two libraries are probed by name only, relying on the default DLL search
				// order plus any directory set above.
				if (DllUtility.TryLoadLibrary(CryptokiRes.UnizetoSimpleProfileDllName))
				{
					// Keys are DLL names and values are CSP names. Add throws on a duplicate DLL
					// name, which ends in -1.
					dictionary.Add(CryptokiRes.UnizetoSimpleProfileDllName, CryptokiRes.UnizetoSimpleProfileCSPName);
				}
				if (DllUtility.TryLoadLibrary(CryptokiRes.UnizetoSafeProfileDllName))
				{
					dictionary.Add(CryptokiRes.UnizetoSafeProfileDllName, CryptokiRes.UnizetoSafeProfileCSPName);
				}
				// cryptokiDlls stays null when nothing loads, and GetCryptokis treats that as
				// success with no libraries.
				if (dictionary.Count > 0)
				{
					cryptokiDlls = dictionary;
				}
			}
			catch (Exception ex)
			{
				if (ex is CryptokiException)
				{
					return (ex as CryptokiException).ErrorCode;
				}
				return -1;
			}
			return 0;
		}

		private static int GetCryptokis(Dictionary<string, string> cryptokiDlls, out Cryptoki[] cryptokis, bool initializeCryptokis)
		{
			cryptokis = null;
			try
			{
				if (cryptokiDlls == null)
				{
					return 0;
				}
				List<Cryptoki> list = new List<Cryptoki>();
				foreach (KeyValuePair<string, string> cryptokiDll in cryptokiDlls)
				{
					// A constructor that throws aborts the whole loop, so one failing library
					// leaves cryptokis null for all of them.
					list.Add(new Cryptoki(cryptokiDll.Key, cryptokiDll.Value, initializeCryptokis));
				}
				if (list.Count > 0)
				{
					cryptokis = list.ToArray();
				}
			}
			catch (Exception ex)
			{
				if (ex is CryptokiException)
				{
					return (ex as CryptokiException).ErrorCode;
				}
				return -1;
			}
			return 0;
		}

		private static int GetCryptokis(Dictionary<string, string> cryptokiDlls, out Cryptoki[] cryptokis)
		{
			return GetCryptokis(cryptokiDlls, out cryptokis, initializeCryptokis: true);
		}

		/// <summary>
		/// Runs discovery, then construction. The parameterless overload below fixes
		/// initializeCryptokis to true, and that is the path Initialize uses.
		/// </summary>
		private static int GetCryptokis(out Cryptoki[] cryptokis, bool initializeCryptokis)
		{
			cryptokis = null;
			try
			{
				int errorCode;
				if ((errorCode = GetAvailableCryptokiLibraries(out var cryptokiDlls)) != 0)
				{
					return errorCode;
				}
				if ((errorCode = GetCryptokis(cryptokiDlls, out cryptokis, initializeCryptokis)) != 0)
				{
					return errorCode;
				}
			}
			catch (Exception ex)
			{
				if (ex is CryptokiException)
				{
					return (ex as CryptokiException).ErrorCode;
				}
				return -1;
			}
			return 0;
		}

		private static int GetCryptokis(out Cryptoki[] cryptokis)
		{
			return GetCryptokis(out cryptokis, initializeCryptokis: true);
		}

		public static int GetSlots(Cryptoki[] cryptokis, out Slot[] slots)
		{
			slots = null;
			int result = 0;
			// Initialize runs even though the caller supplies cryptokis, so the shared state is
			// loaded before any slot query.
			if ((result = Initialize()) != 0)
			{
				return result;
			}
			try
			{
				if (cryptokis == null)
				{
					return 0;
				}
				List<Slot> list = new List<Slot>();
				foreach (Cryptoki cryptoki in cryptokis)
				{
					// Refreshes this library's Slots before reading them. The first failure ends
					// the whole query, and slots stays null.
					if ((result = cryptoki.GetSlots()) != 0)
					{
						return result;
					}
					if (cryptoki.Slots != null && cryptoki.Slots.Length != 0)
					{
						list.AddRange(cryptoki.Slots);
					}
				}
				if (list.Count > 0)
				{
					slots = list.ToArray();
				}
			}
			catch (Exception ex)
			{
				if (ex is CryptokiException)
				{
					return (ex as CryptokiException).ErrorCode;
				}
				return -1;
			}
			return 0;
		}

		public static int GetAllSlots(out Slot[] slots)
		{
			slots = null;
			int result;
			if ((result = Initialize()) != 0)
			{
				return result;
			}
			// Initialize has already run above, so the call inside GetSlots returns 0 at once.
			return GetSlots(Cryptokis, out slots);
		}

		private static bool UnrecognizedTokens(Token t)
		{
			if (t == null)
			{
				return false;
			}
			if (t is UnrecognizedToken)
			{
				return true;
			}
			return false;
		}

		public static int GetTokens(Slot[] slots, out Dictionary<string, Token[]> tokens, bool withoutUnrecognizedTokens)
		{
			tokens = null;
			int result = 0;
			if ((result = Initialize()) != 0)
			{
				return result;
			}
			try
			{
				if (slots == null)
				{
					return 0;
				}
				// Groups tokens by slot description, so slots with the same description share one
				// entry. A slot without a token still creates its key, with an empty list.
				Dictionary<string, List<Token>> dictionary = new Dictionary<string, List<Token>>();
				foreach (Slot slot in slots)
				{
					if (slot.TokenPresent)
					{
						if ((result = slot.GetToken()) != 0)
						{
							return result;
						}
					}
					if (dictionary.ContainsKey(slot.Info.SlotDescription))
					{
						if (slot.TokenPresent && dictionary.TryGetValue(slot.Info.SlotDescription, out var slotTokens))
						{
							slotTokens.Add(slot.Token);
						}
					}
					else
					{
						List<Token> list = new List<Token>();
						if (slot.TokenPresent)
						{
							list.Add(slot.Token);
						}
						dictionary.Add(slot.Info.SlotDescription, list);
					}
					// The unrecognized-token filter runs over every group each time a slot is
					// added.
					if (!withoutUnrecognizedTokens)
					{
						continue;
					}
					foreach (string key in dictionary.Keys)
					{
						if (dictionary.TryGetValue(key, out var group))
						{
							// Unrecognized tokens are removed from a group only when it also holds
							// other tokens. For example, a group of two unrecognized tokens and
							// one recognized token keeps only the recognized one, while a group of
							// only unrecognized tokens, or an empty group, is left as it is.
							List<Token> unrecognized = group.FindAll(UnrecognizedTokens);
							if (unrecognized != null && unrecognized.Count != group.Count)
							{
								group.RemoveAll(UnrecognizedTokens);
							}
						}
					}
				}
				if (dictionary.Count <= 0)
				{
					return 0;
				}
				tokens = new Dictionary<string, Token[]>();
				foreach (KeyValuePair<string, List<Token>> item in dictionary)
				{
					tokens.Add(item.Key, (item.Value == null) ? new Token[0] : item.Value.ToArray());
				}
			}
			catch (Exception ex)
			{
				if (ex is CryptokiException)
				{
					return (ex as CryptokiException).ErrorCode;
				}
				return -1;
			}
			return 0;
		}

		public static int GetTokens(Slot[] slots, out Dictionary<string, Token[]> tokens)
		{
			return GetTokens(slots, out tokens, withoutUnrecognizedTokens: true);
		}

		public static int GetAllTokens(out Dictionary<string, Token[]> tokens, bool withoutUnrecognizedTokens)
		{
			tokens = null;
			int result = 0;
			if ((result = Initialize()) != 0)
			{
				return result;
			}
			try
			{
				if ((result = GetSlots(Cryptokis, out var slots)) != 0)
				{
					return result;
				}
				if ((result = GetTokens(slots, out var foundTokens, withoutUnrecognizedTokens)) != 0)
				{
					return result;
				}
				if (foundTokens != null)
				{
					tokens = foundTokens;
				}
			}
			catch (Exception ex)
			{
				if (ex is CryptokiException)
				{
					return (ex as CryptokiException).ErrorCode;
				}
				return -1;
			}
			return 0;
		}

		public static int GetAllTokens(out Dictionary<string, Token[]> tokens)
		{
			return GetAllTokens(out tokens, withoutUnrecognizedTokens: true);
		}

		public static int SignData(Token token, MechanismType algorithm, byte[] data, out byte[] signature)
		{
			signature = null;
			int result = 0;
			if ((result = Initialize()) != 0)
			{
				return result;
			}
			Session session = null;
			try
			{
				if (token == null)
				{
					return 3;
				}
				// Mechanisms are fetched once and then kept on the token. FindMechanism returns
				// null when the token lacks the requested algorithm, which is reported as 112.
				if (token.Mechanisms == null && (result = token.GetAllMechanisms()) != 0)
				{
					return result;
				}
				Mechanism mechanism = token.FindMechanism(algorithm);
				if (mechanism == null)
				{
					return 112;
				}
				// The read-write session is opened for this call only, and the finally block
				// closes it even after an early return.
				if ((result = token.OpenSession(rw: true, out session)) != 0)
				{
					return result;
				}
				if ((result = session.Digest(mechanism, data, out signature)) != 0)
				{
					return result;
				}
			}
			catch (Exception ex)
			{
				if (ex is CryptokiException)
				{
					return (ex as CryptokiException).ErrorCode;
				}
				return -1;
			}
			finally
			{
				if (session != null && session.IsOpen)
				{
					session.Close();
				}
			}
			return 0;
		}

		public static int SignHash(Token token, byte[] privateKeyId, MechanismType algorithm, string pin, byte[] data, out byte[] signature)
		{
			signature = null;
			int result = 0;
			if ((result = Initialize()) != 0)
			{
				return result;
			}
			Session session = null;
			try
			{
				if (token == null)
				{
					return 3;
				}
				if (token.Mechanisms == null && (result = token.GetAllMechanisms()) != 0)
				{
					return result;
				}
				Mechanism mechanism = token.FindMechanism(algorithm);
				if (mechanism == null)
				{
					return 112;
				}
				if ((result = token.OpenSession(rw: true, out session)) != 0)
				{
					return result;
				}
				// Logs in as user with the given PIN before listing objects, so private objects
				// are included in the search.
				if ((result = session.Login(UserType.User, pin)) != 0)
				{
					return result;
				}
				if ((result = session.FindObjects()) != 0)
				{
					return result;
				}
				// hKey stays 0 when no private key has an ID equal to privateKeyId. If several
				// keys match, the last one in Objects wins.
				uint hKey = 0u;
				CryptokiObject[] objects = session.Objects;
				foreach (CryptokiObject cryptokiObject in objects)
				{
					if (cryptokiObject is PrivateKey && ArraysEqual((cryptokiObject as PrivateKey).Id, privateKeyId))
					{
						hKey = (cryptokiObject as PrivateKey).ObjectHandle;
					}
					if (cryptokiObject is PublicKey && ArraysEqual((cryptokiObject as PublicKey).Id, privateKeyId))
					{
						_ = (cryptokiObject as PublicKey).ObjectHandle;
					}
				}
				if ((result = session.Sign(mechanism, hKey, data, out signature)) != 0)
				{
					return result;
				}
			}
			catch (Exception ex)
			{
				if (ex is CryptokiException)
				{
					return (ex as CryptokiException).ErrorCode;
				}
				return -1;
			}
			finally
			{
				// Logout runs before Close, and both run on every exit path once a session was
				// opened, including error returns.
				if (session != null)
				{
					if (session.IsLoggedIn)
					{
						session.Logout();
					}
					if (session.IsOpen)
					{
						session.Close();
					}
				}
			}
			return 0;
		}
	}
}
