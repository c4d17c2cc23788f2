/*
 * Declares a COM dual interface, extending IModel, that addresses nodes by integer id. GetNode
 * returns a node's type, name, UI access, parent id and child ids, and ChangeNodes sends a whole
 * batch of change records in one call.
 */
namespace BRABETIX {
    
    
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | System.Runtime.InteropServices.TypeLibTypeFlags.FDual)]
    [System.Runtime.InteropServices.GuidAttribute("92390EAA-AB02-44D1-9B04-EC276E7502E5")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface ServerNodes : BRABETIX.IModel {
        
        /// <summary>
        /// All five results come back through out parameters. ChildIDs arrives as a SAFEARRAY
        /// wrapped in System.Array, so callers cast its elements rather than expect a typed array.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(400)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetNode([System.Runtime.InteropServices.In()] int NodeID, out int TypeID, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string Name, out BRABETIX.EServerNodeUIAccess eUIAccess, out int ParentID, out System.Array ChildIDs);
        
        /// <summary>
        /// Value is marshaled as a VARIANT (UnmanagedType.Struct on object), so callers must test
        /// its runtime type before using it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(401)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void RegisterNode([System.Runtime.InteropServices.In()] int NodeID, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] out object Value);
        
        /// <summary>
        /// This ChildIDs must hold UDT_SERVERNODE_CHANGE records, because it is marshaled as a
        /// SAFEARRAY of VT_RECORD. Passing it by ref lets the server hand back a replaced array.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(402)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ChangeNodes([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.SafeArray, SafeArraySubType=System.Runtime.InteropServices.VarEnum.VT_RECORD, SafeArrayUserDefinedSubType=typeof(BRABETIX.UDT_SERVERNODE_CHANGE))] ref System.Array ChildIDs);
        
        [System.Runtime.InteropServices.DispIdAttribute(403)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Unsinn([System.Runtime.InteropServices.In()] BRABETIX.UDT_ALL_ENUMS Gedoens);
    }
}
