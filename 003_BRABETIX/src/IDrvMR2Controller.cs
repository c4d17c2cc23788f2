/*
 * Gives .NET code typed access to a native dual COM object. Each member is InternalCall, so the
 * runtime forwards the call to the COM object instead of running managed code. On the way it
 * converts strings to BSTRs, object parameters to VARIANTs and returned objects to
 * IDispatch-backed wrappers. An instance is obtained by casting a COM object to this type, and
 * that cast throws InvalidCastException when the object does not answer QueryInterface for this
 * GUID. Besides generic node members, it exposes controller settings: SCSI identity strings, phase
 * and speed deviation limits, a magnification factor and a system type.
 */
namespace BRABETIX {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// For a dual interface, the order of declaration fixes the vtable slots used by early-bound
    /// calls. Inserting, removing or reordering any member shifts every later slot and routes calls
    /// to the wrong native method. The DispId values govern only late-bound IDispatch calls.
    /// </summary>
    [ComImport]
    [Guid("D7AD20D5-BC8E-11D4-8179-00C04FA0B3E2")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IDrvMR2Controller : IPhysicalDevice {
        
        /// <summary>
        /// FHidden only hides the member from type-library browsers; it stays callable from .NET.
        /// </summary>
        [DispId(1)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Beep();
        
        /// <summary>
        /// Both accessors convert between a .NET string and a BSTR. The marshaler frees the
        /// returned BSTR after copying it, and a null string travels as a null BSTR.
        /// </summary>
        [DispId(2)]
        string Name {
            [DispId(2)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(2)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }

        [DispId(3)]
        int ID {
            [DispId(3)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// sClass is sent as a BSTR, and the result arrives as an IDispatch pointer wrapped in a
        /// runtime callable wrapper, so the caller gets a plain object that must be cast or
        /// late-bound.
        /// </summary>
        [DispId(100)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        object Add([In] [MarshalAs(UnmanagedType.BStr)] string sClass);

        [DispId(101)]
        string Class {
            [DispId(101)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(102)]
        int SubNodes {
            [DispId(102)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(103)]
        int RefCount {
            [DispId(103)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(104)]
        int State {
            [DispId(104)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// UnmanagedType.Struct marks the return as a VARIANT, so the getter yields whatever boxed
        /// value or array the native side puts there, and callers must check its runtime type
        /// before casting.
        /// </summary>
        [DispId(105)]
        object State_Choices {
            [DispId(105)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(106)]
        int Calibrateable {
            [DispId(106)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Unlike its neighbours, DoCalibration has no FHidden flag, so it is listed in the type
        /// library.
        /// </summary>
        [DispId(107)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DoCalibration();

        /// <summary>
        /// DispId 0 is DISPID_VALUE, which makes this the default member that late-bound callers
        /// reach by indexing the object itself. vIndex is marshaled as a VARIANT, so any boxable
        /// value can be passed and the native side decides how to read it.
        /// </summary>
        [DispId(0)]
        object this[[In] [MarshalAs(UnmanagedType.Struct)] object vIndex] {
            [DispId(0)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(108)]
        int TotalSubNodes {
            [DispId(108)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// The setter hands the assigned object over through its IDispatch interface.
        /// </summary>
        [DispId(300)]
        object Controller {
            [DispId(300)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(300)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In]
            [param: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }

        [DispId(301)]
        object Controller_Choices {
            [DispId(301)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// [In] with BStr makes the string one-way: it is copied into a BSTR that the marshaler
        /// releases after the call.
        /// </summary>
        [DispId(302)]
        string SCSIVendor {
            [DispId(302)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(302)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }

        [DispId(303)]
        string SCSIProduct {
            [DispId(303)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(303)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// Min and max are separate properties, and nothing here keeps min at or below max; each
        /// setter passes its int straight through.
        /// </summary>
        [DispId(304)]
        int PhaseDevMin {
            [DispId(304)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(304)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }

        [DispId(305)]
        int PhaseDevMax {
            [DispId(305)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(305)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }

        [DispId(306)]
        int SpeedDevMin {
            [DispId(306)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(306)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }

        [DispId(307)]
        int SpeedDevMax {
            [DispId(307)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(307)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }

        [DispId(308)]
        string Revision {
            [DispId(308)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(309)]
        double InternalMagnification {
            [DispId(309)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(309)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }

        [DispId(310)]
        int SystemType {
            [DispId(310)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            // FRestricted on the setter alone marks it as not for macro or scripting use, while
            // the getter stays open; .NET callers can still invoke it.
            [DispId(310)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden | TypeLibFuncFlags.FRestricted)]
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }

        [DispId(311)]
        object SystemType_Choices {
            [DispId(311)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
    }
}
