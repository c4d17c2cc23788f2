/*
 * Declares two managed views, V1 and V2, of existing COM interfaces so .NET code can call an
 * external state-machine object through runtime-callable wrappers. Both interfaces list the same
 * members with the same DispIds, so late-bound callers working by name or DispId see no
 * difference. They are told apart only by their GUIDs, which must match what the COM object
 * answers to in QueryInterface. No managed code runs behind either one: every member is
 * InternalCall, and the runtime forwards each call across COM, marshaling strings as BSTR, object
 * handles as IDispatch and loosely typed values as VARIANT.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System;

namespace BRABETIX {
    /// <summary>
    /// ComImport with this Guid means the CLR never creates this type itself; casting a COM object
    /// to it triggers QueryInterface for this IID. No InterfaceType attribute is given, so the
    /// runtime treats it as dual, and early-bound calls use vtable slots in declaration order.
    /// Reordering, adding or removing members here shifts every later slot and sends calls to the
    /// wrong native method.
    /// </summary>
    [ComImport()]
    [Guid("DE5197A1-626B-11D1-94E6-00A02479E7D5")]
    [TypeLibType((short) 4176)]
    public interface IDrvStateMachineV1 : IDrvStateMachineBase {
        /// <summary>
        /// DispIds are the numbers IDispatch::Invoke dispatches on; changing one breaks late-bound
        /// callers even when the member name stays the same.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)]
        void Beep();
        /// <summary>
        /// Getter and setter share DispId 2; the string crosses COM as a BSTR, so the marshaler
        /// builds a native copy on set and converts the returned BSTR to a managed string on get.
        /// </summary>
        [DispId(2)]
        string Name { [DispId(2)][TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; [DispId(2)][TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)][param: MarshalAs(UnmanagedType.BStr), In] set; }
        [DispId(3)]
        int ID { [DispId(3)][TypeLibFunc((short)0x40)][MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// sClass is passed in as a BSTR, and the result comes back as an IDispatch pointer wrapped
        /// in a runtime-callable wrapper. Because it is typed as object, callers must cast it to a
        /// known COM interface or use late binding to reach its members.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(100), TypeLibFunc((short) 0x40)][return: MarshalAs(UnmanagedType.IDispatch)]
        object  Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
        [DispId(0x65)]
        string Class { [DispId(0x65), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x66)]
        int SubNodes { [DispId(0x66), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x67)]
        int RefCount { [DispId(0x67)][MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short)0x40)] get; }
        [DispId(0x68)]
        int State { [DispId(0x68)][MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short)0x40)] get; }
        /// <summary>
        /// Marshaled as a VARIANT, unlike the plain int State, so the managed object's runtime type
        /// depends on what the COM side stores; check its type before casting.
        /// </summary>
        [DispId(0x69)]
        object State_Choices { [DispId(0x69)][MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)][return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(0x6a)]
        int Calibrateable { [DispId(0x6a)][MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short)0x40)] get; }
        /// <summary>
        /// DoCalibration is the one member in this interface that carries no TypeLibFunc flags,
        /// only its DispId and InternalCall.
        /// </summary>
        [DispId(0x6b)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DoCalibration();
        /// <summary>
        /// DispId 0 makes this the default member, so a late-bound caller can index the object
        /// directly. vIndex is marshaled as a VARIANT, so any value type the COM side accepts can
        /// be passed, and the element comes back as an IDispatch pointer.
        /// </summary>
        [DispId(0)]
        object  this[[MarshalAs(UnmanagedType.Struct), In] object vIndex] { [DispId(0), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(0x6c)]
        int TotalSubNodes { [DispId(0x6c), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// The setter marshals the assigned object as an IDispatch pointer: a COM object is passed
        /// by its existing pointer, while a managed object is exposed through a COM callable
        /// wrapper.
        /// </summary>
        [DispId(0x12c)]
        object PIOInterface { [DispId(0x12c)][MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)][return: MarshalAs(UnmanagedType.IDispatch)] get; [DispId(0x12c)][MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)][param: MarshalAs(UnmanagedType.IDispatch), In] set; }
        [DispId(0x12d)]
        object PIOInterface_Choices { [DispId(0x12d)][MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)][return: MarshalAs(UnmanagedType.Struct)] get; }
        /// <summary>
        /// The In attribute on the setter value only states marshaling direction; an int is
        /// blittable and is passed by value either way.
        /// </summary>
        [DispId(0x12e)]
        int LockTimeout { [DispId(0x12e)][MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short)0x40)] get; [DispId(0x12e)][MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short)0x40)][param: In] set; }
        [DispId(0x12f)]
        string LockTimeout_Unit { [DispId(0x12f), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x130)]
        int SpeedDevMin { [DispId(0x130)][MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short)0x40)] get; [DispId(0x130)][MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short)0x40)][param: In] set; }
        [DispId(0x132)]
        int SpeedDevMax { [DispId(0x132)][MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short)0x40)] get; [DispId(0x132)][MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short)0x40)][param: In] set; }
        [DispId(0x134)]
        string Revision { [DispId(0x134), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x135)]
        int PhaseDevMin { [DispId(0x135)][MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short)0x40)] get; [DispId(0x135)][MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short)0x40)][param: In] set; }
        [DispId(310)]
        int PhaseDevMax { [DispId(310)][MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short)0x40)] get; [DispId(310)][MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short)0x40)][param: In] set; }
        /// <summary>
        /// The only double member; it crosses COM as an 8-byte floating-point value without
        /// rounding, whereas the int properties accept only whole numbers.
        /// </summary>
        [DispId(0x13b)]
        double InternalMagnification { [DispId(0x13b)][TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x13b)][TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)][param: In] set; }
    }

    /// <summary>
    /// Same members and DispIds as IDrvStateMachineV1 but a different IID, so a given COM object
    /// may support one, both or neither. A cast to this interface throws InvalidCastException when
    /// the object rejects QueryInterface for this GUID.
    /// </summary>
    [Guid("7EF68EAC-7AAA-4514-A322-C4989BC27ED7"), TypeLibType((short) 4176), ComImport]
    public interface IDrvStateMachineV2 : IDrvStateMachineBase {
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)]
        void Beep();
        [DispId(2)]
        string Name { [DispId(2), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)][return: MarshalAs(UnmanagedType.BStr)] get; [DispId(2)][TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)][param: MarshalAs(UnmanagedType.BStr), In] set; }
        [DispId(3)]
        int ID { [DispId(3)][TypeLibFunc((short)0x40)][MethodImpl(MethodImplOptions.InternalCall)] get; }
        [MethodImpl(MethodImplOptions.InternalCall), DispId(100), TypeLibFunc((short) 0x40)][return: MarshalAs(UnmanagedType.IDispatch)]
        object  Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
        [DispId(0x65)]
        string Class { [DispId(0x65), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x66)]
        int SubNodes { [DispId(0x66), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x67)]
        int RefCount { [DispId(0x67)][TypeLibFunc((short)0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x68)]
        int State { [DispId(0x68), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x69)]
        object State_Choices { [DispId(0x69)][MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)][return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(0x6a)]
        int Calibrateable { [DispId(0x6a)][MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short)0x40)] get; }
        /// <summary>
        /// As in V1, DoCalibration alone has no TypeLibFunc flags.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6b)]
        void DoCalibration();
        /// <summary>
        /// DispIds here must stay identical to V1's so that late-bound code written against either
        /// interface keeps working unchanged.
        /// </summary>
        [DispId(0)]
        object  this[[MarshalAs(UnmanagedType.Struct), In] object vIndex] { [DispId(0), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(0x6c)]
        int TotalSubNodes { [DispId(0x6c), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x12c)]
        object PIOInterface { [DispId(0x12c)][MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)][return: MarshalAs(UnmanagedType.IDispatch)] get; [DispId(0x12c)][TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)][param: MarshalAs(UnmanagedType.IDispatch), In] set; }
        [DispId(0x12d)]
        object PIOInterface_Choices { [DispId(0x12d)][MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)][return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(0x12e)]
        int LockTimeout { [DispId(0x12e)][MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short)0x40)] get; [DispId(0x12e)][MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short)0x40)][param: In] set; }
        [DispId(0x12f)]
        string LockTimeout_Unit { [DispId(0x12f)][TypeLibFunc((short)0x40), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x130)]
        int SpeedDevMin { [DispId(0x130)][MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short)0x40)] get; [DispId(0x130)][MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)][param: In] set; }
        [DispId(0x132)]
        int SpeedDevMax { [DispId(0x132)][TypeLibFunc((short)0x40), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x132)][TypeLibFunc((short)0x40), MethodImpl(MethodImplOptions.InternalCall)][param: In] set; }
        [DispId(0x134)]
        string Revision { [DispId(0x134), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)][return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x135)]
        int PhaseDevMin { [DispId(0x135)][TypeLibFunc((short)0x40), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x135)][MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short)0x40)][param: In] set; }
        /// <summary>
        /// The attribute order inside the brackets differs from V1 but has no effect; only the
        /// DispId values and the member order matter.
        /// </summary>
        [DispId(310)]
        int PhaseDevMax { [DispId(310)][TypeLibFunc((short)0x40), MethodImpl(MethodImplOptions.InternalCall)] get; [TypeLibFunc((short)0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(310)][param: In] set; }
        [DispId(0x13b)]
        double InternalMagnification { [DispId(0x13b)][MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short)0x40)] get; [DispId(0x13b)][MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short)0x40)][param: In] set; }
    }

}
