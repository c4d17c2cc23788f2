/*
 * Exposes the COM object behind IFluorescenceModule to managed code with only the shared device
 * members. These appear in the same order and with the same DispIds as IFilter2, so late-bound
 * code written against one resolves identical ids on the other. Every call is forwarded by
 * runtime-generated stubs, either through the vtable or through IDispatch.
 */
namespace BRABETIX
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// TypeLibType 0x1050 combines the dispatchable, dual and hidden interface flags, so the
    /// interface stays out of type-library browsers while remaining callable.
    /// </summary>
    [ComImport, Guid("9D495A2A-463E-4EDD-90E1-496F9A3798C4"), TypeLibType((short) 0x1050)]
    public interface IFluorescenceModule : ILogicalDevice
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)]
        void Beep();

        [DispId(2)]
        string Name { [DispId(2), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.BStr)] get; [TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(2)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// ID has no setter, so assigning it in managed code fails at compile time rather than at
        /// the COM boundary.
        /// </summary>
        [DispId(3)]
        int ID { [MethodImpl(MethodImplOptions.InternalCall), DispId(3), TypeLibFunc((short) 0x40)] get; }

        [DispId(100), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);

        [DispId(0x65)]
        string Class { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x65), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0x66)]
        int SubNodes { [DispId(0x66), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] get; }

        [DispId(0x67)]
        int RefCount { [DispId(0x67), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] get; }

        /// <summary>
        /// State arrives as a raw int, and its values are defined by the server, not by this
        /// declaration.
        /// </summary>
        [DispId(0x68)]
        int State { [TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(0x68)] get; }

        /// <summary>
        /// State_Choices returns a VARIANT whose runtime type callers must check before using it.
        /// </summary>
        [DispId(0x69)]
        object State_Choices { [TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(0x69)] [return: MarshalAs(UnmanagedType.Struct)] get; }

        [DispId(0x6a)]
        int Calibrateable { [DispId(0x6a), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// DoCalibration returns nothing, so a failure reported by the server can only surface as
        /// an exception.
        /// </summary>
        [DispId(0x6b), MethodImpl(MethodImplOptions.InternalCall)]
        void DoCalibration();

        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [TypeLibFunc((short) 0x40), DispId(0), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        [DispId(0x6c)]
        int TotalSubNodes { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6c), TypeLibFunc((short) 0x40)] get; }

        /// <summary>
        /// Both accessors marshal IDispatch pointers, so a read returns a late-bound object that
        /// needs a cast before typed use.
        /// </summary>
        [DispId(200)]
        object PhysicalDevice { [DispId(200), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(200)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }

        /// <summary>
        /// DispId 0xc9 is 201, directly after PhysicalDevice at 200, and this member closes the
        /// vtable.
        /// </summary>
        [DispId(0xc9)]
        object PhysicalDevice_Choices { [TypeLibFunc((short) 0x40), DispId(0xc9), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }
    }
}
