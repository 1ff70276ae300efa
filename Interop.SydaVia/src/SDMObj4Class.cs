/*
 * Declares a creatable COM class that forwards six commands to a COM object and also exposes an
 * OnCommand event. The commands have the same Index-plus-eight-VARIANT shape as in SDMObj3Class.
 * Subscribing a handler to OnCommand makes the runtime attach a sink through the event source
 * interface named in the attributes, so the component can call back into managed code. Commands
 * and events share the single COM object created from the class GUID, and no other state is kept
 * on the managed side.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace Interop.SydaVia{
  [ClassInterface(ClassInterfaceType.None)]
  [TypeLibType(TypeLibTypeFlags.FCanCreate)]
  [Guid("4E72BFE1-F137-4D66-A2D7-34C60A5EDBDF")]
  [ComSourceInterfaces("Interop.SydaVia._ISDMObj4Events\0\0")]
  [ComImport]
  public class SDMObj4Class : ISDMObj4, SDMObj4, _ISDMObj4Events_Event{// 4E72BFE1-F137-4D66-A2D7-34C60A5EDBDF
    /// <summary>
    /// Handlers are added and removed through _ISDMObj4Events_Event. Because the event is extern
    /// with no accessor bodies, the runtime supplies the add and remove logic that links handlers
    /// to the COM event source.
    /// </summary>
    public virtual extern event _ISDMObj4Events_OnCommandEventHandler OnCommand;
    /// <summary>
    /// Each command returns a VARIANT, takes Index by value and passes Par1 to Par8 by reference in
    /// both directions. After a call, the caller's variables may therefore hold values written by
    /// the component, so a string passed in Par1 can come back replaced.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Struct)]
    [DispId(1)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern object Cmd1([MarshalAs(UnmanagedType.Struct)][In] object Index, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par1, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par2, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par3, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par4, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par5, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par6, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par7, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par8);
    /// <summary>
    /// The attribute order here differs from Cmd1 but has no effect: DispId 2 still selects this
    /// member in late-bound calls.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Struct)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(2)]
    public virtual extern object Cmd2([MarshalAs(UnmanagedType.Struct)][In] object Index, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par1, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par2, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par3, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par4, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par5, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par6, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par7, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par8);
    [return: MarshalAs(UnmanagedType.Struct)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(3)]
    public virtual extern object Cmd3([MarshalAs(UnmanagedType.Struct)][In] object Index, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par1, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par2, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par3, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par4, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par5, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par6, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par7, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par8);
    /// <summary>
    /// Extern with InternalCall leaves the body to the runtime, which forwards the call and its
    /// marshalled VARIANTs to the COM object.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Struct)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(4)]
    public virtual extern object Cmd4([MarshalAs(UnmanagedType.Struct)][In] object Index, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par1, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par2, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par3, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par4, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par5, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par6, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par7, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par8);
    [return: MarshalAs(UnmanagedType.Struct)]
    [DispId(5)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern object Cmd5([MarshalAs(UnmanagedType.Struct)][In] object Index, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par1, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par2, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par3, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par4, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par5, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par6, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par7, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par8);
    /// <summary>
    /// Dispatch identifiers 1 to 6 must stay in step with the component's numbering, because
    /// late-bound calls reach members by these numbers alone.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Struct)]
    [DispId(6)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern object Cmd6([MarshalAs(UnmanagedType.Struct)][In] object Index, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par1, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par2, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par3, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par4, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par5, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par6, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par7, [MarshalAs(UnmanagedType.Struct)][Out] [In][Optional]  ref object Par8);
  }
}
