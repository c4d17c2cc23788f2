/*
 * Declares a COM interface that managed code uses to drive a native motor device object; none of
 * it is implemented in C#. An instance comes from casting a COM object to this type, which makes
 * the runtime query that object for the interface by its GUID. Each method or property access then
 * crosses into the COM object, with the runtime converting arguments and results: strings as BSTR,
 * object results as IDispatch pointers or VARIANTs, and int and double values by value. No state
 * is kept on the managed side, and the declaration itself imposes no order of calls.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BRABETIX
{
    /// <summary>
    /// ComImport with no InterfaceType attribute makes this a dual interface. Early-bound calls
    /// therefore use vtable slots in the order the members are declared here, so reordering,
    /// inserting or removing members would call the wrong native method. The Guid must equal the
    /// native interface ID, or the cast to this type fails.
    /// </summary>
    [ComImport]
    [Guid("2D9EDD92-E6FD-11D4-9AED-0050DA7699C5")]
    [TypeLibType(4176)]
    public interface IDrvMA4MotorV1 : IDrvMA4ControllerV1Device
    {
        /// <summary>
        /// InternalCall with MethodCodeType.Runtime tells the runtime to supply the body, which
        /// forwards the call to the COM object. The same pair appears on every accessor below. Beep
        /// takes and returns nothing, so nothing is marshalled.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1)]
        [TypeLibFunc(64)]
        void Beep();

        /// <summary>
        /// A string property with a getter and a setter under one dispatch ID: the getter returns a
        /// BSTR, which the runtime turns into a managed string, and the setter passes the value in
        /// as a BSTR.
        /// </summary>
        [DispId(2)]
        string Name
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2), TypeLibFunc(64)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(64), DispId(2)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(3)]
        int ID
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(64), DispId(3)]
            get;
        }

        /// <summary>
        /// The class string goes in as a BSTR, and the result comes back as an IDispatch pointer
        /// wrapped in a managed object. Callers must cast it to a concrete interface to use it
        /// early-bound, or reach it late-bound.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(100)]
        [TypeLibFunc(64)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);

        [DispId(101)]
        string Class
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(101), TypeLibFunc(64)]
            get;
        }

        [DispId(102)]
        int SubNodes
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(102), TypeLibFunc(64)]
            get;
        }

        [DispId(103)]
        int RefCount
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(64), DispId(103)]
            get;
        }

        [DispId(104)]
        int State
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(64), DispId(104)]
            get;
        }

        /// <summary>
        /// UnmanagedType.Struct on an object result means a VARIANT. The runtime converts it to
        /// whatever managed type matches the variant's contents, so callers must inspect the
        /// returned object's type before using it. The other _Choices getters return values the
        /// same way.
        /// </summary>
        [DispId(105)]
        object State_Choices
        {
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(105), TypeLibFunc(64)]
            get;
        }

        [DispId(106)]
        int Calibrateable
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(106), TypeLibFunc(64)]
            get;
        }

        /// <summary>
        /// A parameterless call that returns nothing, so a native failure can only reach the caller
        /// as an exception raised from its HRESULT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(107)]
        void DoCalibration();

        /// <summary>
        /// Dispatch ID 0 marks this as the default member of the dispatch interface. The index is
        /// passed as a VARIANT, so a number or a string can be given, and the runtime wraps it
        /// accordingly. The result is an IDispatch object, handled like the result of Add.
        /// </summary>
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex]
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0), TypeLibFunc(64)]
            get;
        }

        [DispId(108)]
        int TotalSubNodes
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(64), DispId(108)]
            get;
        }

        /// <summary>
        /// Both accessors marshal the value as an IDispatch pointer: the getter wraps the returned
        /// pointer in a managed object, and the setter requires an object the runtime can expose
        /// through IDispatch.
        /// </summary>
        [DispId(300)]
        object Controller
        {
            [TypeLibFunc(64)]
            [DispId(300)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
            [TypeLibFunc(64)]
            [DispId(300)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In, MarshalAs(UnmanagedType.IDispatch)]
            set;
        }

        [DispId(301)]
        object Controller_Choices
        {
            [TypeLibFunc(64)]
            [DispId(301)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        /// <summary>
        /// A plain int that crosses unchanged in both directions. The valid values are not enforced
        /// on the managed side, so any range check happens only in the COM object.
        /// </summary>
        [DispId(500)]
        int DeviceType
        {
            [TypeLibFunc(64)]
            [DispId(500)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [TypeLibFunc(64)]
            [DispId(500)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In]
            set;
        }

        [DispId(501)]
        object DeviceType_Choices
        {
            [TypeLibFunc(64)]
            [DispId(501)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        /// <summary>
        /// PositionMin and PositionMax are independent int properties with separate dispatch IDs.
        /// Nothing in this declaration keeps the minimum below the maximum, so setting them one
        /// after the other may pass through a state where it is not.
        /// </summary>
        [DispId(503)]
        int PositionMin
        {
            [TypeLibFunc(64)]
            [DispId(503)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [TypeLibFunc(64)]
            [DispId(503)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In]
            set;
        }

        [DispId(504)]
        int PositionMax
        {
            [TypeLibFunc(64)]
            [DispId(504)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [TypeLibFunc(64)]
            [DispId(504)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In]
            set;
        }

        [DispId(505)]
        string MotorState
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(505), TypeLibFunc(64)]
            get;
        }

        [DispId(507)]
        int CalPosDevMin
        {
            [DispId(507)]
            [TypeLibFunc(64)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [TypeLibFunc(64)]
            [DispId(507)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In]
            set;
        }

        [DispId(508)]
        int CalPosDevMax
        {
            [TypeLibFunc(64)]
            [DispId(508)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [TypeLibFunc(64), DispId(508)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In]
            set;
        }

        [DispId(509)]
        int NumberOfCalPoints
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(64), DispId(509)]
            get;
        }

        [DispId(510)]
        int PositionDevPhys
        {
            [TypeLibFunc(64)]
            [DispId(510)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [TypeLibFunc(64)]
            [DispId(510)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In]
            set;
        }

        /// <summary>
        /// Like Beep, this takes no arguments and returns nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(511)]
        [TypeLibFunc(64)]
        void RunHome();

        [DispId(512)]
        int PositionDevMinPhys
        {
            [DispId(512)]
            [TypeLibFunc(64)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }

        [DispId(513)]
        int PositionDevMaxPhys
        {
            [TypeLibFunc(64)]
            [DispId(513)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }

        [DispId(514)]
        int CurrentState
        {
            [TypeLibFunc(64)]
            [DispId(514)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }

        /// <summary>
        /// The enum is passed as its underlying integral value, so a value cast from an integer
        /// outside the enum's named members still reaches the COM object unchecked.
        /// </summary>
        [DispId(515)]
        EFunctionCode FunctionCode
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(64), DispId(515)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(64), DispId(515)]
            [param: In]
            set;
        }

        [DispId(516)]
        object FunctionCode_Choices
        {
            [TypeLibFunc(64)]
            [DispId(516)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        [DispId(517)]
        EFlashID FlashID
        {
            [DispId(517)]
            [TypeLibFunc(64)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(517)]
            [TypeLibFunc(64)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In]
            set;
        }

        [DispId(518)]
        object FlashID_Choices
        {
            [TypeLibFunc(64)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(518)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        /// <summary>
        /// The timeout value is a bare int. Its unit is reported separately as a read-only BSTR
        /// under the next dispatch ID, so callers should read that string rather than assume a
        /// unit.
        /// </summary>
        [DispId(519)]
        int MotorTimeOut
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(64), DispId(519)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(64), DispId(519)]
            [param: In]
            set;
        }

        [DispId(520)]
        string MotorTimeOut_Unit
        {
            [DispId(520)]
            [TypeLibFunc(64)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Doubles cross as 8-byte floating-point values with no conversion. Each of the three
        /// spectrum values is paired with a read-only unit string, in the same way as MotorTimeOut.
        /// </summary>
        [DispId(521)]
        double SpectrumPosMin
        {
            [TypeLibFunc(64)]
            [DispId(521)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [TypeLibFunc(64)]
            [DispId(521)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In]
            set;
        }

        [DispId(522)]
        string SpectrumPosMin_Unit
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(64), DispId(522)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(523)]
        double SpectrumPosMax
        {
            [DispId(523)]
            [TypeLibFunc(64)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [TypeLibFunc(64), DispId(523)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In]
            set;
        }

        [DispId(524)]
        string SpectrumPosMax_Unit
        {
            [TypeLibFunc(64)]
            [DispId(524)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(525)]
        double SpectrumPhysicalRange
        {
            [DispId(525)]
            [TypeLibFunc(64)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [TypeLibFunc(64), DispId(525)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In]
            set;
        }

        [DispId(526)]
        string SpectrumPhysicalRange_Unit
        {
            [TypeLibFunc(64)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(526)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// This is the last vtable slot of the interface. Any member added after it still gets a
        /// new slot at the end, and it must match the native interface's layout.
        /// </summary>
        [DispId(527)]
        int HysteresisCorrection
        {
            [TypeLibFunc(64)]
            [DispId(527)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [TypeLibFunc(64)]
            [DispId(527)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In]
            set;
        }
    }
}
