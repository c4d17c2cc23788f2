/*
 * Gives managed code a typed view of the COM object behind IFilterWheel, with each call going
 * through runtime-generated COM stubs to the unmanaged implementation. The shared members keep the
 * ids used by the other device interfaces. Three read-only members follow at DispIds 300, 301
 * (0x12d) and 302 (0x12e) and fill the last three vtable slots.
 */
namespace BRABETIX
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Guid fixes the interface id, which must match the server's type library exactly, because
    /// the runtime queries the object for it whenever code casts to IFilterWheel.
    /// </summary>
    [TypeLibType((short) 0x1050), ComImport, Guid("919F4F93-76EF-11D1-94EB-00A02479E7D5")]
    public interface IFilterWheel : ILogicalDevice
    {
        /// <summary>
        /// Each member is an InternalCall stub, so a failing HRESULT from the server reaches
        /// managed callers as an exception instead of a return code.
        /// </summary>
        [TypeLibFunc((short) 0x40), DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        void Beep();

        [DispId(2)]
        string Name { [DispId(2), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(2), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(3)]
        int ID { [DispId(3), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] get; }

        [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(100)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);

        [DispId(0x65)]
        string Class { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x65), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0x66)]
        int SubNodes { [DispId(0x66), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] get; }

        [DispId(0x67)]
        int RefCount { [DispId(0x67), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] get; }

        [DispId(0x68)]
        int State { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(0x68)] get; }

        [DispId(0x69)]
        object State_Choices { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x69), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.Struct)] get; }

        [DispId(0x6a)]
        int Calibrateable { [TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(0x6a)] get; }

        [DispId(0x6b), MethodImpl(MethodImplOptions.InternalCall)]
        void DoCalibration();

        /// <summary>
        /// The index is marshalled as a VARIANT, so an int or a string both cross with their type
        /// intact. Which index types the server accepts is not set by this declaration.
        /// </summary>
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [DispId(0), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        [DispId(0x6c)]
        int TotalSubNodes { [DispId(0x6c), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] get; }

        /// <summary>
        /// PhysicalDevice reads and writes IDispatch pointers, and PhysicalDevice_Choices sits
        /// right after it at 201 (0xc9).
        /// </summary>
        [DispId(200)]
        object PhysicalDevice { [TypeLibFunc((short) 0x40), DispId(200), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [TypeLibFunc((short) 0x40), DispId(200), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }

        [DispId(0xc9)]
        object PhysicalDevice_Choices { [DispId(0xc9), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }

        /// <summary>
        /// Type, Channel and PhysicalSlotCount come after every shared member, so adding a member
        /// before them would move their vtable slots and break early-bound calls.
        /// </summary>
        [DispId(300)]
        string Type { [DispId(300), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0x12d)]
        int Channel { [DispId(0x12d), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] get; }

        /// <summary>
        /// PhysicalSlotCount is get-only; late-bound callers reach it by id 302.
        /// </summary>
        [DispId(0x12e)]
        int PhysicalSlotCount { [DispId(0x12e), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] get; }
    }
}
