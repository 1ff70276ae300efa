using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace PrilaDex.EDK.Crypto
{
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
	[DebuggerNonUserCode]
	internal class CryptokiRes
	{
		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
				{
					resourceMan = new ResourceManager("PrilaDex.EDK.Crypto.CryptokiRes", typeof(CryptokiRes).Assembly);
				}
				return resourceMan;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			get
			{
				return resourceCulture;
			}
			set
			{
				resourceCulture = value;
			}
		}

		internal static string CancelByUserMessage => ResourceManager.GetString("CancelByUserMessage", resourceCulture);

		internal static string CloseAllSessions => ResourceManager.GetString("CloseAllSessions", resourceCulture);

		internal static string CloseSession => ResourceManager.GetString("CloseSession", resourceCulture);

		internal static string CryptokiExceptionGeneralExtMessage => ResourceManager.GetString("CryptokiExceptionGeneralExtMessage", resourceCulture);

		internal static string CryptokiExceptionGeneralMessage => ResourceManager.GetString("CryptokiExceptionGeneralMessage", resourceCulture);

		internal static string CryptoTechCCSuiteFolderNameRegValue => ResourceManager.GetString("CryptoTechCCSuiteFolderNameRegValue", resourceCulture);

		internal static string CryptoTechCCSuiteRegKey => ResourceManager.GetString("CryptoTechCCSuiteRegKey", resourceCulture);

		internal static string CryptoTechCryptokiCSPName => ResourceManager.GetString("CryptoTechCryptokiCSPName", resourceCulture);

		internal static string CryptoTechCryptokiDllName => ResourceManager.GetString("CryptoTechCryptokiDllName", resourceCulture);

		internal static string Deinitialize => ResourceManager.GetString("Deinitialize", resourceCulture);

		internal static string DestroyObject => ResourceManager.GetString("DestroyObject", resourceCulture);

		internal static string EnterPin => ResourceManager.GetString("EnterPin", resourceCulture);

		internal static string ErrorContainerName => ResourceManager.GetString("ErrorContainerName", resourceCulture);

		internal static string ErrorCryptokiMessage => ResourceManager.GetString("ErrorCryptokiMessage", resourceCulture);

		internal static string ErrorInternalMessage => ResourceManager.GetString("ErrorInternalMessage", resourceCulture);

		internal static string ErrorMessage => ResourceManager.GetString("ErrorMessage", resourceCulture);

		internal static string ErrorPinExpired => ResourceManager.GetString("ErrorPinExpired", resourceCulture);

		internal static string ErrorPinIncorrect => ResourceManager.GetString("ErrorPinIncorrect", resourceCulture);

		internal static string ErrorPinLocked => ResourceManager.GetString("ErrorPinLocked", resourceCulture);

		internal static string ErrorSetCertificateContextProperty => ResourceManager.GetString("ErrorSetCertificateContextProperty", resourceCulture);

		internal static string ErrorTokenNotPresent => ResourceManager.GetString("ErrorTokenNotPresent", resourceCulture);

		internal static string FindObjects => ResourceManager.GetString("FindObjects", resourceCulture);

		internal static string FindObjectsFinal => ResourceManager.GetString("FindObjectsFinal", resourceCulture);

		internal static string FindObjectsInit => ResourceManager.GetString("FindObjectsInit", resourceCulture);

		internal static string GetAttributeValue => ResourceManager.GetString("GetAttributeValue", resourceCulture);

		internal static string GetCertificateFromToken => ResourceManager.GetString("GetCertificateFromToken", resourceCulture);

		internal static string GetInfo => ResourceManager.GetString("GetInfo", resourceCulture);

		internal static string GetObjectSize => ResourceManager.GetString("GetObjectSize", resourceCulture);

		internal static string GetSessionInfo => ResourceManager.GetString("GetSessionInfo", resourceCulture);

		internal static string GetSlotInfo => ResourceManager.GetString("GetSlotInfo", resourceCulture);

		internal static string GetSlotList => ResourceManager.GetString("GetSlotList", resourceCulture);

		internal static string GetTokenInfo => ResourceManager.GetString("GetTokenInfo", resourceCulture);

		internal static string Initialize => ResourceManager.GetString("Initialize", resourceCulture);

		internal static string KeyHandleInvalid => ResourceManager.GetString("KeyHandleInvalid", resourceCulture);

		internal static string LoadingDllExceptionMessage => ResourceManager.GetString("LoadingDllExceptionMessage", resourceCulture);

		internal static string Login => ResourceManager.GetString("Login", resourceCulture);

		internal static string Logout => ResourceManager.GetString("Logout", resourceCulture);

		internal static Icon qualification_16 => (Icon)ResourceManager.GetObject("qualification_16", resourceCulture);

		internal static Icon qualification_24 => (Icon)ResourceManager.GetObject("qualification_24", resourceCulture);

		internal static Icon qualification_32 => (Icon)ResourceManager.GetObject("qualification_32", resourceCulture);

		internal static Icon qualification_all_sizes => (Icon)ResourceManager.GetObject("qualification_all_sizes", resourceCulture);

		internal static string RegiesterCertificateFromToken => ResourceManager.GetString("RegiesterCertificateFromToken", resourceCulture);

		internal static string RegiesterCertificateSuccess => ResourceManager.GetString("RegiesterCertificateSuccess", resourceCulture);

		internal static Bitmap SageHead => (Bitmap)ResourceManager.GetObject("SageHead", resourceCulture);

		internal static Bitmap SageTop => (Bitmap)ResourceManager.GetObject("SageTop", resourceCulture);

		internal static string SelectCertificateMessage => ResourceManager.GetString("SelectCertificateMessage", resourceCulture);

		internal static string SelectCertificateTitle => ResourceManager.GetString("SelectCertificateTitle", resourceCulture);

		internal static string SelectTokenMessage => ResourceManager.GetString("SelectTokenMessage", resourceCulture);

		internal static string SelectTokenTitle => ResourceManager.GetString("SelectTokenTitle", resourceCulture);

		internal static string ThereIsNoCertificateOnToken => ResourceManager.GetString("ThereIsNoCertificateOnToken", resourceCulture);

		internal static string TokenAttrFreePrivateMemory => ResourceManager.GetString("TokenAttrFreePrivateMemory", resourceCulture);

		internal static string TokenAttrFreePublicMemory => ResourceManager.GetString("TokenAttrFreePublicMemory", resourceCulture);

		internal static string TokenAttrLabel => ResourceManager.GetString("TokenAttrLabel", resourceCulture);

		internal static string TokenAttrManufacturerID => ResourceManager.GetString("TokenAttrManufacturerID", resourceCulture);

		internal static string TokenAttrSerialNumber => ResourceManager.GetString("TokenAttrSerialNumber", resourceCulture);

		internal static string TokenAttrTotalPrivateMemory => ResourceManager.GetString("TokenAttrTotalPrivateMemory", resourceCulture);

		internal static string TokenAttrTotalPublicMemory => ResourceManager.GetString("TokenAttrTotalPublicMemory", resourceCulture);

		internal static string TokenNotPresent => ResourceManager.GetString("TokenNotPresent", resourceCulture);

		internal static string UnizetoSafeProfileCSPName => ResourceManager.GetString("UnizetoSafeProfileCSPName", resourceCulture);

		internal static string UnizetoSafeProfileDllName => ResourceManager.GetString("UnizetoSafeProfileDllName", resourceCulture);

		internal static string UnizetoSimpleProfileCSPName => ResourceManager.GetString("UnizetoSimpleProfileCSPName", resourceCulture);

		internal static string UnizetoSimpleProfileDllName => ResourceManager.GetString("UnizetoSimpleProfileDllName", resourceCulture);

		internal static string UnizetoUnLockProfileDllName => ResourceManager.GetString("UnizetoUnLockProfileDllName", resourceCulture);

		internal static string UnrecognizedToken => ResourceManager.GetString("UnrecognizedToken", resourceCulture);

		internal CryptokiRes()
		{
		}
	}
}
