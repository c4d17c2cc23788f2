/*
 * Declares a second dual COM interface with its own GUID, reaching a native object through
 * runtime-forwarded InternalCall members. It carries the generic node members (name, ID, state,
 * sub-node counts, calibration, default indexer) plus a settable Controller reference and its
 * choices. Strings cross as BSTRs and objects as VARIANTs or IDispatch pointers. A COM object is
 * viewed through this type by casting it, which fails with InvalidCastException if the object
 * lacks the interface.
 */
namespace BRABETIX {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// Early-bound calls reach native methods by vtable slot, taken from the order in which members
    /// are declared here. Keep that order exactly, or calls land on the wrong method; DispIds
    /// matter only for IDispatch callers.
    /// </summary>
    [ComImport]
    [Guid("D3E76CE1-E360-11D2-A169-00104B5785F5")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IDrvMR2ControllerDevice : IPhysicalDevice {
        
        [DispId(1)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Beep();
        
        /// <summary>
        /// The getter returns a BSTR the marshaler copies and frees; the setter sends a one-way
        /// BSTR.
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
        /// Returns the new object as an IDispatch wrapper, so the caller must cast it or use late
        /// binding to reach its members.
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
        /// A VARIANT return; inspect the runtime type of the boxed result before casting.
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

        [DispId(107)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DoCalibration();

        /// <summary>
        /// DISPID_VALUE makes this the default member, and the VARIANT index lets any boxable key
        /// reach the native lookup.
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
        /// Objects assigned here are passed as IDispatch, and reads come back as an IDispatch
        /// wrapper.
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
    }
}
