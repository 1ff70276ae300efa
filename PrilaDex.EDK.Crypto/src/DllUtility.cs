/*
 * Thin kernel32 wrappers that load native DLLs by path, check whether a DLL can be loaded, and
 * call its exports through a delegate type chosen at run time. LoadWin32Library turns a failed
 * load into a DllLoadingException that carries the Win32 error code. TryLoadLibrary loads a
 * library and frees it at once, only to report whether loading works.
 */
using System;
using System.Runtime.InteropServices;

namespace PrilaDex.EDK.Crypto
{
	public static class DllUtility
	{
		[DllImport("kernel32", EntryPoint = "SetDllDirectory")]
		internal static extern bool SetDllDirectory(string pathName);

		[DllImport("kernel32", EntryPoint = "LoadLibraryEx", SetLastError = true)]
		internal static extern IntPtr LoadLibraryEx(string dllFilePath, IntPtr hFile, uint dwFlags);

		[DllImport("kernel32", EntryPoint = "FreeLibrary")]
		internal static extern bool FreeLibrary(IntPtr dllPointer);

		[DllImport("kernel32", CharSet = CharSet.Ansi, EntryPoint = "GetProcAddress")]
		internal static extern IntPtr GetProcAddress(IntPtr dllPointer, string functionName);

		internal static IntPtr LoadWin32Library(string dllFilePath)
		{
			IntPtr intPtr = LoadLibraryEx(dllFilePath, IntPtr.Zero, 8u);
			if (intPtr == IntPtr.Zero)
			{
				// Read immediately after the failed call; SetLastError = true on the import is
				// what makes this code available.
				int lastWin32Error = Marshal.GetLastWin32Error();
				throw new DllLoadingException(dllFilePath, lastWin32Error);
			}
			return intPtr;
		}

		internal static T InvokeFunction<T>(IntPtr dllHandle, string functionName, Type typeOfDelegate, ref object[] parameters) where T : new()
		{
			if (dllHandle == IntPtr.Zero)
			{
				throw new Exception("Invalid DLL handle");
			}
			IntPtr procAddress = GetProcAddress(dllHandle, functionName);
			if (procAddress == IntPtr.Zero)
			{
				throw new Exception($"Failed to get DLL function \"{functionName}\" address");
			}
			// typeOfDelegate must match the export's native signature. The arguments go in order
			// through DynamicInvoke, and the result is cast to T.
			Delegate @delegate = Marshal.GetDelegateForFunctionPointer(procAddress, typeOfDelegate);
			new T();
			return (T)@delegate.DynamicInvoke(parameters);
		}

		internal static T InvokeFunction<T>(IntPtr dllHandle, string functionName, Type typeOfDelegate) where T : new()
		{
			// Calls the export with a single IntPtr.Zero argument, so typeOfDelegate must take
			// exactly one parameter.
			object[] parameters = new object[1] { IntPtr.Zero };
			return InvokeFunction<T>(dllHandle, functionName, typeOfDelegate, ref parameters);
		}

		internal static bool TryLoadLibrary(string dllFilePath)
		{
			IntPtr intPtr = LoadLibraryEx(dllFilePath, IntPtr.Zero, 8u);
			if (intPtr != IntPtr.Zero)
			{
				FreeLibrary(intPtr);
				return true;
			}
			return false;
		}
	}
}
