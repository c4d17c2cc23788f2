/*
 * Extends the device dispatch interface with further settings: a version string, an integer
 * device-type value with its choices, integer and floating-point position limits, a step size and
 * a delay time. Each double and the delay value are paired with a read-only unit string. The
 * sixteen inherited members are declared again first, because the runtime builds a ComImport
 * interface's vtable only from members declared in that interface itself. The added members follow
 * them in the native slot order.
 */
namespace BRABETIX
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    [Guid("9976B4F7-EEAD-4D99-8F15-3DF08205A5DE"), ComImport, TypeLibType(0x1050)]
    public interface IDrvBELVIZOExtZFocus : IDrvBELVIZODevice
    {
        /// <summary>
        /// The block from here through DeviceType redeclares IDrvBELVIZODevice in exactly its order
        /// and with the same DispIds. These declarations hide the base ones in C#, so calls made
        /// through this interface type bind to these slots. If this block falls out of step with
        /// the base interface, every added member below lands on the wrong slot.
        /// </summary>
        [DispId(1), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Beep();
        [DispId(2)]
        string Name { [return: MarshalAs(UnmanagedType.BStr)] [DispId(2), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] set; }
        [DispId(3)]
        int ID { [DispId(3), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(100), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
        [DispId(0x65)]
        string Class { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x65), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(0x66)]
        int SubNodes { [DispId(0x66), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(0x67)]
        int RefCount { [DispId(0x67), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(0x68)]
        int State { [DispId(0x68), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(0x69)]
        object State_Choices { [return: MarshalAs(UnmanagedType.Struct)] [DispId(0x69), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] get; }
        [DispId(0x6a)]
        int Calibrateable { [DispId(0x6a), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(0x6b), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void DoCalibration();
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [return: MarshalAs(UnmanagedType.IDispatch)] [DispId(0), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] get; }
        [DispId(0x6c)]
        int TotalSubNodes { [DispId(0x6c), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(300)]
        object Microscope { [return: MarshalAs(UnmanagedType.IDispatch)] [DispId(300), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] get; [param: MarshalAs(UnmanagedType.IDispatch), In] [DispId(300), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        [DispId(0x12d)]
        object Microscope_Choices { [return: MarshalAs(UnmanagedType.Struct)] [DispId(0x12d), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] get; }
        [DispId(0x12e)]
        string DeviceType { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x12e), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] get; }
        /// <summary>
        /// Version is the first member this interface adds; its slot comes right after the
        /// redeclared block. Its DispId starts a 400 range above the base interface's 300 range.
        /// </summary>
        [DispId(400)]
        string Version { [return: MarshalAs(UnmanagedType.BStr)] [TypeLibFunc((short) 0x40), DispId(400), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        /// <summary>
        /// DeviceType_2 is a separate dispatch member from the string DeviceType at 0x12e: it is an
        /// int, it is read-write, and it has its own DispId, so the two are not interchangeable.
        /// </summary>
        [DispId(0x191)]
        int DeviceType_2 { [DispId(0x191), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(0x191), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] set; }
        /// <summary>
        /// The Choices getters return a VARIANT marshaled to object. Its runtime type depends on
        /// the native object, so test it before casting.
        /// </summary>
        [DispId(0x192)]
        object DeviceType_Choices { [return: MarshalAs(UnmanagedType.Struct)] [DispId(0x192), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] get; }
        /// <summary>
        /// PositionDevMax and PositionDevMin are ints, while PositionMax and PositionMin are
        /// doubles with unit strings; nothing in this interface relates one pair to the other. The
        /// members from here through PositionStepSize_Unit carry no TypeLibFunc hidden flag, unlike
        /// the other added members.
        /// </summary>
        [DispId(0x193)]
        int PositionDevMax { [DispId(0x193), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x193)] set; }
        [DispId(0x194)]
        int PositionDevMin { [DispId(0x194), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(0x194), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        [DispId(0x195)]
        double PositionMax { [DispId(0x195), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(0x195), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        /// <summary>
        /// The _Unit properties are get-only BSTRs, so managed code can read a unit but cannot
        /// choose one. Any scaling between units is left to the native object.
        /// </summary>
        [DispId(0x196)]
        string PositionMax_Unit { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x196), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(0x197)]
        double PositionMin { [DispId(0x197), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(0x197), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        [DispId(0x198)]
        string PositionMin_Unit { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x198), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(0x199)]
        double PositionStepSize { [DispId(0x199), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x199)] set; }
        [DispId(410)]
        string PositionStepSize_Unit { [return: MarshalAs(UnmanagedType.BStr)] [DispId(410), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        /// <summary>
        /// DelayTime1's setter passes the int straight to the native call with no range check on
        /// the managed side. A failing HRESULT from the native side surfaces as an exception,
        /// usually COMException.
        /// </summary>
        [DispId(0x19b)]
        int DelayTime1 { [DispId(0x19b), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(0x19b), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        [DispId(0x19c)]
        string DelayTime1_Unit { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x19c), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
    }
}
