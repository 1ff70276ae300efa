/*
 * Maps PKCS#11 (Cryptoki) constants from the Constants class onto typed enums for results, user
 * types, session, token, slot and mechanism flags, object classes, key types and attribute types.
 * Most members take their value straight from Constants, so casting a member to its number gives
 * the Cryptoki constant itself. The [Flags] enums are meant to be combined with | and tested with
 * &.
 */
using System;

namespace PrilaDex.EDK.Crypto {
  /// <summary>
  /// Ok is zero and each failure is negative, so success can be tested against zero and any failure
  /// as a value below zero.
  /// </summary>
  public enum Result : int {
    Ok = 0x0000,
    InternalError = -1,
    CancelByUserError = -2
  }

  /// <summary>
  /// User types for login, following the PKCS#11 numbering: 0 for the security officer, 1 for the
  /// normal user and 2 for a context-specific login.
  /// </summary>
  public enum UserType : uint {
    SO = 0,
    User = 1,
    ContextSpecific = 2
  }

  /// <summary>
  /// With an int base, each Constants value used here must fit in a signed 32-bit number or the
  /// enum won't compile; the same holds for TokenInfoFlags and SlotInfoFlags.
  /// </summary>
  [Flags]
  public enum SessionInfoFlags : int {
    ReadWriteSession = Constants.CKF_RW_SESSION,
    SerialSession = Constants.CKF_SERIAL_SESSION
  }

  /// <summary>
  /// Session states are single values, not bits, so this enum has no [Flags] attribute and a state
  /// is compared with == rather than masked.
  /// </summary>
  public enum SessionState : int {
    ReadOnlyPublicSession = Constants.CKS_RO_PUBLIC_SESSION,
    ReadOnlyUserFunctions = Constants.CKS_RO_USER_FUNCTIONS,
    ReadWritePublicSession = Constants.CKS_RW_PUBLIC_SESSION,
    ReadWriteUserFunctions = Constants.CKS_RW_USER_FUNCTIONS,
    ReadWriteSOFunctions = Constants.CKS_RW_SO_FUNCTIONS
  }

  /// <summary>
  /// Certificate type values; X_509 is written as the literal 0 rather than taken from Constants.
  /// </summary>
  public enum CertificateType : uint {
    X_509 = 0,
    VendorDefined = (Constants.CKK_VENDOR_DEFINED)
  }

  /// <summary>
  /// Mechanism capability bits; for example Encrypt | Decrypt describes a mechanism usable in both
  /// directions. The uint base lets a flag in the top bit, as the PKCS#11 extension flag is, be
  /// held without turning negative.
  /// </summary>
  [Flags]
  public enum MechanismInfoFlags : uint {
    Hardware = Constants.CKF_HW,
    Encrypt = Constants.CKF_ENCRYPT,
    Decrypt = Constants.CKF_DECRYPT,
    Digest = Constants.CKF_DIGEST,
    Sign = Constants.CKF_SIGN,
    SignRecover = Constants.CKF_SIGN_RECOVER,
    Verify = Constants.CKF_VERIFY,
    VerifyRecover = Constants.CKF_VERIFY_RECOVER,
    Generate = Constants.CKF_GENERATE,
    GenerateKeyPair = Constants.CKF_GENERATE_KEY_PAIR,
    Wrap = Constants.CKF_WRAP,
    Unwrap = Constants.CKF_UNWRAP,
    Derive = Constants.CKF_DERIVE,
    Extension = Constants.CKF_EXTENSION
  }

  /// <summary>
  /// Token status bits, several of which can be set together, for example LoginRequired |
  /// UserPinInitialized | TokenInitialized for a set-up token that needs a PIN.
  /// </summary>
  [Flags]
  public enum TokenInfoFlags : int {
    RNG = Constants.CKF_RNG,
    WriteProtected = Constants.CKF_WRITE_PROTECTED,
    LoginRequired = Constants.CKF_LOGIN_REQUIRED,
    UserPinInitialized = Constants.CKF_USER_PIN_INITIALIZED,
    RestoreKeyNotNeeded = Constants.CKF_RESTORE_KEY_NOT_NEEDED,
    ClockOnToken = Constants.CKF_CLOCK_ON_TOKEN,
    ProtectedAuthenticationPath = Constants.CKF_PROTECTED_AUTHENTICATION_PATH,
    DualCryptoOperations = Constants.CKF_DUAL_CRYPTO_OPERATIONS,
    TokenInitialized = Constants.CKF_TOKEN_INITIALIZED,
    SecondaryAuthentication = Constants.CKF_SECONDARY_AUTHENTICATION,
    UserPinCountLow = Constants.CKF_USER_PIN_COUNT_LOW,
    UserPinFinalTry = Constants.CKF_USER_PIN_FINAL_TRY,
    UserPinLocked = Constants.CKF_USER_PIN_LOCKED,
    UserPinToBeChanged = Constants.CKF_USER_PIN_TO_BE_CHANGED,
    SoPinCountLow = Constants.CKF_SO_PIN_COUNT_LOW,
    SoPinFinalTry = Constants.CKF_SO_PIN_FINAL_TRY,
    SoPinLocked = Constants.CKF_SO_PIN_LOCKED,
    SoPinToBeChanged = Constants.CKF_SO_PIN_TO_BE_CHANGED
  }

  /// <summary>
  /// Slot bits; TokenPresent is set while a token sits in the slot, and the other two describe the
  /// slot itself.
  /// </summary>
  [Flags]
  public enum SlotInfoFlags : int {
    TokenPresent = Constants.CKF_TOKEN_PRESENT,
    RemovableDevice = Constants.CKF_REMOVABLE_DEVICE,
    HardwareSlot = Constants.CKF_HW_SLOT
  }

  /// <summary>
  /// Object classes as held in an object's Class attribute, telling data objects, certificates and
  /// keys apart.
  /// </summary>
  public enum ObjectClass : uint {
    Data = Constants.CKO_DATA,
    Certificate = Constants.CKO_CERTIFICATE,
    PublicKey = Constants.CKO_PUBLIC_KEY,
    PrivateKey = Constants.CKO_PRIVATE_KEY,
    SecretKey = Constants.CKO_SECRET_KEY,
    VendorDefined = Constants.CKO_VENDOR_DEFINED
  }

  /// <summary>
  /// Key types held in the KeyType attribute; in PKCS#11 VendorDefined marks the start of the range
  /// kept for vendor-specific types.
  /// </summary>
  public enum KeyType : uint {
    RSA = Constants.CKK_RSA,
    DSA = Constants.CKK_DSA,
    DH = Constants.CKK_DH,
    ECDSA = Constants.CKK_ECDSA,
    KEA = Constants.CKK_KEA,
    GENERIC_SECRET = Constants.CKK_GENERIC_SECRET,
    RC2 = Constants.CKK_RC2,
    RC4 = Constants.CKK_RC4,
    DES = Constants.CKK_DES,
    DES2 = Constants.CKK_DES2,
    DES3 = Constants.CKK_DES3,
    CDMF = Constants.CKK_CDMF,
    AES = Constants.CKK_AES,
    CAST = Constants.CKK_CAST,
    CAST3 = Constants.CKK_CAST3,
    CAST5 = Constants.CKK_CAST5,
    CAST128 = Constants.CKK_CAST128,
    RC5 = Constants.CKK_RC5,
    IDEA = Constants.CKK_IDEA,
    SKIPJACK = Constants.CKK_SKIPJACK,
    BATON = Constants.CKK_BATON,
    JUNIPER = Constants.CKK_JUNIPER,
    VendorDefined = Constants.CKK_VENDOR_DEFINED
  }

  /// <summary>
  /// Attribute identifiers, the values carried by IObjectAttribute.Type.
  /// </summary>
  public enum AttributeType : uint {
    Class = Constants.CKA_CLASS,
    Token = Constants.CKA_TOKEN,
    Private = Constants.CKA_PRIVATE,
    Label = Constants.CKA_LABEL,
    Application = Constants.CKA_APPLICATION,
    Value = Constants.CKA_VALUE,
    ObjectId = Constants.CKA_OBJECT_ID,
    CertificateType = Constants.CKA_CERTIFICATE_TYPE,
    Issuer = Constants.CKA_ISSUER,
    SerialNumber = Constants.CKA_SERIAL_NUMBER,
    /// <summary>
    /// CertificateIssuer maps to CKA_AC_ISSUER, not CKA_ISSUER; Issuer above is the separate member
    /// for that one.
    /// </summary>
    CertificateIssuer = Constants.CKA_AC_ISSUER,
    Owner = Constants.CKA_OWNER,
    AttrTypes = Constants.CKA_ATTR_TYPES,
    Trusted = Constants.CKA_TRUSTED,
    CertificateCategory = Constants.CKA_CERTIFICATE_CATEGORY,
    JavaMIDPSecurityDomain = Constants.CKA_JAVA_MIDP_SECURITY_DOMAIN,
    Url = Constants.CKA_URL,
    HashOfSubjectPublicKey = Constants.CKA_HASH_OF_SUBJECT_PUBLIC_KEY,
    HashOfIssuerPublicKey = Constants.CKA_HASH_OF_ISSUER_PUBLIC_KEY,
    CheckValue = Constants.CKA_CHECK_VALUE,
    KeyType = Constants.CKA_KEY_TYPE,
    Subject = Constants.CKA_SUBJECT,
    Id = Constants.CKA_ID,
    Sensitive = Constants.CKA_SENSITIVE,
    Encrypt = Constants.CKA_ENCRYPT,
    Decrypt = Constants.CKA_DECRYPT,
    Wrap = Constants.CKA_WRAP,
    Unwrap = Constants.CKA_UNWRAP,
    Sign = Constants.CKA_SIGN,
    SignRecover = Constants.CKA_SIGN_RECOVER,
    Verify = Constants.CKA_VERIFY,
    VerifyRecover = Constants.CKA_VERIFY_RECOVER,
    Derive = Constants.CKA_DERIVE,
    StartDate = Constants.CKA_START_DATE,
    EndDate = Constants.CKA_END_DATE,
    Modulus = Constants.CKA_MODULUS,
    ModulusBits = Constants.CKA_MODULUS_BITS,
    PublicExponent = Constants.CKA_PUBLIC_EXPONENT,
    PrivateExponent = Constants.CKA_PRIVATE_EXPONENT,
    Prime1 = Constants.CKA_PRIME_1,
    Prime2 = Constants.CKA_PRIME_2,
    Exponent1 = Constants.CKA_EXPONENT_1,
    Exponent2 = Constants.CKA_EXPONENT_2,
    Coefficient = Constants.CKA_COEFFICIENT,
    Prime = Constants.CKA_PRIME,
    Subprime = Constants.CKA_SUBPRIME,
    Base = Constants.CKA_BASE,
    PrimeBits = Constants.CKA_PRIME_BITS,
    SubprimeBits = Constants.CKA_SUBPRIME_BITS,
    ValueBits = Constants.CKA_VALUE_BITS,
    ValueLen = Constants.CKA_VALUE_LEN,
    Extractable = Constants.CKA_EXTRACTABLE,
    Local = Constants.CKA_LOCAL,
    NeverExtractable = Constants.CKA_NEVER_EXTRACTABLE,
    AlwaysSensitive = Constants.CKA_ALWAYS_SENSITIVE,
    KeyGenMechanism = Constants.CKA_KEY_GEN_MECHANISM,
    Modifiable = Constants.CKA_MODIFIABLE,
    ECDSAParams = Constants.CKA_ECDSA_PARAMS,
    ECParams = Constants.CKA_EC_PARAMS,
    ECPoint = Constants.CKA_EC_POINT,
    SecondaryAuth = Constants.CKA_SECONDARY_AUTH,
    AuthPinFlags = Constants.CKA_AUTH_PIN_FLAGS,
    /// <summary>
    /// The only member given as a literal rather than through Constants, so it won't follow any
    /// change made there.
    /// </summary>
    AlwaysAuthenticate = 0x202,
    WrapWithTrusted = Constants.CKA_WRAP_WITH_TRUSTED,
    WrapTemplate = Constants.CKA_WRAP_TEMPLATE,
    UnwrapTemplate = Constants.CKA_UNWRAP_TEMPLATE,
    HWFeatureType = Constants.CKA_HW_FEATURE_TYPE,
    ResetOnInit = Constants.CKA_RESET_ON_INIT,
    HasReset = Constants.CKA_HAS_RESET,
    PixelX = Constants.CKA_PIXEL_X,
    PixelY = Constants.CKA_PIXEL_Y,
    Resolution = Constants.CKA_RESOLUTION,
    CharRows = Constants.CKA_CHAR_ROWS,
    CharColumns = Constants.CKA_CHAR_COLUMNS,
    Color = Constants.CKA_COLOR,
    BitsPerPixel = Constants.CKA_BITS_PER_PIXEL,
    CharSets = Constants.CKA_CHAR_SETS,
    EncodingMethods = Constants.CKA_ENCODING_METHODS,
    MimeTypes = Constants.CKA_MIME_TYPES,
    MechanismType = Constants.CKA_MECHANISM_TYPE,
    RequiredCMSAttributes = Constants.CKA_REQUIRED_CMS_ATTRIBUTES,
    DefaultCMSAttributes = Constants.CKA_DEFAULT_CMS_ATTRIBUTES,
    SupportedCMSAttributes = Constants.CKA_SUPPORTED_CMS_ATTRIBUTES,
    AllowedMechanism = Constants.CKA_ALLOWED_MECHANISMS,
    VendorDefined = Constants.CKA_VENDOR_DEFINED
  }
}
