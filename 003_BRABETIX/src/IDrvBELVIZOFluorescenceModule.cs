/*
 * Declares the COM dispatch interface through which .NET code drives a fluorescence-module device
 * object created by an unmanaged COM server. The runtime turns each call on this interface into a
 * COM call. It uses the declared member order for vtable calls and the DispId values for
 * late-bound IDispatch calls. The members through DeviceType match those in IDrvBELVIZOLambdaSel
 * one for one, and the block from DispId 400 is specific to this device. Strings cross as BSTRs,
 * and object values cross as VARIANTs or IDispatch pointers.
 */
namespace BRABETIX {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// ComImport with this Guid means no .NET class implements the interface. Casting a COM object
    /// to it sends a QueryInterface for this IID, and the cast throws InvalidCastException if the
    /// object does not support it.
    /// </summary>
    [ComImport]
    [TypeLibType(4176)]
    [Guid("C1F4BAD4-09A5-42E2-9C91-B0CA34A33A02")]
    public interface IDrvBELVIZOFluorescenceModule : IDrvBELVIZODevice {
        /// <summary>
        /// Members have no body because InternalCall hands them to the runtime's COM call path. The
        /// order of declarations fixes each member's vtable slot, so the members must not be
        /// rearranged or sorted by DispId.
        /// </summary>
        [TypeLibFunc(64)]
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Beep();
        
        [DispId(2)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(2)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(2)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        
        [DispId(3)]
        int ID { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(3)] get; }
        
        /// <summary>
        /// Add sends the class string as a BSTR and returns whatever IDispatch object the server
        /// produces, typed only as object. Callers must cast the result or call it late-bound.
        /// </summary>
        [TypeLibFunc(64)]
        [DispId(100)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        object Add([In] [MarshalAs(UnmanagedType.BStr)] string sClass);
        
        [DispId(101)]
        string Class { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(101)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        
        [DispId(102)]
        int SubNodes { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(102)] get; }
        
        [DispId(103)]
        int RefCount { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(103)] get; }
        
        [DispId(104)]
        int State { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(104)] get; }
        
        /// <summary>
        /// Properties typed object with UnmanagedType.Struct are VARIANTs, so the managed type of
        /// the value depends on what the server puts in the VARIANT. Each _Choices property sits
        /// beside the int property with the same stem.
        /// </summary>
        [DispId(105)]
        object State_Choices { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(105)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        
        [DispId(106)]
        int Calibrateable { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(106)] get; }
        
        [DispId(107)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DoCalibration();
        
        /// <summary>
        /// DispId 0 makes this indexer the default member, so late-bound callers that index the
        /// object directly reach it. vIndex is passed as a VARIANT, and the result comes back as an
        /// IDispatch object.
        /// </summary>
        [DispId(0)]
        object this[[In] [MarshalAs(UnmanagedType.Struct)] object vIndex] { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(0)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        
        [DispId(108)]
        int TotalSubNodes { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(108)] get; }
        
        /// <summary>
        /// Microscope is read and written as an IDispatch pointer, so the value assigned must be an
        /// object the marshaler can expose as IDispatch.
        /// </summary>
        [DispId(300)]
        object Microscope { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(300)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(300)] [param: In] [param: MarshalAs(UnmanagedType.IDispatch)] set; }
        
        [DispId(301)]
        object Microscope_Choices { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(301)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        
        [DispId(302)]
        string DeviceType { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(302)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        
        [DispId(400)]
        int ControlMode { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(400)] get; }
        
        [DispId(401)]
        object ControlMode_Choices { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(401)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        
        [DispId(402)]
        int SlotCount { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(402)] get; [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(402)] [param: In] set; }
        
        /// <summary>
        /// ScanCube (DispId 405) is declared ahead of ShutterControlMode (403 and 404). Slot order
        /// comes from this listing, so reordering these to put the DispIds in sequence would send
        /// vtable calls to the wrong methods.
        /// </summary>
        [DispId(405)]
        int ScanCube { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(405)] get; [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(405)] [param: In] set; }
        
        [DispId(406)]
        object ScanCube_Choices { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(406)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        
        [DispId(403)]
        int ShutterControlMode { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(403)] get; }
        
        [DispId(404)]
        object ShutterControlMode_Choices { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(404)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        
        [DispId(407)]
        int IsSimulated { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(407)] get; }
        
        [DispId(408)]
        object IsSimulated_Choices { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(408)] [return: MarshalAs(UnmanagedType.Struct)] get; }
    }
}
