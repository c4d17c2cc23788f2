/*
 * Declares the managed COM interop view of a device object with serial-line settings and file
 * logging, so .NET code can call it through the runtime. Each member is an InternalCall with a
 * Runtime code type and forwards to the COM object. Any failing HRESULT becomes a managed
 * exception. The shared device members come first, in the same order as the camera interface. They
 * are followed by serial settings, most of them an int getter/setter with a read-only _Choices
 * VARIANT, plus logging controls and Init/DeInit calls.
 */
namespace BRABETIX {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

#pragma warning disable 1591

    /// <summary>
    /// The Guid is the interface ID the COM object must support for a cast to this type to succeed.
    /// Declaration order fixes vtable slots, so adding or moving a member shifts every later slot
    /// and misroutes calls.
    /// </summary>
    [ComImport, TypeLibType(((short)4176)), Guid("D6F26071-545C-11D1-94D9-00A02479E7D5")]
    public interface IDrvV24 : IPhysicalDevice {
        
        /// <summary>
        /// Takes no arguments and returns nothing. Its only observable result on the managed side
        /// is an exception when the object reports a failure.
        /// </summary>
        [DispId(1), TypeLibFunc(((short)0x40))]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Beep();
        
        [DispId(2)]
        string Name {
            [DispId(2), TypeLibFunc(((short)0x40))]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(2), TypeLibFunc(((short)0x40))]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            set;
        }
        
        /// <summary>
        /// Read-only, with no setter declared, so assigning ID does not compile.
        /// </summary>
        [DispId(3)]
        int ID {
            [DispId(3), TypeLibFunc(((short)0x40))]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        [DispId(100), TypeLibFunc(((short)0x40))]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
        
        /// <summary>
        /// Read-only BSTR returned as a .NET string.
        /// </summary>
        [DispId(101)]
        string Class {
            [DispId(101), TypeLibFunc(((short)0x40))]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        [DispId(102)]
        int SubNodes {
            [DispId(102), TypeLibFunc(((short)0x40))]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        [DispId(103)]
        int RefCount {
            [DispId(103), TypeLibFunc(((short)0x40))]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        [DispId(104)]
        int State {
            [DispId(104), TypeLibFunc(((short)0x40))]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        [DispId(105)]
        object State_Choices {
            [DispId(105), TypeLibFunc(((short)0x40))]
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        /// <summary>
        /// An int rather than a bool. The interface gives no meaning to its values, so compare
        /// against what the object actually returns.
        /// </summary>
        [DispId(106)]
        int Calibrateable {
            [DispId(106), TypeLibFunc(((short)0x40))]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        /// <summary>
        /// Declared without PreserveSig, so a failing HRESULT from calibration throws instead of
        /// returning a status code.
        /// </summary>
        [DispId(107)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void DoCalibration();
        
        /// <summary>
        /// The default member (DispId 0). The index travels as a VARIANT and the result comes back
        /// as an IDispatch-backed object that needs a cast or late binding.
        /// </summary>
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] {
            [DispId(0), TypeLibFunc(((short)0x40))]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }

        [DispId(108)]
        int TotalSubNodes {
            [DispId(108), TypeLibFunc(((short)0x40))]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        /// <summary>
        /// BaudRate, BaudRate_Unit and BaudRate_Choices form one group under consecutive DispIds.
        /// The int itself carries no range, so a setter the object refuses throws.
        /// </summary>
        [DispId(302)]
        int BaudRate {
            [DispId(302), TypeLibFunc(((short)0x40))]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(302), TypeLibFunc(((short)0x40))]
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            set;
        }
        
        /// <summary>
        /// Read-only string with no setter, so the unit cannot be changed through this interface.
        /// </summary>
        [DispId(303)]
        string BaudRate_Unit {
            [DispId(303), TypeLibFunc(((short)0x40))]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        /// <summary>
        /// Marshalled as a VARIANT whose element type is chosen by the COM object. Inspect it
        /// before casting.
        /// </summary>
        [DispId(304)]
        object BaudRate_Choices {
            [DispId(304), TypeLibFunc(((short)0x40))]
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        /// <summary>
        /// Same pattern as BaudRate: int value, read-only unit string, VARIANT choices.
        /// </summary>
        [DispId(305)]
        int DataBits {
            [DispId(305), TypeLibFunc(((short)0x40))]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(305), TypeLibFunc(((short)0x40))]
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            set;
        }
        
        [DispId(306)]
        string DataBits_Unit {
            [DispId(306), TypeLibFunc(((short)0x40))]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        [DispId(307)]
        object DataBits_Choices {
            [DispId(307), TypeLibFunc(((short)0x40))]
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        /// <summary>
        /// Parity, StopBits and FlowControl each pair an int getter/setter with a VARIANT _Choices
        /// getter and have no unit property.
        /// </summary>
        [DispId(308)]
        int Parity {
            [DispId(308), TypeLibFunc(((short)0x40))]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(308), TypeLibFunc(((short)0x40))]
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            set;
        }
        
        [DispId(309)]
        object Parity_Choices {
            [DispId(309), TypeLibFunc(((short)0x40))]
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        [DispId(310)]
        int StopBits {
            [DispId(310), TypeLibFunc(((short)0x40))]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(310), TypeLibFunc(((short)0x40))]
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            set;
        }
        
        [DispId(311)]
        object StopBits_Choices {
            [DispId(311), TypeLibFunc(((short)0x40))]
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        [DispId(312)]
        int FlowControl {
            [DispId(312), TypeLibFunc(((short)0x40))]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(312), TypeLibFunc(((short)0x40))]
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            set;
        }
        
        [DispId(313)]
        object FlowControl_Choices {
            [DispId(313), TypeLibFunc(((short)0x40))]
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        /// <summary>
        /// OverlappedMode is an int, not a bool. Nothing in the declaration limits it to two
        /// values.
        /// </summary>
        [DispId(314)]
        int OverlappedMode {
            [DispId(314), TypeLibFunc(((short)0x40))]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(314), TypeLibFunc(((short)0x40))]
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            set;
        }
        
        [DispId(315)]
        object OverlappedMode_Choices {
            [DispId(315), TypeLibFunc(((short)0x40))]
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        /// <summary>
        /// Both log strings cross as BSTRs in each direction. What the path is relative to is
        /// decided by the COM object, not by this declaration.
        /// </summary>
        [DispId(316)]
        string LogFilePathRelative {
            [DispId(316), TypeLibFunc(((short)0x40))]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(316), TypeLibFunc(((short)0x40))]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            set;
        }
        
        [DispId(317)]
        string LogFileName {
            [DispId(317), TypeLibFunc(((short)0x40))]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(317), TypeLibFunc(((short)0x40))]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            set;
        }
        
        /// <summary>
        /// Logging is an int with a VARIANT _Choices, like the serial settings, rather than a bool
        /// switch.
        /// </summary>
        [DispId(318)]
        int Logging {
            [DispId(318), TypeLibFunc(((short)0x40))]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(318), TypeLibFunc(((short)0x40))]
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            set;
        }
        
        [DispId(319)]
        object Logging_Choices {
            [DispId(319), TypeLibFunc(((short)0x40))]
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        /// <summary>
        /// Init and DeInit take no arguments and return nothing. The interface enforces no order
        /// between them or against the property setters; any failure surfaces as an exception.
        /// </summary>
        [DispId(320), TypeLibFunc(((short)0x40))]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Init();
        
        [DispId(321), TypeLibFunc(((short)0x40))]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void DeInit();
    }
#pragma warning restore 1591
}
