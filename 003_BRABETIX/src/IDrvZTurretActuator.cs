/*
 * Exposes a native COM turret-actuator object to .NET as a dual interface whose members have no
 * managed bodies. Each call goes through the runtime's interop layer to the COM object. Strings
 * are marshalled as BSTR, object results as IDispatch pointers, and Struct-marked objects as
 * VARIANTs. DispIds 1–3 identify the node, 100–108 cover child nodes, state and calibration,
 * 300–303 the port and timeout, and 400 the slot count. Late-bound callers go by these DispIds and
 * early-bound callers by declaration order, so neither may change.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BRABETIX
{
    /// <summary>
    /// The Guid is the interface ID that QueryInterface is asked for when a COM object is cast to
    /// this type; TypeLibType 4176 sets the hidden, dual and dispatchable flags.
    /// </summary>
    [ComImport]
    [TypeLibType(4176)]
    [Guid("0E65A5E1-0871-11D3-A17C-00A024A6E246")]
    public interface IDrvZTurretActuator : IDrvV24Device
    {
        /// <summary>
        /// ComImport interfaces in .NET do not inherit vtable slots from IDrvV24Device, so every
        /// member is redeclared here in native order; inserting, removing or reordering one shifts
        /// the slots of all that follow.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(64)]
        [DispId(1)]
        void Beep();

        [DispId(2)]
        string Name
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [DispId(2)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [DispId(2)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(3)]
        int ID
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [DispId(3)]
            get;
        }

        /// <summary>
        /// Because PreserveSig is not set, a failing HRESULT from the native side surfaces as a
        /// COMException; the created child comes back as an untyped IDispatch object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(64)]
        [DispId(100)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In] [MarshalAs(UnmanagedType.BStr)] string sClass);

        [DispId(101)]
        string Class
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [DispId(101)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(102)]
        int SubNodes
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [DispId(102)]
            get;
        }

        [DispId(103)]
        int RefCount
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [DispId(103)]
            get;
        }

        [DispId(104)]
        int State
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [DispId(104)]
            get;
        }

        [DispId(105)]
        object State_Choices
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [DispId(105)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        [DispId(106)]
        int Calibrateable
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [DispId(106)]
            get;
        }

        /// <summary>
        /// This is the only member here without TypeLibFunc(64), so it is the only one not flagged
        /// hidden.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(107)]
        void DoCalibration();

        /// <summary>
        /// DispId 0 is the default member, so late-bound callers can index the object itself; the
        /// index travels as a VARIANT, leaving its type for the native lookup to interpret.
        /// </summary>
        [DispId(0)]
        object this[[In] [MarshalAs(UnmanagedType.Struct)] object vIndex]
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(108)]
        int TotalSubNodes
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [DispId(108)]
            get;
        }

        [DispId(300)]
        object ComPort
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [DispId(300)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [DispId(300)]
            [param: In]
            [param: MarshalAs(UnmanagedType.IDispatch)]
            set;
        }

        [DispId(301)]
        object ComPort_Choices
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [DispId(301)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        /// <summary>
        /// The integer carries no unit in this declaration; TimeOut_Unit reports the unit as a
        /// string and is read-only.
        /// </summary>
        [DispId(302)]
        int Timeout
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [DispId(302)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [DispId(302)]
            [param: In]
            set;
        }

        [DispId(303)]
        string TimeOut_Unit
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [DispId(303)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(400)]
        int SlotCount
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [DispId(400)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [DispId(400)]
            [param: In]
            set;
        }
    }
}
