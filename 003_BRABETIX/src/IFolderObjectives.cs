/*
 * Declares a dual COM interface for a folder object whose work happens outside .NET, with the
 * runtime turning each member call into a COM call. A caller casts a wrapper to it by the GUID
 * below, then creates children with Add, reaches them by index, reads counts and state, and can
 * call DoCalibration or set PhysicalDevice. Values cross as BSTR strings, IDispatch objects or
 * VARIANTs. A failed HRESULT surfaces as an exception.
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
    /// The cast to this interface asks the object for this GUID. Because calls bind through the
    /// vtable in declaration order and inherited members are not laid out by interop, every slot
    /// must be listed here in the object's order.
    /// </summary>
    [ComImport]
    [Guid("FD9D4C61-DF54-11D1-972E-006008657DC4")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FHidden)]
    public interface IFolderObjectives : IFolder
    {
        [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Beep();

        /// <summary>
        /// Both accessors use DispId 2, which is how a COM property pairs its get and put. The BSTR
        /// marshalling converts between .NET strings and COM strings in each direction.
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
        /// The string argument goes out as a BSTR, and the new child comes back as IDispatch, typed
        /// as object for managed callers.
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
        /// The VARIANT result can hold any COM value type, so callers inspect it before casting.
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
        /// DispId 0 marks the default member for late-bound callers. The index travels as a
        /// VARIANT, so either numeric or string keys can be passed through.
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
        /// The setter takes an IDispatch pointer under the same DispId as the getter.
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

        /// <summary>
        /// This is the final slot of this interface. Anything appended here has to match a slot the
        /// object actually exposes after it.
        /// </summary>
        [DispId(201)]
        object PhysicalDevice_Choices { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(201)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get; }
    }
}
