/*
 * Declares two COM dual interfaces through which managed code drives an aligner control unit
 * device and an AOTF crystal simulator device that a COM server exposes. Neither interface has a
 * managed body: every member is marked for the runtime to implement, so each call crosses into the
 * COM object. Early-bound callers reach it through the vtable, and late-bound clients reach it
 * through IDispatch using the DispId on the member. Both interfaces start with the same run of
 * shared members (DispIds 0 to 108) and then add device-specific properties. Strings travel as
 * BSTRs, object-typed choice lists as VARIANTs, and object references as IDispatch pointers.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BRABETIX
{
    /// <summary>
    /// With no InterfaceType attribute, a ComImport interface is treated as dual, and the runtime
    /// builds its vtable only from the members declared here, in declaration order, not from the
    /// base interface. That is why the shared members appear again. Inserting, removing or
    /// reordering any member shifts every later slot, so early-bound calls reach the wrong COM
    /// method; DispIds only steer late binding. The Guid must equal the interface ID the server
    /// answers to in QueryInterface, or casting the COM object to this interface throws.
    /// </summary>
    [ComImport, Guid("290CF223-4060-42B2-837F-78D3D4492FDE"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    public interface IDrvAlignerControlUnitDeviceV1 : IDrvMA4ControllerV1Device
    {
        /// <summary>
        /// InternalCall with MethodCodeType.Runtime means the runtime supplies the stub that
        /// forwards to the COM object. Because PreserveSig is not set, a failing HRESULT from the
        /// server surfaces as a managed exception.
        /// </summary>
        [DispId(1), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Beep();
        /// <summary>
        /// The getter's BSTR is converted to a managed string by the marshaller. The setter
        /// converts the managed string into a BSTR for the duration of the call.
        /// </summary>
        [DispId(2)]
        string Name
        {
            [DispId(2), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(2), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [param: MarshalAs(UnmanagedType.BStr), In]
            set;
        }
        /// <summary>
        /// Only a getter is declared, so assigning ID from C# does not compile, whatever the server
        /// itself supports.
        /// </summary>
        [DispId(3)]
        int ID
        {
            [DispId(3), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
        /// <summary>
        /// Passes sClass as a BSTR and receives an IDispatch pointer, which the runtime wraps in a
        /// runtime callable wrapper. Casting that object to a specific interface succeeds only if
        /// the server object answers QueryInterface for it.
        /// </summary>
        [DispId(100), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([MarshalAs(UnmanagedType.BStr), In]string sClass);
        [DispId(101)]
        string Class
        {
            [DispId(101), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        [DispId(102)]
        int SubNodes
        {
            [DispId(102), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
        [DispId(103)]
        int RefCount
        {
            [DispId(103), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
        [DispId(104)]
        int State
        {
            [DispId(104), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
        /// <summary>
        /// Returned as a VARIANT and exposed as object, so the managed type depends on what the
        /// server puts in it; an array VARIANT arrives as a managed array. Check the runtime type
        /// before casting.
        /// </summary>
        [DispId(105)]
        object State_Choices
        {
            [DispId(105), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        [DispId(106)]
        int Calibrateable
        {
            [DispId(106), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
        /// <summary>
        /// Unlike the members around it, this method lacks TypeLibFunc FHidden, so it stays visible
        /// in type-library browsers. The flag has no effect on how the call is made.
        /// </summary>
        [DispId(107), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void DoCalibration();
        /// <summary>
        /// DispId 0 is the COM default member, so late-bound clients that index the object directly
        /// reach this getter. The index travels as a VARIANT, so any VARIANT-compatible value can
        /// be passed, and the server decides which it accepts; the result comes back as an
        /// IDispatch wrapper.
        /// </summary>
        [DispId(0)]
        object this[[MarshalAs(UnmanagedType.Struct), In]object vIndex]
        {
            [DispId(0), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        [DispId(108)]
        int TotalSubNodes
        {
            [DispId(108), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
        /// <summary>
        /// Holds an object reference rather than a value; the getter wraps the returned IDispatch
        /// in a runtime callable wrapper.
        /// </summary>
        [DispId(300)]
        object Controller
        {
            [DispId(300), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
            // The value is handed to the server as an IDispatch pointer, and null is passed as a
            // null pointer.
            [DispId(300), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [param: MarshalAs(UnmanagedType.IDispatch), In]
            set;
        }
        [DispId(301)]
        object Controller_Choices
        {
            [DispId(301), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        /// <summary>
        /// The four deviation limits (DispIds 500 to 503) are plain ints passed by value with [In].
        /// The managed side does not compare Max with Min, so any ordering rule between each pair
        /// belongs to the COM object.
        /// </summary>
        [DispId(500)]
        int PosXDevMax
        {
            [DispId(500), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
            [DispId(500), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [param: In]
            set;
        }
        [DispId(501)]
        int PosXDevMin
        {
            [DispId(501), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
            [DispId(501), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [param: In]
            set;
        }
        [DispId(502)]
        int PosYDevMax
        {
            [DispId(502), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
            [DispId(502), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [param: In]
            set;
        }
        [DispId(503)]
        int PosYDevMin
        {
            [DispId(503), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
            [DispId(503), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [param: In]
            set;
        }
        [DispId(504)]
        int AutogainVoltageLimit
        {
            [DispId(504), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
            [DispId(504), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [param: In]
            set;
        }
        [DispId(505)]
        double AutogainOPR
        {
            [DispId(505), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
            [DispId(505), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [param: In]
            set;
        }
        /// <summary>
        /// The enum is marshalled as its underlying integer, so any integer cast to EFunctionCode
        /// reaches the server, including values the enum does not name.
        /// </summary>
        [DispId(507)]
        EFunctionCode FunctionCode_X
        {
            [DispId(507), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
            [DispId(507), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [param: In]
            set;
        }
        /// <summary>
        /// This is a read-only VARIANT, and nothing ties its content to the members of
        /// EFunctionCode at compile time. Compare against it at run time rather than assuming the
        /// two agree.
        /// </summary>
        [DispId(508)]
        object FunctionCode_X_Choices
        {
            [DispId(508), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        [DispId(509)]
        EFunctionCode FunctionCode_Y
        {
            [DispId(509), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
            [DispId(509), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [param: In]
            set;
        }
        [DispId(510)]
        object FunctionCode_Y_Choices
        {
            [DispId(510), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        /// <summary>
        /// FlashID and UnitID follow the same enum-plus-VARIANT pattern as the function codes, each
        /// with its own read-only _Choices property (DispIds 512 and 514).
        /// </summary>
        [DispId(511)]
        EFlashID FlashID
        {
            [DispId(511), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
            [DispId(511), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [param: In]
            set;
        }
        [DispId(512)]
        object FlashID_Choices
        {
            [DispId(512), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        [DispId(513)]
        EAlignerControlUnit UnitID
        {
            [DispId(513), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
            [DispId(513), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [param: In]
            set;
        }
        [DispId(514)]
        object UnitID_Choices
        {
            [DispId(514), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        /// <summary>
        /// CorrCoeffThreshold and STEDPowerThreshold are doubles, while STEDMonitorDiodeValue
        /// between them is an int. Keep each type as declared, because changing it alters both the
        /// vtable signature and the marshalled size of the argument.
        /// </summary>
        [DispId(515)]
        double CorrCoeffThreshold
        {
            [DispId(515), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
            [DispId(515), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [param: In]
            set;
        }
        [DispId(516)]
        int STEDMonitorDiodeValue
        {
            [DispId(516), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
            [DispId(516), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [param: In]
            set;
        }
        [DispId(517)]
        double STEDPowerThreshold
        {
            [DispId(517), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
            [DispId(517), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [param: In]
            set;
        }
        /// <summary>
        /// Declared last, so it occupies the final vtable slot of this interface. New members go
        /// after it so that existing slots keep their positions.
        /// </summary>
        [DispId(521), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void SetHome();
    }

    /// <summary>
    /// The same vtable rule applies here: the shared members are restated in the same order as in
    /// the aligner interface, and only two properties follow. The early-bound layouts therefore
    /// diverge after TotalSubNodes. DispIds 300 and 301 are reused with different meanings, which
    /// works because each object resolves DispIds through its own IDispatch.
    /// </summary>
    [ComImport, Guid("C99AD480-8656-48AF-8D6E-3A5654C17299"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    public interface IDrvAotfCrystalSimulator : IPhysicalDevice
    {
        [DispId(1), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Beep();
        [DispId(2)]
        string Name
        {
            [DispId(2), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(2), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [param: MarshalAs(UnmanagedType.BStr), In]
            set;
        }
        [DispId(3)]
        int ID
        {
            [DispId(3), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
        [DispId(100), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([MarshalAs(UnmanagedType.BStr), In]string sClass);
        [DispId(101)]
        string Class
        {
            [DispId(101), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        [DispId(102)]
        int SubNodes
        {
            [DispId(102), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
        [DispId(103)]
        int RefCount
        {
            [DispId(103), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
        [DispId(104)]
        int State
        {
            [DispId(104), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
        [DispId(105)]
        object State_Choices
        {
            [DispId(105), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        [DispId(106)]
        int Calibrateable
        {
            [DispId(106), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
        [DispId(107), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void DoCalibration();
        /// <summary>
        /// This is the same default member as in the aligner interface, with the same VARIANT index
        /// and IDispatch result.
        /// </summary>
        [DispId(0)]
        object this[[MarshalAs(UnmanagedType.Struct), In]object vIndex]
        {
            [DispId(0), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        [DispId(108)]
        int TotalSubNodes
        {
            [DispId(108), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
        /// <summary>
        /// CrystalID and ChannelMax carry no FHidden flag, so unlike the rest of this interface
        /// they appear in type-library browsers. Both are read-write ints passed by value with
        /// [In], and any limit on them is enforced only by the server.
        /// </summary>
        [DispId(300)]
        int CrystalID
        {
            [DispId(300), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
            [DispId(300), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [param: In]
            set;
        }
        [DispId(301)]
        int ChannelMax
        {
            [DispId(301), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
            [DispId(301), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [param: In]
            set;
        }
    }
}
