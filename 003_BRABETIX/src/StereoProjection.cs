/*
 * Declares a COM dual interface that holds all of its configuration in read-write properties with
 * DispIds 300 to 310 and exposes one action, Do, at 400. Separation also uses 400 for its Do,
 * which does not collide because DISPIDs are resolved per dispatch interface. The properties mix
 * int, double, bool and the EITCOMProjectionTyp enum, all passed by value, and only Source_Image
 * crosses as a BSTR. Nothing in the declaration ties property writes to a later Do call or
 * requires them in any order.
 */
namespace BRABETIX {
    
    
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | System.Runtime.InteropServices.TypeLibTypeFlags.FDual)]
    [System.Runtime.InteropServices.GuidAttribute("57855721-0BD7-11D4-91E7-00104B5785F5")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface StereoProjection {
        
        /// <summary>
        /// Readable and writable as a BSTR under the single DispId 300, with the getter's return
        /// and the setter's input both marshaled as BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(300)]
        string Source_Image {
            [System.Runtime.InteropServices.DispIdAttribute(300)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(300)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// An int whose range the declaration does not limit, so accepting or rejecting a value is
        /// left to the COM object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(301)]
        int ProjectionThreshold {
            [System.Runtime.InteropServices.DispIdAttribute(301)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(301)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Marshals as VARIANT_BOOL by default, like every bool property in this interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(302)]
        bool doReScaleToMaximum {
            [System.Runtime.InteropServices.DispIdAttribute(302)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(302)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// FHidden sits on both accessors, so type-library browsers hide the property while code
        /// can still get and set it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(303)]
        bool doSmartFiltering {
            [System.Runtime.InteropServices.DispIdAttribute(303)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(303)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(304)]
        bool InvertVolume {
            [System.Runtime.InteropServices.DispIdAttribute(304)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(304)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// StereoOn, StereoEyeAngle and StereoProjectionChannel are independent properties; the
        /// declaration does not stop a caller from setting the angle or channel while StereoOn is
        /// false.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(305)]
        bool StereoOn {
            [System.Runtime.InteropServices.DispIdAttribute(305)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(305)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(306)]
        double StereoEyeAngle {
            [System.Runtime.InteropServices.DispIdAttribute(306)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(306)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Typed as int rather than EChannel, the type Spectrophotometer uses for channels, so no
        /// enum restricts the values passed here.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(307)]
        int StereoProjectionChannel {
            [System.Runtime.InteropServices.DispIdAttribute(307)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(307)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Typed by the EITCOMProjectionTyp enum, but C# callers can still cast any int into it;
        /// the enum only names the expected values.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(308)]
        BRABETIX.EITCOMProjectionTyp Projection_Option {
            [System.Runtime.InteropServices.DispIdAttribute(308)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(308)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// A double with no declared limits, read and written under DispId 309.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(309)]
        double TransparentFactor {
            [System.Runtime.InteropServices.DispIdAttribute(309)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(309)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }

        /// <summary>
        /// Hidden like doSmartFiltering. It is declared after TransparentFactor, and declaration
        /// order sets the vtable slots, so it must stay here even though its DispId also continues
        /// the sequence.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(310)]
        bool doAntiAliasFiltering {
            [System.Runtime.InteropServices.DispIdAttribute(310)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(310)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Has no arguments and no result, so it reports nothing through its signature, and a
        /// failure shows only as an exception from a failing HRESULT.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(400)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Do();
    }
}
