/*
 * Declares managed views of four COM dual interfaces, so the program can call an unmanaged device
 * object either through vtable slots or through IDispatch by dispatch ID. ILogicalDevice extends
 * IDevice. IMicLightCtrl, IMicTIRFModule and IMicroscopeStand each extend ILogicalDevice and
 * restate its full member list with the same dispatch IDs and marshaling. The restating matters
 * because the runtime lays out a ComImport interface's vtable only from the members that interface
 * declares itself, in declaration order. Nothing here holds state; every member is forwarded by
 * the runtime to the COM object behind the reference.
 */
namespace BRABETIX
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The GUID is the interface ID the runtime passes to QueryInterface when a COM reference is
    /// cast to this type, so it must match the unmanaged definition exactly. With no InterfaceType
    /// attribute the runtime treats the interface as dual. Its vtable slots therefore follow the
    /// IDispatch methods in declaration order, and moving a member below shifts every later slot
    /// for early-bound callers. TypeLibType only records how the type library described the
    /// interface.
    /// </summary>
    [ComImport, Guid("0AFC8131-3991-11D1-94CF-00A02479E7D5"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface ILogicalDevice : IDevice
    {
        /// <summary>
        /// InternalCall with the Runtime code type means there is no managed body: the CLR forwards
        /// the call to the COM object. The TypeLibFunc value 0x40 is TypeLibFuncFlags.FHidden,
        /// which marks the member hidden in type-library metadata without changing how it is
        /// dispatched.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1), TypeLibFunc((short) 0x40)]
        void Beep();
        /// <summary>
        /// Strings cross as BSTR in both directions, so the runtime converts and frees the COM
        /// string on each get and allocates one for each set. Getter and setter share DispId 2, as
        /// IDispatch property accessors do, and are told apart by the invoke kind.
        /// </summary>
        [DispId(2)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40), DispId(2)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40), DispId(2)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// ID and the other int properties that follow expose only a getter, so assigning to them
        /// does not compile.
        /// </summary>
        [DispId(3)]
        int ID { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40), DispId(3)] get; }
        /// <summary>
        /// Add passes the class name as a BSTR and returns an IDispatch pointer wrapped by the
        /// runtime and typed only as object. Callers must cast it to a known interface or use late
        /// binding to reach its members.
        /// </summary>
        [TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(100)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
        /// <summary>
        /// DispIds 1 to 3 form the first block and 100 (0x64) starts a second. From 0x65, which is
        /// 101, the next members take 101 to 108 in turn: Class, SubNodes, RefCount, State,
        /// State_Choices, Calibrateable, DoCalibration and TotalSubNodes.
        /// </summary>
        [DispId(0x65)]
        string Class { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40), DispId(0x65)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x66)]
        int SubNodes { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x66), TypeLibFunc((short) 0x40)] get; }
        [DispId(0x67)]
        int RefCount { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40), DispId(0x67)] get; }
        [DispId(0x68)]
        int State { [TypeLibFunc((short) 0x40), DispId(0x68), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        /// <summary>
        /// UnmanagedType.Struct on an object return means a COM VARIANT. The runtime converts it to
        /// the matching managed value, so the result may be a boxed number, a string, an array, or
        /// null for an empty VARIANT, depending on what the object fills in.
        /// </summary>
        [DispId(0x69)]
        object State_Choices { [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x69), TypeLibFunc((short) 0x40)] get; }
        [DispId(0x6a)]
        int Calibrateable { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6a), TypeLibFunc((short) 0x40)] get; }
        /// <summary>
        /// DoCalibration is the only member of this interface without a TypeLibFunc attribute, so
        /// it is not marked hidden in the metadata. Its call path is the same as the rest.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6b)]
        void DoCalibration();
        /// <summary>
        /// DispId 0 is DISPID_VALUE, the default member, so late-bound callers reach this indexer
        /// without naming it. The index travels as a VARIANT, so the marshaler accepts an int or a
        /// string alike. Which keys are honoured is up to the COM object, and a failure HRESULT
        /// from it surfaces as an exception.
        /// </summary>
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(0x6c)]
        int TotalSubNodes { [TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6c)] get; }
        /// <summary>
        /// DispIds 200 and 201 (0xc9) form a third block. PhysicalDevice passes an IDispatch
        /// pointer both ways: the getter returns a runtime-wrapped object, and the setter marshals
        /// the assigned value as IDispatch.
        /// </summary>
        [DispId(200)]
        object PhysicalDevice { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40), DispId(200)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(200), TypeLibFunc((short) 0x40)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }
        /// <summary>
        /// Like State_Choices, this returns a VARIANT that the runtime converts to whatever managed
        /// value matches its type.
        /// </summary>
        [DispId(0xc9)]
        object PhysicalDevice_Choices { [return: MarshalAs(UnmanagedType.Struct)] [TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0xc9)] get; }
    }

    /// <summary>
    /// IMicLightCtrl has its own interface ID, so casting a reference to it makes a separate
    /// QueryInterface call. The cast throws InvalidCastException if the object does not implement
    /// this interface.
    /// </summary>
    [ComImport, Guid("4873DF1A-8E11-485C-BA0B-F5E13F82B00E"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IMicLightCtrl : ILogicalDevice
    {
        /// <summary>
        /// This and every member after it restate the ILogicalDevice declaration with the same
        /// DispId and marshaling, so calls through an IMicLightCtrl reference use this interface's
        /// own vtable slots. A change to the base list needs the same change here and in the two
        /// interfaces below. Otherwise early-bound calls through the derived type land on a
        /// different slot than late-bound calls by DispId.
        /// </summary>
        [DispId(1), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Beep();
        [DispId(2)]
        string Name { [return: MarshalAs(UnmanagedType.BStr)] [TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)] get; [TypeLibFunc((short) 0x40), DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(3)]
        int ID { [TypeLibFunc((short) 0x40), DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(100), TypeLibFunc((short) 0x40)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
        [DispId(0x65)]
        string Class { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40), DispId(0x65)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x66)]
        int SubNodes { [DispId(0x66), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] get; }
        [DispId(0x67)]
        int RefCount { [TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x67)] get; }
        [DispId(0x68)]
        int State { [DispId(0x68), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(0x69)]
        object State_Choices { [TypeLibFunc((short) 0x40), DispId(0x69), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(0x6a)]
        int Calibrateable { [DispId(0x6a), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        /// <summary>
        /// As in the base interface, DoCalibration has no TypeLibFunc attribute.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6b)]
        void DoCalibration();
        /// <summary>
        /// The default member again sits at DispId 0, taking a VARIANT index and returning an
        /// IDispatch-wrapped object.
        /// </summary>
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [DispId(0), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(0x6c)]
        int TotalSubNodes { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6c), TypeLibFunc((short) 0x40)] get; }
        [DispId(200)]
        object PhysicalDevice { [DispId(200), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(200), TypeLibFunc((short) 0x40)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }
        [DispId(0xc9)]
        object PhysicalDevice_Choices { [DispId(0xc9), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Struct)] get; }
    }

    /// <summary>
    /// IMicTIRFModule follows the same pattern under its own interface ID. Its members match
    /// ILogicalDevice's in order, DispIds and marshaling; only the order of attributes inside each
    /// declaration differs, and that has no effect.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("9F679195-8D50-4755-8763-1CC0B8C0541F")]
    public interface IMicTIRFModule : ILogicalDevice
    {
        /// <summary>
        /// Beep, at DispId 1, is a void method with no arguments; any failure HRESULT from the
        /// object surfaces as an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40), DispId(1)]
        void Beep();
        [DispId(2)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40), DispId(2)] [return: MarshalAs(UnmanagedType.BStr)] get; [TypeLibFunc((short) 0x40), DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(3)]
        int ID { [DispId(3), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(100), TypeLibFunc((short) 0x40)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
        [DispId(0x65)]
        string Class { [TypeLibFunc((short) 0x40), DispId(0x65), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x66)]
        int SubNodes { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40), DispId(0x66)] get; }
        [DispId(0x67)]
        int RefCount { [TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x67)] get; }
        [DispId(0x68)]
        int State { [TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x68)] get; }
        [DispId(0x69)]
        object State_Choices { [TypeLibFunc((short) 0x40), DispId(0x69), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(0x6a)]
        int Calibrateable { [DispId(0x6a), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        /// <summary>
        /// DoCalibration is again the only member without TypeLibFunc, matching the base
        /// declaration.
        /// </summary>
        [DispId(0x6b), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void DoCalibration();
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [DispId(0), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(0x6c)]
        int TotalSubNodes { [TypeLibFunc((short) 0x40), DispId(0x6c), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        /// <summary>
        /// The read-write IDispatch property sits at DispId 200 here as in the base interface,
        /// keeping late-bound calls by ID consistent across all four types.
        /// </summary>
        [DispId(200)]
        object PhysicalDevice { [DispId(200), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [DispId(200), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }
        [DispId(0xc9)]
        object PhysicalDevice_Choices { [DispId(0xc9), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.Struct)] get; }
    }

    /// <summary>
    /// IMicroscopeStand repeats the same member list under its own interface ID, so a reference
    /// obtained as ILogicalDevice must be cast to it, with its own QueryInterface, before these
    /// slots are used.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("27DEC212-CAFD-11D1-9729-006008657DC4")]
    public interface IMicroscopeStand : ILogicalDevice
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)]
        void Beep();
        [DispId(2)]
        string Name { [DispId(2), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(2), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(3)]
        int ID { [DispId(3), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40), DispId(100)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
        [DispId(0x65)]
        string Class { [TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x65)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x66)]
        int SubNodes { [DispId(0x66), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] get; }
        [DispId(0x67)]
        int RefCount { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40), DispId(0x67)] get; }
        [DispId(0x68)]
        int State { [DispId(0x68), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(0x69)]
        object State_Choices { [DispId(0x69), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(0x6a)]
        int Calibrateable { [TypeLibFunc((short) 0x40), DispId(0x6a), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(0x6b), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void DoCalibration();
        /// <summary>
        /// The indexer keeps DispId 0, so the default-member lookup behaves the same whichever of
        /// the four interfaces the caller holds.
        /// </summary>
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40), DispId(0)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(0x6c)]
        int TotalSubNodes { [DispId(0x6c), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        /// <summary>
        /// PhysicalDevice at DispId 200 mirrors the base declaration slot for slot, so this
        /// interface's vtable lines up with the others.
        /// </summary>
        [DispId(200)]
        object PhysicalDevice { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(200), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(200), TypeLibFunc((short) 0x40)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }
        /// <summary>
        /// The last member, at DispId 201, closes the vtable. A member added after it would take
        /// the next slot, and the unmanaged interface must have that slot too.
        /// </summary>
        [DispId(0xc9)]
        object PhysicalDevice_Choices { [DispId(0xc9), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.Struct)] get; }
    }
}
