/*
 * Declares the COM dispatch interface for a wavelength-selection device object from the unmanaged
 * server, which the runtime calls either through its vtable in declaration order or by DispId. Its
 * members through DeviceType repeat those of IDrvBELVIZOFluorescenceModule one for one, with the
 * same DispIds. The block from DispId 400 adds a version string, a delay with a separate unit
 * string, settable wavelength bounds, three double coefficients, a voltage limit, and a selectable
 * type with its choices.
 */
namespace BRABETIX {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// The Guid is the IID sent in QueryInterface when a COM object is cast to this interface, so
    /// it must match what the server exposes. It differs from the fluorescence module's Guid even
    /// though most members are shared.
    /// </summary>
    [ComImport]
    [TypeLibType(4176)]
    [Guid("602A7A38-9569-4184-81E3-DEC7B1DBE9DF")]
    public interface IDrvBELVIZOLambdaSel : IDrvBELVIZODevice {
        /// <summary>
        /// Bodiless members run through the runtime's COM call path, and their order sets the
        /// vtable layout. New members therefore belong at the end rather than between existing
        /// ones.
        /// </summary>
        [TypeLibFunc(64)]
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Beep();
        
        /// <summary>
        /// Name and Microscope are the only shared properties that can be written. Name crosses as
        /// a BSTR in both directions.
        /// </summary>
        [DispId(2)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(2)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(2)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        
        [DispId(3)]
        int ID { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(3)] get; }
        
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
        
        [DispId(105)]
        object State_Choices { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(105)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        
        [DispId(106)]
        int Calibrateable { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(106)] get; }
        
        [DispId(107)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DoCalibration();
        
        /// <summary>
        /// Indexing with any value the marshaler can place in a VARIANT, such as an int or a
        /// string, reaches DispId 0 on the server. If the server returns a failing HRESULT, the
        /// runtime raises it as a managed exception.
        /// </summary>
        [DispId(0)]
        object this[[In] [MarshalAs(UnmanagedType.Struct)] object vIndex] { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(0)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        
        [DispId(108)]
        int TotalSubNodes { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(108)] get; }
        
        [DispId(300)]
        object Microscope { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(300)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(300)] [param: In] [param: MarshalAs(UnmanagedType.IDispatch)] set; }
        
        [DispId(301)]
        object Microscope_Choices { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(301)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        
        [DispId(302)]
        string DeviceType { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(302)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        
        /// <summary>
        /// Version is read-only and arrives as a BSTR that the marshaler converts to a managed
        /// string.
        /// </summary>
        [DispId(400)]
        string Version { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(400)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        
        /// <summary>
        /// DelayTime1 is a plain int whose unit this interface does not fix. The unit is read as
        /// text from DelayTime1_Unit, so code that converts the value must check that string rather
        /// than assume a scale.
        /// </summary>
        [DispId(401)]
        int DelayTime1 { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(401)] get; [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(401)] [param: In] set; }
        
        [DispId(402)]
        string DelayTime1_Unit { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(402)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        
        /// <summary>
        /// WavelengthMin and WavelengthMax are each set by a separate COM call. Nothing here
        /// enforces Min ≤ Max, so any such check rests with the server or the caller.
        /// </summary>
        [DispId(403)]
        int WavelengthMin { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(403)] get; [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(403)] [param: In] set; }
        
        [DispId(404)]
        int WavelengthMax { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(404)] get; [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(404)] [param: In] set; }
        
        /// <summary>
        /// The three calibration coefficients are doubles, and each setter is its own COM call.
        /// While they are written one after another, the server holds a mix of old and new
        /// coefficients between calls.
        /// </summary>
        [DispId(405)]
        double Cal_Coeff_A0 { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(405)] get; [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(405)] [param: In] set; }
        
        [DispId(406)]
        double Cal_Coeff_A1 { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(406)] get; [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(406)] [param: In] set; }
        
        [DispId(407)]
        double Cal_Coeff_A2 { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(407)] get; [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(407)] [param: In] set; }
        
        /// <summary>
        /// MaxVoltageOutput is a settable double, unlike the int bounds above, so fractional limits
        /// pass through unchanged.
        /// </summary>
        [DispId(408)]
        double MaxVoltageOutput { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(408)] get; [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(408)] [param: In] set; }
        
        /// <summary>
        /// MonoType is a writable int, unlike State, which is read-only. It is paired with
        /// MonoType_Choices, a VARIANT whose contents are decided by the server.
        /// </summary>
        [DispId(409)]
        int MonoType { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(409)] get; [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(409)] [param: In] set; }
        
        [DispId(410)]
        object MonoType_Choices { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(64)] [DispId(410)] [return: MarshalAs(UnmanagedType.Struct)] get; }
    }
}
