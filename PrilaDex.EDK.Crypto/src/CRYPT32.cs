/*
 * Declares a P/Invoke binding to the Windows CRYPT32 library for setting a property on a
 * certificate context, and the CRYPT_KEY_PROV_INFO layout that names a key container and its
 * provider.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PrilaDex.EDK.Crypto {
  public static class CRYPT32 {
    [DllImport("CRYPT32.DLL", CharSet = CharSet.Auto, SetLastError = true)]
    public extern static bool CertSetCertificateContextProperty(IntPtr pCertContext, Int32 dwPropId, Int32 dwFlags, IntPtr pvData);

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct CRYPT_KEY_PROV_INFO {
      [MarshalAs(UnmanagedType.LPWStr)]
      public String pwszContainerName;
      [MarshalAs(UnmanagedType.LPWStr)]
      public String pwszProvName;
      public UInt32 dwProvType;
      public UInt32 dwFlags;
      public UInt32 cProvParam;
      public IntPtr rgProvParam;
      public UInt32 dwKeySpec;
    }
  }
}
