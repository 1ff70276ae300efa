/*
 * Groups the PKCS#11 numbers by prefix as compile-time constants. Values repeat across prefixes
 * and even within one, because each group is a separate number space. A CKF_ value only means
 * something within the flags word it belongs to, so 0x00000001 is CKF_HW, CKF_RNG and
 * CKF_TOKEN_PRESENT at once. The three vendor-defined bases, 0x80000000, are uint because they
 * exceed int.MaxValue. CryptokiFlags restates the two session flags as uint.
 */
namespace PrilaDex.EDK.Crypto {
  /// <summary>
  /// The PKCS#11 constants that the enums of this library are built on (CKA_ attribute types, CKF_
  /// flags, CKK_ key types, CKO_ object classes, CKS_ session states), with the values of the
  /// standard. int where an int-based enum takes them, uint for the values above int's range.
  /// </summary>
  public static class Constants {
    /// <summary>
    /// CKA_ attribute type codes. A code listed under two names is an alias, not a second
    /// attribute.
    /// </summary>
    public const int CKA_AC_ISSUER = 0x00000083;
    /// <summary>
    /// Bit 0x40000000 is set here and in the two template codes; it is still below int.MaxValue, so
    /// int holds it.
    /// </summary>
    public const int CKA_ALLOWED_MECHANISMS = 0x40000600;
    public const int CKA_ALWAYS_SENSITIVE = 0x00000165;
    public const int CKA_APPLICATION = 0x00000010;
    public const int CKA_ATTR_TYPES = 0x00000085;
    public const int CKA_AUTH_PIN_FLAGS = 0x00000201;
    public const int CKA_BASE = 0x00000132;
    public const int CKA_BITS_PER_PIXEL = 0x00000406;
    public const int CKA_CERTIFICATE_CATEGORY = 0x00000087;
    public const int CKA_CERTIFICATE_TYPE = 0x00000080;
    public const int CKA_CHAR_COLUMNS = 0x00000404;
    public const int CKA_CHAR_ROWS = 0x00000403;
    public const int CKA_CHAR_SETS = 0x00000480;
    public const int CKA_CHECK_VALUE = 0x00000090;
    /// <summary>
    /// Zero is a real attribute code here, so 0 cannot stand for "no attribute".
    /// </summary>
    public const int CKA_CLASS = 0x00000000;
    public const int CKA_COEFFICIENT = 0x00000128;
    public const int CKA_COLOR = 0x00000405;
    public const int CKA_DECRYPT = 0x00000105;
    public const int CKA_DEFAULT_CMS_ATTRIBUTES = 0x00000502;
    public const int CKA_DERIVE = 0x0000010C;
    public const int CKA_ECDSA_PARAMS = 0x00000180;
    /// <summary>
    /// Same code as CKA_ECDSA_PARAMS, so comparing a code against either name gives the same
    /// answer.
    /// </summary>
    public const int CKA_EC_PARAMS = 0x00000180;
    public const int CKA_EC_POINT = 0x00000181;
    public const int CKA_ENCODING_METHODS = 0x00000481;
    public const int CKA_ENCRYPT = 0x00000104;
    public const int CKA_END_DATE = 0x00000111;
    public const int CKA_EXPONENT_1 = 0x00000126;
    public const int CKA_EXPONENT_2 = 0x00000127;
    public const int CKA_EXTRACTABLE = 0x00000162;
    public const int CKA_HASH_OF_ISSUER_PUBLIC_KEY = 0x0000008B;
    public const int CKA_HASH_OF_SUBJECT_PUBLIC_KEY = 0x0000008A;
    public const int CKA_HAS_RESET = 0x00000302;
    public const int CKA_HW_FEATURE_TYPE = 0x00000300;
    public const int CKA_ID = 0x00000102;
    public const int CKA_ISSUER = 0x00000081;
    public const int CKA_JAVA_MIDP_SECURITY_DOMAIN = 0x00000088;
    public const int CKA_KEY_GEN_MECHANISM = 0x00000166;
    public const int CKA_KEY_TYPE = 0x00000100;
    public const int CKA_LABEL = 0x00000003;
    public const int CKA_LOCAL = 0x00000163;
    public const int CKA_MECHANISM_TYPE = 0x00000500;
    public const int CKA_MIME_TYPES = 0x00000482;
    public const int CKA_MODIFIABLE = 0x00000170;
    public const int CKA_MODULUS = 0x00000120;
    public const int CKA_MODULUS_BITS = 0x00000121;
    public const int CKA_NEVER_EXTRACTABLE = 0x00000164;
    public const int CKA_OBJECT_ID = 0x00000012;
    public const int CKA_OWNER = 0x00000084;
    public const int CKA_PIXEL_X = 0x00000400;
    public const int CKA_PIXEL_Y = 0x00000401;
    public const int CKA_PRIME = 0x00000130;
    public const int CKA_PRIME_1 = 0x00000124;
    public const int CKA_PRIME_2 = 0x00000125;
    public const int CKA_PRIME_BITS = 0x00000133;
    public const int CKA_PRIVATE = 0x00000002;
    public const int CKA_PRIVATE_EXPONENT = 0x00000123;
    public const int CKA_PUBLIC_EXPONENT = 0x00000122;
    public const int CKA_REQUIRED_CMS_ATTRIBUTES = 0x00000501;
    public const int CKA_RESET_ON_INIT = 0x00000301;
    public const int CKA_RESOLUTION = 0x00000402;
    public const int CKA_SECONDARY_AUTH = 0x00000200;
    public const int CKA_SENSITIVE = 0x00000103;
    public const int CKA_SERIAL_NUMBER = 0x00000082;
    public const int CKA_SIGN = 0x00000108;
    public const int CKA_SIGN_RECOVER = 0x00000109;
    public const int CKA_START_DATE = 0x00000110;
    public const int CKA_SUBJECT = 0x00000101;
    public const int CKA_SUBPRIME = 0x00000131;
    public const int CKA_SUBPRIME_BITS = 0x00000134;
    public const int CKA_SUPPORTED_CMS_ATTRIBUTES = 0x00000503;
    public const int CKA_TOKEN = 0x00000001;
    public const int CKA_TRUSTED = 0x00000086;
    public const int CKA_UNWRAP = 0x00000107;
    public const int CKA_UNWRAP_TEMPLATE = 0x40000212;
    public const int CKA_URL = 0x00000089;
    public const int CKA_VALUE = 0x00000011;
    public const int CKA_VALUE_BITS = 0x00000160;
    public const int CKA_VALUE_LEN = 0x00000161;
    /// <summary>
    /// 0x80000000 is int.MaxValue + 1, which is why this one is uint. It is a base, and vendor
    /// codes lie at or above it.
    /// </summary>
    public const uint CKA_VENDOR_DEFINED = 0x80000000;
    public const int CKA_VERIFY = 0x0000010A;
    public const int CKA_VERIFY_RECOVER = 0x0000010B;
    public const int CKA_WRAP = 0x00000106;
    public const int CKA_WRAP_TEMPLATE = 0x40000211;
    public const int CKA_WRAP_WITH_TRUSTED = 0x00000210;

    /// <summary>
    /// CKF_ flags are bit masks tested with &amp;, e.g. (flags &amp; CKF_LOGIN_REQUIRED) != 0.
    /// Several masks share a bit: CKF_DECRYPT and CKF_DUAL_CRYPTO_OPERATIONS are both 0x200. Test
    /// each mask only against the flags word it belongs to.
    /// </summary>
    public const int CKF_CLOCK_ON_TOKEN = 0x00000040;
    public const int CKF_DECRYPT = 0x00000200;
    public const int CKF_DERIVE = 0x00080000;
    public const int CKF_DIGEST = 0x00000400;
    public const int CKF_DUAL_CRYPTO_OPERATIONS = 0x00000200;
    public const int CKF_ENCRYPT = 0x00000100;
    /// <summary>
    /// The high bit, held as uint for the same reason as the vendor-defined bases.
    /// </summary>
    public const uint CKF_EXTENSION = 0x80000000;
    public const int CKF_GENERATE = 0x00008000;
    public const int CKF_GENERATE_KEY_PAIR = 0x00010000;
    public const int CKF_HW = 0x00000001;
    public const int CKF_HW_SLOT = 0x00000004;
    /// <summary>
    /// Shares 0x4 with CKF_HW_SLOT and CKF_SERIAL_SESSION.
    /// </summary>
    public const int CKF_LOGIN_REQUIRED = 0x00000004;
    public const int CKF_PROTECTED_AUTHENTICATION_PATH = 0x00000100;
    public const int CKF_REMOVABLE_DEVICE = 0x00000002;
    public const int CKF_RESTORE_KEY_NOT_NEEDED = 0x00000020;
    public const int CKF_RNG = 0x00000001;
    /// <summary>
    /// Shares 0x2 with CKF_REMOVABLE_DEVICE and CKF_WRITE_PROTECTED.
    /// </summary>
    public const int CKF_RW_SESSION = 0x00000002;
    public const int CKF_SECONDARY_AUTHENTICATION = 0x00000800;
    public const int CKF_SERIAL_SESSION = 0x00000004;
    public const int CKF_SIGN = 0x00000800;
    public const int CKF_SIGN_RECOVER = 0x00001000;
    public const int CKF_SO_PIN_COUNT_LOW = 0x00100000;
    public const int CKF_SO_PIN_FINAL_TRY = 0x00200000;
    public const int CKF_SO_PIN_LOCKED = 0x00400000;
    public const int CKF_SO_PIN_TO_BE_CHANGED = 0x00800000;
    public const int CKF_TOKEN_INITIALIZED = 0x00000400;
    public const int CKF_TOKEN_PRESENT = 0x00000001;
    public const int CKF_UNWRAP = 0x00040000;
    public const int CKF_USER_PIN_COUNT_LOW = 0x00010000;
    public const int CKF_USER_PIN_FINAL_TRY = 0x00020000;
    public const int CKF_USER_PIN_INITIALIZED = 0x00000008;
    public const int CKF_USER_PIN_LOCKED = 0x00040000;
    public const int CKF_USER_PIN_TO_BE_CHANGED = 0x00080000;
    public const int CKF_VERIFY = 0x00002000;
    public const int CKF_VERIFY_RECOVER = 0x00004000;
    public const int CKF_WRAP = 0x00020000;
    public const int CKF_WRITE_PROTECTED = 0x00000002;

    /// <summary>
    /// CKK_ key type codes are plain values compared with ==, not masks.
    /// </summary>
    public const int CKK_AES = 0x0000001F;
    public const int CKK_BATON = 0x0000001C;
    public const int CKK_CAST = 0x00000016;
    public const int CKK_CAST128 = 0x00000018;
    public const int CKK_CAST3 = 0x00000017;
    /// <summary>
    /// Same code as CKK_CAST128, so a key type of 0x18 matches both names.
    /// </summary>
    public const int CKK_CAST5 = 0x00000018;
    public const int CKK_CDMF = 0x0000001E;
    public const int CKK_DES = 0x00000013;
    public const int CKK_DES2 = 0x00000014;
    public const int CKK_DES3 = 0x00000015;
    public const int CKK_DH = 0x00000002;
    public const int CKK_DSA = 0x00000001;
    public const int CKK_ECDSA = 0x00000003;
    public const int CKK_GENERIC_SECRET = 0x00000010;
    public const int CKK_IDEA = 0x0000001A;
    public const int CKK_JUNIPER = 0x0000001D;
    public const int CKK_KEA = 0x00000005;
    public const int CKK_RC2 = 0x00000011;
    public const int CKK_RC4 = 0x00000012;
    public const int CKK_RC5 = 0x00000019;
    /// <summary>
    /// RSA is 0, so a zero key type is a valid value rather than an unset one.
    /// </summary>
    public const int CKK_RSA = 0x00000000;
    public const int CKK_SKIPJACK = 0x0000001B;
    public const uint CKK_VENDOR_DEFINED = 0x80000000;

    /// <summary>
    /// CKO_ object class codes, compared with ==; CKO_DATA is 0.
    /// </summary>
    public const int CKO_CERTIFICATE = 0x00000001;
    public const int CKO_DATA = 0x00000000;
    public const int CKO_PRIVATE_KEY = 0x00000003;
    public const int CKO_PUBLIC_KEY = 0x00000002;
    public const int CKO_SECRET_KEY = 0x00000004;
    public const uint CKO_VENDOR_DEFINED = 0x80000000;

    /// <summary>
    /// CKS_ session states hold one value at a time, from 0 to 4, with the read-write states at 2
    /// and above. They are listed by name, so CKS_RW_SO_FUNCTIONS (4) comes before
    /// CKS_RW_USER_FUNCTIONS (3).
    /// </summary>
    public const int CKS_RO_PUBLIC_SESSION = 0x00000000;
    public const int CKS_RO_USER_FUNCTIONS = 0x00000001;
    public const int CKS_RW_PUBLIC_SESSION = 0x00000002;
    public const int CKS_RW_SO_FUNCTIONS = 0x00000004;
    public const int CKS_RW_USER_FUNCTIONS = 0x00000003;
  }

  /// <summary>
  /// Session flags of C_OpenSession.
  /// </summary>
  public static class CryptokiFlags {
    /// <summary>
    /// A non-negative int constant converts implicitly to uint, so these equal the Constants values
    /// 0x2 and 0x4. Combined with |, they give 0x6.
    /// </summary>
    public const uint CKF_RW_SESSION = Constants.CKF_RW_SESSION;
    public const uint CKF_SERIAL_SESSION = Constants.CKF_SERIAL_SESSION;
  }
}
