using System;
using static PrilaDex.EDK.Crypto.PKCS11;

namespace PrilaDex.EDK.Crypto
{
    /// <summary>
    /// Wrapping class of a CK_SLOT_INFO structure.
    /// </summary>
    public class SlotInfo
    {
        private string slotDescription;
        private string manufacturerID;
        private SlotInfoFlags flags;

        public string SlotDescription { get { return slotDescription; } }
        public string ManufacturerID { get { return manufacturerID; } }
        public SlotInfoFlags Flags { get { return flags; } }

        internal SlotInfo(CK_SLOT_INFO info)
        {
            slotDescription = System.Text.Encoding.UTF8.GetString(info.slotDescription).TrimEnd();
            manufacturerID = System.Text.Encoding.UTF8.GetString(info.manufacturerID).TrimEnd();
            flags = (SlotInfoFlags)info.flags;
        }

        public override string ToString()
        {
            return slotDescription;
        }
    }

    /// <summary>
    /// A reader of a Cryptoki library; the token in it is read by GetToken.
    /// </summary>
    public class Slot
    {
        private uint id;
        private Cryptoki cryptoki;
        private SlotInfo info;
        private Token token;

        public uint Id { get { return id; } }

        /// <summary>
        /// Gets the library that the slot belongs to.
        /// </summary>
        public Cryptoki CryptokiObject { get { return cryptoki; } }

        public SlotInfo Info { get { return info; } }

        /// <summary>
        /// Gets the token read by the last GetToken, or null.
        /// </summary>
        public Token Token { get { return token; } }

        public bool TokenPresent
        {
            get
            {
                return info != null && (info.Flags & SlotInfoFlags.TokenPresent) != 0;
            }
        }

        public Slot(uint id, Cryptoki cryptoki)
        {
            this.id = id;
            this.cryptoki = cryptoki;
        }

        /// <summary>
        /// Reads the slot information.
        /// </summary>
        /// <returns>error code</returns>
        public int GetInfo()
        {
            try
            {
                cryptoki.C_GetSlotInfo(id, out info);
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
        /// Reads the token in the slot; a card that the library does not recognize becomes an
        /// UnrecognizedToken.
        /// </summary>
        /// <returns>error code</returns>
        public int GetToken()
        {
            try
            {
                TokenInfo tokenInfo;
                cryptoki.C_GetTokenInfo(id, out tokenInfo);
                token = new Token(this, tokenInfo);
            }
            catch (Exception ex)
            {
                if (ex is CryptokiException && (ex as CryptokiException).ErrorCode == (int)CK_RV.CKR_TOKEN_NOT_RECOGNIZED)
                {
                    token = new UnrecognizedToken(this);
                    return 0;
                }
                if (ex is CryptokiException)
                    return (ex as CryptokiException).ErrorCode;
                return -1;
            }
            return 0;
        }

        public override string ToString()
        {
            return info != null ? info.ToString() : id.ToString();
        }
    }
}
