/*
 * Declares the managed side of a PKCS#11 (Cryptoki) binding to a native library. It holds
 * sequential, unpadded structs that match the native records, the CK_RV result codes, direct
 * P/Invoke entry points for initialization and slot and token queries, and delegate types whose
 * signatures mirror the other native functions. Two helpers move a marshaled struct to and from a
 * raw byte array through temporary unmanaged memory. A generated resource class looks up
 * per-function strings by key, and SessionInfo turns the native session record into a read-only
 * managed object. Calls follow the PKCS#11 order: initialize first, then query slots and tokens,
 * and finalize last.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Globalization;
using System.Text;
using PrilaDex.EDK.Crypto;
using System.Security;


namespace PrilaDex.EDK.Crypto
{
    /// <summary>
    /// A static container for native types, codes and signatures; its only data is the library name
    /// constant, so nothing in it needs construction or disposal.
    /// </summary>
    public static class PKCS11
    {
        #region PINVOKE_DECLARATIONS|PKCS11_TYPE_AND_ENUM

        #region PKCS11_TYPES

        /// <summary>
        /// Two bytes, major then minor. Pack = 1 leaves no padding, and the CharSet setting has no
        /// effect because there are no string fields.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode,Pack = 1)]
        internal struct CK_VERSION
        {
            public byte major;
            public byte minor;
        }

        /// <summary>
        /// With Pack = 1 this struct is 16 bytes in a 64-bit process (4 + 8 + 4) and 12 bytes in a
        /// 32-bit one, so template arrays handed to native code use that stride. The memory at
        /// pValue belongs to the caller and must stay allocated until the native call returns.
        /// Under PKCS#11, a null pValue passed to C_GetAttributeValue makes the library write the
        /// needed length into ulValueLen, so a value is read in two calls: first the size, then a
        /// buffer of that size.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct CK_ATTRIBUTE
        {
            public uint type;
            public IntPtr pValue;
            public uint ulValueLen;

            /// <summary>
            /// Stores the three values as given. The pointed-to bytes are not copied, and
            /// ulValueLen is taken on trust as the buffer size.
            /// </summary>
            internal CK_ATTRIBUTE(uint type, IntPtr pValue, uint ulValueLen)
            {
                this.type = type;
                this.pValue = pValue;
                this.ulValueLen = ulValueLen;
            }
        }

        /// <summary>
        /// Carries the value as a managed array instead of a raw pointer, with the length always
        /// taken from that array.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct CK_ATTRIBUTE1
        {
            public uint type;
            public byte[] pValue;
            public uint ulValueLen;

            /// <summary>
            /// A null value throws NullReferenceException when Length is read; an empty array gives
            /// ulValueLen 0.
            /// </summary>
            internal CK_ATTRIBUTE1(uint type, byte[] value)
            {
                this.type = type;
                this.pValue = value;
                this.ulValueLen = (uint)value.Length;
            }
        }

        /// <summary>
        /// Eight bytes in total, with no separators and no padding: year, then month, then day.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct CK_DATE
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] year;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] month;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] day;

            /// <summary>
            /// The year is written as 4 ASCII digits and the month and day as 2 each, which matches
            /// the SizeConst lengths. The marshaller rejects an embedded array whose length differs
            /// from SizeConst, so changing a digit width breaks marshaling. Month 12 becomes
            /// {0x31, 0x32}.
            /// </summary>
            internal CK_DATE(DateTime date)
            {
                year = Encoding.ASCII.GetBytes(date.Year.ToString("D4", CultureInfo.InvariantCulture));
                month = Encoding.ASCII.GetBytes(date.Month.ToString("D2", CultureInfo.InvariantCulture));
                day = Encoding.ASCII.GetBytes(date.Day.ToString("D2", CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Selects the algorithm for the encrypt, decrypt, digest, sign and verify Init delegates,
        /// which take it by reference. A mechanism without a parameter uses IntPtr.Zero and length
        /// 0; any parameter block must stay allocated for the whole Init call.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct CK_MECHANISM
        {
            public uint mechanism;
            public IntPtr pParameter;
            public uint ulParameterLen;

            internal CK_MECHANISM(uint mechanism, IntPtr pParameter, uint ulParameterLen)
            {
                this.mechanism = mechanism;
                this.pParameter = pParameter;
                this.ulParameterLen = ulParameterLen;
            }
        }

        /// <summary>
        /// Passed by reference to C_Initialize. A default instance has all four mutex callbacks as
        /// IntPtr.Zero, flags 0 and pReserved null. Under PKCS#11 that tells the library it will
        /// not be called from several threads at once; setting CKF_OS_LOCKING_OK in flags lets it
        /// use operating-system locks instead.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct CK_C_INITIALIZE_ARGS
        {
            public IntPtr CreateMutex;
            public IntPtr DestroyMutex;
            public IntPtr LockMutex;
            public IntPtr UnlockMutex;
            public uint flags;
            public IntPtr pReserved;
        }

        /// <summary>
        /// Filled by C_GetInfo. The unpadded size is 2 + 32 + 4 + 32 + 2 = 72 bytes. Under PKCS#11
        /// both text arrays are blank-padded rather than zero-terminated, so decoding should read
        /// all 32 bytes and trim trailing spaces.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct CK_INFO
        {
            public CK_VERSION cryptokiVersion;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] manufacturerID;

            public uint flags;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] libraryDescription;

            public CK_VERSION libraryVersion;
        }

        /// <summary>
        /// Filled through GetMechanismInfo_Delegate and twelve bytes long. Under PKCS#11, whether
        /// the key sizes count bits or bytes depends on the mechanism.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct CK_MECHANISM_INFO
        {
            public uint ulMinKeySize;
            public uint ulMaxKeySize;
            public uint flags;
        }

        /// <summary>
        /// Native record read by the internal SessionInfo constructor further down; 16 bytes, in
        /// the order that constructor consumes them.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct CK_SESSION_INFO
        {
            public uint slotID;
            public uint state;
            public uint flags;
            public uint ulDeviceError;
        }

        /// <summary>
        /// Filled by C_GetSlotInfo; 64 + 32 + 4 + 2 + 2 = 104 bytes. The text fields are
        /// blank-padded to fixed width, and bit 0x1 of flags (CKF_TOKEN_PRESENT) reports whether a
        /// token is inserted.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct CK_SLOT_INFO
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public byte[] slotDescription;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] manufacturerID;

            public uint flags;

            public CK_VERSION hardwareVersion;

            public CK_VERSION firmwareVersion;
        }
        

        /// <summary>
        /// Holds a managed attribute array. The template-taking delegates below accept an IntPtr
        /// instead, so a template must be written to unmanaged memory as contiguous CK_ATTRIBUTE
        /// entries before such a call.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct CK_TEMPLATE
        {
            public CK_ATTRIBUTE[] template;
        }

        /// <summary>
        /// Filled by C_GetTokenInfo; unpadded size 32 + 32 + 16 + 16 + 11 × 4 + 2 + 2 + 16 = 160
        /// bytes. Label, manufacturer, model and serial are blank-padded, not zero-terminated.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct CK_TOKEN_INFO
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] label;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] manufacturerID;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] model;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] serialNumber;
            public uint flags;
            /// <summary>
            /// Under PKCS#11 the session, PIN and memory counts may hold special values meaning
            /// unavailable or effectively infinite, so they should be checked before being treated
            /// as plain numbers.
            /// </summary>
            public uint ulMaxSessionCount;
            public uint ulSessionCount;
            public uint ulMaxRwSessionCount;
            public uint ulRwSessionCount;
            public uint ulMaxPinLen;
            public uint ulMinPinLen;
            public uint ulTotalPublicMemory;
            public uint ulFreePublicMemory;
            public uint ulTotalPrivateMemory;
            public uint ulFreePrivateMemory;
            public CK_VERSION hardwareVersion;
            public CK_VERSION firmwareVersion;

            /// <summary>
            /// Under PKCS#11 this is sixteen ASCII characters, YYYYMMDDhhmmss followed by two
            /// zeros, and it is meaningful only when flags has CKF_CLOCK_ON_TOKEN set.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] utcTime;
        }

        #endregion PKCS11_TYPES

        #region PKCS11_TYPE_ENUM

        /// <summary>
        /// The native calls here return uint, so a result is compared with (uint)CK_RV.CKR_OK or
        /// cast to CK_RV. A code not listed still casts, and its ToString then prints the number
        /// instead of a name. Members are not in numeric order.
        /// </summary>
        public enum CK_RV : uint
        {
            /// <summary>
            /// The single success value; every nonzero result is an error.
            /// </summary>
            CKR_OK = 0x00000000,
            CKR_ARGUMENTS_BAD = 0x00000007,
            CKR_ATTRIBUTE_READ_ONLY = 0x00000010,
            CKR_ATTRIBUTE_SENSITIVE = 0x00000011,
            CKR_ATTRIBUTE_TYPE_INVALID = 0x00000012,
            CKR_ATTRIBUTE_VALUE_INVALID = 0x00000013,
            /// <summary>
            /// Output calls return this when the supplied buffer is shorter than the result, after
            /// writing the needed length back through the ref length argument so the caller can
            /// retry with a larger buffer.
            /// </summary>
            CKR_BUFFER_TOO_SMALL = 0x00000150,
            CKR_CANCEL = 0x00000001,
            CKR_CANT_LOCK = 0x0000000A,
            /// <summary>
            /// Returned when C_Initialize is called again before C_Finalize.
            /// </summary>
            CKR_CRYPTOKI_ALREADY_INITIALIZED = 0x00000191,
            /// <summary>
            /// Returned by other calls made before C_Initialize or after C_Finalize.
            /// </summary>
            CKR_CRYPTOKI_NOT_INITIALIZED = 0x00000190,
            CKR_DATA_INVALID = 0x00000020,
            CKR_DATA_LEN_RANGE = 0x00000021,
            CKR_DEVICE_ERROR = 0x00000030,
            CKR_DEVICE_MEMORY = 0x00000031,
            CKR_DEVICE_REMOVED = 0x00000032,
            CKR_DOMAIN_PARAMS_INVALID = 0x00000130,
            CKR_ENCRYPTED_DATA_INVALID = 0x00000040,
            CKR_ENCRYPTED_DATA_LEN_RANGE = 0x00000041,
            CKR_FUNCTION_CANCELED = 0x00000050,
            CKR_FUNCTION_FAILED = 0x00000006,
            CKR_FUNCTION_NOT_PARALLEL = 0x00000051,
            CKR_FUNCTION_NOT_SUPPORTED = 0x00000054,
            CKR_FUNCTION_REJECTED = 0x00000200,
            CKR_GENERAL_ERROR = 0x00000005,
            CKR_HOST_MEMORY = 0x00000002,
            CKR_INFORMATION_SENSITIVE = 0x00000170,
            CKR_KEY_CHANGED = 0x00000065,
            CKR_KEY_FUNCTION_NOT_PERMITTED = 0x00000068,
            CKR_KEY_HANDLE_INVALID = 0x00000060,
            CKR_KEY_INDIGESTIBLE = 0x00000067,
            CKR_KEY_NEEDED = 0x00000066,
            CKR_KEY_NOT_NEEDED = 0x00000064,
            CKR_KEY_NOT_WRAPPABLE = 0x00000069,
            CKR_KEY_SIZE_RANGE = 0x00000062,
            CKR_KEY_TYPE_INCONSISTENT = 0x00000063,
            CKR_KEY_UNEXTRACTABLE = 0x0000006A,
            CKR_MECHANISM_INVALID = 0x00000070,
            CKR_MECHANISM_PARAM_INVALID = 0x00000071,
            CKR_MUTEX_BAD = 0x000001A0,
            CKR_MUTEX_NOT_LOCKED = 0x000001A1,
            CKR_NEED_TO_CREATE_THREADS = 0x00000009,
            CKR_NO_EVENT = 0x00000008,
            CKR_OBJECT_HANDLE_INVALID = 0x00000082,
            CKR_OPERATION_ACTIVE = 0x00000090,
            CKR_OPERATION_NOT_INITIALIZED = 0x00000091,
            CKR_PIN_EXPIRED = 0x000000A3,
            CKR_PIN_INCORRECT = 0x000000A0,
            CKR_PIN_INVALID = 0x000000A1,
            CKR_PIN_LEN_RANGE = 0x000000A2,
            CKR_PIN_LOCKED = 0x000000A4,
            CKR_RANDOM_NO_RNG = 0x00000121,
            CKR_RANDOM_SEED_NOT_SUPPORTED = 0x00000120,
            CKR_SAVED_STATE_INVALID = 0x00000160,
            CKR_SESSION_CLOSED = 0x000000B0,
            CKR_SESSION_COUNT = 0x000000B1,
            CKR_SESSION_EXISTS = 0x000000B6,
            CKR_SESSION_HANDLE_INVALID = 0x000000B3,
            CKR_SESSION_PARALLEL_NOT_SUPPORTED = 0x000000B4,
            CKR_SESSION_READ_ONLY = 0x000000B5,
            CKR_SESSION_READ_ONLY_EXISTS = 0x000000B7,
            CKR_SESSION_READ_WRITE_SO_EXISTS = 0x000000B8,
            CKR_SIGNATURE_INVALID = 0x000000C0,
            CKR_SIGNATURE_LEN_RANGE = 0x000000C1,
            CKR_SLOT_ID_INVALID = 0x00000003,
            CKR_STATE_UNSAVEABLE = 0x00000180,
            CKR_TEMPLATE_INCOMPLETE = 0x000000D0,
            CKR_TEMPLATE_INCONSISTENT = 0x000000D1,
            CKR_TOKEN_NOT_PRESENT = 0x000000E0,
            CKR_TOKEN_NOT_RECOGNIZED = 0x000000E1,
            CKR_TOKEN_WRITE_PROTECTED = 0x000000E2,
            CKR_UNWRAPPING_KEY_HANDLE_INVALID = 0x000000F0,
            CKR_UNWRAPPING_KEY_SIZE_RANGE = 0x000000F1,
            CKR_UNWRAPPING_KEY_TYPE_INCONSISTENT = 0x000000F2,
            CKR_USER_ALREADY_LOGGED_IN = 0x00000100,
            CKR_USER_ANOTHER_ALREADY_LOGGED_IN = 0x00000104,
            CKR_USER_NOT_LOGGED_IN = 0x00000101,
            CKR_USER_PIN_NOT_INITIALIZED = 0x00000102,
            CKR_USER_TOO_MANY_TYPES = 0x00000105,
            CKR_USER_TYPE_INVALID = 0x00000103,
            CKR_WRAPPED_KEY_INVALID = 0x00000110,
            CKR_WRAPPED_KEY_LEN_RANGE = 0x00000112,
            CKR_WRAPPING_KEY_HANDLE_INVALID = 0x00000113,
            CKR_WRAPPING_KEY_SIZE_RANGE = 0x00000114,
            CKR_WRAPPING_KEY_TYPE_INCONSISTENT = 0x00000115,
        }

        #endregion
        #endregion PINVOKE_DECLARATIONS|PKCS11_TYPE_AND_ENUM

        /// <summary>
        /// Every DllImport below binds to this library. The runtime loads it on the first call, so
        /// DllNotFoundException or EntryPointNotFoundException surfaces then rather than when the
        /// type loads.
        /// </summary>
        private const string PKCS11Dll = "CCPkiP11.dll";
        #region PINVOKE_DELEGATE_DECLARATIONS

        /// <summary>
        /// SetLastError lets Marshal.GetLastWin32Error read the operating-system error after the
        /// call. The PKCS#11 outcome itself is the returned code, which must be CKR_OK before any
        /// other call here can succeed.
        /// </summary>
        [DllImport(PKCS11Dll, SetLastError = true)]
        internal static extern uint C_Initialize(ref CK_C_INITIALIZE_ARGS pArgs);

        /// <summary>
        /// Ends use of the library. Slot, session and object handles obtained earlier are not valid
        /// after it returns.
        /// </summary>
        [DllImport(PKCS11Dll, SetLastError = true)]
        internal static extern uint C_Finalize();

        [DllImport(PKCS11Dll, SetLastError = true)]
        internal static extern uint C_GetInfo(ref CK_INFO pInfo);

        /// <summary>
        /// Under PKCS#11 this is called twice. First pass IntPtr.Zero so pulCount receives the slot
        /// count, then pass a buffer of pulCount × 4 bytes (one uint per slot here) with pulCount
        /// set to its capacity. A nonzero tokenPresent limits the list to slots holding a token; if
        /// slots change between the calls, the second can return CKR_BUFFER_TOO_SMALL with the new
        /// count.
        /// </summary>
        [DllImport(PKCS11Dll, SetLastError = true)]
        internal static extern uint C_GetSlotList(byte tokenPresent, IntPtr pSlotList, ref uint pulCount);

        /// <summary>
        /// slotID should come from C_GetSlotList; an unknown ID gives CKR_SLOT_ID_INVALID.
        /// </summary>
        [DllImport(PKCS11Dll, SetLastError = true)]
        internal static extern uint C_GetSlotInfo(uint slotID, ref CK_SLOT_INFO slotInfo);

        /// <summary>
        /// Gives CKR_TOKEN_NOT_PRESENT when the slot has no token.
        /// </summary>
        [DllImport(PKCS11Dll, SetLastError = true)]
        internal static extern uint C_GetTokenInfo(uint slotID, ref CK_TOKEN_INFO tokenInfo);

        #region HelperFunctions
        // Convert a structure to byte array to access its field individually
        internal static byte[] StructureToByteArray(object obj)
        {
            // Marshal.SizeOf on the boxed struct measures its unmanaged layout, so a CK_INFO
            // yields 72. ByValArray fields must hold exactly their SizeConst length, or
            // StructureToPtr throws.
            int len = Marshal.SizeOf(obj);

            byte[] arr = new byte[len];

            IntPtr ptr = Marshal.AllocHGlobal(len);

            // Writes the struct in native layout, with the fixed-width arrays placed inline.
            Marshal.StructureToPtr(obj, ptr, true);

            // Copies exactly len bytes before the buffer is freed, so the returned array holds no
            // reference to unmanaged memory.
            Marshal.Copy(ptr, arr, 0, len);

            Marshal.FreeHGlobal(ptr);

            return arr;
        }

        // Converts a byte array to structure to access all of its fields
        internal static void ByteArrayToStructure(byte[] bytearray, ref object obj)
        {
            // obj serves only as a template for size and type; it is replaced by a newly built
            // boxed instance, so the caller reads the result from obj afterwards. bytearray must
            // hold at least len bytes or Marshal.Copy throws; for a CK_SESSION_INFO, len is 16 and
            // any bytes past 16 are ignored.
            int len = Marshal.SizeOf(obj);

            IntPtr i = Marshal.AllocHGlobal(len);

            // create structure from ptr 
            Marshal.Copy(bytearray, 0, i, len);

            // PtrToStructure builds fresh managed arrays for ByValArray fields, so the result
            // shares nothing with the buffer freed on the next line.
            obj = Marshal.PtrToStructure(i, obj.GetType());
            Marshal.FreeHGlobal(i);
        }
        #endregion HelperFunctions

        #region PKCS11_METHODS

        /// <summary>
        /// Signatures for native functions reached through function pointers rather than DllImport;
        /// Marshal.GetDelegateForFunctionPointer can wrap such a pointer in one of these types.
        /// Each returns a CK_RV code as uint, and all session, object, key and slot handles are
        /// uint.
        /// </summary>
        internal delegate uint C_CloseAllSessions_Delegate(uint slotID);
        internal delegate uint C_CloseSession_Delegate(uint hSession);
        /// <summary>
        /// Output pattern shared with Encrypt, Digest, Sign and the Final forms: pass IntPtr.Zero
        /// to learn the length through the ref argument, then pass a buffer of that size. Input
        /// byte[] arguments are passed as pointers to their first element, and the separate length
        /// must not exceed the array length.
        /// </summary>
        internal delegate uint C_Decrypt_Delegate(uint hSession, byte[] pEncryptedData, uint ulEncryptedDataLen, IntPtr pData, ref uint pulDataLen);
        internal delegate uint C_DecryptFinal_Delegate(uint hSession, IntPtr pLastPart, ref uint pulLastPartLen);
        /// <summary>
        /// Starts a decryption in the session. Under PKCS#11 it must be followed by one C_Decrypt,
        /// or by DecryptUpdate calls and then DecryptFinal; starting another decryption while one
        /// is open gives CKR_OPERATION_ACTIVE.
        /// </summary>
        internal delegate uint C_DecryptInit_Delegate(uint hSession, ref CK_MECHANISM pMechanism, uint hKey);
        internal delegate uint C_DecryptUpdate_Delegate(uint hSession, byte[] pEncryptedPart, uint ulEncryptedPartLen, IntPtr pPart, ref uint pulPartLen);
        internal delegate uint C_DestroyObject_Delegate(uint hSession, uint hObject);
        internal delegate uint C_DigestFinal_Delegate(uint hSession, IntPtr pDigest, ref uint pulDigestLen);
        /// <summary>
        /// The one Init signature with no key handle, because digesting needs no key.
        /// </summary>
        internal delegate uint C_DigestInit_Delegate(uint hSession, ref CK_MECHANISM pMechanism);
        internal delegate uint C_DigestUpdate_Delegate(uint hSession, byte[] pPart, uint ulPartLen);
       
        internal delegate uint C_Digest_Delegate(uint hSession, byte[] pData, uint ulDataLen, IntPtr pDigest, ref uint pulDigestLen);
        internal delegate uint C_EncryptFinal_Delegate(uint hSession, IntPtr pLastEncryptedPart, ref uint pulLastEncryptedPartLen);
        internal delegate uint C_EncryptInit_Delegate(uint hSession, ref CK_MECHANISM pMechanism, uint hKey);
        internal delegate uint C_EncryptUpdate_Delegate(uint hSession, byte[] pPart, uint ulPartLen, IntPtr pEncryptedPart, ref uint pulEncryptedPartLen);
        internal delegate uint C_Encrypt_Delegate(uint hSession, byte[] pData, uint ulDataLen, IntPtr pEncryptedData, ref uint pulEncryptedDataLen);
        /// <summary>
        /// The native function expects IntPtr.Zero for pReserved.
        /// </summary>
        internal delegate uint C_Finalize_Delegate(IntPtr pReserved);
        internal delegate uint C_FindObjectsFinal_Delegate(uint hSession);
        /// <summary>
        /// Search order under PKCS#11: FindObjectsInit with a template pointer and entry count
        /// (count 0 matches every object), then FindObjects repeatedly until it reports 0 objects,
        /// then FindObjectsFinal. Only one search can be active per session.
        /// </summary>
        internal delegate uint C_FindObjectsInit_Delegate(uint hSession, IntPtr pTemplate, uint count);
        /// <summary>
        /// phObject must have room for ulMaxObjectCount handles; pulObjectCount receives how many
        /// were actually written, which may be fewer.
        /// </summary>
        internal delegate uint C_FindObjects_Delegate(uint hSession, uint[] phObject, uint ulMaxObjectCount, ref uint pulObjectCount);
        /// <summary>
        /// pTemplate points to ulCount contiguous CK_ATTRIBUTE entries and follows the two-call
        /// size pattern described on CK_ATTRIBUTE.
        /// </summary>
        internal delegate uint C_GetAttributeValue_Delegate(uint hSession, uint hObject, IntPtr pTemplate, uint ulCount);
        internal delegate uint C_GetInfo_Delegate(ref CK_INFO pInfo);
        /// <summary>
        /// Uses the same two-call count-then-fill pattern as C_GetSlotList, here for mechanism type
        /// codes.
        /// </summary>
        internal delegate uint C_GetMechanismList_Delegate(uint slotID, IntPtr pMechanismList, ref uint pulCount);
        internal delegate uint C_GetObjectSize_Delegate(uint hSession, uint hObject, ref uint pulSize);
        internal delegate uint C_GetSessionInfo_Delegate(uint hSession, ref CK_SESSION_INFO pInfo);
        internal delegate uint C_GetSlotInfo_Delegate(uint slotID, ref CK_SLOT_INFO slotInfo);
        internal delegate uint C_GetSlotList_Delegate(byte tokenPresent, IntPtr pSlotList, ref uint pulCount);
        internal delegate uint C_GetTokenInfo_Delegate(uint slotID, ref CK_TOKEN_INFO tokenInfo);
        /// <summary>
        /// Under PKCS#11, IntPtr.Zero here acts like a CK_C_INITIALIZE_ARGS with every field zero.
        /// </summary>
        internal delegate uint C_Initialize_Delegate(IntPtr pReserved);
        /// <summary>
        /// pPin holds the PIN bytes and ulPinLen their count; no terminator is needed. A wrong PIN
        /// gives CKR_PIN_INCORRECT, and a second login gives CKR_USER_ALREADY_LOGGED_IN.
        /// </summary>
        internal delegate uint C_Login_Delegate(uint hSession, uint userType, byte[] pPin, uint ulPinLen);
        internal delegate uint C_Logout_Delegate(uint hSession);
        /// <summary>
        /// The new handle is written to hSession when the call returns CKR_OK. pApplication and
        /// Notify can be IntPtr.Zero when no callback is used. Under PKCS#11, flags must include
        /// CKF_SERIAL_SESSION, otherwise the call gives CKR_SESSION_PARALLEL_NOT_SUPPORTED.
        /// </summary>
        internal delegate uint C_OpenSession_Delegate(uint slotID, uint flags, IntPtr pApplication, IntPtr Notify, ref uint hSession);
        internal delegate uint C_Sign_Delegate(uint hSession, byte[] pData, uint ulDataLen, IntPtr pSignature, ref uint pulSignatureLen);
        internal delegate uint C_SignFinal_Delegate(uint hSession, IntPtr pSignature, ref uint pulSignatureLen);
        
        internal delegate uint C_SignInit_Delegate(uint hSession, ref CK_MECHANISM pMechanism, uint hKey);
        internal delegate uint C_SignUpdate_Delegate(uint hSession, byte[] pPart, uint ulPartLen);
        /// <summary>
        /// Takes the signature length by value, so a wrong signature is reported only as
        /// CKR_SIGNATURE_INVALID or CKR_SIGNATURE_LEN_RANGE.
        /// </summary>
        internal delegate uint C_Verify_Delegate(uint hSession, byte[] pData, uint ulDataLen, byte[] pSignature, uint pulSignatureLen);
        internal delegate uint C_VerifyFinal_Delegate( uint hSession, byte[] pSignature, uint pulSignatureLen);

        internal delegate uint C_VerifyInit_Delegate(uint hSession, ref CK_MECHANISM pMechanism, uint hKey);
        internal delegate uint C_VerifyUpdate_Delegate(uint hSession, byte[] pPart, uint ulPartLen);
        #endregion PKCS11_METHODS

        /// <summary>
        /// Fills a CK_MECHANISM_INFO for one mechanism type in one slot; an unsupported type gives
        /// CKR_MECHANISM_INVALID.
        /// </summary>
        internal delegate uint GetMechanismInfo_Delegate(uint slotID, uint type, ref CK_MECHANISM_INFO mechanismInfo);

        #endregion PINVOKE_DELEGATE_DECLARATIONS
    }

    #region REGION_PKCS11_EXCEPTIONS
    /// <summary>
    /// Typed access to an embedded string table. Each property returns the entry whose key is the
    /// same as the property's own name.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    internal class PKCS11Res
    {

        /// <summary>
        /// Cached manager, built on the first read of ResourceManager.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// Null by default, which makes GetString use the current thread's UI culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal PKCS11Res()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // Built on first access without locking. Concurrent first calls may each construct
                // a manager, and the last assignment is kept.
                if ((resourceMan == null))
                {
                    // The base name must match the embedded resource's manifest name, or every
                    // lookup throws MissingManifestResourceException.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PrilaDex.EDK.Crypto.PKCS11Res", typeof(PKCS11Res).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            // Setting this changes the culture used by every later lookup from every property.
            set
            {
                resourceCulture = value;
            }
        }

        internal static string fun_C_CloseAllSessions
        {
            get
            {
                // GetString returns null when neither the chosen culture nor its fallbacks define
                // this key.
                return ResourceManager.GetString("fun_C_CloseAllSessions", resourceCulture);
            }
        }

        internal static string fun_C_CloseSession
        {
            get
            {
                return ResourceManager.GetString("fun_C_CloseSession", resourceCulture);
            }
        }

        internal static string fun_C_Decrypt
        {
            get
            {
                return ResourceManager.GetString("fun_C_Decrypt", resourceCulture);
            }
        }

        internal static string fun_C_DecryptFinal
        {
            get
            {
                return ResourceManager.GetString("fun_C_DecryptFinal", resourceCulture);
            }
        }

        internal static string fun_C_DecryptInit
        {
            get
            {
                return ResourceManager.GetString("fun_C_DecryptInit", resourceCulture);
            }
        }

        internal static string fun_C_DecryptUpdate
        {
            get
            {
                return ResourceManager.GetString("fun_C_DecryptUpdate", resourceCulture);
            }
        }

        internal static string fun_C_DestroyObject
        {
            get
            {
                return ResourceManager.GetString("fun_C_DestroyObject", resourceCulture);
            }
        }

        internal static string fun_C_Digest
        {
            get
            {
                return ResourceManager.GetString("fun_C_Digest", resourceCulture);
            }
        }

        internal static string fun_C_DigestFinal
        {
            get
            {
                return ResourceManager.GetString("fun_C_DigestFinal", resourceCulture);
            }
        }

        internal static string fun_C_DigestInit
        {
            get
            {
                return ResourceManager.GetString("fun_C_DigestInit", resourceCulture);
            }
        }

        internal static string fun_C_Encrypt
        {
            get
            {
                return ResourceManager.GetString("fun_C_Encrypt", resourceCulture);
            }
        }

        internal static string fun_C_EncryptFinal
        {
            get
            {
                return ResourceManager.GetString("fun_C_EncryptFinal", resourceCulture);
            }
        }

        internal static string fun_C_EncryptInit
        {
            get
            {
                return ResourceManager.GetString("fun_C_EncryptInit", resourceCulture);
            }
        }

        internal static string fun_C_EncryptUpdate
        {
            get
            {
                return ResourceManager.GetString("fun_C_EncryptUpdate", resourceCulture);
            }
        }

        internal static string fun_C_Finalize
        {
            get
            {
                return ResourceManager.GetString("fun_C_Finalize", resourceCulture);
            }
        }

        internal static string fun_C_FindObjects
        {
            get
            {
                return ResourceManager.GetString("fun_C_FindObjects", resourceCulture);
            }
        }

        internal static string fun_C_FindObjectsFinal
        {
            get
            {
                return ResourceManager.GetString("fun_C_FindObjectsFinal", resourceCulture);
            }
        }

        internal static string fun_C_FindObjectsInit
        {
            get
            {
                return ResourceManager.GetString("fun_C_FindObjectsInit", resourceCulture);
            }
        }

        internal static string fun_C_GetAttributeValue
        {
            get
            {
                return ResourceManager.GetString("fun_C_GetAttributeValue", resourceCulture);
            }
        }

        internal static string fun_C_GetInfo
        {
            get
            {
                return ResourceManager.GetString("fun_C_GetInfo", resourceCulture);
            }
        }

        /// <summary>
        /// Same lookup pattern as the other properties: the key is "fun_" followed by the native
        /// function name.
        /// </summary>
        internal static string fun_C_GetMechanismInfo
        {
            get
            {
                return ResourceManager.GetString("fun_C_GetMechanismInfo", resourceCulture);
            }
        }

        internal static string fun_C_GetMechanismList
        {
            get
            {
                return ResourceManager.GetString("fun_C_GetMechanismList", resourceCulture);
            }
        }

        internal static string fun_C_GetObjectSize
        {
            get
            {
                return ResourceManager.GetString("fun_C_GetObjectSize", resourceCulture);
            }
        }

        internal static string fun_C_GetSessionInfo
        {
            get
            {
                return ResourceManager.GetString("fun_C_GetSessionInfo", resourceCulture);
            }
        }

        internal static string fun_C_GetSlotInfo
        {
            get
            {
                return ResourceManager.GetString("fun_C_GetSlotInfo", resourceCulture);
            }
        }

        internal static string fun_C_GetSlotList
        {
            get
            {
                return ResourceManager.GetString("fun_C_GetSlotList", resourceCulture);
            }
        }

        internal static string fun_C_GetTokenInfo
        {
            get
            {
                return ResourceManager.GetString("fun_C_GetTokenInfo", resourceCulture);
            }
        }

        internal static string fun_C_Initialize
        {
            get
            {
                return ResourceManager.GetString("fun_C_Initialize", resourceCulture);
            }
        }

        internal static string fun_C_Login
        {
            get
            {
                return ResourceManager.GetString("fun_C_Login", resourceCulture);
            }
        }

        internal static string fun_C_Logout
        {
            get
            {
                return ResourceManager.GetString("fun_C_Logout", resourceCulture);
            }
        }

        internal static string fun_C_OpenSession
        {
            get
            {
                return ResourceManager.GetString("fun_C_OpenSession", resourceCulture);
            }
        }

        internal static string fun_C_Sign
        {
            get
            {
                return ResourceManager.GetString("fun_C_Sign", resourceCulture);
            }
        }

        internal static string fun_C_SignFinal
        {
            get
            {
                return ResourceManager.GetString("fun_C_SignFinal", resourceCulture);
            }
        }

        internal static string fun_C_SignInit
        {
            get
            {
                return ResourceManager.GetString("fun_C_SignInit", resourceCulture);
            }
        }

        internal static string fun_C_SignRecover
        {
            get
            {
                return ResourceManager.GetString("fun_C_SignRecover", resourceCulture);
            }
        }

        internal static string fun_C_SignRecoverInit
        {
            get
            {
                return ResourceManager.GetString("fun_C_SignRecoverInit", resourceCulture);
            }
        }

        internal static string fun_C_SignUpdate
        {
            get
            {
                return ResourceManager.GetString("fun_C_SignUpdate", resourceCulture);
            }
        }

        internal static string fun_C_Verify
        {
            get
            {
                return ResourceManager.GetString("fun_C_Verify", resourceCulture);
            }
        }

        internal static string fun_C_VerifyFinal
        {
            get
            {
                return ResourceManager.GetString("fun_C_VerifyFinal", resourceCulture);
            }
        }

        internal static string fun_C_VerifyInit
        {
            get
            {
                return ResourceManager.GetString("fun_C_VerifyInit", resourceCulture);
            }
        }

        internal static string fun_C_VerifyRecover
        {
            get
            {
                return ResourceManager.GetString("fun_C_VerifyRecover", resourceCulture);
            }
        }

        internal static string fun_C_VerifyRecoverInit
        {
            get
            {
                return ResourceManager.GetString("fun_C_VerifyRecoverInit", resourceCulture);
            }
        }

        /// <summary>
        /// Same key-equals-name lookup as the other properties, and it also goes through the shared
        /// resourceCulture.
        /// </summary>
        internal static string fun_C_VerifyUpdate
        {
            get
            {
                return ResourceManager.GetString("fun_C_VerifyUpdate", resourceCulture);
            }
        }
    }
    #endregion//REGION_PKCS11_EXCEPTIONS

    #region SessionInfo
    /// <summary>
    /// Read-only snapshot of one session: the fields are set only by the constructors, and no
    /// setters are exposed.
    /// </summary>
    public class SessionInfo
    {
        private uint slotID;
        /// <summary>
        /// State and flags are kept as enums, cast from the native numbers by the internal
        /// constructor.
        /// </summary>
        private SessionState state;
        private SessionInfoFlags flags;
        private uint deviceError;

        public uint SlotID
        {
            get { return slotID; }
        }

        public SessionState State
        {
            get { return state; }
        }

        public SessionInfoFlags Flags
        {
            get { return flags; }
        }

        /// <summary>
        /// Under PKCS#11 the meaning of this code is defined by the device, not by the standard.
        /// </summary>
        public uint DeviceError
        { get { return deviceError; } }

        public SessionInfo(uint slotID, SessionState state, SessionInfoFlags flags, uint deviceError)
        {
            this.slotID = slotID;
            this.state = state;
            this.flags = flags;
            this.deviceError = deviceError;
        }

        /// <summary>
        /// Casts state and flags to the enums without range checks, so a value that SessionState or
        /// SessionInfoFlags does not name is kept as a bare number.
        /// </summary>
        internal SessionInfo(PKCS11.CK_SESSION_INFO sessionInfo) : this(sessionInfo.slotID, (SessionState)sessionInfo.state, (SessionInfoFlags)sessionInfo.flags, sessionInfo.ulDeviceError)
        {
        }

        public override string ToString()
        {
            // For slot 2 this prints the state's enum name, or its number if unnamed, followed by
            // " on slot 2". Flags and device error are left out.
            return String.Format("{0} on slot {1}", state.ToString(), slotID);
        }
    }
    #endregion SessionInfo

}
