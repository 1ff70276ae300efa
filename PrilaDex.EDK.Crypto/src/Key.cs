using System;
using System.Security.Cryptography.X509Certificates;

namespace PrilaDex.EDK.Crypto
{
    /// <summary>
    /// Base class for key.
    /// </summary>
    public class Key : Storage
    {
        /// <summary>
        /// Gets key type.
        /// </summary>
        public KeyType Type
        {
            // VendorDefined is returned when no key type attribute is present.
            get
            {
                return GetAttributeValue<KeyType>(typeof(KeyTypeAttribute), KeyType.VendorDefined);
            }
        }

        /// <summary>
        /// Gets key identifier.
        /// </summary>
        public byte[] Id
        {
            get
            {
                // A missing Id gives an empty array and not null, so callers can compare lengths
                // without a null check.
                return GetAttributeValue<byte[]>(typeof(IdAttribute), new byte[0]);
            }
        }

        /// <summary>
        /// Gets if the key generated locally.
        /// </summary>
        public bool Local
        {
            get
            {
                return GetAttributeValue<bool>(typeof(LocalAttribute), false);
            }
        }

        /// <summary>
        /// Gets key starting date.
        /// </summary>
        public DateTime StartDate
        {
            get
            {
                // A missing start date becomes MinValue, so the key is treated as having no lower
                // limit.
                return GetAttributeValue<DateTime>(typeof(StartDateAttribute), DateTime.MinValue);
            }
        }

        /// <summary>
        /// Gets key ending date.
        /// </summary>
        public DateTime EndDate
        {
            get
            {
                // A missing end date becomes MaxValue, so the key is treated as never expiring.
                return GetAttributeValue<DateTime>(typeof(EndDateAttribute), DateTime.MaxValue);
            }
        }

        /// <summary>
        /// Gets if the key Derive.
        /// </summary>
        public bool Derive
        {
            get
            {
                return GetAttributeValue<bool>(typeof(DeriveAttribute), false);
            }
        }

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="keyHandle">key handle</param>
        /// <param name="attributes">key attributes</param>
        public Key(uint keyHandle, IObjectAttribute[] attributes)
            : base(keyHandle, attributes)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public Key()
            : this(0, new IObjectAttribute[] { new KeyTypeAttribute() })
        {
        }

        #endregion
    }

    /// <summary>
    /// Represents a private key which could be stored in a token or only temporarily in program memory. 
    /// Private keys which are temporarily stored in memory (session objects) may be used to 
    /// i. Decrypt 
    /// ii. Sign and/or 
    /// iii. Unwrap keys. 
    /// Using this key, a device may decrypt, sign or unwrap a key. 
    /// There are two security modes in which a private key could use: 
    /// i. Never revealed key 
    /// ii. Always revealed key.
    /// </summary>
    public class PrivateKey : Key
    {
        /// <summary>
        /// Gets identification for the public/private key pair that the private or public key belongs to (any type).
        /// </summary>
        public string Subject
        {
            get
            {
                // A missing subject is returned as an empty string and not null.
                return GetAttributeValue<string>(typeof(SubjectAttribute), string.Empty);
            }
        }

        /// <summary>
        /// Gets if the private cannot revealed in clear text.
        /// If Sensitive is true, it is never permitted to reveal the Value in unencrypted form. 
        /// The SDK does not specify what form must be used by conforming devices to sensitive keys. 
        /// An application may generate a key object with Sensitive set to true but Encrypt, Decrypt, 
        /// Sign, Verify, WrapKey and UnwrapKey all set to false. 
        /// The interpretation should be that the key must be hidden from the verification process. 
        /// </summary>
        public bool Sesitive
        {
            get
            {
                // The property name is spelled Sesitive; callers depend on that exact spelling.
                return GetAttributeValue<bool>(typeof(SensitiveAttribute), false);
            }
        }

        /// <summary>
        /// Gets if the decrypt operations are permitted.
        /// </summary>
        public bool Decrypt
        {
            get
            {
                // Each capability flag falls back to false when its attribute was not read, so a
                // false value can also mean the attribute was not fetched.
                return GetAttributeValue<bool>(typeof(DecryptAttribute), false);
            }
        }

        /// <summary>
        /// Gets if the signature operations are permitted.
        /// </summary>
        public bool Sign
        {
            get
            {
                return GetAttributeValue<bool>(typeof(SignAttribute), false);
            }
        }

        /// <summary>
        /// Gets if the data recovery signature operations are permitted.
        /// </summary>
        public bool SignRecover
        {
            get
            {
                return GetAttributeValue<bool>(typeof(SignRecoverAttribute), false);
            }
        }

        /// <summary>
        /// Gets if the unwrap of a key operation are permitted.
        /// </summary>
        public bool Unwrap
        {
            get
            {
                return GetAttributeValue<bool>(typeof(UnwrapAttribute), false);
            }
        }

        /// <summary>
        /// Gets if the unencrypted export of the key is permitted.
        /// </summary>
        public bool Extractable
        {
            get
            {
                return GetAttributeValue<bool>(typeof(ExtractableAttribute), false);
            }
        }

        /// <summary>
        /// Gets if the key has always been sensitive.
        /// </summary>
        public bool AlwaysSesitive
        {
            // The property name is spelled AlwaysSesitive; callers depend on that exact spelling.
            get
            {
                return GetAttributeValue<bool>(typeof(AlwaysSensitiveAttribute), false);
            }
        }

        /// <summary>
        /// Gets if the key has emver been capable to be extracted.
        /// </summary>
        public bool NeverExtractable
        {
            get
            {
                return GetAttributeValue<bool>(typeof(NeverExtractableAttribute), false);
            }
        }

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="privateKeyHandle">private key handle</param>
        /// <param name="attributes">private key attributes</param>
        public PrivateKey(uint privateKeyHandle, IObjectAttribute[] attributes)
            : base(privateKeyHandle, attributes)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public PrivateKey()
            : this(0, new IObjectAttribute[] { new KeyTypeAttribute() })
        {
        }

        #endregion
    }

    /// <summary>
    /// Represents a public key which could be stored in a token or only temporarily in program memory. 
    /// </summary>
    public class PublicKey : Key
    {
        /// <summary>
        /// Gets identification for the public/private key pair that the private or public key belongs to (any type).
        /// </summary>
        public string Subject
        {
            get
            {
                // This is the same lookup as PrivateKey.Subject, because each class declares its
                // own copy.
                return GetAttributeValue<string>(typeof(SubjectAttribute), string.Empty);
            }
        }

        /// <summary>
        ///  Gets if the encryption operations are permitted.
        /// </summary>
        public bool Encrypt
        {
            get
            {
                return GetAttributeValue<bool>(typeof(EncryptAttribute), false);
            }
        }

        /// <summary>
        ///  Gets if the verification operations are permitted.
        /// </summary>
        public bool Verify
        {
            get
            {
                // This property hides nothing in FCryptokiUI, because that Verify is a static
                // method of another class.
                return GetAttributeValue<bool>(typeof(VerifyAttribute), false);
            }
        }

        /// <summary>
        /// Gets if the data recovery verification operations are permitted.
        /// </summary>
        public bool VerifyRecover
        {
            get
            {
                return GetAttributeValue<bool>(typeof(VerifyRecoverAttribute), false);
            }
        }

        /// <summary>
        /// Gets if the wrap of a key operation are permitted.
        /// </summary>
        public bool Wrap
        {
            get
            {
                return GetAttributeValue<bool>(typeof(WrapAttribute), false);
            }
        }

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="publicKeyHandle">public key handle</param>
        /// <param name="attributes">public key attributes</param>
        public PublicKey(uint publicKeyHandle, IObjectAttribute[] attributes)
            : base(publicKeyHandle, attributes)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public PublicKey()
            : this(0, new IObjectAttribute[] { new KeyTypeAttribute() })
        {
        }

        #endregion
    }
}
