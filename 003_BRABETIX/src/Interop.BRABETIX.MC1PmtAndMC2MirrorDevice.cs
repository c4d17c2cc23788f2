/*
 * Declares two COM-imported dual interfaces through which managed code calls device objects held
 * by an external COM server. Nothing here is implemented in managed code, and the runtime forwards
 * every call to that server. Both interfaces have the same leading members at DispIds 1 to 0x6c
 * (108) and 300 to 0x12d (301), then differ in their 400-range members, where one DispId names a
 * different property on each. A server object is reached by casting its runtime-callable wrapper
 * to one of these types, which makes the CLR call QueryInterface with the Guid shown. Member order
 * matters because the CLR takes vtable slots from declaration order.
 */
namespace BRABETIX
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Guid is the IID requested when a wrapper is cast to this type; if the server object does
    /// not support it, the cast throws InvalidCastException. FDual with FDispatchable makes the
    /// members callable both through the vtable and through IDispatch by DispId, and FHidden hides
    /// the interface in type-library browsers.
    /// </summary>
    [Guid("F6FFBE87-F497-11D1-9732-006008657DC4"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FHidden)]
    [ComImport]
    public interface IDrvMC1Pmt : IDrvMicroControllerDevice
    {
        /// <summary>
        /// InternalCall with MethodCodeType.Runtime means the runtime's COM stub supplies the body.
        /// Because PreserveSig is not set, a failing HRESULT from the server is thrown as a managed
        /// exception instead of being returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void Beep();
        /// <summary>
        /// Marshaled as BSTR in both directions: the getter's BSTR is copied into a managed string
        /// and freed by the marshaler, and the setter allocates a BSTR only for the call. A null
        /// managed string goes across as a null BSTR.
        /// </summary>
        [DispId(2)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2), TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2), TypeLibFunc(TypeLibFuncFlags.FHidden)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(3)]
        int ID { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }
        /// <summary>
        /// Sends sClass as a BSTR and gets back an IDispatch pointer wrapped in a runtime-callable
        /// wrapper. Only late-bound calls work on that object until it is cast to a specific
        /// interface, which triggers another QueryInterface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(100), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
        [DispId(101)]
        string Class { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(101), TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(102)]
        int SubNodes { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(102)] get; }
        [DispId(103)]
        int RefCount { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(103), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }
        [DispId(104)]
        int State { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(104)] get; }
        /// <summary>
        /// 0x69 is 105, so this follows State at 104 in the 100–108 block. UnmanagedType.Struct on
        /// object means a VARIANT: the marshaler converts whatever the server puts in it, turning a
        /// SAFEARRAY into a managed array, so callers must check the runtime type.
        /// </summary>
        [DispId(0x69)]
        object State_Choices { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x69)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(0x6a)]
        int Calibrateable { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x6a)] get; }
        /// <summary>
        /// DoCalibration (0x6b = 107) has no TypeLibFunc flag. It is therefore the only member of
        /// this interface not marked hidden in the type library.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0x6b)]
        void DoCalibration();
        /// <summary>
        /// DispId 0 is DISPID_VALUE, the default member, so late-bound code that indexes the object
        /// directly lands on this getter. vIndex travels as a VARIANT; the server decides which
        /// index kinds it accepts.
        /// </summary>
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0), TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(0x6c)]
        int TotalSubNodes { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6c), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }
        /// <summary>
        /// The setter passes an IDispatch pointer. A wrapper hands over its underlying COM pointer,
        /// while a plain managed object is exposed through a COM-callable wrapper. The _Choices
        /// getter at 0x12d (301) returns a VARIANT.
        /// </summary>
        [DispId(300)]
        object MicroController { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(300), TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(300), TypeLibFunc(TypeLibFuncFlags.FHidden)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }
        [DispId(0x12d)]
        object MicroController_Choices { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x12d), TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        /// <summary>
        /// DispId 400 opens the block that differs between the two interfaces. The same 400 is
        /// DeviceNumber on IDrvMC2MirrorDevice.
        /// </summary>
        [DispId(400)]
        int DetectorNumber { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(400)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(400)] [param: In] set; }
        /// <summary>
        /// 0x191 is 401 and 0x192 is 402. Both high-voltage deviation values are get-only, while
        /// the video-offset pair at 403 and 404 also has setters.
        /// </summary>
        [DispId(0x191)]
        int HighVoltageDevMin { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x191)] get; }
        [DispId(0x192)]
        int HighVoltageDevMax { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x192), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }
        [DispId(403)]
        int VideoOffsetDevMin { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(403)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(403), TypeLibFunc(TypeLibFuncFlags.FHidden)] [param: In] set; }
        [DispId(404)]
        int VideoOffsetDevMax { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(404)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(404)] [param: In] set; }
        /// <summary>
        /// HighVoltageMax (0x195 = 405) comes before HighVoltageMin (406), the reverse of the Dev
        /// pairs. Keep this order, since vtable slots follow declaration order and not DispId.
        /// </summary>
        [DispId(0x195)]
        double HighVoltageMax { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x195)] get; }
        [DispId(406)]
        double HighVoltageMin { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(406), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }
        /// <summary>
        /// 0x197 is 407 and 0x198 is 408. The video-offset limits are settable doubles, unlike the
        /// read-only high-voltage limits above them.
        /// </summary>
        [DispId(0x197)]
        double VideoOffsetMax { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x197)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x197), TypeLibFunc(TypeLibFuncFlags.FHidden)] [param: In] set; }
        [DispId(0x198)]
        double VideoOffsetMin { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x198), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x198)] [param: In] set; }
        /// <summary>
        /// The four unit getters occupy 0x199 to 0x19c (409 to 412), with HighVoltageMax_Unit
        /// written in decimal as 410. Each returns a read-only BSTR.
        /// </summary>
        [DispId(0x199)]
        string HighVoltageMin_Unit { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x199)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(410)]
        string HighVoltageMax_Unit { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(410)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x19b)]
        string VideoOffsetMin_Unit { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x19b), TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x19c)]
        string VideoOffsetMax_Unit { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x19c)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// 0x19d is 413 and its _Choices getter is 0x19e (414). The setter marshals the same way as
        /// MicroController.
        /// </summary>
        [DispId(0x19d)]
        object StateMachine { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x19d)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x19d)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }
        [DispId(0x19e)]
        object StateMachine_Choices { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x19e)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        /// <summary>
        /// LogicalChannel is 0x19f (415) here but 0x196 (406) on IDrvMC2MirrorDevice. A late-bound
        /// call by name works on both because GetIDsOfNames resolves the DispId per object, but a
        /// cached DispId from one interface must not be reused on the other.
        /// </summary>
        [DispId(0x19f)]
        int LogicalChannel { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x19f)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x19f)] [param: In] set; }
        [DispId(0x1a0)]
        object LogicalChannel_Choices { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x1a0), TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.Struct)] get; }
    }

    /// <summary>
    /// (short) 4176 is 0x1050, which is FDual 0x40 plus FDispatchable 0x1000 plus FHidden 0x10.
    /// That is the same set of flags IDrvMC1Pmt spells out by name. Likewise TypeLibFunc((short)
    /// 0x40) below equals TypeLibFuncFlags.FHidden.
    /// </summary>
    [ComImport, Guid("C9F39AB2-04ED-11D2-9737-006008657DC4"), TypeLibType((short) 4176)]
    public interface IDrvMC2MirrorDevice : IDrvMicroControllerDevice
    {
        /// <summary>
        /// The members from here to MicroController_Choices repeat those of IDrvMC1Pmt in the same
        /// order with the same DispIds. Written in hex here, 0x65 to 0x68 are 101 to 104.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40), DispId(1)]
        void Beep();
        [DispId(2)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40), DispId(2)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40), DispId(2)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(3)]
        int ID { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3), TypeLibFunc((short) 0x40)] get; }
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(100), TypeLibFunc((short) 0x40)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
        [DispId(0x65)]
        string Class { [DispId(0x65), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x66)]
        int SubNodes { [DispId(0x66), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(0x67)]
        int RefCount { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40), DispId(0x67)] get; }
        [DispId(0x68)]
        int State { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40), DispId(0x68)] get; }
        [DispId(0x69)]
        object State_Choices { [TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x69)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(0x6a)]
        int Calibrateable { [DispId(0x6a), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        /// <summary>
        /// As in IDrvMC1Pmt, DoCalibration lacks the hidden flag that every other member of this
        /// interface carries.
        /// </summary>
        [DispId(0x6b), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void DoCalibration();
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(0x6c)]
        int TotalSubNodes { [DispId(0x6c), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(300)]
        object MicroController { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(300), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [DispId(300), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }
        [DispId(0x12d)]
        object MicroController_Choices { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40), DispId(0x12d)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        /// <summary>
        /// DeviceNumber shares DispId 400 with DetectorNumber on the other interface.
        /// </summary>
        [DispId(400)]
        int DeviceNumber { [TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(400)] get; [DispId(400), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] [param: In] set; }
        /// <summary>
        /// Position is 0x191 (401), the DispId that IDrvMC1Pmt uses for HighVoltageDevMin. It is
        /// read-only.
        /// </summary>
        [DispId(0x191)]
        int Position { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40), DispId(0x191)] get; }
        /// <summary>
        /// The motor numbers at 0x192 and 0x193 (402 and 403) are settable ints. The matching
        /// DeviceStateLeft and DeviceStateRight strings at 404 and 405 are read-only BSTRs.
        /// </summary>
        [DispId(0x192)]
        int LeftMotorNumber { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40), DispId(0x192)] get; [DispId(0x192), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] [param: In] set; }
        [DispId(0x193)]
        int RightMotorNumber { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40), DispId(0x193)] get; [DispId(0x193), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] [param: In] set; }
        [DispId(0x194)]
        string DeviceStateLeft { [DispId(0x194), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x195)]
        string DeviceStateRight { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x195), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// 0x196 is 406, with its _Choices getter at 0x197 (407). These close this interface's
        /// DispId range.
        /// </summary>
        [DispId(0x196)]
        int LogicalChannel { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x196), TypeLibFunc((short) 0x40)] get; [TypeLibFunc((short) 0x40), DispId(0x196), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }
        [DispId(0x197)]
        object LogicalChannel_Choices { [DispId(0x197), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Struct)] get; }
    }
}
