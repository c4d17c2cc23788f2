/*
 * Exposes a second turret-actuator COM interface to .NET, with its own interface ID, so a native
 * object can be asked for either one separately. It repeats every member of IDrvZTurretActuator
 * with the same DispIds and order. It then appends members 401–406 for a version string, position
 * ranges and a step size. Because the shared members come first, both vtables agree up to
 * SlotCount, and the new members take the slots after it. All calls are InternalCall stubs routed
 * to the COM object, with BSTR, IDispatch and VARIANT marshalling as declared.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BRABETIX
{
    /// <summary>
    /// A Guid distinct from IDrvZTurretActuator means a cast to this type issues its own
    /// QueryInterface, which throws InvalidCastException if the native object does not implement
    /// this interface.
    /// </summary>
    [ComImport]
    [TypeLibType(4176)]
    [Guid("252BFB91-2DFE-11D3-A18C-00A024A6E246")]
    public interface IDrvZTurretActuator2 : IDrvV24Device
    {
        /// <summary>
        /// Base-interface members are redeclared because ComImport interfaces do not inherit vtable
        /// slots; the block down to SlotCount mirrors IDrvZTurretActuator member for member,
        /// DispIds included.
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

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(107)]
        void DoCalibration();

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

        /// <summary>
        /// The port is read and set as a COM object reference, not as a name or number.
        /// </summary>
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

        /// <summary>
        /// SlotCount is the last member shared with IDrvZTurretActuator; everything after it exists
        /// only on this interface.
        /// </summary>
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

        /// <summary>
        /// Read-only and, like DoCalibration, not marked with TypeLibFunc(64), so these two are the
        /// only members here not flagged hidden.
        /// </summary>
        [DispId(401)]
        string Version
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(401)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// PosDevMax and PosDevMin are integers, while PosMin, PosMax and StepSize are doubles;
        /// nothing in this declaration links the pairs or checks that a minimum stays below its
        /// maximum, so any such check is up to the native object.
        /// </summary>
        [DispId(402)]
        int PosDevMax
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [DispId(402)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [DispId(402)]
            [param: In]
            set;
        }

        [DispId(403)]
        int PosDevMin
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [DispId(403)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [DispId(403)]
            [param: In]
            set;
        }

        /// <summary>
        /// The setter passes the double straight through with no managed validation; if the native
        /// setter returns a failing HRESULT, it surfaces as a COMException.
        /// </summary>
        [DispId(404)]
        double PosMin
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [DispId(404)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [DispId(404)]
            [param: In]
            set;
        }

        [DispId(405)]
        double PosMax
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [DispId(405)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [DispId(405)]
            [param: In]
            set;
        }

        /// <summary>
        /// StepSize is a read-write double like PosMin and PosMax; no rounding or range check
        /// happens on the managed side.
        /// </summary>
        [DispId(406)]
        double StepSize
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [DispId(406)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [DispId(406)]
            [param: In]
            set;
        }
    }
}
