/*
 * Declares a dual COM interface through which managed code drives a folder object implemented
 * outside .NET, so no member here has a managed body and the runtime builds each call from these
 * declarations. A caller casts a runtime callable wrapper to this interface, which makes the
 * runtime query the object for the GUID below. It can then read or set properties, create children
 * with Add, reach them through the indexer, or call Beep and DoCalibration. Strings cross as BSTRs
 * and objects as IDispatch pointers or VARIANTs. No member uses PreserveSig, so a failing HRESULT
 * is thrown as an exception.
 */
using Microsoft.Win32;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace BRABETIX
{
    /// <summary>
    /// The GUID is the interface ID sent to QueryInterface, and a cast fails with
    /// InvalidCastException if the object does not answer to it. With no InterfaceType given the
    /// interface is dual and calls go through the vtable. Interop does not lay out inherited
    /// members, so declaration order here fixes slot order, and members must not be reordered,
    /// removed or inserted.
    /// </summary>
    [ComImport]
    [Guid("CB5F4EE1-FF7A-11D1-9737-006008657DC4")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FHidden)]
    public interface IFolderHardwareTree : IFolder
    {
        [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Beep();

        /// <summary>
        /// Getter and setter share DispId 2, as a COM property's get and put functions do. FHidden
        /// only hides them from type browsers and does not change how calls are made.
        /// </summary>
        [DispId(2)]
        string Name { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(2)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(2)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set; }

        [DispId(3)]
        int ID { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(3)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get; }

        /// <summary>
        /// sClass goes out as a BSTR, and the created child comes back as an IDispatch pointer. It
        /// reaches managed code as a plain object that callers cast or late-bind.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(100)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        object Add([In][MarshalAs(UnmanagedType.BStr)] string sClass);

        [DispId(101)]
        string Class { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(101)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get; }

        [DispId(102)]
        int SubNodes { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(102)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get; }

        [DispId(103)]
        int RefCount { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(103)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get; }

        [DispId(104)]
        int State { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(104)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get; }

        /// <summary>
        /// Returned as a VARIANT, so the managed value's type depends on what the object puts in it
        /// and has to be checked before use.
        /// </summary>
        [DispId(105)]
        object State_Choices { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(105)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get; }

        [DispId(106)]
        int Calibrateable { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(106)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get; }

        [DispId(107)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DoCalibration();

        /// <summary>
        /// DispId 0 makes this the default member, so late-bound clients can index the object
        /// directly. vIndex is marshalled as a VARIANT, so it can carry a number or a string.
        /// </summary>
        [DispId(0)]
        object this[[In][MarshalAs(UnmanagedType.Struct)] object vIndex]
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(108)]
        int TotalSubNodes { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(108)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get; }

        /// <summary>
        /// Read and written as an IDispatch pointer under the single DispId 200.
        /// </summary>
        [DispId(200)]
        object PhysicalDevice { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(200)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(200)]
            [param: In, MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set; }

        [DispId(201)]
        object PhysicalDevice_Choices { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(201)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get; }

        /// <summary>
        /// Serial and SWVersion occupy the last vtable slots and appear only in this folder
        /// interface.
        /// </summary>
        [DispId(400)]
        string Serial { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(400)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(400)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set; }

        [DispId(403)]
        int SWVersion { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(403)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get; }
    }
}
