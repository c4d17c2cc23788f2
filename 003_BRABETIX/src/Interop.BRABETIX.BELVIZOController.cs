/*
 * Declares the managed view of a COM device-controller interface, so that .NET code can drive the
 * native object through a runtime-callable wrapper. No member has a managed body: with ComImport
 * and MethodImpl InternalCall, the runtime forwards each call across COM. Strings are marshaled as
 * BSTR, and object values as VARIANT or IDispatch. Most settings are an int property paired with a
 * read-only _Choices property that returns a VARIANT. The two shutter times are paired with a BSTR
 * unit string instead. Callers obtain the interface by casting a COM object that answers
 * QueryInterface for the IID below.
 */
namespace BRABETIX
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System;

    /// <summary>
    /// The Guid is the IID the runtime queries for when a wrapper is cast to this interface, so
    /// changing it makes that cast fail. FDual means the members are reachable both through the
    /// vtable and through IDispatch. For an imported dual interface, declaration order fixes the
    /// vtable slots. Reordering or inserting members shifts those slots, and early-bound calls
    /// would land on a different native method. DispIds only govern late-bound calls.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("F71B4186-652D-48C2-AF09-B0D063E5D743")]
    public interface IDrvBELVIZOController : IPhysicalDevice
    {
        /// <summary>
        /// Takes no arguments and returns nothing. A failing HRESULT from the native side is turned
        /// into a COMException by the runtime.
        /// </summary>
        [DispId(1)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Beep();
        /// <summary>
        /// Both accessors marshal the string as a BSTR. The setter is marked In, so nothing is
        /// copied back into the managed string.
        /// </summary>
        [DispId(2)]
        string Name { [DispId(2), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(2), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// Read-only. There is no setter, so the ID cannot be assigned through this interface.
        /// </summary>
        [DispId(3)]
        int ID { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(3), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// The class name goes out as a BSTR. The result comes back as an IDispatch wrapped in an
        /// object, and callers cast it to a specific interface, which performs a QueryInterface and
        /// throws InvalidCastException if the object does not support it.
        /// </summary>
        [DispId(100)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        object Add([MarshalAs(UnmanagedType.BStr), In] string sClass);
        /// <summary>
        /// DispIds 0x65 through 0x6c (101 to 108) form a second block after the low-numbered
        /// members.
        /// </summary>
        [DispId(0x65)]
        string Class { [TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall), DispId(0x65)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x66)]
        int SubNodes { [DispId(0x66), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x67)]
        int RefCount { [TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall), DispId(0x67)] get; }
        /// <summary>
        /// State follows the pairing used throughout: an int value, with its _Choices property at
        /// the next DispId.
        /// </summary>
        [DispId(0x68)]
        int State { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x68), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// UnmanagedType.Struct marshals the return value as a VARIANT, so the managed type of the
        /// object depends on the VARIANT type the native side returns. Callers should inspect its
        /// runtime type rather than assume one.
        /// </summary>
        [DispId(0x69)]
        object State_Choices { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x69)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(0x6a)]
        int Calibrateable { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x6a), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// This method carries no FHidden flag, unlike most members, so it stays visible in
        /// type-library browsers. VersionInfo and the two unit strings are also left unhidden.
        /// </summary>
        [DispId(0x6b)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DoCalibration();
        /// <summary>
        /// DispId 0 is DISPID_VALUE, the default member, which late-bound clients invoke for
        /// indexing syntax. The index is passed as a VARIANT, so this declaration fixes no index
        /// type.
        /// </summary>
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        /// <summary>
        /// Read-only int at 0x6c. Its relation to SubNodes is not expressed in this interface.
        /// </summary>
        [DispId(0x6c)]
        int TotalSubNodes { [DispId(0x6c), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// DispId 400 is 0x190 and opens the block of device settings, which runs up to 0x1b3. Type
        /// is writable, and its companion Type_Choices sits at 0x191.
        /// </summary>
        [DispId(400)]
        int Type { [DispId(400), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(400), TypeLibFunc(TypeLibFuncFlags.FHidden)] [param: In] set; }
        [DispId(0x191)]
        object Type_Choices { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x191), TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(0x192)]
        string VersionInfo { [DispId(0x192), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// Declared as int, not string. Its companion PortName_Choices is declared later, at 0x198,
        /// rather than directly after it.
        /// </summary>
        [DispId(0x194)]
        int PortName { [DispId(0x194), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x194)] [param: In] set; }
        [DispId(0x195)]
        int Inverse { [DispId(0x195), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x195), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [DispId(0x196)]
        object Inverse_Choices { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x196), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(0x198)]
        object PortName_Choices { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x198), TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        /// <summary>
        /// The only double property in the interface. It is marshaled as an 8-byte floating-point
        /// value in both directions.
        /// </summary>
        [DispId(0x199)]
        double ImageSizeFactor { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x199), MethodImpl(MethodImplOptions.InternalCall)] get; [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x199), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [DispId(0x19a)]
        int IsTurretMover { [DispId(0x19a), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] get; [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x19a), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [DispId(0x19b)]
        object IsTurretMover_Choices { [DispId(0x19b), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        /// <summary>
        /// The Stereo settings that follow repeat one shape each: a writable int at an even DispId,
        /// then a read-only VARIANT _Choices at the next odd DispId.
        /// </summary>
        [DispId(0x19c)]
        int StereoMotorTLBase { [DispId(0x19c), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] get; [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x19c), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [DispId(0x19d)]
        object StereoMotorTLBase_Choices { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x19d), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(0x19e)]
        int StereoMotorfocus { [DispId(0x19e), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x19e), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [DispId(0x19f)]
        object StereoMotorfocus_Choices { [TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall), DispId(0x19f)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(0x1a0)]
        int StereoXYStage { [DispId(0x1a0), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; [DispId(0x1a0), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [DispId(0x1a1)]
        object StereoXYStage_Choices { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1a1), TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(0x1a2)]
        int StereoMacrofluo { [DispId(0x1a2), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x1a2), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [DispId(0x1a3)]
        object StereoMacrofluo_Choices { [DispId(0x1a3), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(0x1a4)]
        int StereoEL6000 { [DispId(0x1a4), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] get; [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x1a4), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [DispId(0x1a5)]
        object StereoEL6000_Choices { [DispId(0x1a5), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(0x1a6)]
        int StereoLED5000 { [DispId(0x1a6), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x1a6)] [param: In] set; }
        [DispId(0x1a7)]
        object StereoLED5000_Choices { [DispId(0x1a7), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(0x1a8)]
        int StereoMainObjective { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1a8), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x1a8), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [DispId(0x1a9)]
        object StereoMainObjective_Choices { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x1a9)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(0x1aa)]
        int StereoCLS { [TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall), DispId(0x1aa)] get; [DispId(0x1aa), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [DispId(0x1ab)]
        object StereoCLS_Choices { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x1ab)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(0x1ac)]
        int StereoCLSMethod { [DispId(0x1ac), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; [TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall), DispId(0x1ac)] [param: In] set; }
        [DispId(0x1ad)]
        object StereoCLSMethod_Choices { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x1ad), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        /// <summary>
        /// DispId 430 is written in decimal but equals 0x1ae, so it fits the sequence between 0x1ad
        /// and 0x1af. Any member added here must avoid reusing these numbers.
        /// </summary>
        [DispId(430)]
        int StereoCLSComPort { [MethodImpl(MethodImplOptions.InternalCall), DispId(430), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; [TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall), DispId(430)] [param: In] set; }
        [DispId(0x1af)]
        object StereoCLSComPort_Choices { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x1af), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        /// <summary>
        /// The int value carries no unit by itself. The unit is read separately as a BSTR from
        /// ShutterTimeIL_Unit at the next DispId.
        /// </summary>
        [DispId(0x1b0)]
        int ShutterTimeIL { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x1b0), MethodImpl(MethodImplOptions.InternalCall)] get; [TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall), DispId(0x1b0)] [param: In] set; }
        [DispId(0x1b1)]
        string ShutterTimeIL_Unit { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1b1)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x1b2)]
        int ShutterTimeTL { [DispId(0x1b2), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] get; [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x1b2), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        /// <summary>
        /// This is the last vtable slot. Anything appended after it must match a slot the native
        /// interface actually has, or calls through it will reach the wrong entry.
        /// </summary>
        [DispId(0x1b3)]
        string ShutterTimeTL_Unit { [DispId(0x1b3), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    }
}
