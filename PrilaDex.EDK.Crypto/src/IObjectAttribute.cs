/*
 * Pairs a PKCS#11 attribute type with its raw byte value.
 */
using System;

namespace PrilaDex.EDK.Crypto {
  public interface IObjectAttribute {
    AttributeType Type { get; }
    byte[] Value { get; set; }
  }

}
