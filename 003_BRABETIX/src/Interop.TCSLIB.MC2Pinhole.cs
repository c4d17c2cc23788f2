/*
 * Declares the COM interface for a pinhole device object in an unmanaged component, derived from
 * IDrvMicroControllerDevice and identified by its own GUID. It uses the same dispatch ids and
 * signatures as the motor interface for the general members at 1–3 and 100–108 and for the
 * microcontroller pair at 300–301. From 400 up it has its own members: integer device limits,
 * double position limits, each paired with a unit string, and a device state string. The runtime
 * binds calls in declaration order for early binding and by dispatch id for late binding, so both
 * the order and the ids must match the COM type.
 */
namespace BRABETIX
{
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// A cast to this type queries the object for this GUID and throws InvalidCastException if it
    /// is not supported; as a dual interface its members map to vtable slots in declaration order,
    /// so the order must not change.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.GuidAttribute("90C20621-FAF9-11D1-9734-006008657DC4")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4176)))]
    public interface IDrvMC2Pinhole : IDrvMicroControllerDevice
    {

        /// <summary>
        /// Ids 1–3 and 100–108 match the motor interface, so late-bound code that calls by these
        /// ids works on either object, while early-bound code still needs the matching interface
        /// type.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        void Beep();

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
        
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        int ID
        {
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }

        /// <summary>
        /// The BSTR argument goes out as input only, and the IDispatch result comes back as an
        /// untyped object that the caller must cast.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(100)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object Add([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sClass);

        [System.Runtime.InteropServices.DispIdAttribute(101)]
        string Class
        {
            [System.Runtime.InteropServices.DispIdAttribute(101)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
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
        /// Returned as a VARIANT, so the caller must check the runtime type of the result before
        /// using it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(105)]
        object State_Choices
        {
            [System.Runtime.InteropServices.DispIdAttribute(105)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(106)]
        int Calibrateable
        {
            [System.Runtime.InteropServices.DispIdAttribute(106)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }

        [System.Runtime.InteropServices.DispIdAttribute(107)]
        void DoCalibration();

        /// <summary>
        /// Dispatch id 0 makes this the default member; the VARIANT index can carry an int or a
        /// string, and which ones are valid is decided on the object's side.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        object this[[System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object vIndex] {
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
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
        /// The setter takes any object that marshals as IDispatch; the list of options is read
        /// separately, as a VARIANT from id 301.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(300)]
        object MicroController
        {
            [System.Runtime.InteropServices.DispIdAttribute(300)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;

            [System.Runtime.InteropServices.DispIdAttribute(300)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            set;
        }

        [System.Runtime.InteropServices.DispIdAttribute(301)]
        object MicroController_Choices
        {
            [System.Runtime.InteropServices.DispIdAttribute(301)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }
        
        /// <summary>
        /// Ids 400 and 401 here name PositionDevMax and PositionDevMin, while on the motor
        /// interface the same numbers are DeviceType and its choices, so a late-bound call by
        /// number must know which interface the object implements.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(400)]
        int PositionDevMax
        {
            [System.Runtime.InteropServices.DispIdAttribute(400)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(401)]
        int PositionDevMin
        {
            [System.Runtime.InteropServices.DispIdAttribute(401)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        /// <summary>
        /// PositionMax is a double whose unit is read by a separate call at 403, so the value and
        /// its unit are fetched one after the other and paired by the caller.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(402)]
        double PositionMax
        {
            [System.Runtime.InteropServices.DispIdAttribute(402)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(403)]
        string PositionMax_Unit
        {
            [System.Runtime.InteropServices.DispIdAttribute(403)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Same pattern as the maximum: a double at 404 with its unit string at 405, both
        /// read-only.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(404)]
        double PositionMin
        {
            [System.Runtime.InteropServices.DispIdAttribute(404)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(405)]
        string PositionMin_Unit
        {
            [System.Runtime.InteropServices.DispIdAttribute(405)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Id 406 here is a read-only BSTR, while on the motor interface 406 is a read/write int,
        /// so the id numbers from 400 up mean different members on the two interfaces.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(406)]
        string DeviceState
        {
            [System.Runtime.InteropServices.DispIdAttribute(406)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
    }
}
