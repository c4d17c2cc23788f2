/*
 * Declares the COM interface through which .NET code drives an existing delay-line device object.
 * The runtime supplies no implementation: each call goes to the underlying COM object, either by
 * vtable slot or, for late-bound callers, by dispatch ID. Members cover node bookkeeping (name,
 * class, child nodes, reference count, state), controller binding, calibration, and delay-time and
 * trigger-threshold settings. Several of these settings are paired with a read-only unit string or
 * a VARIANT of choices. Strings cross as BSTRs and objects as IDispatch or VARIANT, as the
 * MarshalAs attributes say.
 */
using System;
using System.Runtime.InteropServices;

namespace BRABETIX
{
    /// <summary>
    /// The GUID must equal the interface ID the COM object answers to in QueryInterface. With no
    /// InterfaceType attribute the interface is treated as dual, so the declaration order below
    /// fixes the vtable slots. Inserting or reordering members breaks early-bound calls even when
    /// the DispIds stay the same.
    /// </summary>
    [Guid("0724FFF7-067C-4849-8782-9115C551A76A")]
    [ComImport]
    [TypeLibType(4176)]
    public interface IDrvMA4DelayLineV1 : IDrvMA4ControllerV1Device
    {
        /// <summary>
        /// Each DispId is the number late-bound callers use through IDispatch. The getter and
        /// setter repeat their property's number so both resolve to the same member.
        /// </summary>
        [DispId(1)]
        [TypeLibFunc(64)]
        void Beep();

        [DispId(2)]
        string Name
        {
            [DispId(2)]
            [TypeLibFunc(64)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(2)]
            [TypeLibFunc(64)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(3)]
        int ID
        {
            [DispId(3)]
            [TypeLibFunc(64)]
            get;
        }

        /// <summary>
        /// Takes a class name as a BSTR and returns an IDispatch pointer typed as object, so
        /// callers must cast the result to the interface they expect.
        /// </summary>
        [DispId(100)]
        [TypeLibFunc(64)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In][MarshalAs(UnmanagedType.BStr)] string sClass);

        [DispId(101)]
        string Class
        {
            [DispId(101)]
            [TypeLibFunc(64)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(102)]
        int SubNodes
        {
            [DispId(102)]
            [TypeLibFunc(64)]
            get;
        }

        [DispId(103)]
        int RefCount
        {
            [DispId(103)]
            [TypeLibFunc(64)]
            get;
        }

        [DispId(104)]
        int State
        {
            [DispId(104)]
            [TypeLibFunc(64)]
            get;
        }

        /// <summary>
        /// The _Choices properties come back as VARIANTs (UnmanagedType.Struct), so the caller
        /// receives whatever the variant holds, boxed in object. Check its runtime type before
        /// using it.
        /// </summary>
        [DispId(105)]
        object State_Choices
        {
            [DispId(105)]
            [TypeLibFunc(64)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        [DispId(106)]
        int Calibrateable
        {
            [DispId(106)]
            [TypeLibFunc(64)]
            get;
        }

        [DispId(107)]
        void DoCalibration();

        /// <summary>
        /// DispId 0 makes this indexer the default member, so late-bound clients can index the
        /// object directly. The index goes in as a VARIANT, so its type is up to what the COM
        /// object accepts, and the element comes back as IDispatch.
        /// </summary>
        [DispId(0)]
        object this[[In][MarshalAs(UnmanagedType.Struct)] object vIndex]
        {
            [DispId(0)]
            [TypeLibFunc(64)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(108)]
        int TotalSubNodes
        {
            [DispId(108)]
            [TypeLibFunc(64)]
            get;
        }

        /// <summary>
        /// The setter marshals its value in only, as an IDispatch pointer, so the assigned object
        /// must be one that can be exposed through IDispatch.
        /// </summary>
        [DispId(300)]
        object Controller
        {
            [DispId(300)]
            [TypeLibFunc(64)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
            [DispId(300)]
            [TypeLibFunc(64)]
            [param: In]
            [param: MarshalAs(UnmanagedType.IDispatch)]
            set;
        }

        [DispId(301)]
        object Controller_Choices
        {
            [DispId(301)]
            [TypeLibFunc(64)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        /// <summary>
        /// Delay-time values are plain ints. Their unit is not fixed here but read from the
        /// matching _Unit string, so any conversion must consult that string rather than assume a
        /// scale.
        /// </summary>
        [DispId(500)]
        int DelayTimeMin
        {
            [DispId(500)]
            [TypeLibFunc(64)]
            get;
            [DispId(500)]
            [TypeLibFunc(64)]
            [param: In]
            set;
        }

        [DispId(501)]
        string DelayTimeMin_Unit
        {
            [DispId(501)]
            [TypeLibFunc(64)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(502)]
        int DelayTimeMax
        {
            [DispId(502)]
            [TypeLibFunc(64)]
            get;
            [DispId(502)]
            [TypeLibFunc(64)]
            [param: In]
            set;
        }

        [DispId(503)]
        string DelayTimeMax_Unit
        {
            [DispId(503)]
            [TypeLibFunc(64)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(504)]
        int DelayTime
        {
            [DispId(504)]
            [TypeLibFunc(64)]
            get;
            [DispId(504)]
            [TypeLibFunc(64)]
            [param: In]
            set;
        }

        [DispId(505)]
        string DelayTime_Unit
        {
            [DispId(505)]
            [TypeLibFunc(64)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(506)]
        int TriggerThresholdMin
        {
            [DispId(506)]
            [TypeLibFunc(64)]
            get;
            [DispId(506)]
            [TypeLibFunc(64)]
            [param: In]
            set;
        }

        [DispId(507)]
        int TriggerThresholdMax
        {
            [DispId(507)]
            [TypeLibFunc(64)]
            get;
            [DispId(507)]
            [TypeLibFunc(64)]
            [param: In]
            set;
        }

        [DispId(508)]
        int TriggerThreshold
        {
            [DispId(508)]
            [TypeLibFunc(64)]
            get;
            [DispId(508)]
            [TypeLibFunc(64)]
            [param: In]
            set;
        }

        /// <summary>
        /// EFlashID travels as its underlying integer, so the enum's member values must match the
        /// numbers the COM object uses.
        /// </summary>
        [DispId(509)]
        EFlashID FlashID
        {
            [DispId(509)]
            [TypeLibFunc(64)]
            get;
            [DispId(509)]
            [TypeLibFunc(64)]
            [param: In]
            set;
        }

        [DispId(510)]
        object FlashID_Choices
        {
            [DispId(510)]
            [TypeLibFunc(64)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        [DispId(511)]
        int AOMDeviceID
        {
            [DispId(511)]
            [TypeLibFunc(64)]
            get;
            [DispId(511)]
            [TypeLibFunc(64)]
            [param: In]
            set;
        }

        /// <summary>
        /// DelayTimeDefault is writable like the other delay settings and has its own _Unit string
        /// at DispId 513, which closes the 500-513 block of delay-line members.
        /// </summary>
        [DispId(512)]
        int DelayTimeDefault
        {
            [DispId(512)]
            [TypeLibFunc(64)]
            get;
            [DispId(512)]
            [TypeLibFunc(64)]
            [param: In]
            set;
        }

        [DispId(513)]
        string DelayTimeDefault_Unit
        {
            [DispId(513)]
            [TypeLibFunc(64)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }
}
