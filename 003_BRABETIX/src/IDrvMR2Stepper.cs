/*
 * Declares a COM interface through which managed code drives a stepper device object that lives in
 * a native component. Every member is an InternalCall stub with no body, so the runtime forwards
 * each call to the COM object. Strings are marshaled as BSTRs, object references as IDispatch
 * pointers, and the Choices values and the indexer argument as VARIANTs. Callers get the interface
 * by casting a runtime callable wrapper, which makes the runtime query the native object for the
 * Guid below.
 */
namespace BRABETIX
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Guid must match the interface identifier the native object answers to, or the cast
    /// throws InvalidCastException. With no InterfaceType given the interface is treated as dual,
    /// so members take vtable slots in declaration order. Inserting, removing or reordering a
    /// member shifts every later call onto the wrong native method.
    /// </summary>
    [ComImport, Guid("DC92E961-2A34-11D3-A18B-00A024A6E246"), TypeLibType((short) 0x1050)]
    public interface IDrvMR2Stepper : IDrvMR2ControllerV1Device
    {
        /// <summary>
        /// PreserveSig is not set, so a failing HRESULT from the native call surfaces as a
        /// COMException instead of a return value.
        /// </summary>
        [DispId(1), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)]
        void Beep();
        /// <summary>
        /// The getter and setter share DispId 2, as a COM property get/put pair does; assigning
        /// null passes a null BSTR.
        /// </summary>
        [DispId(2)]
        string Name
        {
            [DispId(2), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(2), TypeLibFunc((short) 0x40)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [DispId(3)]
        int ID { [DispId(3), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// Add passes the class name as a BSTR and returns whatever IDispatch object the native
        /// side creates, typed as object, so the caller must cast it or bind late.
        /// </summary>
        [DispId(100), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
        [DispId(0x65)]
        string Class { [DispId(0x65), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x66)]
        int SubNodes { [TypeLibFunc((short) 0x40), DispId(0x66), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x67)]
        int RefCount { [DispId(0x67), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x68)]
        int State { [DispId(0x68), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// State_Choices arrives as a VARIANT converted to object, so its runtime type is set by
        /// the native side and must be tested before casting.
        /// </summary>
        [DispId(0x69)]
        object State_Choices { [DispId(0x69), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(0x6a)]
        int Calibrateable { [DispId(0x6a), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x6b), MethodImpl(MethodImplOptions.InternalCall)]
        void DoCalibration();
        /// <summary>
        /// DispId 0 makes this indexer the default member, so late-bound callers reach it without
        /// naming it; vIndex travels as a VARIANT, so any value convertible to one can be passed.
        /// </summary>
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [DispId(0), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(0x6c)]
        int TotalSubNodes { [TypeLibFunc((short) 0x40), DispId(0x6c), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// Controller is exchanged as an IDispatch pointer in both directions, so the object
        /// assigned must expose IDispatch.
        /// </summary>
        [DispId(300)]
        object Controller
        {
            [DispId(300), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
            [DispId(300), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.IDispatch)]
            set;
        }
        [DispId(0x12d)]
        object Controller_Choices { [TypeLibFunc((short) 0x40), DispId(0x12d), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        /// <summary>
        /// Here PositionMin and PositionMax use DispIds 500 and 0x1f5, whereas the V2 stepper gives
        /// those ids to MotorNumber and DeviceNumber, so ids taken from this interface must not be
        /// reused against the other.
        /// </summary>
        [DispId(500)]
        double PositionMin
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(500), TypeLibFunc((short) 0x40)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(500)]
            [param: In]
            set;
        }
        [DispId(0x1f5)]
        double PositionMax
        {
            [DispId(0x1f5), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(0x1f5)]
            [param: In]
            set;
        }
    }
}
