/*
 * Declares the COM interop contract for a native motor device object, reached early-bound through
 * the vtable or late-bound through DispIds. The first fifteen members match the galvo interface in
 * order and signature, so both interfaces lay out those vtable slots the same way, followed by
 * motor-specific integer properties for step timing and position.
 */
namespace BRABETIX
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// This interface has its own IID, so a cast succeeds only on objects that answer
    /// QueryInterface for this Guid, even where they also support the galvo interface.
    /// </summary>
    [Guid("15D27F11-346C-11D3-A18E-00A024A6E246")]
    [TypeLibType((short)4176)]
    [ComImport]
    public interface IDrvSMMotor : IDrvStateMachineDevice
    {
        /// <summary>
        /// The runtime forwards this call to the native object, and a failing HRESULT surfaces as
        /// an exception.
        /// </summary>
        [TypeLibFunc((short)0x40)]
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Beep();
        [DispId(2)]
        string Name { [DispId(2), TypeLibFunc((short)0x40), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short)0x40), DispId(2)] set; }
        [DispId(3)]
        int ID { [DispId(3), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short)0x40)] get; }
        /// <summary>
        /// The returned IDispatch arrives as plain object and must be cast by the caller.
        /// </summary>
        [TypeLibFunc((short)0x40)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(100)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
        [DispId(0x65)]
        string Class { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x65), TypeLibFunc((short)0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x66)]
        int SubNodes { [DispId(0x66), TypeLibFunc((short)0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x67)]
        int RefCount { [DispId(0x67), TypeLibFunc((short)0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x68)]
        int State { [DispId(0x68), TypeLibFunc((short)0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x69)]
        object State_Choices { [return: MarshalAs(UnmanagedType.Struct)] [DispId(0x69), TypeLibFunc((short)0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x6a)]
        int Calibrateable { [DispId(0x6a), TypeLibFunc((short)0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6b)]
        void DoCalibration();
        /// <summary>
        /// DispId 0 makes this indexer the default member; the index is passed as a VARIANT.
        /// </summary>
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [MethodImpl(MethodImplOptions.InternalCall), DispId(0), TypeLibFunc((short)0x40)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(0x6c)]
        int TotalSubNodes { [TypeLibFunc((short)0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(0x6c)] get; }
        [DispId(300)]
        object StateMachine { [return: MarshalAs(UnmanagedType.IDispatch)] [DispId(300), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short)0x40)] get; [param: In, MarshalAs(UnmanagedType.IDispatch)] [TypeLibFunc((short)0x40), DispId(300), MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(0x12d)]
        object StateMachine_Choices { [return: MarshalAs(UnmanagedType.Struct)] [DispId(0x12d), TypeLibFunc((short)0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// DispId 400 here does not clash with ActuatorNumber's 400 in the galvo interface, because
        /// DispIds are resolved per interface.
        /// </summary>
        [DispId(400)]
        int MotorID { [DispId(400), TypeLibFunc((short)0x40), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [DispId(400), TypeLibFunc((short)0x40), MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// The step-time values are plain integers with no unit property in this interface, unlike
        /// DampingDelay.
        /// </summary>
        [DispId(0x191)]
        int LowStepTime { [TypeLibFunc((short)0x40), DispId(0x191), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [TypeLibFunc((short)0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(0x191)] set; }
        /// <summary>
        /// Writing this property sends the value to the native object, and nothing on the managed
        /// side checks it against HomeSteps or PositionCount.
        /// </summary>
        [DispId(0x192)]
        int StepsFromHome { [DispId(0x192), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short)0x40)] get; [param: In] [TypeLibFunc((short)0x40), DispId(0x192), MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(0x193)]
        int FastStepTime { [DispId(0x193), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short)0x40)] get; [param: In] [DispId(0x193), TypeLibFunc((short)0x40), MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(0x194)]
        int HomeSteps { [TypeLibFunc((short)0x40), DispId(0x194), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [TypeLibFunc((short)0x40), DispId(0x194), MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// PositionCount takes the last vtable slot, so new members must be appended after it to
        /// keep the earlier slots in place.
        /// </summary>
        [DispId(0x195)]
        int PositionCount { [DispId(0x195), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short)0x40)] get; [param: In] [DispId(0x195), TypeLibFunc((short)0x40), MethodImpl(MethodImplOptions.InternalCall)] set; }
    }
}
