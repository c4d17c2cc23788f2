/*
 * Declares a third runtime-implemented COM interface that shares the repeated ILogicalDevice
 * members and their DispIds with the other device interfaces, then appends its own properties.
 * Each property is an accessor pair forwarded to the native object, with strings crossing as BSTRs
 * and the _Choices values as VARIANTs. Early-bound calls resolve by vtable position and late-bound
 * calls by DispId, so the appended members must stay after the repeated block and keep their IDs.
 */
namespace BRABETIX
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;

    /// <summary>
    /// The type library flags 0x1050 combine dispatchable, dual and hidden, the same value used on
    /// the other device interfaces.
    /// </summary>
    [ComImport, TypeLibType((short) 0x1050), Guid("BDE05D51-9681-11D3-87A1-00104B555804")]
    public interface ILaser : ILogicalDevice
    {
        [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(1)]
        void Beep();
        /// <summary>
        /// Add has DispId 100, written in decimal, while the neighbouring members use hex from 0x65
        /// (101) onward, so the device-level IDs form one unbroken run from 100 to 108.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(100)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6b)]
        void DoCalibration();

        [DispId(2)]
        string Name { [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(3)]
        int ID { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40), DispId(3)] get; }
        [DispId(0x65)]
        string Class { [DispId(0x65), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x66)]
        int SubNodes { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x66), TypeLibFunc((short) 0x40)] get; }
        [DispId(0x67)]
        int RefCount { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x67), TypeLibFunc((short) 0x40)] get; }
        [DispId(0x68)]
        int State { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40), DispId(0x68)] get; }
        [DispId(0x69)]
        object State_Choices { [TypeLibFunc((short) 0x40), DispId(0x69), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(0x6a)]
        int Calibrateable { [DispId(0x6a), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }

        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [DispId(0), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(0x6c)]
        int TotalSubNodes { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6c), TypeLibFunc((short) 0x40)] get; }
        /// <summary>
        /// PhysicalDevice is the repeated property whose setter takes an IDispatch, so the runtime
        /// hands the native side an IDispatch pointer for whatever object is assigned.
        /// </summary>
        [DispId(200)]
        object PhysicalDevice { [return: MarshalAs(UnmanagedType.IDispatch)] [DispId(200), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(200), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }
        [DispId(0xc9)]
        object PhysicalDevice_Choices { [DispId(0xc9), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        /// <summary>
        /// LaserName at DispId 300 opens the appended block, and both its getter and its setter
        /// marshal the string as a BSTR.
        /// </summary>
        [DispId(300)]
        string LaserName { [DispId(300), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.BStr)] get; [TypeLibFunc((short) 0x40), DispId(300), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// LaserType uses 0x12e (302) and LaserType_Choices uses 0x12d (301), the same pair of IDs
        /// that ILambdaSelector gives Type and Type_Choices.
        /// </summary>
        [DispId(0x12e)]
        int LaserType { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x12e), TypeLibFunc((short) 0x40)] get; [TypeLibFunc((short) 0x40), DispId(0x12e), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }
        [DispId(0x12d)]
        object LaserType_Choices { [DispId(0x12d), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        /// <summary>
        /// PowerStateOnExit at 0x12f (303) and its read-only PowerStateOnExit_Choices at 0x130
        /// (304) end the appended IDs, which run from 300 to 304 with no gaps.
        /// </summary>
        [DispId(0x12f)]
        int PowerStateOnExit { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40), DispId(0x12f)] get; [param: In] [DispId(0x12f), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        [DispId(0x130)]
        object PowerStateOnExit_Choices { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x130), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.Struct)] get; }
    }
}
