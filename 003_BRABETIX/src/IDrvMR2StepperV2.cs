/*
 * Declares a second COM interface for a stepper device, repeating the common node members and
 * adding a motor number, a read-only device number and a position range kept both as doubles and
 * as integers. As on the other interfaces, every member is a bodyless InternalCall stub the
 * runtime forwards to the native object, and each getter and setter pair shares one DispId.
 * Declaration order fixes the vtable layout of this dual interface, so it has to stay aligned with
 * the native definition.
 */
namespace BRABETIX
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// This Guid differs from the first stepper interface, so a native object may support either,
    /// both or neither; code must cast to the one it needs and handle InvalidCastException.
    /// </summary>
    [ComImport, TypeLibType((short) 0x1050), Guid("45C97F01-809B-11D3-877E-00104B555804")]
    public interface IDrvMR2StepperV2 : IDrvMR2ControllerV2Device
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1), TypeLibFunc((short) 0x40)]
        void Beep();
        [DispId(2)]
        string Name
        {
            [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(2)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(2), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        /// <summary>
        /// ID has only a getter, so managed code cannot change it through this interface.
        /// </summary>
        [DispId(3)]
        int ID { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(3)] get; }
        /// <summary>
        /// The created object comes back as IDispatch typed as object and needs a cast before use.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(100)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
        [DispId(0x65)]
        string Class { [DispId(0x65), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x66)]
        int SubNodes { [DispId(0x66), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x67)]
        int RefCount { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(0x67)] get; }
        [DispId(0x68)]
        int State { [DispId(0x68), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x69)]
        object State_Choices { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x69), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(0x6a)]
        int Calibrateable { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6a), TypeLibFunc((short) 0x40)] get; }
        [DispId(0x6b), MethodImpl(MethodImplOptions.InternalCall)]
        void DoCalibration();
        /// <summary>
        /// Same default-member indexer as on the other interfaces: vIndex is marshaled as a VARIANT
        /// and the result must be cast by the caller.
        /// </summary>
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(0x6c)]
        int TotalSubNodes { [DispId(0x6c), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(300)]
        object Controller
        {
            [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(300)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
            [TypeLibFunc((short) 0x40), DispId(300), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.IDispatch)]
            set;
        }
        [DispId(0x12d)]
        object Controller_Choices { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x12d), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        /// <summary>
        /// MotorNumber takes DispId 500, the id the first stepper interface gives to PositionMin,
        /// so a late-bound call by number reaches a different property depending on the interface.
        /// </summary>
        [DispId(500)]
        int MotorNumber
        {
            [DispId(500), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(500)]
            [param: In]
            set;
        }
        /// <summary>
        /// DeviceNumber has no setter and, unlike its neighbours, no TypeLibFunc flag on its
        /// getter.
        /// </summary>
        [DispId(0x1f5)]
        int DeviceNumber { [DispId(0x1f5), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// PositionMin and PositionMax are doubles at DispIds 0x1f6 and 0x1f7, one id each later
        /// than in the first interface, because MotorNumber and DeviceNumber take 500 and 0x1f5.
        /// </summary>
        [DispId(0x1f6)]
        double PositionMin
        {
            [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(0x1f6)]
            get;
            [DispId(0x1f6), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        [DispId(0x1f7)]
        double PositionMax
        {
            [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(0x1f7)]
            get;
            [TypeLibFunc((short) 0x40), DispId(0x1f7), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        /// <summary>
        /// PositionDevMinPhys and PositionDevMaxPhys are 32-bit integers read and written apart
        /// from the double range above; nothing in this declaration links the two ranges, so any
        /// relation between them is up to the native object.
        /// </summary>
        [DispId(0x1f8)]
        int PositionDevMinPhys
        {
            [DispId(0x1f8), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [TypeLibFunc((short) 0x40), DispId(0x1f8), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        /// <summary>
        /// Each of these setters passes its int by value, so a change made afterwards on the native
        /// side is seen only by reading the property again.
        /// </summary>
        [DispId(0x1f9)]
        int PositionDevMaxPhys
        {
            [TypeLibFunc((short) 0x40), DispId(0x1f9), MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(0x1f9), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
    }
}
