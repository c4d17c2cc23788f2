/*
 * Declares the COM interface for a logical device that adds integer delay-time limits and their
 * unit strings. It also carries the members that IDataSource and IDetectionUnit declare under the
 * same dispatch ids. Every body is supplied by the runtime's COM interop, so each call is
 * forwarded to the unmanaged object. Strings travel as BSTRs, and objects travel as IDispatch or
 * VARIANT.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BRABETIX
{
    /// <summary>
    /// The Guid is the IID queried on a cast. Slot positions follow declaration order, so the
    /// delay-time members must stay after PhysicalDevice_Choices.
    /// </summary>
    [ComImport]
    [Guid("58320D3F-69FB-43F2-B667-682B7439CDE1")]
    [TypeLibType(4176)]
    public interface IDelayLine : ILogicalDevice
    {
        /// <summary>
        /// The indexer is read-only and marshals its index as a VARIANT. It returns whatever
        /// dispatch object the device yields, wrapped as object.
        /// </summary>
        [DispId(0)]
        object this[[In][MarshalAs(UnmanagedType.Struct)] object vIndex] { [return: MarshalAs(UnmanagedType.IDispatch)][DispId(0)][TypeLibFunc(64)][MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(1)]
        [TypeLibFunc(64)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Beep();

        [DispId(2)]
        string Name { [DispId(2)][TypeLibFunc(64)][MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; [DispId(2)][TypeLibFunc(64)][param: In][param: MarshalAs(UnmanagedType.BStr)][MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(3)]
        int ID { [DispId(3)][TypeLibFunc(64)][MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(100)]
        [TypeLibFunc(64)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In][MarshalAs(UnmanagedType.BStr)] string sClass);

        [DispId(101)]
        string Class { [DispId(101)][TypeLibFunc(64)][MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(102)]
        int SubNodes { [TypeLibFunc(64)][DispId(102)][MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(103)]
        int RefCount { [DispId(103)][TypeLibFunc(64)][MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(104)]
        int State { [DispId(104)][TypeLibFunc(64)][MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(105)]
        object State_Choices { [TypeLibFunc(64)][DispId(105)][return: MarshalAs(UnmanagedType.Struct)][MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(106)]
        int Calibrateable { [DispId(106)][TypeLibFunc(64)][MethodImpl(MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// DoCalibration takes and returns nothing, so a failing HRESULT from the object surfaces
        /// as a managed exception.
        /// </summary>
        [DispId(107)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DoCalibration();

        [DispId(108)]
        int TotalSubNodes { [MethodImpl(MethodImplOptions.InternalCall)][DispId(108)][TypeLibFunc(64)] get; }

        [DispId(200)]
        object PhysicalDevice { [TypeLibFunc(64)][DispId(200)][return: MarshalAs(UnmanagedType.IDispatch)][MethodImpl(MethodImplOptions.InternalCall)] get; [param: In][param: MarshalAs(UnmanagedType.IDispatch)] [TypeLibFunc(64)][DispId(200)][MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(201)]
        object PhysicalDevice_Choices { [TypeLibFunc(64)][MethodImpl(MethodImplOptions.InternalCall)][DispId(201)][return: MarshalAs(UnmanagedType.Struct)] get; }

        /// <summary>
        /// DelayTimeMin and DelayTimeMax are 32-bit ints with setters and no MarshalAs, so they
        /// pass by value without conversion. Their units come from the read-only _Unit strings,
        /// which a caller must read to interpret the numbers.
        /// </summary>
        [DispId(300)]
        int DelayTimeMin { [TypeLibFunc(64)][MethodImpl(MethodImplOptions.InternalCall)][DispId(300)] get; [param: In][MethodImpl(MethodImplOptions.InternalCall)][DispId(300)][TypeLibFunc(64)] set; }

        [DispId(301)]
        int DelayTimeMax { [DispId(301)][MethodImpl(MethodImplOptions.InternalCall)][TypeLibFunc(64)] get; [TypeLibFunc(64)][DispId(301)][param: In][MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(302)]
        string DelayTimeMin_Unit { [TypeLibFunc(64)][MethodImpl(MethodImplOptions.InternalCall)][DispId(302)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(303)]
        string DelayTimeMax_Unit { [DispId(303)][TypeLibFunc(64)][return: MarshalAs(UnmanagedType.BStr)][MethodImpl(MethodImplOptions.InternalCall)] get; }
    }
}
