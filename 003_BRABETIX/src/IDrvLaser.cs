/*
 * Declares the COM interface for a native laser object. As with the stage controller interface, it
 * is imported by GUID and every member forwards to the native implementation. Beep through
 * TotalSubNodes repeat the generic device block with the same dispatch ids. LaserName, at dispatch
 * id 300, is the only laser-specific member.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BRABETIX
{
    /// <summary>
    /// A wrapped native object can be cast to this interface only if it answers QueryInterface for
    /// this GUID.
    /// </summary>
    [ComImport]
    [Guid("65CBBC61-D7C6-11D3-819F-00105AF36AA1")]
    [TypeLibType((short)4176)]
    public interface IDrvLaser : IPhysicalDevice
    {
        /// <summary>
        /// Attribute order on a member has no effect. What must match the native interface is the
        /// order of the members themselves, since that order sets the vtable slots.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        [TypeLibFunc((short)64)]
        void Beep();
        [DispId(2)]
        string Name
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(2)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(2)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [DispId(3)]
        int ID
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(3)]
            get;
        }
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(100)]
        [TypeLibFunc((short)64)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In] [MarshalAs(UnmanagedType.BStr)] string sClass);
        [DispId(101)]
        string Class
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(101)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        [DispId(102)]
        int SubNodes
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(102)]
            get;
        }
        [DispId(103)]
        int RefCount
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(103)]
            get;
        }
        [DispId(104)]
        int State
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(104)]
            get;
        }
        [DispId(105)]
        object State_Choices
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(105)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        [DispId(106)]
        int Calibrateable
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(106)]
            get;
        }
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(107)]
        void DoCalibration();
        /// <summary>
        /// Dispatch id 0 makes the indexer the default member. It takes a VARIANT index and returns
        /// an IDispatch object.
        /// </summary>
        [DispId(0)]
        object this[[In] [MarshalAs(UnmanagedType.Struct)] object vIndex]
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        [DispId(108)]
        int TotalSubNodes
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(108)]
            get;
        }
        /// <summary>
        /// LaserName is a read-write BSTR property declared last, so it takes the final slot. New
        /// members belong after it so that earlier slots stay in place.
        /// </summary>
        [DispId(300)]
        string LaserName
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(300)]
            [TypeLibFunc((short)64)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(300)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }
}
