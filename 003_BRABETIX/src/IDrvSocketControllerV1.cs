/*
 * Declares a COM interface to a device node, imported from an existing COM server rather than
 * implemented in .NET. Beyond the shared node members, it exposes a host name, port, protocol,
 * transfer timeout, log-file settings and a second host name. Every call goes through a
 * runtime-generated stub (InternalCall): strings cross as BSTR, object-typed values as VARIANT,
 * and returned subobjects as IDispatch. DispIds 0 to 108 form a common node block that recurs
 * unchanged in the other interfaces here, and DispIds 300 to 312 are specific to this node. No
 * InterfaceType attribute is given, so the interface is dual and its declaration order fixes the
 * early-bound vtable slots.
 */
namespace BRABETIX
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Guid must equal the IID the server answers in QueryInterface. If it does not, casting a
    /// COM object to this interface throws InvalidCastException.
    /// </summary>
    [ComImport, Guid("6d3db01c-f744-472c-bb36-b29b5c327012"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IDrvSocketControllerV1 : IPhysicalDevice
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void Beep();

        /// <summary>
        /// Name is read-write and marshaled as a BSTR in both directions. The [In] on the setter
        /// makes the argument one-way.
        /// </summary>
        [DispId(2)]
        string Name { [DispId(2), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(2), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(3)]
        int ID { [DispId(3), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// Add sends the sClass string as a BSTR and hands back a subobject as a late-bound
        /// IDispatch, typed object. Casting that result to one of these interfaces performs a
        /// QueryInterface on it.
        /// </summary>
        [DispId(100), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);

        [DispId(101)]
        string Class { [DispId(101), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(102)]
        int SubNodes { [DispId(102), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(103)]
        int RefCount { [DispId(103), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(104)]
        int State { [DispId(104), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }

        /// <summary>
        /// State_Choices is marshaled as a VARIANT (UnmanagedType.Struct), so its .NET runtime type
        /// depends on what the server stores. Readers should test the type before using it.
        /// </summary>
        [DispId(105)]
        object State_Choices { [DispId(105), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }

        [DispId(106)]
        int Calibrateable { [DispId(106), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// DoCalibration is the one member without the FHidden flag, so type-library browsers list
        /// it. Its DispId 107 must stay fixed for late-bound callers.
        /// </summary>
        [DispId(107), MethodImpl(MethodImplOptions.InternalCall)]
        void DoCalibration();

        /// <summary>
        /// DispId 0 makes this indexer the default member, so late-bound clients can index the
        /// object directly. vIndex travels as a VARIANT and the item returns as IDispatch.
        /// </summary>
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [DispId(0), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        [DispId(108)]
        int TotalSubNodes { [DispId(108), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// Members specific to this node begin at DispId 300, leaving 1 to 108 for the shared
        /// block. HostName is a read-write BSTR.
        /// </summary>
        [DispId(300)]
        string HostName { [DispId(300), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(300), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(301)]
        int PortNum { [DispId(301), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; [DispId(301), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        [DispId(302)]
        int Protocol { [DispId(302), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(302), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        [DispId(303)]
        object Protocol_Choices { [DispId(303), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }

        /// <summary>
        /// TransferTimeout is a plain settable int, and the interface declares no range for it.
        /// </summary>
        [DispId(304)]
        int TransferTimeout { [DispId(304), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; [DispId(304), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        /// <summary>
        /// This read-only string is the only other member sharing the TransferTimeout prefix. It
        /// has no setter.
        /// </summary>
        [DispId(305)]
        string TransferTimeout_Unit { [DispId(305), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(306)]
        string LogFilePathRelative { [DispId(306), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(306), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(307)]
        string LogFileName { [DispId(307), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(307), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// Logging is a settable int, paired by name with Logging_Choices, a VARIANT like
        /// State_Choices.
        /// </summary>
        [DispId(308)]
        int Logging { [DispId(308), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(308), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] [param: In] set; }

        [DispId(309)]
        object Logging_Choices { [DispId(309), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }

        /// <summary>
        /// LogFileLimit is a settable int. Its companion LogFileLimit_Unit below is a read-only
        /// BSTR.
        /// </summary>
        [DispId(310)]
        int LogFileLimit { [DispId(310), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(310), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        [DispId(311)]
        string LogFileLimit_Unit { [DispId(311), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// ImgHostName takes the last slot. New members appended after it leave every earlier
        /// vtable slot in place, whereas inserting above it shifts them.
        /// </summary>
        [DispId(312)]
        string ImgHostName { [DispId(312), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(312), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
    }
}
