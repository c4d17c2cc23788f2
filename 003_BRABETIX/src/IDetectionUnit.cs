/*
 * Declares the COM interface for a logical device that extends the member set shared with
 * IDataSource and IDelayLine. It adds a channel string and a pair of floating-point video-offset
 * limits, each limit paired with a unit string. The runtime provides every body and marshals each
 * call to the unmanaged object, turning a failing HRESULT into an exception. Dispatch ids 300 to
 * 304 hold the added members, so late-bound clients address them apart from the shared 0 to 201
 * range.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BRABETIX
{
    /// <summary>
    /// Declaration order fixes the vtable slots for early-bound calls, so new members belong at the
    /// end. The Guid is the IID requested when a COM object is cast to this type.
    /// </summary>
    [ComImport]
    [Guid("8B47B782-AECA-11D1-94FA-00A02479E7D5")]
    [TypeLibType(4176)]
    public interface IDetectionUnit : ILogicalDevice
    {
        [DispId(0)]
        object this[[In][MarshalAs(UnmanagedType.Struct)] object vIndex] { [return: MarshalAs(UnmanagedType.IDispatch)][MethodImpl(MethodImplOptions.InternalCall)][DispId(0)][TypeLibFunc(64)] get; }

        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(64)]
        [DispId(1)]
        void Beep();

        [DispId(2)]
        string Name { [return: MarshalAs(UnmanagedType.BStr)][TypeLibFunc(64)][DispId(2)][MethodImpl(MethodImplOptions.InternalCall)] get; [param: In][param: MarshalAs(UnmanagedType.BStr)] [TypeLibFunc(64)][DispId(2)][MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(3)]
        int ID { [DispId(3)][TypeLibFunc(64)][MethodImpl(MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// Add sends its argument as a BSTR and returns an IDispatch reference as object. The
        /// returned object can be cast to a ComImport interface the COM object supports, or used
        /// through late binding.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(64)]
        [DispId(100)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In][MarshalAs(UnmanagedType.BStr)] string sClass);

        [DispId(101)]
        string Class { [DispId(101)][TypeLibFunc(64)][return: MarshalAs(UnmanagedType.BStr)][MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(102)]
        int SubNodes { [MethodImpl(MethodImplOptions.InternalCall)][DispId(102)][TypeLibFunc(64)] get; }

        [DispId(103)]
        int RefCount { [MethodImpl(MethodImplOptions.InternalCall)][TypeLibFunc(64)][DispId(103)] get; }

        [DispId(104)]
        int State { [TypeLibFunc(64)][DispId(104)][MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(105)]
        object State_Choices { [TypeLibFunc(64)][return: MarshalAs(UnmanagedType.Struct)][MethodImpl(MethodImplOptions.InternalCall)][DispId(105)] get; }

        [DispId(106)]
        int Calibrateable { [TypeLibFunc(64)][DispId(106)][MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(107)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DoCalibration();

        [DispId(108)]
        int TotalSubNodes { [TypeLibFunc(64)][MethodImpl(MethodImplOptions.InternalCall)][DispId(108)] get; }

        [DispId(200)]
        object PhysicalDevice { [return: MarshalAs(UnmanagedType.IDispatch)][TypeLibFunc(64)][MethodImpl(MethodImplOptions.InternalCall)][DispId(200)] get; [param: In][DispId(200)][TypeLibFunc(64)][param: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(201)]
        object PhysicalDevice_Choices { [TypeLibFunc(64)][MethodImpl(MethodImplOptions.InternalCall)][DispId(201)][return: MarshalAs(UnmanagedType.Struct)] get; }

        /// <summary>
        /// Channel is read-only and comes back as a BSTR converted to a managed string.
        /// </summary>
        [DispId(300)]
        string Channel { [DispId(300)][TypeLibFunc(64)][MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// VideoOffsetMin and VideoOffsetMax are doubles with a getter and a setter, unlike the int
        /// delay limits in IDelayLine. Their meaning depends on the unit returned by the matching
        /// _Unit property.
        /// </summary>
        [DispId(301)]
        double VideoOffsetMin { [MethodImpl(MethodImplOptions.InternalCall)][TypeLibFunc(64)][DispId(301)] get; [TypeLibFunc(64)][DispId(301)][MethodImpl(MethodImplOptions.InternalCall)][param: In] set; }

        [DispId(302)]
        string VideoOffsetMin_Unit { [DispId(302)][TypeLibFunc(64)][MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(303)]
        double VideoOffsetMax { [TypeLibFunc(64)][MethodImpl(MethodImplOptions.InternalCall)][DispId(303)] get; [param: In][DispId(303)][TypeLibFunc(64)][MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(304)]
        string VideoOffsetMax_Unit { [return: MarshalAs(UnmanagedType.BStr)][TypeLibFunc(64)][DispId(304)][MethodImpl(MethodImplOptions.InternalCall)] get; }
    }
}
