/*
 * Binds a second COM interface, with its own IID, using the same runtime-implemented
 * dual-interface scheme. The managed declarations carry no logic, and each call is marshaled to
 * the native object. It repeats the ILogicalDevice members in the same order and with the same
 * DispIds as IJoystick, then adds Type and Type_Choices at the end. Because early-bound calls use
 * vtable position, the added members sit after the repeated ones, which leaves those slots where
 * the base layout expects them.
 */
namespace BRABETIX
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;

    [ComImport, TypeLibType((short) 0x1050), Guid("2335D984-816E-4D84-A191-CBC521D85D00")]
    public interface ILambdaSelector : ILogicalDevice
    {
        /// <summary>
        /// Redeclaring Beep hides ILogicalDevice.Beep, and this declaration is what gives the
        /// interface its own vtable entry at slot 7.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(1)]
        void Beep();
        /// <summary>
        /// Add sends sClass as a BSTR and returns the native result as an IDispatch pointer wrapped
        /// in an object, which callers must cast or call late-bound.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(100)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6b)]
        void DoCalibration();

        [DispId(2)]
        string Name { [return: MarshalAs(UnmanagedType.BStr)] [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] get; [DispId(2), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(3)]
        int ID { [DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] get; }
        [DispId(0x65)]
        string Class { [DispId(0x65), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x66)]
        int SubNodes { [DispId(0x66), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(0x67)]
        int RefCount { [TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x67)] get; }
        [DispId(0x68)]
        int State { [TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x68)] get; }
        /// <summary>
        /// State_Choices is returned as a VARIANT (UnmanagedType.Struct), so its managed type
        /// depends on what the native object stores and must be checked at runtime.
        /// </summary>
        [DispId(0x69)]
        object State_Choices { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x69), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(0x6a)]
        int Calibrateable { [DispId(0x6a), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }

        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [DispId(0), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(0x6c)]
        int TotalSubNodes { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40), DispId(0x6c)] get; }
        [DispId(200)]
        object PhysicalDevice { [return: MarshalAs(UnmanagedType.IDispatch)] [DispId(200), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(200), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }
        [DispId(0xc9)]
        object PhysicalDevice_Choices { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0xc9), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        /// <summary>
        /// Type is read-write with DispId 0x12e (302), while Type_Choices below uses 0x12d (301),
        /// so dispatch IDs do not follow declaration order. The setter passes the int by value with
        /// no special marshaling.
        /// </summary>
        [DispId(0x12e)]
        int Type { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40), DispId(0x12e)] get; [TypeLibFunc((short) 0x40), DispId(0x12e), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }
        [DispId(0x12d)]
        object Type_Choices { [TypeLibFunc((short) 0x40), DispId(0x12d), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Struct)] get; }
    }
}
