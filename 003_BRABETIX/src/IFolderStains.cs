/*
 * Declares a dual COM interface for a folder object implemented outside .NET, with each call
 * carried out by the runtime rather than by managed code. A cast to it queries the object for the
 * GUID below. The caller can then create children with Add, walk them through the indexer, read
 * counts, state and choice lists, or call Beep and DoCalibration. Strings travel as BSTRs and
 * objects as IDispatch pointers or VARIANTs, and HRESULT failures are thrown as exceptions.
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
    /// A cast issues QueryInterface for this GUID. Calls bind through the vtable in the order the
    /// members are declared, and interop does not lay out inherited members, so this list must keep
    /// the object's exact slot order.
    /// </summary>
    [ComImport]
    [Guid("7E410721-4193-11D2-A135-00104B5785F5")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FHidden)]
    public interface IFolderStains : IFolder
    {
        [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Beep();

        /// <summary>
        /// The shared DispId 2 pairs get and put into one COM property.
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
        /// The class name goes out as a BSTR, and the new child returns as an IDispatch pointer
        /// typed as object.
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

        /// <summary>
        /// Attributes on an accessor may be listed in any order, so placing MethodImpl first here
        /// does not change the call.
        /// </summary>
        [DispId(103)]
        int RefCount { [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(103)]
            get; }

        [DispId(104)]
        int State { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(104)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get; }

        [DispId(105)]
        object State_Choices { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(105)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get; }

        [DispId(106)]
        int Calibrateable { [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(106)]
            get; }

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(107)]
        void DoCalibration();

        /// <summary>
        /// DispId 0 marks the default member, and vIndex is passed as a VARIANT that can carry a
        /// number or a string.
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
        int TotalSubNodes { [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(108)]
            get; }

        [DispId(200)]
        object PhysicalDevice { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(200)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            // Combining DispId and MethodImpl in one attribute list is equivalent to listing them
            // separately.
            [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(200), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.IDispatch)]
            set; }

        /// <summary>
        /// This is the last slot in this interface, and the VARIANT it returns needs a type check
        /// before use.
        /// </summary>
        [DispId(201)]
        object PhysicalDevice_Choices { [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(201)]
            get; }
    }
}
