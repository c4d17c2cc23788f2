/*
 * Declares a COM interop view for the device side of the controller that exposes only the shared
 * node members and the Controller link. It has no SCSI, deviation, magnification or system-type
 * settings. Calls are dispatched the same way: by vtable slot from managed code, or by DispId for
 * late-bound callers.
 */
namespace BRABETIX
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// This interface has its own GUID, so the COM object must support this exact interface
    /// identity for a cast to succeed. Its members keep the DispIds and declaration order used by
    /// IDrvMR2ControllerV1 up to Controller_Choices.
    /// </summary>
    [ComImport, TypeLibType((short) 0x1050), Guid("FF9DCA6D-C5D0-11D4-8180-00C04FA0B3E2")]
    public interface IDrvMR2ControllerV1Device : IDrvMR2ControllerDevice
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)]
        void Beep();
        [DispId(2)]
        string Name { [DispId(2), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(2), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(3)]
        int ID { [DispId(3), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] get; }
        [DispId(100), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
        [DispId(0x65)]
        string Class { [DispId(0x65), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x66)]
        int SubNodes { [DispId(0x66), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x67)]
        int RefCount { [DispId(0x67), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] get; }
        [DispId(0x68)]
        int State { [DispId(0x68), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] get; }
        [DispId(0x69)]
        object State_Choices { [DispId(0x69), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(0x6a)]
        int Calibrateable { [DispId(0x6a), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x6b), MethodImpl(MethodImplOptions.InternalCall)]
        void DoCalibration();
        /// <summary>
        /// DispId 0 makes this indexer the default member, and vIndex travels as a VARIANT, so it
        /// can be a number or a string.
        /// </summary>
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [DispId(0), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(0x6c)]
        int TotalSubNodes { [DispId(0x6c), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// Controller reads and assigns the linked controller as an IDispatch pointer, and
        /// Controller_Choices returns a VARIANT listing the selectable controllers.
        /// </summary>
        [DispId(300)]
        object Controller { [DispId(300), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [DispId(300), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }
        [DispId(0x12d)]
        object Controller_Choices { [DispId(0x12d), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }
    }
}
