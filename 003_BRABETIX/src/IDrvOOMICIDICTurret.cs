/*
 * Declares a second COM-imported dual interface derived from the device interface. It adds a
 * read-only integer control mode with its choices and a read-write slot count. Like the other
 * derived interface, it first repeats the sixteen base members in the same order and with the same
 * DispIds, because a ComImport interface's vtable holds only the members declared in that
 * interface itself.
 */
namespace BRABETIX
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    /// <summary>
    /// The Guid is the IID used in QueryInterface. Casting the runtime callable wrapper of a native
    /// object to this type succeeds only if the object answers for this IID; otherwise the cast
    /// throws InvalidCastException.
    /// </summary>
    [ComImport, Guid("2CBE42AE-B488-486B-8D36-A5B7E97730A4"), TypeLibType(0x1050)]
    public interface IDrvOOMICIDICTurret : IDrvBELVIZODevice
    {
        /// <summary>
        /// This block, down to DeviceType, must match IDrvBELVIZODevice member for member and in
        /// the same order. The attributes on each member are written in a different sequence than
        /// in the base, which has no effect because attribute order carries no meaning.
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)]
        void Beep();
        [DispId(2)]
        string Name { [return: MarshalAs(UnmanagedType.BStr)] [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40), DispId(2)] set; }
        [DispId(3)]
        int ID { [DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] get; }
        [DispId(100), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([MarshalAs(UnmanagedType.BStr), In] string sClass);
        [DispId(0x65)]
        string Class { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x65), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] get; }
        [DispId(0x66)]
        int SubNodes { [DispId(0x66), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] get; }
        [DispId(0x67)]
        int RefCount { [DispId(0x67), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] get; }
        [DispId(0x68)]
        int State { [DispId(0x68), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] get; }
        [DispId(0x69)]
        object State_Choices { [return: MarshalAs(UnmanagedType.Struct)] [DispId(0x69), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] get; }
        [DispId(0x6a)]
        int Calibrateable { [DispId(0x6a), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] get; }
        [DispId(0x6b), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void DoCalibration();
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [return: MarshalAs(UnmanagedType.IDispatch)] [DispId(0), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] get; }
        [DispId(0x6c)]
        int TotalSubNodes { [DispId(0x6c), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] get; }
        [DispId(300)]
        object Microscope { [return: MarshalAs(UnmanagedType.IDispatch)] [DispId(300), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] get; [param: In, MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(300), TypeLibFunc((short) 0x40)] set; }
        [DispId(0x12d)]
        object Microscope_Choices { [return: MarshalAs(UnmanagedType.Struct)] [DispId(0x12d), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] get; }
        [DispId(0x12e)]
        string DeviceType { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x12e), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] get; }
        /// <summary>
        /// ControlMode has only a getter, so the mode cannot be changed through this interface.
        /// ControlMode_Choices, at the next DispId, returns a VARIANT whose runtime type depends on
        /// the native object, so test it before casting.
        /// </summary>
        [DispId(400)]
        int ControlMode { [DispId(400), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] get; }
        [DispId(0x191)]
        object ControlMode_Choices { [return: MarshalAs(UnmanagedType.Struct)] [DispId(0x191), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] get; }
        /// <summary>
        /// SlotCount is read-write, and its setter hands the int to the native object unchanged.
        /// Any validation happens on the native side, and a rejected value comes back as an
        /// exception mapped from the failing HRESULT, usually COMException.
        /// </summary>
        [DispId(0x192)]
        int SlotCount { [DispId(0x192), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x192), TypeLibFunc((short) 0x40)] set; }
    }
}
