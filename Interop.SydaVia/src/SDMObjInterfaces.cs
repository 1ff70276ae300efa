namespace Interop.SydaVia
{
    using System.Runtime.InteropServices;

    // The declarations of the licence component's type library that its callers use and the imported
    // files (Interop.SydaVia.cs, SDMObj3Class.cs, SDMObj4Class.cs) lack, written from those callers:
    // 001's SDMObj2Wrapper (SDMObj2 and its OnCommand event, whose handler takes the command name and
    // six by-ref VARIANTs), SDMObj3Class and SDMObj4Class (whose event is taken to have the same
    // shape). The IIDs of ISDMObj4 and of the event interfaces are not known here, so those are
    // declared without ComImport; Mono has no COM and nothing creates them through COM.

    /// <summary>
    /// Coclass interface of SDMObj2Class: its default interface ISDMObj2 and its event source.
    /// </summary>
    [ComImport]
    [Guid("54611AAD-B41B-4235-8125-C2D16132AB7F")]
    public interface SDMObj2 : ISDMObj2, _ISDMObj2Events_Event
    {
    }

    /// <summary>Callback of the component: the command name and up to six by-ref values.</summary>
    public delegate void _ISDMObj2Events_OnCommandEventHandler(ref object Index, ref object Par1, ref object Par2, ref object Par3, ref object Par4, ref object Par5, ref object Par6);

    [ComVisible(false)]
    [TypeLibType(16)]
    public interface _ISDMObj2Events_Event
    {
        event _ISDMObj2Events_OnCommandEventHandler OnCommand;
    }

    /// <summary>Coclass interface of SDMObj3Class.</summary>
    [ComImport]
    [Guid("7488C3B8-B873-4745-9ABA-5BE9D8783C9F")]
    public interface SDMObj3 : ISDMObj3
    {
    }

    /// <summary>
    /// Default interface of SDMObj4Class: the same six commands as ISDMObj3, in the same order.
    /// </summary>
    [TypeLibType(4160)]
    public interface ISDMObj4
    {
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(1)]
        object Cmd1([In, MarshalAs(UnmanagedType.Struct)] object Index, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par1, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par2, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par3, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par4, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par5, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par6, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par7, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par8);

        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(2)]
        object Cmd2([In, MarshalAs(UnmanagedType.Struct)] object Index, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par1, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par2, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par3, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par4, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par5, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par6, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par7, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par8);

        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(3)]
        object Cmd3([In, MarshalAs(UnmanagedType.Struct)] object Index, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par1, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par2, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par3, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par4, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par5, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par6, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par7, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par8);

        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(4)]
        object Cmd4([In, MarshalAs(UnmanagedType.Struct)] object Index, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par1, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par2, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par3, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par4, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par5, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par6, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par7, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par8);

        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(5)]
        object Cmd5([In, MarshalAs(UnmanagedType.Struct)] object Index, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par1, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par2, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par3, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par4, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par5, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par6, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par7, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par8);

        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(6)]
        object Cmd6([In, MarshalAs(UnmanagedType.Struct)] object Index, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par1, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par2, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par3, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par4, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par5, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par6, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par7, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par8);
    }

    /// <summary>Coclass interface of SDMObj4Class.</summary>
    public interface SDMObj4 : ISDMObj4, _ISDMObj4Events_Event
    {
    }

    /// <summary>Event source of SDMObj4Class (named by its ComSourceInterfaces).</summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(4096)]
    public interface _ISDMObj4Events
    {
        [DispId(1)]
        void OnCommand(ref object Index, ref object Par1, ref object Par2, ref object Par3, ref object Par4, ref object Par5, ref object Par6);
    }

    public delegate void _ISDMObj4Events_OnCommandEventHandler(ref object Index, ref object Par1, ref object Par2, ref object Par3, ref object Par4, ref object Par5, ref object Par6);

    [ComVisible(false)]
    [TypeLibType(16)]
    public interface _ISDMObj4Events_Event
    {
        event _ISDMObj4Events_OnCommandEventHandler OnCommand;
    }
}
