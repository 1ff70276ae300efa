/*
 * Wraps a PKCS#11 library that is loaded from a DLL. The constructor loads the library and can
 * also run C_Initialize and C_GetInfo at once. After that, Initialize, GetSlots and Deinitialize
 * turn failures into integer codes instead of exceptions. Each C_* method packs its arguments into
 * an object array, calls the named library function through DllUtility with a matching delegate
 * type, and passes the result to C_Verify, which throws on anything other than CKR_OK; it then
 * reads its outputs back from that same array. Slot objects hold this instance and call back into
 * its internal methods, and every call shares the library handle and the initialized flag.
 */
using System;
using System.Collections.Generic;
using System.Text;
using static PrilaDex.EDK.Crypto.PKCS11;
namespace PrilaDex.EDK.Crypto
{
	/// <summary>
	/// First class supporting PKCS#11 operations (others requrie an instance of a Cryptoki - it serves as a context for them.
	/// </summary>
	public class Cryptoki
	{
		//nested types
		public delegate uint					NotifyCallback(uint hSession, uint aEvent, IntPtr pApplication);
		/* --------------------- fields ---------------------------- */
		private IntPtr							PKCS11DllHandle;
		private string							cspName;
		/// <summary>
		/// True only after both C_Initialize and C_GetInfo have succeeded, and cleared by a
		/// successful C_Finalize; Deinitialize and the finalizer call C_Finalize only when it is
		/// set.
		/// </summary>
		private bool							initialized;
		/// <summary>
		/// Filled by C_GetInfo during initialization and null before that, which makes ToString
		/// fall back to the default object text.
		/// </summary>
		private	CryptokiInfo					info;
		/// <summary>
		/// Filled by GetSlots; while it is null, Slots and ActiveSlots return null rather than an
		/// empty array.
		/// </summary>
		private List<Slot>						slots;
		#region properties
		public bool Initialized
		{
			get
			{
				return initialized;
			}
		}
		public CryptokiInfo Info
		{
			get
			{
				return info;
			}
		}
		/// <summary>
		/// ToArray hands out a copy, so callers cannot add to or remove from the internal list.
		/// </summary>
		public Slot[] Slots
		{
			get
			{
				if (slots != null)
					return slots.ToArray();
				else
					return null;
			}
		}
		/// <summary>
		/// Keeps only the slots that pass the Active predicate, that is, non-null slots whose
		/// TokenPresent is true.
		/// </summary>
		public Slot[] ActiveSlots
		{
			get
			{
				if (slots != null)
					return slots.FindAll(Active).ToArray();
				else
					return null;
			}
		}
		public string CspName
		{
			get
			{
				return cspName;
			}
		}
		#endregion
		/* --------------------- constructors ---------------------- */
		public Cryptoki(string PKCS11DllName, string cspName, bool autoInitialize)
		{
			info					= null;
			slots					= null;
			this.cspName			= cspName;
			// Every later PKCS#11 call goes through this handle, so the library must be loaded
			// before any initialization is attempted.
			this.PKCS11DllHandle	= DllUtility.LoadWin32Library(PKCS11DllName);
			initialized				= false;
			// On this path a PKCS#11 error throws out of the constructor, whereas Initialize turns
			// the same error into a return code; initialized is set only after both calls have
			// succeeded.
			if (autoInitialize)
			{
				C_Initialize();
				C_GetInfo(out info);
				initialized			= true;
			}
		}
		/// <summary>
		/// Same as the three-argument constructor with autoInitialize true, so construction fails
		/// with an exception if initialization fails.
		/// </summary>
		public Cryptoki(string PKCS11DllName, string cspName)
			:
			this(PKCS11DllName, cspName, true)
		{
			
		}
		/* --------------------- destructor ------------------ */
		~Cryptoki()
		{
			// Follows the same steps as Deinitialize; because the handle is zeroed there, an
			// instance that was already deinitialized does nothing here.
			if (PKCS11DllHandle != IntPtr.Zero)
			{
				if (initialized)
					C_Finalize();
				DllUtility.FreeLibrary(PKCS11DllHandle);
				PKCS11DllHandle = IntPtr.Zero;
			}
		}
		/// <summary>
		/// Predicate for ActiveSlots: a slot counts as active only if it exists and reports a token
		/// present.
		/// </summary>
		private static bool Active(Slot s)
		{
			if (s == null)
				return false;
			if (s.TokenPresent)
				return true;
			return false;
		}
		/// <summary>
		/// The single result check shared by every C_* call: any value other than CKR_OK becomes a
		/// PKCS11FunctionExecutingException carrying that raw code.
		/// </summary>
		private static void C_Verify(uint result)
		{
			if (result != (uint) CK_RV.CKR_OK)
				throw new PKCS11FunctionExecutingException(result);
		}
		/* --------------------- methods --------------------- */
		/* --------------------- member functions for public use --------------------- */
		public int Initialize()
		{
			try
			{
				C_Initialize();
				C_GetInfo(out info);
				initialized				= true;
			}
			catch (Exception exc)
			{
				// A CryptokiException yields its ErrorCode, which for PKCS#11 failures is the
				// CK_RV value cast to int; any other exception yields -1, and 0 means success.
				if (exc is CryptokiException)
					return (exc as CryptokiException).ErrorCode;
				else
					return -1;
			}
			return 0;
		}
		public int Deinitialize()
		{
			try
			{
				// A repeated call only clears the flag, because the handle was zeroed the first
				// time; nothing in this class loads the library again afterwards.
				if (PKCS11DllHandle != IntPtr.Zero)
				{
					if (initialized)
						C_Finalize();
					DllUtility.FreeLibrary(PKCS11DllHandle);
					PKCS11DllHandle = IntPtr.Zero;
				}
				initialized				= false;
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
		public int GetSlots()
		{
			try
			{
				uint[] slotIDs;
				int count = 0;
				// Passes false, so every slot is listed whether or not it holds a token; token
				// filtering happens later in ActiveSlots.
				C_GetSlotList(false, out slotIDs, out count);
				// When the library reports no slots, a list from an earlier call is left
				// unchanged.
				if (count > 0)
				{
					slots = new List<Slot>();
					foreach (uint id in slotIDs)
					{
						Slot s = new Slot(id, this);
						// Each slot fetches its own information through this instance; the first
						// non-zero result is returned at once, leaving slots holding only the
						// slots added before it.
						int result = s.GetInfo();
						if (result != 0)
							return result;
						slots.Add(s);
					}
				}
			}
			catch (Exception exc)
			{
				// Any exception drops the partially built list, so Slots then returns null.
				slots = null;
				if (exc is CryptokiException)
					return (exc as CryptokiException).ErrorCode;
				else
					return -1;
			}
			return 0;
		}
		/* --------------------- pkcs11 API member functions --------------------- */
		private void C_Initialize()
		{
			uint result = DllUtility.InvokeFunction<uint>(PKCS11DllHandle, PKCS11Res.fun_C_Initialize, typeof(C_Initialize_Delegate));
			C_Verify(result);
		}
		private void C_Finalize()
		{
			uint result = DllUtility.InvokeFunction<uint>(PKCS11DllHandle, PKCS11Res.fun_C_Finalize, typeof(C_Finalize_Delegate));
			C_Verify(result);
			// Reached only after C_Verify succeeds; if finalization fails, the flag stays true.
			initialized = false;
		}
		private void C_GetInfo(out CryptokiInfo info)
		{
			info			= null;
			// The CK_INFO goes into the parameter array, and the filled copy is read back from
			// pars[0] after the call, not from a local.
			object[] pars	= new object[] { new CK_INFO() };
			uint result		= DllUtility.InvokeFunction<uint>(PKCS11DllHandle, PKCS11Res.fun_C_GetInfo, typeof(C_GetInfo_Delegate), ref pars);
			C_Verify(result);
			info			= new CryptokiInfo((CK_INFO) pars[0]);
		}
		private void C_GetSlotList(bool tokenPresent, out uint[] slotIDs, out int numberOfSlots)
		{
			slotIDs					= null;
			numberOfSlots			= 0;
			IntPtr pSlotIDs			= IntPtr.Zero;
			uint pulCount			= 0;
			// The first call passes a zero pointer, so the library only writes the slot count into
			// pars[2]; this is the PKCS#11 two-call pattern of asking for the size first.
			object[] pars1			= new object[] { tokenPresent ? (byte) 1 : (byte) 0, pSlotIDs, pulCount };
			uint result				= DllUtility.InvokeFunction<uint>(PKCS11DllHandle, PKCS11Res.fun_C_GetSlotList, typeof(C_GetSlotList_Delegate), ref pars1);
			C_Verify(result);
			pulCount				= (uint) pars1[2];
			if (pulCount > 0)
			{
				try
				{
					// Four bytes per slot ID, one 32-bit value each; for example, 3 slots need 12
					// bytes, read back at offsets 0, 4 and 8.
					pSlotIDs			= System.Runtime.InteropServices.Marshal.AllocHGlobal(4 * (int)pulCount);
					pars1				= new object[] { tokenPresent ? (byte)1 : (byte)0, pSlotIDs, pulCount };
					result				= DllUtility.InvokeFunction<uint>(PKCS11DllHandle, PKCS11Res.fun_C_GetSlotList, typeof(C_GetSlotList_Delegate), ref pars1);
					C_Verify(result);
					// The count is read again after the second call, and only that many entries
					// are copied out of the buffer.
					pulCount			= (uint) pars1[2];
					List<uint> pulWSlotIDs = new System.Collections.Generic.List<uint>();
					for (int i = 0; i < (int)pulCount; i++)
						pulWSlotIDs.Add((uint) System.Runtime.InteropServices.Marshal.ReadInt32(pSlotIDs, 4 * i));
					slotIDs				= pulWSlotIDs.ToArray();
				}
				finally
				{
					// Runs whether or not the second call throws, so the unmanaged buffer is
					// always released.
					System.Runtime.InteropServices.Marshal.FreeHGlobal(pSlotIDs);
				}
			}
			// Zero when the first call reported no slots, and slotIDs then stays null.
			numberOfSlots			= (int) pulCount;
		}
		internal void C_GetSlotInfo(uint slotID, out SlotInfo info)
		{
			info			= null;
			object[] pars	= new object[] { slotID, new CK_SLOT_INFO()	};
			uint result		= DllUtility.InvokeFunction<uint>(PKCS11DllHandle, PKCS11Res.fun_C_GetSlotInfo, typeof(C_GetSlotInfo_Delegate), ref pars);
			C_Verify(result);
			info			= new SlotInfo((CK_SLOT_INFO) pars[1]);
		}
		internal void C_GetTokenInfo(uint slotID, out TokenInfo info)
		{
			info			= null;
			object[] pars	= new object[] { slotID, new CK_TOKEN_INFO() };
			uint result		= DllUtility.InvokeFunction<uint>(PKCS11DllHandle, PKCS11Res.fun_C_GetTokenInfo, typeof(C_GetTokenInfo_Delegate), ref pars);
			C_Verify(result);
			info			= new TokenInfo((CK_TOKEN_INFO) pars[1]);
		}
		internal void C_GetMechanismList(uint slotID, out MechanismType[] mechanismTypes, out int numberOfMechanisms)
		{
			mechanismTypes			= null;
			numberOfMechanisms		= 0;
			IntPtr pMechanismList	= IntPtr.Zero;
			uint ulCount			= 0;
			// Same two-call pattern as C_GetSlotList: first the count, then a buffer of four bytes
			// per mechanism, which the finally block frees.
			object[] pars1			= new object[] { slotID, pMechanismList, ulCount };
			uint result				= DllUtility.InvokeFunction<uint>(PKCS11DllHandle, PKCS11Res.fun_C_GetMechanismList, typeof(C_GetMechanismList_Delegate), ref pars1);
			C_Verify(result);
			ulCount					= (uint) pars1[2];
			if (ulCount > 0)
			{
				try
				{
					pMechanismList = System.Runtime.InteropServices.Marshal.AllocHGlobal(4 * (int)ulCount);
					pars1 = new object[] { slotID, pMechanismList, ulCount };
					result = DllUtility.InvokeFunction<uint>(PKCS11DllHandle, PKCS11Res.fun_C_GetMechanismList, typeof(C_GetMechanismList_Delegate), ref pars1);
					C_Verify(result);
					ulCount = (uint)pars1[2];
					List<MechanismType> pulWMechanismList = new System.Collections.Generic.List<MechanismType>();
					for (int i = 0; i < (int)ulCount; i++)
						pulWMechanismList.Add((MechanismType) (uint) System.Runtime.InteropServices.Marshal.ReadInt32(pMechanismList, 4 * i));
					mechanismTypes = pulWMechanismList.ToArray();
				}
				finally
				{
					System.Runtime.InteropServices.Marshal.FreeHGlobal(pMechanismList);
				}
			}
			numberOfMechanisms		= (int) ulCount;
		}
		internal void C_GetMechanismInfo(uint slotID, MechanismType mechanismType, out MechanismInfo info)
		{
			info			= null;
			// The mechanism is passed as its uint value, and the filled CK_MECHANISM_INFO comes
			// back at pars[2].
			object[] pars	= new object[] { slotID, (uint) mechanismType, new CK_MECHANISM_INFO() };
			uint result		= DllUtility.InvokeFunction<uint>(PKCS11DllHandle, PKCS11Res.fun_C_GetMechanismInfo, typeof(GetMechanismInfo_Delegate), ref pars);
			C_Verify(result);
			info			= new MechanismInfo((CK_MECHANISM_INFO) pars[2]);
		}
		internal void C_OpenSession(uint slotId, bool readOnly, out uint sessionHandle)
		{
			sessionHandle	= 0u;
			IntPtr pApplication = IntPtr.Zero;
			IntPtr pNotify	= IntPtr.Zero;
			uint pSession	= 0u;
			// Sessions are always serial; readOnly removes only the read/write bit, so a read-only
			// request leaves just CKF_SERIAL_SESSION.
			uint flags		= CryptokiFlags.CKF_RW_SESSION | CryptokiFlags.CKF_SERIAL_SESSION;
			if (readOnly)
				flags = flags & ~CryptokiFlags.CKF_RW_SESSION;
			// No application pointer or notification callback is registered, and the new session
			// handle comes back at pars[4].
			object[] pars	= new object[] { slotId, flags, pApplication, pNotify, pSession };
			uint result		= DllUtility.InvokeFunction<uint>(PKCS11DllHandle, PKCS11Res.fun_C_OpenSession, typeof(C_OpenSession_Delegate), ref pars);
			C_Verify(result);
			sessionHandle	= (uint)pars[4];
		}
		internal void C_GetSessionInfo(uint sessionHandle, out SessionInfo info)
		{
			info			= null;
			object[] pars	= new object[] { sessionHandle, new CK_SESSION_INFO() };
			uint result		= DllUtility.InvokeFunction<uint>(PKCS11DllHandle, PKCS11Res.fun_C_GetSessionInfo, typeof(C_GetSessionInfo_Delegate), ref pars);
			C_Verify(result);
			info			= new SessionInfo((CK_SESSION_INFO) pars[1]);
		}
		internal void C_CloseSession(uint sessionHandle)
		{
			object[] pars	= new object[] { sessionHandle };
			uint result		= DllUtility.InvokeFunction<uint>(PKCS11DllHandle, PKCS11Res.fun_C_CloseSession, typeof(C_CloseSession_Delegate), ref pars);
			C_Verify(result);
		}
		internal void C_CloseAllSessions(uint slotId)
		{
			object[] pars	= new object[] { slotId };
			uint result		= DllUtility.InvokeFunction<uint>(PKCS11DllHandle, PKCS11Res.fun_C_CloseAllSessions, typeof(C_CloseAllSessions_Delegate), ref pars);
			C_Verify(result);
		}
		internal void C_Login(uint sessionHandle, UserType userType, string pin)
		{
			// The PIN goes to the library as UTF-8 bytes with an explicit length and no
			// terminating zero; a null pin throws in GetBytes before the library is called.
			byte[] pinBytes = System.Text.Encoding.UTF8.GetBytes(pin);
			object[] pars = new object[] { sessionHandle, (uint) userType, pinBytes, (uint)pinBytes.Length };
			uint result      = DllUtility.InvokeFunction<uint>(PKCS11DllHandle, PKCS11Res.fun_C_Login, typeof(C_Login_Delegate), ref pars);
			C_Verify(result);
		}
		internal void C_Logout(uint sessionHandle)
		{
			object[] pars	= new object[] { sessionHandle };
			uint result		= DllUtility.InvokeFunction<uint>(PKCS11DllHandle, PKCS11Res.fun_C_Logout, typeof(C_Logout_Delegate), ref pars);
			C_Verify(result);
		}
		internal void C_FindObjectsInit(uint sessionHandle, IObjectAttribute[] templateAttrs)
		{
			// A null or empty template gives a zero pointer and a count of 0, which under PKCS#11
			// matches every object visible to the session.
			int count		= templateAttrs == null ? 0 : templateAttrs.Length;
			int size		= System.Runtime.InteropServices.Marshal.SizeOf(typeof(CK_ATTRIBUTE));
			IntPtr pTemplate = count == 0 ? IntPtr.Zero : System.Runtime.InteropServices.Marshal.AllocHGlobal(size * count);
			List<IntPtr> values = new List<IntPtr>();
			try
			{
				for (int i = 0; i < count; i++)
				{
					// A null value is sent with length 0, but at least one byte is still allocated
					// so that every attribute gets a real pointer.
					byte[] value = templateAttrs[i].Value ?? new byte[0];
					IntPtr pValue = System.Runtime.InteropServices.Marshal.AllocHGlobal(Math.Max(value.Length, 1));
					values.Add(pValue);
					System.Runtime.InteropServices.Marshal.Copy(value, 0, pValue, value.Length);
					// Each CK_ATTRIBUTE is written at index i of one contiguous array, so the
					// third attribute lands at offset 2 * size, and its pValue points at its own
					// copied buffer.
					System.Runtime.InteropServices.Marshal.StructureToPtr(new CK_ATTRIBUTE((uint) templateAttrs[i].Type, pValue, (uint) value.Length), pTemplate + size * i, false);
				}
				object[] pars	= new object[] { sessionHandle, pTemplate, (uint) count };
				uint result		= DllUtility.InvokeFunction<uint>(PKCS11DllHandle, PKCS11Res.fun_C_FindObjectsInit, typeof(C_FindObjectsInit_Delegate), ref pars);
				C_Verify(result);
			}
			finally
			{
				// The buffers are freed only after the call returns, because the library reads
				// them during C_FindObjectsInit; the values list records every allocation made so
				// far, even if a later step throws.
				foreach (IntPtr pValue in values)
					System.Runtime.InteropServices.Marshal.FreeHGlobal(pValue);
				if (pTemplate != IntPtr.Zero)
					System.Runtime.InteropServices.Marshal.FreeHGlobal(pTemplate);
			}
		}
		internal void C_FindObjects(uint sessionHandle, out uint[] objectHandles, uint maxObjectCount)
		{
			objectHandles   = null;
			// A maximum of zero skips the library call and leaves objectHandles null.
			if (maxObjectCount == 0)
				return;
			// The library fills at most maxObjectCount entries and reports the real count at
			// pars[3]; only that prefix is copied, so a search that finds nothing yields an empty
			// array rather than null.
			uint[] phObject = new uint[maxObjectCount];
			uint ulCount	= 0;
			object[] pars	= new object[] { sessionHandle, phObject, maxObjectCount, ulCount };
			uint result		= DllUtility.InvokeFunction<uint>(PKCS11DllHandle, PKCS11Res.fun_C_FindObjects, typeof(C_FindObjects_Delegate), ref pars);
			C_Verify(result);
			List<uint> list = new List<uint>();
			ulCount			= (uint) pars[3];
			if (ulCount > 0)
			{
				for (int i = 0; i < (int)ulCount; i++)
					list.Add(phObject[i]);
			}
			objectHandles	= list.ToArray();
		}
		internal void C_FindObjectsFinal(uint sessionHandle)
		{
			object[] pars	= new object[] { sessionHandle };
			uint result		= DllUtility.InvokeFunction<uint>(PKCS11DllHandle, PKCS11Res.fun_C_FindObjectsFinal, typeof(C_FindObjectsFinal_Delegate), ref pars);
			C_Verify(result);
		}
		internal void C_DestroyObject(uint sessionHandle, uint objectHandle)
		{
			object[] pars = new object[] { sessionHandle, objectHandle };
			uint result   = DllUtility.InvokeFunction<uint>(PKCS11DllHandle, PKCS11Res.fun_C_DestroyObject, typeof(C_DestroyObject_Delegate), ref pars);
			C_Verify(result);
		}
		internal void C_GetObjectSize(uint sessionHandle, uint objectHandle, out uint size)
		{
			size			= 0u;
			uint pulSize	= 0;
			object[] pars	= new object[] { sessionHandle, objectHandle, pulSize };
			uint result		= DllUtility.InvokeFunction<uint>(PKCS11DllHandle, PKCS11Res.fun_C_GetObjectSize, typeof(C_GetObjectSize_Delegate), ref pars);
			C_Verify(result);
			size			= (uint) pars[2];
		}
		internal void C_GetAttributeValue(uint sessionHandle, uint objectHandle, ref IObjectAttribute[] attributes)
		{
			// Null input does nothing; the array itself is never replaced, and only each element's
			// Value is set.
			if (attributes == null)
				return;
			// Each attribute is queried alone with a one-entry template, in two calls: first with
			// a null value pointer to learn the length, then with a buffer of exactly that length.
			foreach (IObjectAttribute objAttr in attributes)
			{
				CK_ATTRIBUTE attr				= new CK_ATTRIBUTE((uint) objAttr.Type, IntPtr.Zero, 0);
				IntPtr pTemplate				= System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(attr));
				System.Runtime.InteropServices.Marshal.StructureToPtr(attr, pTemplate, false);
				object[] pars1					= new object[] { sessionHandle, objectHandle, pTemplate, 1u };
				uint result						= DllUtility.InvokeFunction<uint>(PKCS11DllHandle, PKCS11Res.fun_C_GetAttributeValue, typeof(C_GetAttributeValue_Delegate), ref pars1);
				C_Verify(result);
				// Read through the template pointer, because the library writes the length into
				// the unmanaged template and not into attr.
				CK_ATTRIBUTE attrAfter			= (CK_ATTRIBUTE) System.Runtime.InteropServices.Marshal.PtrToStructure((IntPtr) pars1[2], typeof(CK_ATTRIBUTE));
				// A reported length of zero leaves Value null rather than an empty array.
				if (attrAfter.ulValueLen > 0)
				{
					// The first template is freed and replaced by one whose pValue points to a
					// fresh buffer of the reported size.
					System.Runtime.InteropServices.Marshal.FreeHGlobal(pTemplate);
					attr						= new CK_ATTRIBUTE(
						(uint) objAttr.Type,
						System.Runtime.InteropServices.Marshal.AllocHGlobal((int) attrAfter.ulValueLen),
						attrAfter.ulValueLen);
					pTemplate					= System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(attr));
					System.Runtime.InteropServices.Marshal.StructureToPtr(attr, pTemplate, false);
					pars1						= new object[] { sessionHandle, objectHandle, pTemplate, 1u };
					result						= DllUtility.InvokeFunction<uint>(PKCS11DllHandle, PKCS11Res.fun_C_GetAttributeValue, typeof(C_GetAttributeValue_Delegate), ref pars1);
					C_Verify(result);
					attrAfter					= (CK_ATTRIBUTE) System.Runtime.InteropServices.Marshal.PtrToStructure((IntPtr) pars1[2], typeof(CK_ATTRIBUTE));
					objAttr.Value				= new byte[attrAfter.ulValueLen];
					// Copies the length that the second call reported into a new array of that
					// size.
					System.Runtime.InteropServices.Marshal.Copy(attrAfter.pValue, objAttr.Value, 0, (int) attrAfter.ulValueLen);
					// Only the value buffer is freed here; the template is freed after the branch
					// on both paths.
					System.Runtime.InteropServices.Marshal.FreeHGlobal(attr.pValue);
				}
				else
					objAttr.Value				= null;
				System.Runtime.InteropServices.Marshal.FreeHGlobal(pTemplate);
			}
		}
		internal void C_SignInit(uint sessionHandle, CK_MECHANISM mechanism, uint objectHandle)
		{
			object[] pars	= new object[] { sessionHandle, mechanism, objectHandle };
			uint result		= DllUtility.InvokeFunction<uint>(PKCS11DllHandle, PKCS11Res.fun_C_SignInit, typeof(C_SignInit_Delegate), ref pars);
			C_Verify(result);
		}
		internal void C_Sign(uint sessionHandle, byte[] data, out byte[] signature)
		{
			signature			= null;
			// Null or empty data skips the call and leaves signature null.
			if (data == null || data.Length == 0)
				return;
			// The library is told the buffer holds 512 bytes, and the length returned at pars[4]
			// decides how many bytes are copied; for example, a 2048-bit RSA signature copies 256
			// bytes.
			IntPtr pSignature	= System.Runtime.InteropServices.Marshal.AllocHGlobal(512);
			uint pulSignatureLen= 512;
			object[] pars		= new object[] { sessionHandle, data, (uint) data.Length, pSignature, pulSignatureLen };
			uint result			= DllUtility.InvokeFunction<uint>(PKCS11DllHandle, PKCS11Res.fun_C_Sign, typeof(C_Sign_Delegate), ref pars);
			C_Verify(result);
			pulSignatureLen		= (uint) pars[4];
			if (pulSignatureLen > 0)
			{
				List<byte> lSignature = new System.Collections.Generic.List<byte>();
				for (int i = 0; i < (int)pulSignatureLen; i++)
					lSignature.Add(System.Runtime.InteropServices.Marshal.ReadByte((IntPtr)pars[3], i));
				signature		= lSignature.ToArray();
			}
			System.Runtime.InteropServices.Marshal.FreeHGlobal(pSignature);
		}
		internal void C_SignFinal(uint sessionHandle, out byte[] signature)
		{
			signature		 = null;
			object[] pars	 = new object[] { sessionHandle, IntPtr.Zero, 0u };
			uint result		 = DllUtility.InvokeFunction<uint>(PKCS11DllHandle, PKCS11Res.fun_C_SignFinal, typeof(C_SignFinal_Delegate), ref pars);
			C_Verify(result);
		}
		internal void C_DigestInit(uint sessionHandle, CK_MECHANISM mechanism)
		{
			object[] pars	= new object[] { sessionHandle, mechanism };
			uint result		= DllUtility.InvokeFunction<uint>(PKCS11DllHandle, PKCS11Res.fun_C_DigestInit, typeof(C_DigestInit_Delegate), ref pars);
			C_Verify(result);
		}
		internal void C_Digest(uint sessionHandle, byte[] data, out byte[] digest)
		{
			digest				= null;
			if (data == null || data.Length == 0)
				return;
			// The library is told the buffer holds 64 bytes, and the returned length decides how
			// many bytes are copied; for example, a 32-byte result copies 32 bytes.
			IntPtr pDigest		= System.Runtime.InteropServices.Marshal.AllocHGlobal(64);
			uint pulDigestLen	= 64;
			object[] pars		= new object[] { sessionHandle, data, (uint) data.Length, pDigest, pulDigestLen };
			uint result			= DllUtility.InvokeFunction<uint>(PKCS11DllHandle, PKCS11Res.fun_C_Digest, typeof(C_Digest_Delegate), ref pars);
			C_Verify(result);
			pulDigestLen		= (uint) pars[4];
			if (pulDigestLen > 0)
			{
				List<byte> lDigest = new System.Collections.Generic.List<byte>();
				for (int i = 0; i < (int)pulDigestLen; i++)
					lDigest.Add(System.Runtime.InteropServices.Marshal.ReadByte((IntPtr)pars[3], i));
				digest			= lDigest.ToArray();
			}
			System.Runtime.InteropServices.Marshal.FreeHGlobal(pDigest);
		}
		internal void C_DigestFinal(uint sessionHandle, byte[] digest)
		{
			object[] pars	 = new object[] { sessionHandle, IntPtr.Zero, 0u };
			uint result		 = DllUtility.InvokeFunction<uint>(PKCS11DllHandle, PKCS11Res.fun_C_DigestFinal, typeof(C_DigestFinal_Delegate), ref pars);
			C_Verify(result);
		}
		internal void C_VerifyInit(uint sessionHandle, CK_MECHANISM mechanism, uint objectHandle)
		{
			object[] pars	= new object[] { sessionHandle, mechanism, objectHandle };
			uint result		= DllUtility.InvokeFunction<uint>(PKCS11DllHandle, PKCS11Res.fun_C_VerifyInit, typeof(C_VerifyInit_Delegate), ref pars);
			C_Verify(result);
		}
		/// <summary>
		/// Overloads the private result check by parameter list; unlike the other data methods,
		/// empty input throws instead of returning. A rejected signature comes back as a non-OK
		/// result and so as an exception, which means success is signalled only by a normal return.
		/// </summary>
		internal void C_Verify(uint sessionHandle, byte[] data, byte[] signature)
		{
			if (data == null || data.Length == 0 || signature == null || signature.Length == 0)
				throw new ArgumentException("Data and signature must not be empty.");
			object[] pars		= new object[] { sessionHandle, data, (uint) data.Length, signature, (uint) signature.Length };
			uint result			= DllUtility.InvokeFunction<uint>(PKCS11DllHandle, PKCS11Res.fun_C_Verify, typeof(C_Verify_Delegate), ref pars);
			C_Verify(result);
		}
		internal void C_VerifyFinal(uint sessionHandle, byte[] signature)
		{
			object[] pars	 = new object[] { sessionHandle, signature, (uint) signature.Length };
			uint result		 = DllUtility.InvokeFunction<uint>(PKCS11DllHandle, PKCS11Res.fun_C_VerifyFinal, typeof(C_VerifyFinal_Delegate), ref pars);
			C_Verify(result);
		}
		internal void C_EncryptInit(uint sessionHandle, CK_MECHANISM mechanism, uint objectHandle)
		{
			object[] pars	= new object[] { sessionHandle, mechanism, objectHandle };
			uint result		= DllUtility.InvokeFunction<uint>(PKCS11DllHandle, PKCS11Res.fun_C_EncryptInit, typeof(C_EncryptInit_Delegate), ref pars);
			C_Verify(result);
		}
		internal void C_Encrypt(uint sessionHandle, byte[] data, out byte[] encryptedData)
		{
			encryptedData		= null;
			if (data == null || data.Length == 0)
				return;
			// The first call passes a zero output pointer and length 0, so the library reports the
			// needed ciphertext size in pars[4]; the second call fills a buffer of that size, and
			// its returned length picks the bytes copied.
			object[] pars		= new object[] { sessionHandle, data, (uint) data.Length, IntPtr.Zero, 0u };
			uint result			= DllUtility.InvokeFunction<uint>(PKCS11DllHandle, PKCS11Res.fun_C_Encrypt, typeof(C_Encrypt_Delegate), ref pars);
			C_Verify(result);
			uint pulEncDataLen	= (uint) pars[4];
			IntPtr pEncData		= System.Runtime.InteropServices.Marshal.AllocHGlobal((int) pulEncDataLen);
			pars				= new object[] { sessionHandle, data, (uint) data.Length, pEncData, pulEncDataLen };
			result				= DllUtility.InvokeFunction<uint>(PKCS11DllHandle, PKCS11Res.fun_C_Encrypt, typeof(C_Encrypt_Delegate), ref pars);
			C_Verify(result);
			pulEncDataLen		= (uint) pars[4];
			if (pulEncDataLen > 0)
			{
				List<byte> lEncData = new System.Collections.Generic.List<byte>();
				for (int i = 0; i < (int)pulEncDataLen; i++)
					lEncData.Add(System.Runtime.InteropServices.Marshal.ReadByte((IntPtr)pars[3], i));
				encryptedData	= lEncData.ToArray();
			}
			System.Runtime.InteropServices.Marshal.FreeHGlobal(pEncData);
		}
		internal void C_EncryptFinal(uint sessionHandle, out byte[] lastEncryptedPart)
		{
			lastEncryptedPart	= null;
			object[] pars		= new object[] { sessionHandle, IntPtr.Zero, 0u };
			uint result			= DllUtility.InvokeFunction<uint>(PKCS11DllHandle, PKCS11Res.fun_C_EncryptFinal, typeof(C_EncryptFinal_Delegate), ref pars);
			C_Verify(result);
		}
		internal void C_DecryptInit(uint sessionHandle, CK_MECHANISM mechanism, uint objectHandle)
		{
			object[] pars	= new object[] { sessionHandle, mechanism, objectHandle };
			uint result		= DllUtility.InvokeFunction<uint>(PKCS11DllHandle, PKCS11Res.fun_C_DecryptInit, typeof(C_DecryptInit_Delegate), ref pars);
			C_Verify(result);
		}
		internal void C_Decrypt(uint sessionHandle, byte[] encryptedData, out byte[] data)
		{
			data				= null;
			if (encryptedData == null || encryptedData.Length == 0)
				return;
			// Same size-then-fill sequence as C_Encrypt; the length returned by the second call
			// can be smaller than the first estimate, and only that many bytes are copied.
			object[] pars		= new object[] { sessionHandle, encryptedData, (uint) encryptedData.Length, IntPtr.Zero, 0u };
			uint result			= DllUtility.InvokeFunction<uint>(PKCS11DllHandle, PKCS11Res.fun_C_Decrypt, typeof(C_Decrypt_Delegate), ref pars);
			C_Verify(result);
			uint pulEncDataLen	= (uint) pars[4];
			IntPtr pEncData		= System.Runtime.InteropServices.Marshal.AllocHGlobal((int) pulEncDataLen);
			pars				= new object[] { sessionHandle, encryptedData, (uint) encryptedData.Length, pEncData, pulEncDataLen };
			result				= DllUtility.InvokeFunction<uint>(PKCS11DllHandle, PKCS11Res.fun_C_Decrypt, typeof(C_Decrypt_Delegate), ref pars);
			C_Verify(result);
			pulEncDataLen		= (uint) pars[4];
			if (pulEncDataLen > 0)
			{
				List<byte> lData = new System.Collections.Generic.List<byte>();
				for (int i = 0; i < (int)pulEncDataLen; i++)
					lData.Add(System.Runtime.InteropServices.Marshal.ReadByte((IntPtr)pars[3], i));
				data			= lData.ToArray();
			}
			System.Runtime.InteropServices.Marshal.FreeHGlobal(pEncData);
		}
		internal void C_DecryptFinal(uint sessionHandle, out byte[] lastPart)
		{
			lastPart		 = null;
			object[] pars	 = new object[] { sessionHandle, IntPtr.Zero, 0u };
			uint result		 = DllUtility.InvokeFunction<uint>(PKCS11DllHandle, PKCS11Res.fun_C_DecryptFinal, typeof(C_DecryptFinal_Delegate), ref pars);
			C_Verify(result);
		}
		/* --------------------- overrides --------------------- */
		public override string ToString()
		{
			// Before initialization there is no library information, so the default object text is
			// returned.
			if (info == null)
				return base.ToString();
			else
				return info.ToString();
		}
	}
}
