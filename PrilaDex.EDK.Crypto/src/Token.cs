using System;
using System.Collections.Generic;
using static PrilaDex.EDK.Crypto.PKCS11;

namespace PrilaDex.EDK.Crypto
{
    /// <summary>
    /// The PKCS#11 mechanisms (CKM_ codes) that this library asks tokens for.
    /// </summary>
    public enum MechanismType : uint
    {
        RSA_PKCS = 0x00000001,
        SHA_1 = 0x00000220,
        VENDOR_DEFINED = 0x80000000
    }

    /// <summary>
    /// Wrapping class of a CK_TOKEN_INFO structure.
    /// </summary>
    public class TokenInfo
    {
        private string label;
        private string manufacturerID;
        private string serialNumber;
        private uint minPinLen;
        private uint maxPinLen;
        private uint totalPublicMemory;
        private uint freePublicMemory;
        private uint totalPrivateMemory;
        private uint freePrivateMemory;

        public string Label { get { return label; } }
        public string ManufacturerID { get { return manufacturerID; } }
        public string SerialNumber { get { return serialNumber; } }
        public uint MinPinLen { get { return minPinLen; } }
        public uint MaxPinLen { get { return maxPinLen; } }
        public uint TotalPublicMemory { get { return totalPublicMemory; } }
        public uint FreePublicMemory { get { return freePublicMemory; } }
        public uint TotalPrivateMemory { get { return totalPrivateMemory; } }
        public uint FreePrivateMemory { get { return freePrivateMemory; } }

        internal TokenInfo(string label)
        {
            this.label = label;
        }

        internal TokenInfo(CK_TOKEN_INFO info)
            : this(System.Text.Encoding.UTF8.GetString(info.label).TrimEnd())
        {
            manufacturerID = System.Text.Encoding.UTF8.GetString(info.manufacturerID).TrimEnd();
            serialNumber = System.Text.Encoding.UTF8.GetString(info.serialNumber).TrimEnd();
            minPinLen = info.ulMinPinLen;
            maxPinLen = info.ulMaxPinLen;
            totalPublicMemory = info.ulTotalPublicMemory;
            freePublicMemory = info.ulFreePublicMemory;
            totalPrivateMemory = info.ulTotalPrivateMemory;
            freePrivateMemory = info.ulFreePrivateMemory;
        }

        public override string ToString()
        {
            return label;
        }
    }

    /// <summary>
    /// The token (card) in a slot: its mechanisms and its sessions.
    /// </summary>
    public class Token
    {
        private Slot slot;
        private TokenInfo info;
        private Mechanism[] mechanisms;

        public Slot Slot { get { return slot; } }
        public TokenInfo Info { get { return info; } }

        /// <summary>
        /// Gets the mechanisms read by GetAllMechanisms, or null before.
        /// </summary>
        public Mechanism[] Mechanisms { get { return mechanisms; } }

        public Token(Slot slot, TokenInfo info)
        {
            this.slot = slot;
            this.info = info;
        }

        /// <summary>
        /// Reads the list of mechanisms that the token supports.
        /// </summary>
        /// <returns>error code</returns>
        public int GetAllMechanisms()
        {
            try
            {
                MechanismType[] types;
                int count;
                slot.CryptokiObject.C_GetMechanismList(slot.Id, out types, out count);
                List<Mechanism> list = new List<Mechanism>();
                if (types != null)
                {
                    foreach (MechanismType type in types)
                        list.Add(new Mechanism(this, type));
                }
                mechanisms = list.ToArray();
            }
            catch (Exception ex)
            {
                if (ex is CryptokiException)
                    return (ex as CryptokiException).ErrorCode;
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Gets the mechanism of the given type, or null when the token lacks it or the list was
        /// not read.
        /// </summary>
        public Mechanism FindMechanism(MechanismType type)
        {
            if (mechanisms == null)
                return null;
            return Array.Find(mechanisms, m => m.Type == type);
        }

        /// <summary>
        /// Opens a session with the token, read-write when rw is set.
        /// </summary>
        /// <returns>error code</returns>
        public int OpenSession(bool rw, out Session session)
        {
            session = null;
            try
            {
                uint sessionHandle;
                slot.CryptokiObject.C_OpenSession(slot.Id, !rw, out sessionHandle);
                session = new Session(this, sessionHandle);
            }
            catch (Exception ex)
            {
                if (ex is CryptokiException)
                    return (ex as CryptokiException).ErrorCode;
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Closes every session that the application has with the token.
        /// </summary>
        /// <returns>error code</returns>
        public int CloseAllSessions()
        {
            try
            {
                slot.CryptokiObject.C_CloseAllSessions(slot.Id);
            }
            catch (Exception ex)
            {
                if (ex is CryptokiException)
                    return (ex as CryptokiException).ErrorCode;
                return -1;
            }
            return 0;
        }

        public override string ToString()
        {
            return info != null ? info.ToString() : base.ToString();
        }
    }

    /// <summary>
    /// A card in a slot that the library reports as not recognized (CKR_TOKEN_NOT_RECOGNIZED).
    /// </summary>
    public class UnrecognizedToken : Token
    {
        public UnrecognizedToken(Slot slot)
            : base(slot, new TokenInfo(CryptokiRes.UnrecognizedToken))
        {
        }
    }
}
