/*
 * Exposes a COM object to managed code through a dual interface that the runtime implements, so
 * every call here is forwarded to the native object rather than run in C#. Early-bound callers
 * reach members by their position in the interface's vtable, which follows declaration order,
 * while late-bound callers use the DispId numbers, so both the order and the IDs must match the
 * native type library. The members of ILogicalDevice are declared again because COM interop builds
 * the vtable only from the members this interface itself lists.
 */
namespace BRABETIX
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;

    /// <summary>
    /// The Guid is the interface ID the runtime asks the native object for when it is cast to
    /// IJoystick; a different value makes that cast fail.
    /// </summary>
    [ComImport, TypeLibType((short) 0x1050), Guid("6A8459C1-45B6-11D3-8744-00104B555804")]
    public interface IJoystick : ILogicalDevice
    {
        /// <summary>
        /// As the first declared member, Beep occupies vtable slot 7, right after the three
        /// IUnknown and four IDispatch slots, and Add follows at slot 8.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(1)]
        void Beep();
        [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(100)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
        /// <summary>
        /// DoCalibration has DispId 0x6b (107), between Calibrateable at 0x6a and TotalSubNodes at
        /// 0x6c, yet it is declared third, so its vtable slot and its dispatch ID are set
        /// independently.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6b)]
        void DoCalibration();

        [DispId(2)]
        string Name { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2), TypeLibFunc((short) 0x40)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40), DispId(2)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(3)]
        int ID { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40), DispId(3)] get; }
        [DispId(0x65)]
        string Class { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40), DispId(0x65)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x66)]
        int SubNodes { [TypeLibFunc((short) 0x40), DispId(0x66), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(0x67)]
        int RefCount { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40), DispId(0x67)] get; }
        [DispId(0x68)]
        int State { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40), DispId(0x68)] get; }
        [DispId(0x69)]
        object State_Choices { [DispId(0x69), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(0x6a)]
        int Calibrateable { [TypeLibFunc((short) 0x40), DispId(0x6a), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }

        /// <summary>
        /// DispId 0 makes the indexer the default member, and vIndex is passed as a VARIANT, so the
        /// key can be any value the native side accepts.
        /// </summary>
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [DispId(0), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(0x6c)]
        int TotalSubNodes { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40), DispId(0x6c)] get; }
        [DispId(200)]
        object PhysicalDevice { [DispId(200), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(200)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }
        [DispId(0xc9)]
        object PhysicalDevice_Choices { [DispId(0xc9), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.Struct)] get; }
    }
}
