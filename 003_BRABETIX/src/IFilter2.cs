/*
 * Declares a COM dual interface through which managed code calls an unmanaged object. The runtime
 * supplies every call stub, so no member here has a managed body. Calls reach the server in one of
 * two ways: by vtable slot, in declaration order, or through IDispatch, by DispId. Both the order
 * and the ids must therefore match the server's type library.
 */
namespace BRABETIX
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Guid is the interface id the runtime asks the object for, and a cast to IFilter2 fails
    /// if the object does not answer to it. The CLR does not place base interface members into this
    /// interface's vtable, so every slot this interface needs is declared below.
    /// </summary>
    [ComImport, Guid("24341DF1-AC8E-11D2-A159-00104B5785F5"), TypeLibType((short) 0x1050)]
    public interface IFilter2 : ILogicalDevice
    {
        /// <summary>
        /// DispIds follow the numbering shared by all four device interfaces: 1 to 3 for the first
        /// members, 100 to 108 (0x64 to 0x6c) for the next block, and 200 to 201 for the physical
        /// device pair.
        /// </summary>
        [DispId(1), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)]
        void Beep();

        /// <summary>
        /// Strings cross as BSTR in both directions, and Name is one of only two members here with
        /// a setter.
        /// </summary>
        [DispId(2)]
        string Name { [DispId(2), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(2), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(3)]
        int ID { [TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(3)] get; }

        /// <summary>
        /// The class name goes over as a BSTR, and the result comes back as an IDispatch pointer
        /// surfaced as object. It needs a cast before early-bound use.
        /// </summary>
        [DispId(100), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);

        [DispId(0x65)]
        string Class { [TypeLibFunc((short) 0x40), DispId(0x65), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0x66)]
        int SubNodes { [TypeLibFunc((short) 0x40), DispId(0x66), MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(0x67)]
        int RefCount { [DispId(0x67), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(0x68)]
        int State { [DispId(0x68), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(0x69)]
        object State_Choices { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x69), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.Struct)] get; }

        [DispId(0x6a)]
        int Calibrateable { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6a), TypeLibFunc((short) 0x40)] get; }

        [DispId(0x6b), MethodImpl(MethodImplOptions.InternalCall)]
        void DoCalibration();

        /// <summary>
        /// DispId 0 makes this indexer the default member, so late-bound callers writing obj(i)
        /// reach it. The index travels as a VARIANT.
        /// </summary>
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [DispId(0), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        [DispId(0x6c)]
        int TotalSubNodes { [DispId(0x6c), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] get; }

        [DispId(200)]
        object PhysicalDevice { [TypeLibFunc((short) 0x40), DispId(200), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [TypeLibFunc((short) 0x40), DispId(200), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }

        /// <summary>
        /// Choices values come back as a VARIANT (UnmanagedType.Struct) seen as a plain object, so
        /// callers must test its runtime type.
        /// </summary>
        [DispId(0xc9)]
        object PhysicalDevice_Choices { [TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(0xc9)] [return: MarshalAs(UnmanagedType.Struct)] get; }
    }
}
