/*
 * Declares a dual COM interface through which managed code drives a device object implemented in
 * native code. It has no managed logic: every accessor and method is an InternalCall stub, and the
 * runtime-callable wrapper forwards each one through the vtable or, for late-bound callers,
 * through IDispatch using the DispId on the member. The members fall into groups. DispIds 0 to 108
 * cover naming, child creation and lookup, state and calibration. The 300s attach a controller
 * object. The 500s hold intensity limits, eight laser-line slots that each have a value, a unit
 * and a physical channel, and settings for type, temperature polling and TTL blanking. Every get
 * or set is a round trip to the native object, and nothing is cached on the managed side.
 */
namespace BRABETIX {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// The TypeLibTypeAttribute value 4176 is the TypeLibTypeFlags sum FDispatchable (4096) + FDual
    /// (64) + FHidden (16). With no InterfaceTypeAttribute the runtime also treats the interface as
    /// dual, so early-bound calls use vtable slots that follow the seven IUnknown and IDispatch
    /// slots in declaration order. The runtime builds those slots only from the members declared
    /// here, not from the inherited interface, so reordering, inserting or removing a member shifts
    /// every later slot. Casting a COM object to this type makes the runtime call QueryInterface
    /// with the Guid below.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4176)))]
    [System.Runtime.InteropServices.GuidAttribute("23224831-6D14-11D3-8764-00104B555804")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IDrvMR2AotfV2 : BRABETIX.IDrvMR2ControllerV2Device {
        
        /// <summary>
        /// DispId 1, with no arguments and no result. TypeLibFunc 64 is TypeLibFuncFlags.FHidden,
        /// which only hides the member from type-library browsers and does not change dispatch.
        /// PreserveSig is not applied, so a failing HRESULT from the native side reaches the caller
        /// as an exception rather than a return value, and the same holds for every member below.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        void Beep();
        
        /// <summary>
        /// Read-write string. The getter and setter share DispId 2, and IDispatch tells them apart
        /// by invoke kind (property get or put), while early-bound calls use two adjacent vtable
        /// slots in the order get, then set.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        string Name {
            // The native BSTR result is converted to a managed string by the marshaller, which
            // also frees the native copy, so callers never handle the BSTR themselves.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            // The value is marshaled in only, as a new BSTR built from the managed string, and
            // nothing the callee does to it flows back to the caller.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Read-only integer with DispId 3. No setter is declared, so C# code cannot assign it
        /// through this interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        int ID {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        /// <summary>
        /// Passes the class name as a BSTR and returns the result as an IDispatch pointer wrapped
        /// in a runtime-callable wrapper typed as object. Callers must cast it to a more specific
        /// COM interface or use late binding. Which class names are accepted, and what happens on
        /// an unknown one, is decided by the native object, and a failure arrives as an exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(100)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object Add([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sClass);
        
        /// <summary>
        /// Read-only string at DispId 101. It is returned as a BSTR and converted to a managed
        /// string in the same way as Name.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(101)]
        string Class {
            // The getter's MarshalAs BStr matches the return side of the Name getter, so the
            // marshaller owns and frees the native buffer.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(101)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Read-only count at DispId 102. It is a separate call from TotalSubNodes at DispId 108,
        /// and this interface defines no arithmetic link between the two.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(102)]
        int SubNodes {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(102)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        /// <summary>
        /// Read-only integer at DispId 103, read from the native object on each access. Reading it
        /// does not add or release a reference on the runtime-callable wrapper.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(103)]
        int RefCount {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(103)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        /// <summary>
        /// Read-only integer at DispId 104. State_Choices at DispId 105 is the paired VARIANT
        /// getter, and this interface declares no setter for State.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(104)]
        int State {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(104)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        /// <summary>
        /// Returned as a VARIANT (UnmanagedType.Struct on object). The marshaller turns it into
        /// whatever managed type matches the variant, for example a System.Array when the variant
        /// holds a SAFEARRAY, so callers must test the runtime type before using it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(105)]
        object State_Choices {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(105)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }
        
        /// <summary>
        /// Read-only integer at DispId 106, exposed as int rather than bool, so callers compare it
        /// numerically instead of relying on a boolean conversion.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(106)]
        int Calibrateable {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(106)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        /// <summary>
        /// DispId 107, with no arguments and no result. Unlike most neighbouring members it has no
        /// TypeLibFunc flag, so it is not marked hidden in the type library. Any failure reported
        /// by the native object surfaces as an exception, and nothing on the managed side blocks
        /// the call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(107)]
        void DoCalibration();
        
        /// <summary>
        /// DispId 0 is DISPID_VALUE, which makes this indexer the default member: late-bound
        /// callers reach it with obj(index) without naming a property. The index is passed in as a
        /// VARIANT, so a number, a string or any other value the marshaller can wrap is accepted on
        /// the managed side, and the native object decides how to interpret it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        object this[[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object vIndex] {
            // The item is returned as an IDispatch pointer wrapped as object, like the result of
            // Add, and must be cast or late-bound before use.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }
        
        /// <summary>
        /// Read-only integer at DispId 108. It is the last member of the block that starts at
        /// DispId 100 and is fetched separately from SubNodes.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(108)]
        int TotalSubNodes {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(108)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        /// <summary>
        /// Read-write reference to another COM object at DispId 300. Both directions are marshaled
        /// as IDispatch pointers rather than VARIANTs, so the value is always an object reference
        /// and never a number or string.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(300)]
        object Controller {
            // The returned interface pointer is wrapped in a runtime-callable wrapper, so repeated
            // reads may give wrapper objects that refer to the same native object.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(300)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
            // The setter passes an IDispatch pointer in only. If a managed object is assigned, the
            // runtime hands out a COM-callable wrapper for it rather than the managed reference.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(300)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            set;
        }
        
        /// <summary>
        /// VARIANT getter at DispId 301, paired with Controller and read-only. It is marshaled the
        /// same way as State_Choices, so its managed type depends on what the native side puts in
        /// the variant.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(301)]
        object Controller_Choices {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(301)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }
        
        /// <summary>
        /// Read-write integer at DispId 500. This interface has no unit property for it and no
        /// check that it stays at or below IntensityMax, so any ordering rule is up to the native
        /// object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(500)]
        int IntensityMin {
            // Getter and setter share DispId 500 and occupy consecutive vtable slots, get first.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(500)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
            // The int is passed by value, so the In attribute has no effect beyond documenting
            // direction.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(500)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Read-write integer at DispId 501, forming the other bound of the pair with IntensityMin.
        /// Setting one bound does not touch the other on the managed side.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(501)]
        int IntensityMax {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(501)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(501)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Read-only integer at DispId 504. The eight LaserLineN slots below are declared whatever
        /// this count reports, so a caller that respects the count must skip any slot index at or
        /// above it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(504)]
        int NumberOfLaserLines {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(504)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        /// <summary>
        /// Each laser-line slot n uses three DispIds: 505+5n for the value, 507+5n for the unit and
        /// 508+5n for the physical channel. Slot 0 therefore uses 505, 507 and 508, and slot 3 uses
        /// 520, 522 and 523. The DispIds 506+5n and 509+5n are not declared by this interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(505)]
        int LaserLine0 {
            // Each read goes to the native object, so a value set earlier can come back changed if
            // the native object adjusts it.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(505)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
            // Setter for slot 0, passed by value at the same DispId 505 as the getter.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(505)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Read-only BSTR giving the unit for LaserLine0 at DispId 507. It has no setter, so the
        /// unit cannot be changed through this interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(507)]
        string LaserLine0_Unit {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(507)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Read-write integer at DispId 508 for slot 0's physical channel. It is set independently
        /// of LaserLine0, and nothing here keeps channels unique across slots.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(508)]
        int PhysicalChannel0 {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(508)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(508)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Slot 1: 505 + 5×1 = 510 for the value, with its unit at 512 and its channel at 513.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(510)]
        int LaserLine1 {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(510)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(510)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Read-only unit string for slot 1, marshaled as a BSTR like the other unit getters.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(512)]
        string LaserLine1_Unit {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(512)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Physical channel for slot 1 at DispId 513, following the same rules as PhysicalChannel0.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(513)]
        int PhysicalChannel1 {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(513)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(513)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Slot 2: 505 + 5×2 = 515 for the value, with its unit at 517 and its channel at 518.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(515)]
        int LaserLine2 {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(515)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(515)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Read-only unit for slot 2 at DispId 517.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(517)]
        string LaserLine2_Unit {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(517)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Physical channel for slot 2 at DispId 518, settable independently of the line value.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(518)]
        int PhysicalChannel2 {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(518)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(518)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Slot 3 at DispId 520, with its unit at 522 and its channel at 523, following the
        /// five-step pattern.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(520)]
        int LaserLine3 {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(520)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(520)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Read-only unit for slot 3 at DispId 522.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(522)]
        string LaserLine3_Unit {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(522)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Physical channel for slot 3 at DispId 523.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(523)]
        int PhysicalChannel3 {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(523)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(523)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Slot 4: 505 + 5×4 = 525 for the value, with its unit at 527 and its channel at 528.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(525)]
        int LaserLine4 {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(525)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(525)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Read-only unit for slot 4 at DispId 527.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(527)]
        string LaserLine4_Unit {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(527)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Physical channel for slot 4 at DispId 528.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(528)]
        int PhysicalChannel4 {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(528)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(528)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Slot 5 at DispId 530, with its unit at 532 and its channel at 533.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(530)]
        int LaserLine5 {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(530)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(530)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Read-only unit for slot 5 at DispId 532.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(532)]
        string LaserLine5_Unit {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(532)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Physical channel for slot 5 at DispId 533.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(533)]
        int PhysicalChannel5 {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(533)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(533)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Slot 6 at DispId 535, with its unit at 537 and its channel at 538.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(535)]
        int LaserLine6 {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(535)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(535)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Read-only unit for slot 6 at DispId 537.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(537)]
        string LaserLine6_Unit {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(537)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Physical channel for slot 6 at DispId 538.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(538)]
        int PhysicalChannel6 {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(538)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(538)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Slot 7, the last declared slot: 505 + 5×7 = 540 for the value, with its unit at 542 and
        /// its channel at 543. The next DispId, 544, is Type rather than another slot.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(540)]
        int LaserLine7 {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(540)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(540)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Read-only unit for slot 7 at DispId 542.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(542)]
        string LaserLine7_Unit {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(542)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Physical channel for slot 7 at DispId 543, the last member of the laser-line block.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(543)]
        int PhysicalChannel7 {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(543)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(543)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Read-write integer at DispId 544. Neither accessor has a TypeLibFunc flag, so it stays
        /// visible in the type library while its Type_Choices companion is hidden. Which integers
        /// are valid is left to the native object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(544)]
        int Type {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(544)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(544)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// VARIANT getter at DispId 545, paired with Type. Because it is returned as object,
        /// callers must check its runtime type, for example an array when the variant holds a
        /// SAFEARRAY.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(545)]
        object Type_Choices {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(545)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }
        
        /// <summary>
        /// Read-write integer at DispId 546. Its unit is reported separately by
        /// PollTempSensorFreq_Unit at 547, so callers should read that string instead of assuming a
        /// scale.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(546)]
        int PollTempSensorFreq {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(546)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(546)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Read-only BSTR unit for PollTempSensorFreq, marshaled and freed like the laser-line unit
        /// strings.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(547)]
        string PollTempSensorFreq_Unit {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(547)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Read-write integer at DispId 548. No unit property is declared for it in this interface,
        /// and its range is enforced, if at all, by the native object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(548)]
        int TTLBlankOffset {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(548)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(548)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Read-write integer at DispId 549. Like Type, neither accessor carries a TypeLibFunc
        /// flag, so it is not hidden.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(549)]
        int TTLBlanking {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(549)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(549)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// VARIANT getter at DispId 550, paired with TTLBlanking. It also lacks the hidden flag. It
        /// is the last declared member, so it holds the final vtable slot of this interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(550)]
        object TTLBlanking_Choices {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(550)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }
    }
}
