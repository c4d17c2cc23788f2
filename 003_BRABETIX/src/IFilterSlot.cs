/*
 * Describes a COM object to managed code through one dual interface, whose calls the runtime
 * forwards to the unmanaged server by vtable position or by DispId. It repeats the member order
 * and ids used by the device interfaces, then adds two SlotEntry members at DispIds 300 and 301
 * (0x12d).
 */
namespace BRABETIX
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// With no InterfaceType attribute the interface is dual, so declaration order below is the
    /// vtable order after the IDispatch methods. Inserting or moving a member shifts every later
    /// slot.
    /// </summary>
    [ComImport, TypeLibType((short) 0x1050), Guid("919F4F94-76EF-11D1-94EB-00A02479E7D5")]
    public interface IFilterSlot : ISlot
    {
        [TypeLibFunc((short) 0x40), DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        void Beep();

        /// <summary>
        /// Name, PhysicalDevice and SlotEntry are the only members here with setters, and Name
        /// marshals as BSTR both ways.
        /// </summary>
        [DispId(2)]
        string Name { [DispId(2), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(2), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(3)]
        int ID { [TypeLibFunc((short) 0x40), DispId(3), MethodImpl(MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// Add passes its argument as a BSTR and returns an IDispatch pointer, so the caller
        /// receives a late-bound object and must cast it to use a typed interface.
        /// </summary>
        [TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(100)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);

        [DispId(0x65)]
        string Class { [TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(0x65)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0x66)]
        int SubNodes { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x66), TypeLibFunc((short) 0x40)] get; }

        [DispId(0x67)]
        int RefCount { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x67), TypeLibFunc((short) 0x40)] get; }

        [DispId(0x68)]
        int State { [DispId(0x68), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(0x69)]
        object State_Choices { [TypeLibFunc((short) 0x40), DispId(0x69), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }

        [DispId(0x6a)]
        int Calibrateable { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(0x6a)] get; }

        /// <summary>
        /// DoCalibration is the one member here without the TypeLibFunc 0x40 flag that every other
        /// member carries.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6b)]
        void DoCalibration();

        /// <summary>
        /// The indexer holds DispId 0, the default member for late binding, and takes its index as
        /// a VARIANT.
        /// </summary>
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [TypeLibFunc((short) 0x40), DispId(0), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        [DispId(0x6c)]
        int TotalSubNodes { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6c), TypeLibFunc((short) 0x40)] get; }

        [DispId(200)]
        object PhysicalDevice { [DispId(200), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(200)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }

        [DispId(0xc9)]
        object PhysicalDevice_Choices { [TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(0xc9)] [return: MarshalAs(UnmanagedType.Struct)] get; }

        /// <summary>
        /// Here the Choices member takes the lower id, 300, and precedes its property in the
        /// vtable, unlike the PhysicalDevice pair, where the property comes first at 200.
        /// </summary>
        [DispId(300)]
        object SlotEntry_Choices { [TypeLibFunc((short) 0x40), DispId(300), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }

        /// <summary>
        /// SlotEntry's setter sends an IDispatch pointer; assigning null sends a null pointer to
        /// the server.
        /// </summary>
        [DispId(0x12d)]
        object SlotEntry { [TypeLibFunc((short) 0x40), DispId(0x12d), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [TypeLibFunc((short) 0x40), DispId(0x12d), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }
    }
}
