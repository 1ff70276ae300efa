/*
 * Exception types for the wrapper, each carrying an integer code that Cryptoki's Initialize,
 * Deinitialize and GetSlots return in place of the exception. Messages are built from CryptokiRes
 * format strings.
 */
using System;
namespace PrilaDex.EDK.Crypto
{
	public class CryptokiException : Exception
	{
		private int				errorCode;
		public int ErrorCode { get { return errorCode; } }
		internal CryptokiException(string message, int errorCode) : base(message)
		{
			this.errorCode		= errorCode;
		}
	}
	public class DllLoadingException : CryptokiException
	{
		/// <summary>
		/// The format string receives the error code first and the library name second.
		/// </summary>
		internal DllLoadingException(string dllName, int errorCode)
			:
			base(string.Format(
				CryptokiRes.LoadingDllExceptionMessage,
				errorCode,
				dllName
				), errorCode){}
	}
	public class PKCS11FunctionExecutingException : CryptokiException
	{
		/// <summary>
		/// The CK_RV name is added to the message only when the code is a defined enum member;
		/// ErrorCode holds the same code as an int.
		/// </summary>
		internal PKCS11FunctionExecutingException(uint errorCode)
			:
			base( Enum.IsDefined(typeof(PKCS11.CK_RV), errorCode) ?
			string.Format(
				CryptokiRes.CryptokiExceptionGeneralExtMessage,
				errorCode,
				((PKCS11.CK_RV) errorCode).ToString()
				) : string.Format(
				CryptokiRes.CryptokiExceptionGeneralMessage,
				errorCode
				), (int)errorCode)
		{}
	}
}
