/*
 * Declares a COM dual interface, extending IModel, that writes and reads a Left and Right pair of
 * doubles for each EChannel value and assigns a stain name to a channel. Each call is forwarded
 * through COM, and a failing HRESULT becomes an exception.
 */
namespace BRABETIX {
    
    
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | System.Runtime.InteropServices.TypeLibTypeFlags.FDual)]
    [System.Runtime.InteropServices.GuidAttribute("33BA6311-FE07-11D2-BBDB-00104B43E7C1")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface Spectrophotometer : BRABETIX.IModel {
        
        [System.Runtime.InteropServices.DispIdAttribute(200)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetRange(BRABETIX.EChannel Channel, System.Double Left, System.Double Right);
        
        /// <summary>
        /// Returns the two bounds for one channel through out parameters, so callers need not
        /// initialise them first.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(201)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetRange([System.Runtime.InteropServices.In()] BRABETIX.EChannel Channel, out System.Double Left, out System.Double Right);
        
        /// <summary>
        /// The stain name is an input-only BSTR, converted from the managed string on each call.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(202)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetStain([System.Runtime.InteropServices.In()] BRABETIX.EChannel EChannel, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string StainName);
    }
}
