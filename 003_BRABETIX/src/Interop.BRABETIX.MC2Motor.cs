/*
 * Declares the COM interface through which managed code reaches a motor device object in an
 * unmanaged component. The runtime matches it to the COM type by its GUID and forwards each member
 * to that object, by vtable slot when early-bound and by dispatch id when late-bound. The dispatch
 * ids fall into ranges: general members at 1–3 and 100–108, which the pinhole interface declares
 * with the same ids and signatures; a microcontroller reference and its choices at 300–301; and
 * members named for the motor from 400 to 408. Values cross the boundary as BSTR strings, 32-bit
 * integers, IDispatch references or VARIANTs, as each MarshalAs states.
 */
namespace BRABETIX
{
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// ComImport means there is no managed implementation: casting a runtime-callable wrapper to
    /// this type makes the runtime query the object for the GUID below, and a failed query surfaces
    /// as InvalidCastException. With no InterfaceType attribute the interface is treated as dual,
    /// so early-bound calls go through vtable slots in declaration order, and adding, removing or
    /// reordering members shifts every slot after the change.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.GuidAttribute("C10F2E61-56C4-11D2-A13D-00104B5785F5")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4176)))]
    public interface IDrvMC2Motor : IDrvMC1Motor
    {
        /// <summary>
        /// No PreserveSig is set, so a failure HRESULT from any member here is thrown as a
        /// COMException, even from a void method like this one.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        void Beep();
        
        /// <summary>
        /// Getter and setter share dispatch id 2 as the property get and put of one member, and the
        /// string is marshalled as a BSTR in both directions.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        string Name
        {
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Read-only: with no setter, assigning ID does not compile, and the COM long arrives as a
        /// 32-bit int.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        int ID
        {
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }

        /// <summary>
        /// The argument goes out as a BSTR, and the IDispatch result arrives as a plain object
        /// wrapper that the caller must cast to a concrete interface before early-bound use; a null
        /// pointer from the object arrives as null.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(100)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object Add([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string sClass);

        [System.Runtime.InteropServices.DispIdAttribute(101)]
        string Class
        {
            [System.Runtime.InteropServices.DispIdAttribute(101)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        [System.Runtime.InteropServices.DispIdAttribute(102)]
        int SubNodes
        {
            [System.Runtime.InteropServices.DispIdAttribute(102)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(103)]
        int RefCount
        {
            [System.Runtime.InteropServices.DispIdAttribute(103)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(104)]
        int State
        {
            [System.Runtime.InteropServices.DispIdAttribute(104)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        /// <summary>
        /// UnmanagedType.Struct on an object return means a VARIANT, so the managed type of the
        /// result depends on what the object puts in it; a SAFEARRAY, for example, arrives as a
        /// managed array.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(105)]
        object State_Choices
        {
            [System.Runtime.InteropServices.DispIdAttribute(105)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(106)]
        int Calibrateable
        {
            [System.Runtime.InteropServices.DispIdAttribute(106)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }

        /// <summary>
        /// Unlike its neighbours this method carries only a dispatch id and no TypeLibFunc flags;
        /// nothing in the interface ties it to Calibrateable, so whether to read that value first
        /// is up to the caller.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(107)]
        void DoCalibration();
        
        /// <summary>
        /// Dispatch id 0 makes this indexer the object's default member, so late-bound callers that
        /// use the object's default value reach it; the index goes out as a VARIANT, so an int or a
        /// string both marshal, and which ones the object accepts is decided on its side.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        object this[[System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object vIndex] {
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(108)]
        int TotalSubNodes
        {
            [System.Runtime.InteropServices.DispIdAttribute(108)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        /// <summary>
        /// The setter marshals the assigned object as IDispatch, so the value must be a COM object
        /// or a COM-visible managed object; the getter returns such a reference as a plain object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(300)]
        object MicroController
        {
            [System.Runtime.InteropServices.DispIdAttribute(300)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;

            [System.Runtime.InteropServices.DispIdAttribute(300)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            set;
        }

        [System.Runtime.InteropServices.DispIdAttribute(301)]
        object MicroController_Choices
        {
            [System.Runtime.InteropServices.DispIdAttribute(301)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }
        
        /// <summary>
        /// Read and write share dispatch id 400; the int goes across unchanged as a 32-bit value,
        /// and the related choices come back as a VARIANT at 401.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(400)]
        int DeviceType
        {
            [System.Runtime.InteropServices.DispIdAttribute(400)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
            
            [System.Runtime.InteropServices.DispIdAttribute(400)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(401)]
        object DeviceType_Choices
        {
            [System.Runtime.InteropServices.DispIdAttribute(401)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }

        [System.Runtime.InteropServices.DispIdAttribute(402)]
        int DeviceNumber
        {
            [System.Runtime.InteropServices.DispIdAttribute(402)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }

        /// <summary>
        /// PositionMin and PositionMax are separate read-only ints, so reading a range takes two
        /// calls and the two values are fetched independently of each other.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(403)]
        int PositionMin
        {
            [System.Runtime.InteropServices.DispIdAttribute(403)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(404)]
        int PositionMax
        {
            [System.Runtime.InteropServices.DispIdAttribute(404)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        /// <summary>
        /// Returned as a BSTR with no setter.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(405)]
        string MotorState
        {
            [System.Runtime.InteropServices.DispIdAttribute(405)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// The three UVLensOffsetPos values, at ids 406 to 408, are independent read/write ints;
        /// the interface has no member that sets them together, so writing all three takes three
        /// separate calls.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(406)]
        int UVLensOffsetPos0
        {
            [System.Runtime.InteropServices.DispIdAttribute(406)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
            
            [System.Runtime.InteropServices.DispIdAttribute(406)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(407)]
        int UVLensOffsetPos1
        {
            [System.Runtime.InteropServices.DispIdAttribute(407)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
            
            [System.Runtime.InteropServices.DispIdAttribute(407)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(408)]
        int UVLensOffsetPos2
        {
            [System.Runtime.InteropServices.DispIdAttribute(408)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
            
            [System.Runtime.InteropServices.DispIdAttribute(408)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
    }
}
