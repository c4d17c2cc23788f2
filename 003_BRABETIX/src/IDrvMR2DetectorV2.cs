/*
 * Declares a dual COM interface through which managed code drives a detector object implemented
 * outside the runtime. On a cast, ComImport with the Guid makes the runtime query the COM object
 * for this interface. Every member is InternalCall, so none has a managed body and each call is
 * forwarded to the COM object. The members cover a node tree (Add, the indexer, node counts),
 * status and calibration, controller selection, and detector settings: integer and double min/max
 * pairs, read-only unit strings for the double ranges, and _Choices lists.
 */
namespace BRABETIX
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// FDual lets the object be called both through its vtable and through IDispatch. Because of
    /// the vtable path, the declared order of members must match the COM layout, and reordering or
    /// inserting members would send calls to the wrong slot. FHidden only hides the interface from
    /// type browsers.
    /// </summary>
    [ComImport, Guid("1C1DCD82-0F80-11D3-908D-006097525BC2"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FHidden)]
    public interface IDrvMR2DetectorV2 : IDrvMR2ControllerV2Device
    {
        [DispId(1), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
        void Beep();
        /// <summary>
        /// Name is marshalled as a BSTR both ways, and the runtime converts between BSTR and
        /// managed string on each get and set.
        /// </summary>
        [DispId(2)]
        string Name { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(2), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(2), MethodImpl(MethodImplOptions.InternalCall)] [param: MarshalAs(UnmanagedType.BStr), In] set; }
        [DispId(3)]
        int ID { [TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall), DispId(3)] get; }
        /// <summary>
        /// sClass goes out as a BSTR and the result comes back as a raw IDispatch object. Callers
        /// must cast it to a known interface or call it late-bound.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(100), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
        [DispId(0x65)]
        string Class { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x65)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x66)]
        int SubNodes { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x66)] get; }
        [DispId(0x67)]
        int RefCount { [DispId(0x67), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x68)]
        int State { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x68)] get; }
        /// <summary>
        /// Struct marshalling passes this object as a VARIANT, so the managed type of the result
        /// depends on the variant the COM side returns. Callers must check its runtime type before
        /// use. The other _Choices properties are marshalled the same way.
        /// </summary>
        [DispId(0x69)]
        object State_Choices { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x69)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(0x6a)]
        int Calibrateable { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6a), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }
        /// <summary>
        /// The interface does not check Calibrateable before DoCalibration. The call goes straight
        /// to the COM object, which decides what happens.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6b)]
        void DoCalibration();
        /// <summary>
        /// DispId(0) makes the indexer the default member, so IDispatch clients that invoke the
        /// object without a member name reach it. vIndex is passed as a VARIANT and the item
        /// returns as IDispatch.
        /// </summary>
        [DispId(0)]
        object this[[MarshalAs(UnmanagedType.Struct), In] object vIndex] { [DispId(0), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(0x6c)]
        int TotalSubNodes { [DispId(0x6c), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// The setter marshals the assigned object as IDispatch, so the value must be usable
        /// through IDispatch. Controller_Choices, at the next DispId, lists the values offered for
        /// it.
        /// </summary>
        [DispId(300)]
        object Controller { [DispId(300), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(300)] [param: MarshalAs(UnmanagedType.IDispatch), In] set; }
        [DispId(0x12d)]
        object Controller_Choices { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x12d), TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(500)]
        int DetectorNumber { [DispId(500), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(500), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] [param: In] set; }
        [DispId(0x1f5)]
        int HighVoltageDevMin { [DispId(0x1f5), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x1f5), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [DispId(0x1f6)]
        int HighVoltageDevMax { [DispId(0x1f6), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] get; [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x1f6), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [DispId(0x1f7)]
        int VideoOffsetDevMin { [DispId(0x1f7), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x1f7), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] [param: In] set; }
        [DispId(0x1f8)]
        int VideoOffsetDevMax { [DispId(0x1f8), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x1f8), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] [param: In] set; }
        [DispId(0x1f9)]
        double HighVoltageMin { [DispId(0x1f9), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x1f9), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] [param: In] set; }
        [DispId(0x1fa)]
        string HighVoltageMin_Unit { [DispId(0x1fa), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x1fb)]
        double HighVoltageMax { [DispId(0x1fb), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x1fb), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [DispId(0x1fc)]
        string HighVoltageMax_Unit { [DispId(0x1fc), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x1fd)]
        double VideoOffsetMin { [DispId(0x1fd), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x1fd), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        /// <summary>
        /// 510 is decimal for 0x1fe, so it fits the hex run 0x1f5 to 0x200. DispIds must stay
        /// unique and match the COM type library, or late-bound calls reach a different member.
        /// </summary>
        [DispId(510)]
        string VideoOffsetMin_Unit { [DispId(510), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x1ff)]
        double VideoOffsetMax { [DispId(0x1ff), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x1ff), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [DispId(0x200)]
        string VideoOffsetMax_Unit { [DispId(0x200), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x201)]
        int LogicalChannel { [DispId(0x201), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x201), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] [param: In] set; }
        [DispId(0x202)]
        object LogicalChannel_Choices { [DispId(0x202), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        /// <summary>
        /// SecondName is a separate BSTR property from Name, with its own DispId and its own get
        /// and set.
        /// </summary>
        [DispId(0x203)]
        string SecondName { [DispId(0x203), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x203)] [param: MarshalAs(UnmanagedType.BStr), In] set; }
    }
}
