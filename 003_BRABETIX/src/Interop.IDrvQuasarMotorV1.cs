/*
 * Declares the managed view of a COM object that exposes motor settings, commands and access to
 * child nodes, so that .NET code can call it through the interface ID in the Guid attribute. The
 * interface holds no code of its own. Each member is a call into the COM object: strings cross as
 * BSTRs, object results come back as IDispatch pointers or VARIANTs, and integers and enums pass
 * directly. Members of IDrvQuasarControllerV1Device are inherited alongside these. Because the
 * interface is imported, the declaration order and DispId values must match the type library the
 * COM object was built from.
 */
namespace BRABETIX {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// With ComImport and this Guid, casting a runtime-callable wrapper to this interface makes the
    /// runtime query the COM object for that IID. Members are bound by slot in declaration order,
    /// so inserting, removing or reordering members shifts every later call onto the wrong method.
    /// </summary>
    [ComImport()]
    [Guid("3A27B13D-51A4-4C33-8993-6EE63ADB1224")]
    [TypeLibType(4176)]
    public interface IDrvQuasarMotorV1 : IDrvQuasarControllerV1Device {
        
        /// <summary>
        /// Takes nothing and returns nothing. A failing HRESULT from the COM object is raised as a
        /// managed exception.
        /// </summary>
        [DispId(1)]
        [TypeLibFunc(64)]
        void Beep();
        
        /// <summary>
        /// Both accessors carry the same DispId, because a COM property's get and put share one
        /// dispatch ID. The string is marshaled as a BSTR in both directions.
        /// </summary>
        [DispId(2)]
        string Name {
            [DispId(2)]
            [TypeLibFunc(64)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(2)]
            [TypeLibFunc(64)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        [DispId(3)]
        int ID {
            [DispId(3)]
            [TypeLibFunc(64)]
            get;
        }
        
        /// <summary>
        /// Passes the class string as a BSTR and returns whatever the COM object hands back as
        /// IDispatch. The managed result is therefore a plain object that must be cast to a known
        /// interface or used late-bound.
        /// </summary>
        [DispId(100)]
        [TypeLibFunc(64)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In()] [MarshalAs(UnmanagedType.BStr)] string sClass);
        
        [DispId(101)]
        string Class {
            [DispId(101)]
            [TypeLibFunc(64)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        [DispId(102)]
        int SubNodes {
            [DispId(102)]
            [TypeLibFunc(64)]
            get;
        }
        
        [DispId(103)]
        int RefCount {
            [DispId(103)]
            [TypeLibFunc(64)]
            get;
        }
        
        [DispId(104)]
        int State {
            [DispId(104)]
            [TypeLibFunc(64)]
            get;
        }
        
        /// <summary>
        /// UnmanagedType.Struct marshals the result as a VARIANT, so the managed type of the
        /// returned object depends on what the COM side stores in it. The other _Choices properties
        /// work the same way.
        /// </summary>
        [DispId(105)]
        object State_Choices {
            [DispId(105)]
            [TypeLibFunc(64)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        
        [DispId(106)]
        int Calibrateable {
            [DispId(106)]
            [TypeLibFunc(64)]
            get;
        }
        
        [DispId(107)]
        void DoCalibration();
        
        /// <summary>
        /// DispId 0 marks this as the default member, which late-bound callers reach by indexing
        /// the object directly. The index is passed as a VARIANT, so a boxed int or a string can be
        /// supplied, and the result returns as IDispatch.
        /// </summary>
        [DispId(0)]
        object this[[In()] [MarshalAs(UnmanagedType.Struct)] object vIndex] {
            [DispId(0)]
            [TypeLibFunc(64)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        
        [DispId(108)]
        int TotalSubNodes {
            [DispId(108)]
            [TypeLibFunc(64)]
            get;
        }
        
        /// <summary>
        /// Getter and setter both exchange an IDispatch pointer. Assigning passes the given object
        /// to the COM side through that pointer.
        /// </summary>
        [DispId(300)]
        object Controller {
            [DispId(300)]
            [TypeLibFunc(64)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
            [DispId(300)]
            [TypeLibFunc(64)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.IDispatch)]
            set;
        }
        
        [DispId(301)]
        object Controller_Choices {
            [DispId(301)]
            [TypeLibFunc(64)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        
        [DispId(500)]
        int DeviceType {
            [DispId(500)]
            [TypeLibFunc(64)]
            get;
            [DispId(500)]
            [TypeLibFunc(64)]
            [param: In()]
            set;
        }
        
        [DispId(501)]
        object DeviceType_Choices {
            [DispId(501)]
            [TypeLibFunc(64)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        
        /// <summary>
        /// Read and written as a plain int with no check on the managed side. Nothing here compares
        /// it with PositionMax, so any limits are up to the COM object.
        /// </summary>
        [DispId(503)]
        int PositionMin {
            [DispId(503)]
            [TypeLibFunc(64)]
            get;
            [DispId(503)]
            [TypeLibFunc(64)]
            [param: In()]
            set;
        }
        
        [DispId(504)]
        int PositionMax {
            [DispId(504)]
            [TypeLibFunc(64)]
            get;
            [DispId(504)]
            [TypeLibFunc(64)]
            [param: In()]
            set;
        }
        
        [DispId(505)]
        string MotorState {
            [DispId(505)]
            [TypeLibFunc(64)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        [DispId(507)]
        int CalPosDevMin {
            [DispId(507)]
            [TypeLibFunc(64)]
            get;
            [DispId(507)]
            [TypeLibFunc(64)]
            [param: In()]
            set;
        }
        
        [DispId(508)]
        int CalPosDevMax {
            [DispId(508)]
            [TypeLibFunc(64)]
            get;
            [DispId(508)]
            [TypeLibFunc(64)]
            [param: In()]
            set;
        }
        
        [DispId(509)]
        int NumberOfCalPoints {
            [DispId(509)]
            [TypeLibFunc(64)]
            get;
        }
        
        [DispId(510)]
        int PositionDevPhys {
            [DispId(510)]
            [TypeLibFunc(64)]
            get;
            [DispId(510)]
            [TypeLibFunc(64)]
            [param: In()]
            set;
        }
        
        [DispId(511)]
        [TypeLibFunc(64)]
        void RunHome();
        
        [DispId(512)]
        int PositionDevMinPhys {
            [DispId(512)]
            [TypeLibFunc(64)]
            get;
        }
        
        [DispId(513)]
        int PositionDevMaxPhys {
            [DispId(513)]
            [TypeLibFunc(64)]
            get;
        }
        
        [DispId(514)]
        int CurrentState {
            [DispId(514)]
            [TypeLibFunc(64)]
            get;
        }
        
        /// <summary>
        /// Typed as EFunctionCode, so callers work with the enum while the value crosses as its
        /// underlying integer. FunctionCode_Choices below returns a VARIANT in the same way as the
        /// other _Choices properties.
        /// </summary>
        [DispId(515)]
        EFunctionCode FunctionCode {
            [DispId(515)]
            [TypeLibFunc(64)]
            get;
            [DispId(515)]
            [TypeLibFunc(64)]
            [param: In()]
            set;
        }
        
        [DispId(516)]
        object FunctionCode_Choices {
            [DispId(516)]
            [TypeLibFunc(64)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        
        [DispId(517)]
        EFlashID FlashID {
            [DispId(517)]
            [TypeLibFunc(64)]
            get;
            [DispId(517)]
            [TypeLibFunc(64)]
            [param: In()]
            set;
        }
        
        [DispId(518)]
        object FlashID_Choices {
            [DispId(518)]
            [TypeLibFunc(64)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        
        /// <summary>
        /// The integer carries no unit of its own. MotorTimeOut_Unit reports the unit as a string
        /// from the COM object, so read both before converting the value.
        /// </summary>
        [DispId(519)]
        int MotorTimeOut {
            [DispId(519)]
            [TypeLibFunc(64)]
            get;
            [DispId(519)]
            [TypeLibFunc(64)]
            [param: In()]
            set;
        }
        
        [DispId(520)]
        string MotorTimeOut_Unit {
            [DispId(520)]
            [TypeLibFunc(64)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }
}
