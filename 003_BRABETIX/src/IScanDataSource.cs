/*
 * Declares the managed view of a COM interface that derives from ILogicalDevice. Once a COM object
 * is cast to this type, the runtime routes each call either through the object's vtable in
 * declaration order or, by dispatch identifier, through IDispatch. The members cover a beep, a
 * settable name, a read-only id, Add by class string, counts, state, calibration, a default
 * indexer and a settable physical-device reference. Strings cross as BSTR, object results as
 * IDispatch pointers and the Choices values as VARIANTs.
 */
namespace BRABETIX
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// TypeLibType 4176 combines the dispatchable, dual and hidden type flags, so both early-bound
    /// and IDispatch callers can reach the interface. Because it is ComImport, the order of the
    /// members below fixes the vtable slots, so they cannot be reordered, inserted or removed
    /// without misrouting calls.
    /// </summary>
    [ComImport, TypeLibType(4176), Guid("2585BA22-64A6-11D1-94E6-00A02479E7D5")]
    public interface IScanDataSource : ILogicalDevice
    {
        /// <summary>
        /// TypeLibFunc 0x40 marks a member hidden. InternalCall means the runtime's COM call path
        /// supplies the body, not managed code.
        /// </summary>
        [DispId(1), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall)]
        void Beep();
        [DispId(2)]
        string Name
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(2), TypeLibFunc(0x40)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(2), TypeLibFunc(0x40)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [DispId(3)]
        int ID
        {
            [DispId(3), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40)]
            get;
        }
        /// <summary>
        /// The result arrives as an IDispatch pointer typed only as object, so the caller must cast
        /// it or call it late-bound.
        /// </summary>
        [DispId(100), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
        [DispId(0x65)]
        string Class
        {
            [DispId(0x65), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        [DispId(0x66)]
        int SubNodes
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x66), TypeLibFunc(0x40)]
            get;
        }
        [DispId(0x67)]
        int RefCount
        {
            [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40), DispId(0x67)]
            get;
        }
        [DispId(0x68)]
        int State
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68), TypeLibFunc(0x40)]
            get;
        }
        /// <summary>
        /// The getter returns a VARIANT converted to object, so its runtime type is whatever the
        /// native side puts in it and must be checked before use.
        /// </summary>
        [DispId(0x69)]
        object State_Choices
        {
            [DispId(0x69), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall)]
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
        /// DoCalibration is the one member here without the hidden function flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6b)]
        void DoCalibration();
        /// <summary>
        /// DispId 0 makes this indexer the default member. The index goes across as a VARIANT, so
        /// any boxed value can be passed, and the native side decides which types it accepts.
        /// </summary>
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex]
        {
            [DispId(0), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        [DispId(0x6c)]
        int TotalSubNodes
        {
            [DispId(0x6c), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40)]
            get;
        }
        /// <summary>
        /// The setter sends the value as an IDispatch pointer, so whatever is assigned must be a
        /// COM object that exposes IDispatch.
        /// </summary>
        [DispId(200)]
        object PhysicalDevice
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(200), TypeLibFunc(0x40)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(200), TypeLibFunc(0x40)]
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
    }
}
