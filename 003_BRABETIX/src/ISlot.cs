/*
 * Declares a COM interface that inherits ILogicalDevice and carries the same device members and
 * dispatch identifiers as the other two device interfaces, plus a SlotEntry pair in the 300 range.
 * SlotEntry is a readable and settable IDispatch reference and SlotEntry_Choices is a read-only
 * VARIANT, much like the PhysicalDevice and PhysicalDevice_Choices pair at 200 and 201.
 * Early-bound calls use the vtable in declaration order, while late-bound calls go by these
 * identifiers.
 */
namespace BRABETIX
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The GUID is the interface identifier requested when a COM object is cast to ISlot.
    /// TypeLibType 4176 marks the interface dispatchable, dual and hidden.
    /// </summary>
    [ComImport, TypeLibType(4176), Guid("449E08F1-76FE-11D1-94EB-00A02479E7D5")]
    public interface ISlot : ILogicalDevice
    {
        /// <summary>
        /// TypeLibFunc 0x40 hides the member in type-library browsers. InternalCall leaves the body
        /// to the runtime's COM dispatch.
        /// </summary>
        [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        void Beep();
        [DispId(2)]
        string Name
        {
            [DispId(2), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(2), TypeLibFunc(0x40)]
            [param: MarshalAs(UnmanagedType.BStr), In]
            set;
        }
        [DispId(3)]
        int ID
        {
            [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40), DispId(3)]
            get;
        }
        /// <summary>
        /// Add yields an IDispatch pointer typed as object, which the caller must cast or call
        /// late-bound.
        /// </summary>
        [DispId(100), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
        [DispId(0x65)]
        string Class
        {
            [TypeLibFunc(0x40), DispId(0x65), MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        [DispId(0x66)]
        int SubNodes
        {
            [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(0x66)]
            get;
        }
        [DispId(0x67)]
        int RefCount
        {
            [DispId(0x67), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40)]
            get;
        }
        [DispId(0x68)]
        int State
        {
            [DispId(0x68), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40)]
            get;
        }
        /// <summary>
        /// The getter returns a VARIANT converted to object, so its runtime type depends on the
        /// native side.
        /// </summary>
        [DispId(0x69)]
        object State_Choices
        {
            [DispId(0x69), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        [DispId(0x6a)]
        int Calibrateable
        {
            [DispId(0x6a), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        /// <summary>
        /// DoCalibration alone lacks the hidden flag. Its neighbour Calibrateable is a plain int
        /// getter, and the interface does not link the two.
        /// </summary>
        [DispId(0x6b), MethodImpl(MethodImplOptions.InternalCall)]
        void DoCalibration();
        /// <summary>
        /// DispId 0 is the default member. The index is marshalled as a VARIANT, so any boxed value
        /// crosses and the native side decides what it accepts.
        /// </summary>
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex]
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0), TypeLibFunc(0x40)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        [DispId(0x6c)]
        int TotalSubNodes
        {
            [TypeLibFunc(0x40), DispId(0x6c), MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        [DispId(200)]
        object PhysicalDevice
        {
            [DispId(200), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
            [DispId(200), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.IDispatch)]
            set;
        }
        [DispId(0xc9)]
        object PhysicalDevice_Choices
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0xc9), TypeLibFunc(0x40)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        /// <summary>
        /// SlotEntry_Choices (300) is declared before SlotEntry (0x12d, which is 301), the reverse
        /// of the PhysicalDevice pair. Because vtable slots follow declaration order, swapping the
        /// two declarations would send early-bound calls to the wrong native method.
        /// </summary>
        [DispId(300)]
        object SlotEntry_Choices
        {
            [DispId(300), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        /// <summary>
        /// Both accessors marshal the value as an IDispatch pointer, so an assigned object must be
        /// a COM object that supports IDispatch.
        /// </summary>
        [DispId(0x12d)]
        object SlotEntry
        {
            [DispId(0x12d), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
            [DispId(0x12d), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall)]
            [param: MarshalAs(UnmanagedType.IDispatch), In]
            set;
        }
    }
}
