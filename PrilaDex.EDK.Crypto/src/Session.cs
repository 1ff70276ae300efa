/*
 * Wraps one open PKCS#11 session handle and reaches the Cryptoki functions through the token's
 * slot on every call. Login and Logout keep a logged-in flag. FindObjects reads the session's
 * certificates and keys into a list that Objects exposes. Sign and Digest each run the
 * init-then-operate pair for one mechanism. X509Certificate2OnSmartCard uses it in the order
 * Login, FindObjects, Sign with a handle taken from Objects, then Logout and Close.
 */
using System;
using System.Collections.Generic;
using static PrilaDex.EDK.Crypto.PKCS11;

namespace PrilaDex.EDK.Crypto
{
    /// <summary>
    /// A session with a token: login, the token's objects, signing and digesting. Methods return 0
    /// on success, a CryptokiException code, or -1 for any other exception.
    /// </summary>
    public class Session
    {
        private Token token;
        /// <summary>
        /// The Cryptoki session handle passed to the constructor, which treats it as already open.
        /// </summary>
        private uint handle;
        private bool isOpen;
        private bool isLoggedIn;
        /// <summary>
        /// Replaced by every FindObjects call and null until the first one.
        /// </summary>
        private List<CryptokiObject> objects;

        public bool IsOpen { get { return isOpen; } }
        public bool IsLoggedIn { get { return isLoggedIn; } }

        /// <summary>
        /// Gets the certificates and keys found by the last FindObjects, or null before.
        /// </summary>
        public CryptokiObject[] Objects
        {
            // Copies the list into a new array on every read, so callers cannot change the stored
            // list.
            get { return objects != null ? objects.ToArray() : null; }
        }

        private Cryptoki Cryptoki
        {
            // Looked up through the token's slot on every use rather than stored.
            get { return token.Slot.CryptokiObject; }
        }

        public Session(Token token, uint handle)
        {
            this.token = token;
            this.handle = handle;
            this.isOpen = true;
        }

        private static int Code(Exception ex)
        {
            // Any exception that is not a CryptokiException, a null reference included, becomes
            // -1.
            if (ex is CryptokiException)
                return (ex as CryptokiException).ErrorCode;
            return -1;
        }

        public int Login(UserType userType, string pin)
        {
            try
            {
                Cryptoki.C_Login(handle, userType, pin);
                // Set only when C_Login returned without throwing; a failed login keeps the
                // previous value.
                isLoggedIn = true;
            }
            catch (Exception ex)
            {
                return Code(ex);
            }
            return 0;
        }

        public int Logout()
        {
            try
            {
                // Cleared before the call, so the flag reads false even when C_Logout fails.
                isLoggedIn = false;
                Cryptoki.C_Logout(handle);
            }
            catch (Exception ex)
            {
                return Code(ex);
            }
            return 0;
        }

        public int Close()
        {
            try
            {
                // Both flags are cleared before the close call, so the object reports itself
                // closed whatever C_CloseSession does.
                isOpen = false;
                isLoggedIn = false;
                Cryptoki.C_CloseSession(handle);
            }
            catch (Exception ex)
            {
                return Code(ex);
            }
            return 0;
        }

        /// <summary>
        /// Reads the certificates, public keys and private keys that the session can see (private
        /// keys only after login), one search by object class each.
        /// </summary>
        public int FindObjects()
        {
            try
            {
                // The list is replaced before the searches start, so a failure part way through
                // leaves Objects holding only what was found before it.
                objects = new List<CryptokiObject>();
                FindObjects(ObjectClass.Certificate);
                FindObjects(ObjectClass.PublicKey);
                FindObjects(ObjectClass.PrivateKey);
            }
            catch (Exception ex)
            {
                return Code(ex);
            }
            return 0;
        }

        private void FindObjects(ObjectClass objectClass)
        {
            // The template holds one class attribute whose value is the class number as four bytes
            // in machine order, the same layout ObjectAttribute decodes for enums.
            IObjectAttribute[] template = new IObjectAttribute[] { new ClassAttribute { Value = BitConverter.GetBytes((uint)objectClass) } };
            List<uint> handles = new List<uint>();
            Cryptoki.C_FindObjectsInit(handle, template);
            try
            {
                uint[] found;
                do
                {
                    // Fetches up to 16 handles per call until a call returns none; 20 certificates
                    // take batches of 16, 4 and 0.
                    Cryptoki.C_FindObjects(handle, out found, 16);
                    handles.AddRange(found);
                }
                while (found.Length > 0);
            }
            finally
            {
                // In a finally block so the search is finished even when fetching throws. PKCS#11
                // allows one active search per session, so the next class's C_FindObjectsInit
                // needs this one closed.
                Cryptoki.C_FindObjectsFinal(handle);
            }
            foreach (uint objectHandle in handles)
            {
                // Certificates also read their value attribute, while keys read only class and ID,
                // which is all SignHash matches on.
                IObjectAttribute[] attributes = objectClass == ObjectClass.Certificate
                    ? new IObjectAttribute[] { new ClassAttribute(), new IdAttribute(), new ValueAttribute() }
                    : new IObjectAttribute[] { new ClassAttribute(), new IdAttribute() };
                Cryptoki.C_GetAttributeValue(handle, objectHandle, ref attributes);
                if (objectClass == ObjectClass.Certificate)
                    objects.Add(new CertificateX509(objectHandle, attributes));
                else if (objectClass == ObjectClass.PublicKey)
                    objects.Add(new PublicKey(objectHandle, attributes));
                else
                    objects.Add(new PrivateKey(objectHandle, attributes));
            }
        }

        /// <summary>
        /// Signs data with the key of the given handle.
        /// </summary>
        public int Sign(Mechanism mechanism, uint hKey, byte[] data, out byte[] signature)
        {
            // Set first so that the out value is null on every failure path.
            signature = null;
            try
            {
                // The mechanism is passed with no parameter, so only mechanisms that take none can
                // be used; C_SignInit has to run before C_Sign.
                Cryptoki.C_SignInit(handle, new CK_MECHANISM((uint)mechanism.Type, IntPtr.Zero, 0), hKey);
                Cryptoki.C_Sign(handle, data, out signature);
            }
            catch (Exception ex)
            {
                return Code(ex);
            }
            return 0;
        }

        /// <summary>
        /// Digests data on the token.
        /// </summary>
        public int Digest(Mechanism mechanism, byte[] data, out byte[] digest)
        {
            digest = null;
            try
            {
                // Passes a digest mechanism without parameters, and the init has to come before
                // C_Digest, the same as for signing.
                Cryptoki.C_DigestInit(handle, new CK_MECHANISM((uint)mechanism.Type, IntPtr.Zero, 0));
                Cryptoki.C_Digest(handle, data, out digest);
            }
            catch (Exception ex)
            {
                return Code(ex);
            }
            return 0;
        }
    }
}
