/*
 * Declares two COM interfaces for a component reached through interop, each exposing six generic
 * command entry points with one shared signature. A caller gets a runtime-callable wrapper for the
 * COM object and casts it to ISDMObj2 or ISDMObj3; the cast succeeds only if the object answers
 * QueryInterface for that interface's GUID. Each call passes an Index value plus up to eight
 * VARIANT arguments by reference, so the component can write results back into them, and returns a
 * VARIANT. The two interfaces have identical member lists and differ in their GUIDs.
 */
namespace Interop.SydaVia
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// ComImport means the component supplies the implementation and the GUID below is the
    /// identifier used when casting. TypeLibType 4160 is TypeLibTypeFlags.FDual (64) plus
    /// FDispatchable (4096): callable through the vtable and through IDispatch. With no
    /// InterfaceType attribute the runtime treats it as dual, so declaration order fixes vtable
    /// slots after the seven IUnknown and IDispatch entries; reordering, inserting or removing a
    /// method sends calls to the wrong native function.
    /// </summary>
    [ComImport()]
    [Guid("54611AAD-B41B-4235-8125-C2D16132AB7F")]
    [TypeLibType(((short)(4160)))]
    public interface ISDMObj2
    {
        
        /// <summary>
        /// Cmd1 is dispatch member 1 and, counting from zero, vtable slot 7. Index goes in only,
        /// while Par1 to Par8 are In and Out, so values the component stores in them are copied
        /// back into the caller's variables after the call. Being Optional, trailing arguments may
        /// be omitted from C#, and the runtime passes Type.Missing, marshaled as a
        /// missing-parameter VARIANT.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        object Cmd1([In, MarshalAs(UnmanagedType.Struct)] object Index, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par1, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par2, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par3, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par4, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par5, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par6, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par7, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par8);
        
        /// <summary>
        /// Cmd2 takes DispId 2 and vtable slot 8, the one after Cmd1; UnmanagedType.Struct on each
        /// object parameter and on the return is what makes the runtime marshal them as VARIANT.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        object Cmd2([In, MarshalAs(UnmanagedType.Struct)] object Index, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par1, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par2, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par3, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par4, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par5, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par6, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par7, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par8);
        
        /// <summary>
        /// Cmd3 sits in slot 9. A value type such as an int placed in a ref object argument is
        /// boxed on the way in; afterwards the variable may hold another type if the component
        /// changed the VARIANT's type.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        object Cmd3([In, MarshalAs(UnmanagedType.Struct)] object Index, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par1, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par2, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par3, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par4, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par5, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par6, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par7, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par8);
        
        /// <summary>
        /// Cmd4, slot 10: passing null marshals as an empty VARIANT, which the component sees
        /// differently from an omitted Optional argument.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        object Cmd4([In, MarshalAs(UnmanagedType.Struct)] object Index, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par1, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par2, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par3, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par4, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par5, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par6, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par7, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par8);
        
        /// <summary>
        /// Cmd5, slot 11: no PreserveSig is declared, so a failing HRESULT from the component is
        /// turned into a .NET exception, such as COMException, instead of being returned.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        object Cmd5([In, MarshalAs(UnmanagedType.Struct)] object Index, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par1, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par2, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par3, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par4, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par5, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par6, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par7, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par8);
        
        /// <summary>
        /// Cmd6 fills slot 12 and ends the list; a member appended after it would map to slot 13
        /// and only works if the component's interface has that entry.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        object Cmd6([In, MarshalAs(UnmanagedType.Struct)] object Index, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par1, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par2, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par3, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par4, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par5, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par6, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par7, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par8);
    }

    /// <summary>
    /// ISDMObj3 repeats ISDMObj2's layout under its own GUID with the same flags, so the slot
    /// numbering given for ISDMObj2 holds here too. One object may answer to either interface, both
    /// or neither, so a successful cast to one says nothing about the other.
    /// </summary>
    [ComImport()]
    [Guid("7488C3B8-B873-4745-9ABA-5BE9D8783C9F")]
    [TypeLibType(((short)(4160)))]
    public interface ISDMObj3
    {
        
        /// <summary>
        /// Cmd1 here is called through this interface's own pointer, so the component may implement
        /// it differently from ISDMObj2.Cmd1 despite the same signature and DispId.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        object Cmd1([In, MarshalAs(UnmanagedType.Struct)] object Index, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par1, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par2, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par3, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par4, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par5, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par6, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par7, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par8);
        
        /// <summary>
        /// Cmd2 keeps DispId 2; a late-bound call by id resolves to this member, so each DispId
        /// must stay with its method when editing.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        object Cmd2([In, MarshalAs(UnmanagedType.Struct)] object Index, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par1, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par2, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par3, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par4, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par5, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par6, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par7, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par8);
        
        /// <summary>
        /// InternalCall marks that these methods have no managed body; the runtime routes each call
        /// through the COM wrapper to the native slot.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        object Cmd3([In, MarshalAs(UnmanagedType.Struct)] object Index, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par1, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par2, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par3, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par4, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par5, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par6, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par7, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par8);
        
        /// <summary>
        /// Cmd4 shares ISDMObj2.Cmd4's null and Optional handling: null becomes an empty VARIANT,
        /// an omitted argument a missing one.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        object Cmd4([In, MarshalAs(UnmanagedType.Struct)] object Index, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par1, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par2, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par3, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par4, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par5, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par6, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par7, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par8);
        
        /// <summary>
        /// Cmd5 raises an exception for a failing HRESULT like its ISDMObj2 counterpart.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        object Cmd5([In, MarshalAs(UnmanagedType.Struct)] object Index, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par1, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par2, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par3, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par4, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par5, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par6, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par7, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par8);
        
        /// <summary>
        /// Cmd6 is the final slot of this interface; keep both interfaces' member lists in the same
        /// order if either changes.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        object Cmd6([In, MarshalAs(UnmanagedType.Struct)] object Index, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par1, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par2, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par3, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par4, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par5, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par6, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par7, [In, Out, MarshalAs(UnmanagedType.Struct), Optional] ref object Par8);
    }
}
