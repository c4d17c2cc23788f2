/*
 * Declares a COM dual interface, extending IModel, for a three-coordinate device. Positions always
 * travel as three doubles in x, y, z order: into the device through input parameters, and back out
 * through out or ref parameters. The members with DispIds 300 to 313 form a flat control surface.
 * The getters at 350 and 351 hand out further COM interfaces, through which callers reach Axis and
 * Joystick objects. In a ComImport interface the declaration order fixes the vtable slots.
 * Inserting or reordering members therefore breaks early-bound calls even if every DispId stays
 * the same.
 */
namespace BRABETIX {
    
    
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | System.Runtime.InteropServices.TypeLibTypeFlags.FDual)]
    [System.Runtime.InteropServices.GuidAttribute("33BA6313-FE07-11D2-BBDB-00104B43E7C1")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface Stage : BRABETIX.IModel {
        
        /// <summary>
        /// FHidden hides this method from type-library browsers, but it can still be called, and
        /// all three coordinates are input only.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(300)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        void Move([System.Runtime.InteropServices.In()] System.Double xPos, [System.Runtime.InteropServices.In()] System.Double yPos, [System.Runtime.InteropServices.In()] System.Double ZPos);
        
        /// <summary>
        /// Reads the current coordinates into out doubles, so uninitialised locals are fine, unlike
        /// the ref-based getters that follow.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(301)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetPosXYZ(out System.Double xPos, out System.Double yPos, out System.Double ZPos);
        
        /// <summary>
        /// The arguments are ref, so C# requires them to be assigned before the call and the server
        /// may both read and overwrite them. This hidden method and GetMinPosXYZ have visible
        /// methods with the same parameter shape, GetPosMaxXYZ and GetPosMinXYZ, under separate
        /// DispIds.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(302)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        void GetMaxPosXYZ(ref System.Double xMaxPos, ref System.Double yMaxPos, ref System.Double zMaxPos);
        
        [System.Runtime.InteropServices.DispIdAttribute(303)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        void GetMinPosXYZ(ref System.Double xMinPos, ref System.Double yMinPos, ref System.Double zMinPos);
        
        /// <summary>
        /// Takes the target as three input doubles in the same x, y, z order that GetPosXYZ
        /// returns.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(304)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetPosXYZ([System.Runtime.InteropServices.In()] System.Double xPos, [System.Runtime.InteropServices.In()] System.Double yPos, [System.Runtime.InteropServices.In()] System.Double ZPos);
        
        /// <summary>
        /// Uses the same argument order as SetPosXYZ. Nothing in this declaration bounds the three
        /// values.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(305)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetPosRelXYZ([System.Runtime.InteropServices.In()] System.Double xPosRel, [System.Runtime.InteropServices.In()] System.Double yPosRel, [System.Runtime.InteropServices.In()] System.Double zPosRel);
        
        [System.Runtime.InteropServices.DispIdAttribute(306)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetPosMinXYZ(ref System.Double xMinPos, ref System.Double yMinPos, ref System.Double zMinPos);
        
        [System.Runtime.InteropServices.DispIdAttribute(307)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetPosMaxXYZ(ref System.Double xMaxPos, ref System.Double yMaxPos, ref System.Double zMaxPos);
        
        /// <summary>
        /// By default a bool in a COM interface marshals as VARIANT_BOOL, so no MarshalAs attribute
        /// is needed for true and false to cross correctly.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(308)]
        bool AutoWait {
            [System.Runtime.InteropServices.DispIdAttribute(308)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(308)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// A plain int for both get and put under one DispId; the declaration states no unit for
        /// it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(309)]
        int Timeout {
            [System.Runtime.InteropServices.DispIdAttribute(309)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(309)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Only a getter is declared, so assigning MaxAxes from C# does not compile.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(310)]
        int MaxAxes {
            [System.Runtime.InteropServices.DispIdAttribute(310)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Returns a bool as the method result and an EAxisType through out for one Index. A
        /// failing HRESULT still surfaces as an exception rather than as false.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(311)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool GetAxisStateAndType([System.Runtime.InteropServices.In()] int Index, out BRABETIX.EAxisType eAxis);
        
        [System.Runtime.InteropServices.DispIdAttribute(312)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetZeroPosAllAxes();
        
        [System.Runtime.InteropServices.DispIdAttribute(313)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetSpeedAllAxes([System.Runtime.InteropServices.In()] System.Double Speed);
        
        /// <summary>
        /// Marshaled as UnmanagedType.Interface, so each read yields a runtime-callable wrapper for
        /// whatever Axis object the server returns.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(350)]
        BRABETIX.Axis Axis {
            [System.Runtime.InteropServices.DispIdAttribute(350)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Follows the same interface-returning pattern as Axis, under DispId 351.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(351)]
        BRABETIX.Joystick Joystick {
            [System.Runtime.InteropServices.DispIdAttribute(351)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
    }
}
