/*
 * Declares the managed view of a native COM dual interface, so .NET code can call an existing COM
 * object through its runtime-callable wrapper rather than implement the interface itself. Every
 * member is forwarded by the runtime: early-bound calls go through vtable slots taken in
 * declaration order, and late-bound calls go through IDispatch using each member's DispId. Strings
 * cross as BSTR, and object-typed values cross as IDispatch pointers or VARIANTs, according to the
 * MarshalAs on each accessor. Nothing is cached on the managed side, so each property get or set
 * is a separate round trip to the native object. The interface extends IDrvMR2ControllerV2Device.
 */
namespace BRABETIX {
    /// <summary>
    /// ComImport makes the runtime supply the implementation from a COM object. Casting such an
    /// object to this interface runs QueryInterface with the Guid below, so a changed Guid makes
    /// that cast throw InvalidCastException. TypeLibType 4176 is FDispatchable | FDual | FHidden
    /// (4096 + 64 + 16). Because the layout is dual, reordering or inserting members would send
    /// early-bound calls to the wrong native slot.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.TypeLibType((short)4176)]
    [System.Runtime.InteropServices.Guid("1C1DCD83-0F80-11D3-908D-006097525BC2")]
    public interface IDrvMR2GalvoV2 : IDrvMR2ControllerV2Device {
        /// <summary>
        /// InternalCall with no body means the runtime's COM stub performs the call. TypeLibFunc 64
        /// is FHidden, which hides the member from type-library browsers but not from callers. A
        /// failing HRESULT surfaces as a COMException, because PreserveSig is not set.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.TypeLibFunc((short)64)]
        [System.Runtime.InteropServices.DispId(1)]
        void Beep();
        /// <summary>
        /// The getter and setter share DispId 2. A late-bound caller tells them apart by invoke
        /// kind (property get or property put), not by the id.
        /// </summary>
        [System.Runtime.InteropServices.DispId(2)]
        string Name {
            // The BSTR returned by the native side is converted into a managed string, and a null
            // BSTR comes back as null.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(2)]
            [System.Runtime.InteropServices.TypeLibFunc((short)64)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            // The value is marshalled one way only, [In], into a BSTR created for the duration of
            // the call. Changes the callee makes to that buffer are not copied back.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(2)]
            [System.Runtime.InteropServices.TypeLibFunc((short)64)]
            [param: System.Runtime.InteropServices.In]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        /// <summary>
        /// Only a getter is declared, so assigning ID does not compile. The int crosses as a 32-bit
        /// signed value.
        /// </summary>
        [System.Runtime.InteropServices.DispId(3)]
        int ID {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(3)]
            [System.Runtime.InteropServices.TypeLibFunc((short)64)]
            get;
        }
        /// <summary>
        /// Passes sClass as a BSTR and wraps the IDispatch pointer that comes back in a
        /// runtime-callable wrapper. Casting that result to a specific interface performs
        /// QueryInterface, which throws InvalidCastException if the object lacks it. A null pointer
        /// is returned as null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.TypeLibFunc((short)64)]
        [System.Runtime.InteropServices.DispId(100)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object Add([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sClass);
        /// <summary>
        /// Read-only, like ID: there is no setter, so the value can only change on the native side.
        /// </summary>
        [System.Runtime.InteropServices.DispId(101)]
        string Class {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFunc((short)64)]
            [System.Runtime.InteropServices.DispId(101)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        /// <summary>
        /// SubNodes (DispId 102) and TotalSubNodes (DispId 108) are independent getters. Any
        /// relation between their counts is defined only by the native object.
        /// </summary>
        [System.Runtime.InteropServices.DispId(102)]
        int SubNodes {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFunc((short)64)]
            [System.Runtime.InteropServices.DispId(102)]
            get;
        }
        /// <summary>
        /// This is an ordinary dispatch getter. Reading it does not add or release references on
        /// the runtime-callable wrapper, which the runtime manages separately.
        /// </summary>
        [System.Runtime.InteropServices.DispId(103)]
        int RefCount {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(103)]
            [System.Runtime.InteropServices.TypeLibFunc((short)64)]
            get;
        }
        /// <summary>
        /// State, Controller and Type each pair with a *_Choices getter. Only the value property is
        /// typed, while its *_Choices partner returns an untyped VARIANT.
        /// </summary>
        [System.Runtime.InteropServices.DispId(104)]
        int State {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFunc((short)64)]
            [System.Runtime.InteropServices.DispId(104)]
            get;
        }
        [System.Runtime.InteropServices.DispId(105)]
        object State_Choices {
            // UnmanagedType.Struct on an object return means VARIANT. The marshaller converts it
            // to the matching managed type, for example a SAFEARRAY to an array or VT_EMPTY to
            // null, so callers must test the runtime type before casting.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(105)]
            [System.Runtime.InteropServices.TypeLibFunc((short)64)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }
        /// <summary>
        /// Declared as a 32-bit int rather than bool, so callers compare it explicitly. The meaning
        /// of its values is defined by the native object.
        /// </summary>
        [System.Runtime.InteropServices.DispId(106)]
        int Calibrateable {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(106)]
            [System.Runtime.InteropServices.TypeLibFunc((short)64)]
            get;
        }
        /// <summary>
        /// Unlike most members, DoCalibration carries no TypeLibFunc flag, so it is not hidden in
        /// the type library. It takes no arguments and returns nothing, so the only failure signal
        /// is the COMException raised from its HRESULT.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(107)]
        void DoCalibration();
        /// <summary>
        /// DispId 0 is DISPID_VALUE, the default member. C# reaches it as obj[index], and
        /// late-bound callers reach it through the object's default property. Because the index is
        /// a VARIANT, a number or a string can both be passed, and the native object decides how to
        /// interpret each one.
        /// </summary>
        [System.Runtime.InteropServices.DispId(0)]
        object this[[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object vIndex] {
            // The element comes back as an IDispatch pointer wrapped like the result of Add, and a
            // null pointer yields null.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFunc((short)64)]
            [System.Runtime.InteropServices.DispId(0)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }
        [System.Runtime.InteropServices.DispId(108)]
        int TotalSubNodes {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(108)]
            [System.Runtime.InteropServices.TypeLibFunc((short)64)]
            get;
        }
        /// <summary>
        /// Controller is the only read-write object-valued property here. Its value crosses as
        /// IDispatch in both directions.
        /// </summary>
        [System.Runtime.InteropServices.DispId(300)]
        object Controller {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(300)]
            [System.Runtime.InteropServices.TypeLibFunc((short)64)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
            // The setter is declared as a property put. A managed object passed here must be
            // exposable as IDispatch, and an existing COM wrapper hands its underlying pointer
            // back to the native side.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFunc((short)64)]
            [System.Runtime.InteropServices.DispId(300)]
            [param: System.Runtime.InteropServices.In]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            set;
        }
        [System.Runtime.InteropServices.DispId(301)]
        object Controller_Choices {
            // Returns a VARIANT, with the same runtime-type check needed as for State_Choices.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFunc((short)64)]
            [System.Runtime.InteropServices.DispId(301)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }
        /// <summary>
        /// Read-write int. Nothing in this declaration limits the values written to those listed by
        /// Type_Choices, so any check is left to the native setter.
        /// </summary>
        [System.Runtime.InteropServices.DispId(500)]
        int Type {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(500)]
            [System.Runtime.InteropServices.TypeLibFunc((short)64)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFunc((short)64)]
            [System.Runtime.InteropServices.DispId(500)]
            [param: System.Runtime.InteropServices.In]
            set;
        }
        [System.Runtime.InteropServices.DispId(501)]
        object Type_Choices {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(501)]
            [System.Runtime.InteropServices.TypeLibFunc((short)64)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }
        /// <summary>
        /// GainDevMin/GainDevMax, OffsetDevMin/OffsetDevMax and PositionDevMin/PositionDevMax are
        /// int ranges, while GainMin/GainMax and OffsetMin/OffsetMax are double ranges. Whether the
        /// min and max bounds are checked against each other is up to the native object.
        /// </summary>
        [System.Runtime.InteropServices.DispId(502)]
        int GainDevMin {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFunc((short)64)]
            [System.Runtime.InteropServices.DispId(502)]
            get;
            // Each bound is written in its own COM call, so between the two writes the native
            // object sees a range with only one end changed. If it validates the ordering of min
            // and max, the order of the two writes matters.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFunc((short)64)]
            [System.Runtime.InteropServices.DispId(502)]
            [param: System.Runtime.InteropServices.In]
            set;
        }
        [System.Runtime.InteropServices.DispId(503)]
        int GainDevMax {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(503)]
            [System.Runtime.InteropServices.TypeLibFunc((short)64)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFunc((short)64)]
            [System.Runtime.InteropServices.DispId(503)]
            [param: System.Runtime.InteropServices.In]
            set;
        }
        /// <summary>
        /// A double crosses as an 8-byte floating-point value without needing MarshalAs. NaN and
        /// infinities are passed through unchanged to the native setter.
        /// </summary>
        [System.Runtime.InteropServices.DispId(504)]
        double GainMin {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(504)]
            [System.Runtime.InteropServices.TypeLibFunc((short)64)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFunc((short)64)]
            [System.Runtime.InteropServices.DispId(504)]
            [param: System.Runtime.InteropServices.In]
            set;
        }
        [System.Runtime.InteropServices.DispId(505)]
        double GainMax {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(505)]
            [System.Runtime.InteropServices.TypeLibFunc((short)64)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(505)]
            [System.Runtime.InteropServices.TypeLibFunc((short)64)]
            [param: System.Runtime.InteropServices.In]
            set;
        }
        /// <summary>
        /// OffsetMin and OffsetMax have read-only unit strings (DispIds 516 and 517), but the
        /// interface ties each unit to its value only by name.
        /// </summary>
        [System.Runtime.InteropServices.DispId(506)]
        double OffsetMin {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFunc((short)64)]
            [System.Runtime.InteropServices.DispId(506)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(506)]
            [System.Runtime.InteropServices.TypeLibFunc((short)64)]
            [param: System.Runtime.InteropServices.In]
            set;
        }
        [System.Runtime.InteropServices.DispId(507)]
        double OffsetMax {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(507)]
            [System.Runtime.InteropServices.TypeLibFunc((short)64)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFunc((short)64)]
            [System.Runtime.InteropServices.DispId(507)]
            [param: System.Runtime.InteropServices.In]
            set;
        }
        [System.Runtime.InteropServices.DispId(508)]
        int OffsetDevMin {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(508)]
            [System.Runtime.InteropServices.TypeLibFunc((short)64)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFunc((short)64)]
            [System.Runtime.InteropServices.DispId(508)]
            [param: System.Runtime.InteropServices.In]
            set;
        }
        [System.Runtime.InteropServices.DispId(509)]
        int OffsetDevMax {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(509)]
            [System.Runtime.InteropServices.TypeLibFunc((short)64)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFunc((short)64)]
            [System.Runtime.InteropServices.DispId(509)]
            [param: System.Runtime.InteropServices.In]
            set;
        }
        /// <summary>
        /// The DispIds skip from 509 to 512 here and from 513 to 516 below. Dispatch callers bind
        /// by these exact ids, so renumbering a member breaks late-bound callers even if its name
        /// stays the same.
        /// </summary>
        [System.Runtime.InteropServices.DispId(512)]
        int PositionDevMin {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFunc((short)64)]
            [System.Runtime.InteropServices.DispId(512)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(512)]
            [System.Runtime.InteropServices.TypeLibFunc((short)64)]
            [param: System.Runtime.InteropServices.In]
            set;
        }
        [System.Runtime.InteropServices.DispId(513)]
        int PositionDevMax {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(513)]
            [System.Runtime.InteropServices.TypeLibFunc((short)64)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFunc((short)64)]
            [System.Runtime.InteropServices.DispId(513)]
            [param: System.Runtime.InteropServices.In]
            set;
        }
        /// <summary>
        /// Read-only BSTR getter with no setter, so this unit text cannot be changed through the
        /// interface.
        /// </summary>
        [System.Runtime.InteropServices.DispId(516)]
        string OffsetMin_Unit {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFunc((short)64)]
            [System.Runtime.InteropServices.DispId(516)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        [System.Runtime.InteropServices.DispId(517)]
        string OffsetMax_Unit {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFunc((short)64)]
            [System.Runtime.InteropServices.DispId(517)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        /// <summary>
        /// CodeID is a read-only string and marshals the same way as Name's getter.
        /// </summary>
        [System.Runtime.InteropServices.DispId(518)]
        string CodeID {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(518)]
            [System.Runtime.InteropServices.TypeLibFunc((short)64)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        /// <summary>
        /// Read-write int, paired by name with the read-only unit string DampingDelay_Unit (DispId
        /// 520).
        /// </summary>
        [System.Runtime.InteropServices.DispId(519)]
        int DampingDelay {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(519)]
            [System.Runtime.InteropServices.TypeLibFunc((short)64)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFunc((short)64)]
            [System.Runtime.InteropServices.DispId(519)]
            [param: System.Runtime.InteropServices.In]
            set;
        }
        [System.Runtime.InteropServices.DispId(520)]
        string DampingDelay_Unit {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(520)]
            [System.Runtime.InteropServices.TypeLibFunc((short)64)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        /// <summary>
        /// Read-write int. Unlike DampingDelay and the offset bounds, it has no *_Unit property on
        /// this interface.
        /// </summary>
        [System.Runtime.InteropServices.DispId(521)]
        int ZGalvoFarMoveDelay {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFunc((short)64)]
            [System.Runtime.InteropServices.DispId(521)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFunc((short)64)]
            [System.Runtime.InteropServices.DispId(521)]
            [param: System.Runtime.InteropServices.In]
            set;
        }
        /// <summary>
        /// GainCalValue and DynamicSwingBuffer carry no TypeLibFunc flags, so they are visible in
        /// the type library, unlike the hidden members above.
        /// </summary>
        [System.Runtime.InteropServices.DispId(522)]
        int GainCalValue {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(522)]
            get;
            // The value is an [In] int passed by value, so the setter cannot hand anything back
            // except a failing HRESULT.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(522)]
            [param: System.Runtime.InteropServices.In]
            set;
        }
        /// <summary>
        /// Read-write int at DispId 523, the highest id on the interface. A new member would need a
        /// free id so that it does not collide with late-bound lookups.
        /// </summary>
        [System.Runtime.InteropServices.DispId(523)]
        int DynamicSwingBuffer {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(523)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(523)]
            [param: System.Runtime.InteropServices.In]
            set;
        }

    }
}
