/*
 * Declares the .NET side of COM interfaces that a separate COM server implements, so managed code
 * can call that server's objects through runtime callable wrappers. IBase carries three members
 * with DispIds 1 to 3. Each of the four device interfaces repeats those three members with the
 * same DispIds, then adds a shared block with DispIds 100 to 108 and 0, and another with 200 and
 * 201. The four device interfaces differ only in their GUID, so late-bound callers can drive any
 * of them with the same DispIds. An early-bound cast succeeds only when the server object answers
 * QueryInterface for that exact GUID.
 */
namespace BRABETIX
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The GUID is the IID the runtime passes to QueryInterface when an object is cast to this
    /// interface. TypeLibType 4176 combines the Dispatchable, Dual and Hidden flags of
    /// TypeLibTypeFlags. With no InterfaceType attribute, the interface is treated as dual, so
    /// calls go through vtable slots that follow IDispatch's methods.
    /// </summary>
    [ComImport, Guid("8BDAABB1-25DE-11D1-94AB-00A02479E7D5"), TypeLibType(4176)]
    public interface IBase
    {
        /// <summary>
        /// InternalCall with no body means the runtime forwards the call to the COM vtable slot.
        /// TypeLibFunc 0x40 is the FHidden flag, which hides the member from type-library browsers
        /// without affecting calls.
        /// </summary>
        [DispId(1), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)]
        void Beep();
        /// <summary>
        /// Getter and setter share DispId 2 and differ only as property-get and property-put. The
        /// BStr marshaling converts between a .NET string and a BSTR on each call, allocating and
        /// freeing the native copy.
        /// </summary>
        [DispId(2)]
        string Name { [DispId(2), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(2), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// Only a getter is declared, so there is no property-put slot and ID cannot be assigned
        /// from managed code.
        /// </summary>
        [DispId(3)]
        int ID { [DispId(3), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
    }

    /// <summary>
    /// Beep, Name and ID are redeclared even though the interface derives from ILogicalDevice. COM
    /// interop builds a ComImport interface's vtable only from the members declared on that
    /// interface, in declaration order. Removing or reordering any line here shifts every later
    /// slot and sends calls to the wrong native method.
    /// </summary>
    [ComImport, Guid("9A6FC18E-587E-48C1-829E-53E80C494DA0"), TypeLibType(4176)]
    public interface ICameraCtrlUnit : ILogicalDevice
    {
        [DispId(1), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)]
        void Beep();
        [DispId(2)]
        string Name { [DispId(2), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(2), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(3)]
        int ID { [DispId(3), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// The class name goes out as a BSTR, and the result comes back as an IDispatch pointer
        /// wrapped in a plain object. Callers must cast it to a known interface or use late
        /// binding.
        /// </summary>
        [DispId(100), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
        [DispId(101)]
        string Class { [DispId(101), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(102)]
        int SubNodes { [DispId(102), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(103)]
        int RefCount { [DispId(103), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(104)]
        int State { [DispId(104), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// MarshalAs Struct means VARIANT, so the returned object's runtime type is whatever the
        /// server stores in the VARIANT.
        /// </summary>
        [DispId(105)]
        object State_Choices { [DispId(105), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(106)]
        int Calibrateable { [DispId(106), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// Unlike its neighbours, this method carries no TypeLibFunc flags, so it is not marked
        /// hidden. Its vtable position still depends only on where it is declared.
        /// </summary>
        [DispId(107), MethodImpl(MethodImplOptions.InternalCall)]
        void DoCalibration();
        /// <summary>
        /// DispId 0 makes the indexer the default member, so late-bound callers can index the
        /// object directly. The index travels as a VARIANT, so any automation-compatible value can
        /// be passed, and the server decides which values it accepts.
        /// </summary>
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [DispId(0), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        /// <summary>
        /// TotalSubNodes has DispId 108 but follows the indexer with DispId 0. Slot order comes
        /// from declaration order, not DispId, so this position must be kept even though the
        /// DispIds are not in order.
        /// </summary>
        [DispId(108)]
        int TotalSubNodes { [DispId(108), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// Both accessors use DispId 200 and pass IDispatch pointers. Assigning a managed object
        /// that cannot be exposed as IDispatch fails during marshaling, before the server sees the
        /// call.
        /// </summary>
        [DispId(200)]
        object PhysicalDevice { [DispId(200), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [DispId(200), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }
        /// <summary>
        /// The choices come back as a VARIANT read through its own DispId, separate from the
        /// PhysicalDevice value itself.
        /// </summary>
        [DispId(201)]
        object PhysicalDevice_Choices { [DispId(201), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }
    }

    /// <summary>
    /// This has the same member list, DispIds and marshaling as ICameraCtrlUnit; only the GUID
    /// differs. Each list mirrors its own interface entry, so editing this one changes nothing in
    /// the others.
    /// </summary>
    [ComImport, Guid("36B3EBDD-642F-42AF-9A07-B5245AB31E11"), TypeLibType(4176)]
    public interface ICondenserTurret : ILogicalDevice
    {
        [DispId(1), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)]
        void Beep();
        [DispId(2)]
        string Name { [DispId(2), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(2), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(3)]
        int ID { [DispId(3), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// Returned as IDispatch, which is the same contract as Add on the other device interfaces.
        /// </summary>
        [DispId(100), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
        [DispId(101)]
        string Class { [DispId(101), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(102)]
        int SubNodes { [DispId(102), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(103)]
        int RefCount { [DispId(103), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// State is a plain int. State_Choices below is a separate VARIANT getter, and the code
        /// shows no link between the two values.
        /// </summary>
        [DispId(104)]
        int State { [DispId(104), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(105)]
        object State_Choices { [DispId(105), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(106)]
        int Calibrateable { [DispId(106), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(107), MethodImpl(MethodImplOptions.InternalCall)]
        void DoCalibration();
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [DispId(0), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(108)]
        int TotalSubNodes { [DispId(108), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// The setter passes In with IDispatch marshaling, so only a reference crosses the boundary
        /// and no data is copied into the server by the marshaler.
        /// </summary>
        [DispId(200)]
        object PhysicalDevice { [DispId(200), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [DispId(200), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }
        [DispId(201)]
        object PhysicalDevice_Choices { [DispId(201), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }
    }

    /// <summary>
    /// This has the same layout as the other device interfaces under its own IID. Slot order again
    /// follows the redeclared Beep, Name and ID first, then the 100-range members, then the
    /// 200-range members.
    /// </summary>
    [ComImport, Guid("F29AA6F4-57EE-4F1F-A521-FA4E8F01991C"), TypeLibType(4176)]
    public interface IDICTurret : ILogicalDevice
    {
        [DispId(1), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)]
        void Beep();
        [DispId(2)]
        string Name { [DispId(2), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(2), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(3)]
        int ID { [DispId(3), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// The sClass string is marshaled In only, so changes the server makes to its BSTR are not
        /// copied back.
        /// </summary>
        [DispId(100), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
        [DispId(101)]
        string Class { [DispId(101), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(102)]
        int SubNodes { [DispId(102), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(103)]
        int RefCount { [DispId(103), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(104)]
        int State { [DispId(104), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(105)]
        object State_Choices { [DispId(105), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(106)]
        int Calibrateable { [DispId(106), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(107), MethodImpl(MethodImplOptions.InternalCall)]
        void DoCalibration();
        /// <summary>
        /// This is the default member (DispId 0), with the index passed as a VARIANT exactly as on
        /// the other device interfaces.
        /// </summary>
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [DispId(0), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(108)]
        int TotalSubNodes { [DispId(108), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(200)]
        object PhysicalDevice { [DispId(200), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [DispId(200), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }
        [DispId(201)]
        object PhysicalDevice_Choices { [DispId(201), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }
    }

    /// <summary>
    /// This is the fourth interface with the shared device layout, identified to the runtime only
    /// by this GUID.
    /// </summary>
    [ComImport, Guid("DC7C05D6-E3B1-489A-829B-C8774B473B44"), TypeLibType(4176)]
    public interface IDataAcquisitionUnit : ILogicalDevice
    {
        [DispId(1), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)]
        void Beep();
        [DispId(2)]
        string Name { [DispId(2), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(2), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(3)]
        int ID { [DispId(3), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// The result is an IDispatch-backed object, so its members are reachable by late binding
        /// even when no managed interface for it is known.
        /// </summary>
        [DispId(100), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
        [DispId(101)]
        string Class { [DispId(101), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(102)]
        int SubNodes { [DispId(102), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(103)]
        int RefCount { [DispId(103), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(104)]
        int State { [DispId(104), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(105)]
        object State_Choices { [DispId(105), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(106)]
        int Calibrateable { [DispId(106), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// There is no TypeLibFunc attribute here, matching DoCalibration on the other device
        /// interfaces.
        /// </summary>
        [DispId(107), MethodImpl(MethodImplOptions.InternalCall)]
        void DoCalibration();
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [DispId(0), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(108)]
        int TotalSubNodes { [DispId(108), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// PhysicalDevice can be read and written through DispId 200, unlike State and Class, which
        /// expose only getters.
        /// </summary>
        [DispId(200)]
        object PhysicalDevice { [DispId(200), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [DispId(200), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }
        /// <summary>
        /// This is the last declared member, so it occupies the final vtable slot of this
        /// interface. Members added later must go after it to keep existing slots in place.
        /// </summary>
        [DispId(201)]
        object PhysicalDevice_Choices { [DispId(201), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }
    }
}
