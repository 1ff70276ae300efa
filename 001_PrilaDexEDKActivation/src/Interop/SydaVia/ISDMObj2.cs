namespace Interop.SydaVia {
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// SydaViaObj2 Library
    /// </summary>
    [Guid("54611AAD-B41B-4235-8125-C2D16132AB7F")]
    [TypeIdentifier()]
    [ComImport()]
    public interface ISDMObj2 {
        
        /// <summary>
        /// Single dispatch entry of the COM library. Index selects the command and up to eight
        /// VARIANT parameters go in and come back by reference, so results can arrive in Par1 to
        /// Par8 as well as the return value. DispId 4 must match the library's dispatch table.
        /// </summary>
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Cmd4([In] [MarshalAs(UnmanagedType.Struct)] object Index, [In] [Out] [Optional] [MarshalAs(UnmanagedType.Struct)] ref object Par1, [In] [Out] [Optional] [MarshalAs(UnmanagedType.Struct)] ref object Par2, [In] [Out] [Optional] [MarshalAs(UnmanagedType.Struct)] ref object Par3, [In] [Out] [Optional] [MarshalAs(UnmanagedType.Struct)] ref object Par4, [In] [Out] [Optional] [MarshalAs(UnmanagedType.Struct)] ref object Par5, [In] [Out] [Optional] [MarshalAs(UnmanagedType.Struct)] ref object Par6, [In] [Out] [Optional] [MarshalAs(UnmanagedType.Struct)] ref object Par7, [In] [Out] [Optional] [MarshalAs(UnmanagedType.Struct)] ref object Par8);
    }
}
