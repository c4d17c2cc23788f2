/*
 * Declares the managed COM interop view of a camera-type device object, so .NET code can call it
 * through the runtime instead of through any managed implementation. Every member is marked
 * InternalCall with a Runtime code type, which forwards each call to the underlying COM object.
 * The members fall into two groups. The first is a shared device part: beep, name, ID, class,
 * child nodes, state, calibration and a default indexer. The second is camera settings, where each
 * int or double property is paired with a read-only _Choices property that returns a VARIANT.
 */
namespace BRABETIX {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

#pragma warning disable 1591

    /// <summary>
    /// The Guid must match an interface ID the COM object answers to, or casting the object to this
    /// type fails. ComImport interfaces map members to vtable slots in declaration order and do not
    /// take slots from a base interface, so the shared members are redeclared here and must keep
    /// this order.
    /// </summary>
    [ComImport, Guid("9E1AF9C1-088F-4CF1-80EB-C67DA232A87F"), TypeLibType(((short)4176))]
    public interface IDrvTWAINDigitalCamera : IPhysicalDevice {
        
        [DispId(1), TypeLibFunc(((short)0x40))]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Beep();
        
        /// <summary>
        /// The getter returns a BSTR copied into a .NET string. The setter passes the string in
        /// only, so nothing the object does to it flows back.
        /// </summary>
        [DispId(2)]
        string Name {
            [DispId(2), TypeLibFunc(((short)0x40))]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(2), TypeLibFunc(((short)0x40))]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            set;
        }
        
        [DispId(3)]
        int ID {
            [DispId(3), TypeLibFunc(((short)0x40))]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        /// <summary>
        /// Add passes the class name as a BSTR and hands back whatever IDispatch pointer the object
        /// returns, wrapped as object. Cast it to a known interface or use late binding to work
        /// with it.
        /// </summary>
        [DispId(100), TypeLibFunc(((short)0x40))]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
        
        [DispId(101)]
        string Class {
            [DispId(101), TypeLibFunc(((short)0x40))]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        [DispId(102)]
        int SubNodes {
            [DispId(102), TypeLibFunc(((short)0x40))]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        [DispId(103)]
        int RefCount {
            [DispId(103), TypeLibFunc(((short)0x40))]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        [DispId(104)]
        int State {
            [DispId(104), TypeLibFunc(((short)0x40))]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        /// <summary>
        /// Marshalled as a VARIANT, so its runtime type, such as an array or a scalar, is set by
        /// the COM object. Check the type before casting.
        /// </summary>
        [DispId(105)]
        object State_Choices {
            [DispId(105), TypeLibFunc(((short)0x40))]
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        [DispId(106)]
        int Calibrateable {
            [DispId(106), TypeLibFunc(((short)0x40))]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        [DispId(107)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void DoCalibration();
        
        /// <summary>
        /// DispId 0 makes this indexer the default member, so late-bound callers can reach it
        /// without naming it. vIndex goes out as a VARIANT, so an int or a string both compile;
        /// which kinds the object accepts is decided on the COM side.
        /// </summary>
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] {
            [DispId(0), TypeLibFunc(((short)0x40))]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }

        [DispId(108)]
        int TotalSubNodes {
            [DispId(108), TypeLibFunc(((short)0x40))]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        /// <summary>
        /// A plain int in both directions, with no range in the declaration. A rejected value shows
        /// up only as an exception from the setter, raised from the failing HRESULT.
        /// </summary>
        [DispId(300)]
        int CMountInterface {
            [DispId(300), TypeLibFunc(((short)0x40))]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(300), TypeLibFunc(((short)0x40))]
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            set;
        }
        
        [DispId(301)]
        object CMountInterface_Choices {
            [DispId(301), TypeLibFunc(((short)0x40))]
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        [DispId(302)]
        int CCD_SensorSize {
            [DispId(302), TypeLibFunc(((short)0x40))]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(302), TypeLibFunc(((short)0x40))]
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            set;
        }
        
        [DispId(303)]
        object CCD_SensorSize_Choices {
            [DispId(303), TypeLibFunc(((short)0x40))]
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        /// <summary>
        /// A double with no marshalling attribute, so it crosses by value with no conversion in
        /// either direction.
        /// </summary>
        [DispId(304)]
        double PixelSize {
            [DispId(304), TypeLibFunc(((short)0x40))]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(304), TypeLibFunc(((short)0x40))]
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            set;
        }
    }
#pragma warning restore 1591
}
