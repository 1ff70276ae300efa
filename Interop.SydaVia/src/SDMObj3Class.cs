/*
 * Declares a creatable COM class with no managed method bodies. The runtime creates the COM object
 * from the class GUID and forwards each of the six command methods to it. Every method has the
 * same shape: an Index argument plus eight by-reference VARIANT slots, returning a VARIANT. What
 * the arguments mean is therefore decided by the component for each method and index. No state is
 * held on the managed side, and each call goes straight to the underlying COM object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace Interop.SydaVia{
  /// <summary>
  /// The GUID is the COM class identifier used when this class is constructed with new, and
  /// FCanCreate marks the class as creatable. Changing the GUID would make construction target a
  /// different COM class.
  /// </summary>
  [Guid("AF220A5D-CA04-4394-9EE0-FF09403B669C")]
  [ClassInterface(ClassInterfaceType.None)]
  [TypeLibType(TypeLibTypeFlags.FCanCreate)]
  [ComImport]
  public class SDMObj3Class : ISDMObj3, SDMObj3{
    /// <summary>
    /// The object return and every object parameter are marshalled as VARIANTs. Index travels in
    /// only, while Par1 to Par8 are passed by reference in both directions, so the component can
    /// write results back into the caller's variables. For example, an int 5 passed as Index
    /// arrives as a VARIANT holding a 32-bit integer.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Struct)]
    [DispId(1)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern object Cmd1([MarshalAs(UnmanagedType.Struct)][In] object Index, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par1, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par2, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par3, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par4, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par5, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par6, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par7, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par8);
    /// <summary>
    /// Dispatch identifiers 1 to 6 must match the component's own numbering. A late-bound call
    /// selects the member by this number, so renumbering would route calls to a different command.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Struct)]
    [DispId(2)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern object Cmd2([MarshalAs(UnmanagedType.Struct)][In] object Index, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par1, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par2, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par3, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par4, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par5, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par6, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par7, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par8);
    /// <summary>
    /// Extern with InternalCall means the runtime supplies the body, forwarding the call to the COM
    /// object instead of running managed code.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Struct)]
    [DispId(3)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern object Cmd3([MarshalAs(UnmanagedType.Struct)][In] object Index, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par1, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par2, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par3, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par4, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par5, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par6, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par7, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par8);
    [return: MarshalAs(UnmanagedType.Struct)]
    [DispId(4)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern object Cmd4([MarshalAs(UnmanagedType.Struct)][In] object Index, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par1, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par2, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par3, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par4, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par5, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par6, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par7, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par8);
    /// <summary>
    /// The Optional flags mark Par1 to Par8 as omittable in the COM signature, so callers that
    /// support optional COM arguments can pass only the slots a command uses.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Struct)]
    [DispId(5)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern object Cmd5([MarshalAs(UnmanagedType.Struct)][In] object Index, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par1, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par2, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par3, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par4, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par5, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par6, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par7, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par8);
    [return: MarshalAs(UnmanagedType.Struct)]
    [DispId(6)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern object Cmd6([MarshalAs(UnmanagedType.Struct)][In] object Index, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par1, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par2, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par3, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par4, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par5, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par6, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par7, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par8);
  }
}
