/*
 * Holds one PKCS#11 object attribute as a type tag plus raw bytes, and turns those bytes into a
 * typed value when it is asked for. The generic base chooses how to decode by T. Each small
 * subclass fixes only the attribute type and T, and SubjectAttribute overrides the decoding for
 * DER names. Session either sets Value by hand to build a search template, or passes instances
 * with no Value to C_GetAttributeValue.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace PrilaDex.EDK.Crypto
{
    /// <summary>
    /// An attribute of a token object, read from its raw bytes as T: CK_BBOOL as bool, CK_ULONG
    /// (4 bytes) as an enum, CK_DATE as DateTime, text as string, anything else as bytes. An
    /// attribute that was not read (Value null) gives default(T).
    /// </summary>
    public abstract class ObjectAttribute<T> : IObjectAttribute
    {
        private AttributeType type;
        /// <summary>
        /// Null until set, and SpecificValue treats null as an attribute that was not read.
        /// </summary>
        private byte[] value;

        public AttributeType Type { get { return type; } }

        public byte[] Value { get { return value; } set { this.value = value; } }

        public T SpecificValue
        {
            // The bytes are decoded again on every read and the result is never cached, so a
            // change to Value shows in the next result.
            get { return value == null ? default(T) : Decode(value); }
        }

        protected ObjectAttribute(AttributeType type)
        {
            this.type = type;
        }

        /// <summary>
        /// Virtual so that an attribute whose bytes need more than the type of T can decode them
        /// itself, as SubjectAttribute does.
        /// </summary>
        protected virtual T Decode(byte[] value)
        {
            object result;
            // The branch is chosen by T, not by the attribute type. A bool is true when the first
            // byte is non-zero and false for an empty array, and text is read as UTF-8. A date is
            // parsed only when it is exactly eight bytes of ASCII in yyyyMMdd form; any other
            // length gives default(DateTime). An enum takes the first four bytes as a uint in the
            // machine's byte order, so fewer than four bytes throw. Any other T gets the array
            // itself, not a copy.
            if (typeof(T) == typeof(bool))
                result = value.Length > 0 && value[0] != 0;
            else if (typeof(T) == typeof(string))
                result = Encoding.UTF8.GetString(value);
            else if (typeof(T) == typeof(DateTime))
                result = value.Length == 8 ? DateTime.ParseExact(Encoding.ASCII.GetString(value), "yyyyMMdd", null) : default(DateTime);
            else if (typeof(T).IsEnum)
                result = Enum.ToObject(typeof(T), BitConverter.ToUInt32(value, 0));
            else
                result = value;
            // Unboxes the chosen object to T; every branch stores a value of exactly T, so the
            // cast matches.
            return (T)result;
        }
    }

    /// <summary>
    /// Each subclass fixes only the attribute type and the T that decodes it. A fresh instance has
    /// no Value, which is how Session asks C_GetAttributeValue for that attribute, while a
    /// ClassAttribute with Value set serves as the search template.
    /// </summary>
    public class ClassAttribute : ObjectAttribute<ObjectClass> { public ClassAttribute() : base(AttributeType.Class) { } }
    public class TokenAttribute : ObjectAttribute<bool> { public TokenAttribute() : base(AttributeType.Token) { } }
    public class PrivateAttribute : ObjectAttribute<bool> { public PrivateAttribute() : base(AttributeType.Private) { } }
    public class LabelAttribute : ObjectAttribute<string> { public LabelAttribute() : base(AttributeType.Label) { } }
    public class ValueAttribute : ObjectAttribute<byte[]> { public ValueAttribute() : base(AttributeType.Value) { } }
    public class KeyTypeAttribute : ObjectAttribute<KeyType> { public KeyTypeAttribute() : base(AttributeType.KeyType) { } }
    public class IdAttribute : ObjectAttribute<byte[]> { public IdAttribute() : base(AttributeType.Id) { } }
    public class LocalAttribute : ObjectAttribute<bool> { public LocalAttribute() : base(AttributeType.Local) { } }
    public class StartDateAttribute : ObjectAttribute<DateTime> { public StartDateAttribute() : base(AttributeType.StartDate) { } }
    public class EndDateAttribute : ObjectAttribute<DateTime> { public EndDateAttribute() : base(AttributeType.EndDate) { } }
    public class DeriveAttribute : ObjectAttribute<bool> { public DeriveAttribute() : base(AttributeType.Derive) { } }
    public class SensitiveAttribute : ObjectAttribute<bool> { public SensitiveAttribute() : base(AttributeType.Sensitive) { } }
    public class DecryptAttribute : ObjectAttribute<bool> { public DecryptAttribute() : base(AttributeType.Decrypt) { } }
    public class SignAttribute : ObjectAttribute<bool> { public SignAttribute() : base(AttributeType.Sign) { } }
    public class SignRecoverAttribute : ObjectAttribute<bool> { public SignRecoverAttribute() : base(AttributeType.SignRecover) { } }
    public class UnwrapAttribute : ObjectAttribute<bool> { public UnwrapAttribute() : base(AttributeType.Unwrap) { } }
    public class ExtractableAttribute : ObjectAttribute<bool> { public ExtractableAttribute() : base(AttributeType.Extractable) { } }
    public class AlwaysSensitiveAttribute : ObjectAttribute<bool> { public AlwaysSensitiveAttribute() : base(AttributeType.AlwaysSensitive) { } }
    public class NeverExtractableAttribute : ObjectAttribute<bool> { public NeverExtractableAttribute() : base(AttributeType.NeverExtractable) { } }
    public class EncryptAttribute : ObjectAttribute<bool> { public EncryptAttribute() : base(AttributeType.Encrypt) { } }
    public class VerifyAttribute : ObjectAttribute<bool> { public VerifyAttribute() : base(AttributeType.Verify) { } }
    public class VerifyRecoverAttribute : ObjectAttribute<bool> { public VerifyRecoverAttribute() : base(AttributeType.VerifyRecover) { } }
    public class WrapAttribute : ObjectAttribute<bool> { public WrapAttribute() : base(AttributeType.Wrap) { } }

    /// <summary>
    /// The subject of a key: DER-encoded, read as its distinguished name.
    /// </summary>
    public class SubjectAttribute : ObjectAttribute<string>
    {
        public SubjectAttribute() : base(AttributeType.Subject) { }

        protected override string Decode(byte[] value)
        {
            // Parses the DER bytes and returns the distinguished name as a string; bytes that are
            // not a valid DER name make the constructor throw, and SpecificValue passes that
            // exception on.
            return new X500DistinguishedName(value).Name;
        }
    }
}
