using System;

namespace PrilaDex.EDK.Crypto
{
    /// <summary>
    /// Provides information about a particular mechanism.
    /// </summary>
    public class MechanismInfo
    {
        private Int32 minKeySize;
        private Int32 maxKeySize;
        private MechanismInfoFlags flags;

        /// <summary>
        /// Gets minimum key size.
        /// </summary>
        public Int32 MinKeySize
        {
            get
            {
                return this.minKeySize;
            }
            set
            {
                this.minKeySize = value;
            }
        }

        /// <summary>
        /// Gets maximum key size.
        /// </summary>
        public Int32 MaxKeySize
        {
            get
            {
                return this.maxKeySize;
            }
            set
            {
                this.maxKeySize = value;
            }
        }

        /// <summary>
        /// Gets a bit flags specifying mechanism capabilities.
        /// </summary>
        public MechanismInfoFlags Flags
        {
            get
            {
                return this.flags;
            }
            set
            {
                this.flags = value;
            }
        }

        /// <summary>
        /// Constructor implement default behavior.
        /// </summary>
        /// <param name="minKeySize">minimum key size</param>
        /// <param name="maxKeySize">maximum key size</param>
        /// <param name="flags">mechanism flags</param>
        public MechanismInfo(Int32 minKeySize, Int32 maxKeySize, MechanismInfoFlags flags)
        {
            this.minKeySize = minKeySize;
            this.maxKeySize = maxKeySize;
            this.flags = flags;
        }

        /// <summary>
        /// Constructor implement default behavior.
        /// </summary>
        /// <param name="mechanismInfo">mechanism information</param>
        internal MechanismInfo(PKCS11.CK_MECHANISM_INFO mechanismInfo)
            : this((Int32)mechanismInfo.ulMinKeySize, (Int32)mechanismInfo.ulMaxKeySize, (MechanismInfoFlags)mechanismInfo.flags)
        {

        }

        /// <see cref="System.Object.ToString()"/>
        public override string ToString()
        {
            // This adds nothing to the default type name output.
            return base.ToString();
        }        
    }

    /// <summary>
    /// Represents a mechanism
    /// </summary>
    public class Mechanism
    {
        /// <summary>
        /// The info field stays null until GetInfo succeeds, so ToString prints "no info" until
        /// then.
        /// </summary>
        MechanismInfo info;
        Token token;
        MechanismType type;

        /// <summary>
        /// Gets mechanism info.
        /// </summary>
        public MechanismInfo Info
        {
            get
            {
                return this.info;
            }
            protected set
            {
                this.info = value;
            }
        }

        /// <summary>
        /// Gets mechanism type.
        /// </summary>
        public MechanismType Type
        {
            get
            {
                return this.type;
            }
        }

        /// <summary>
        /// Gets mechanism token.
        /// </summary>
        public Token Token
        {
            get
            {
                return this.token;
            }
        }

        /// <summary>
        /// Constructor implement default behavior.
        /// </summary>
        public Mechanism()
            : this(null, MechanismType.VENDOR_DEFINED)
        {

        }

        /// <summary>
        /// Constructor implement default behavior.
        /// </summary>
        /// <param name="token">token</param>
        /// <param name="type">mechanism type</param>
        public Mechanism(Token token, MechanismType type)
        {
            this.info = null;
            this.token = token;
            this.type = type;
        }

        /// <summary>
        /// Get mechanism information.
        /// </summary>
        /// <returns>error code</returns>
        public int GetInfo()
        {
            try
            {
                // A missing token, slot or library is reported as an invalid slot id, not as -1.
                if (this.token == null || this.token.Slot == null || this.token.Slot.CryptokiObject == null)
                {
                    return (int)PKCS11.CK_RV.CKR_SLOT_ID_INVALID;
                }

                // The out parameter writes the field directly, so a failure part way through can
                // leave info changed.
                this.token.Slot.CryptokiObject.C_GetMechanismInfo(this.token.Slot.Id, this.type, out this.info);
            }
            catch (Exception ex)
            {
                // A CryptokiException keeps its own code; any other exception becomes -1, which
                // Verify shows as an internal error.
                if (ex is CryptokiException)
                {
                    return (ex as CryptokiException).ErrorCode;
                }

                return -1;
            }

            return (int)PKCS11.CK_RV.CKR_OK;
        }

        /// <see cref="System.Object.ToString()"/>
        public override string ToString()
        {
            return string.Format("{0} [{1}]", this.type.ToString(), this.info != null ? this.info.Flags.ToString() : "no info");
        }        
    }
}
