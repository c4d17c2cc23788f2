/*
 * Declares two COM interfaces through which managed code calls into native device objects: one for
 * a stepper device and one for a Z drive. Neither has a managed body; each member is forwarded by
 * the runtime to the wrapped COM object. Both interfaces open with the same block of members with
 * DispIds 1 to 108, covering beep, name, ID, child creation, class, counts, state, calibration and
 * the default indexer, and then add their own members from DispId 300 on. Strings cross as BSTRs,
 * and object values cross either as IDispatch pointers or as VARIANTs.
 */
namespace BRABETIX
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;


    /// <summary>
    /// With no InterfaceType attribute, the runtime treats this interface as dual, so early-bound
    /// calls go through vtable slots in exactly the order declared. A ComImport interface does not
    /// take over its base interface's slots, so every member must be listed here in slot order.
    /// Reordering, inserting or removing a member shifts each later slot, and calls would then
    /// reach the wrong native method.
    /// </summary>
    [TypeLibType((short)4176)]
    [Guid("4FE62526-B545-459C-B96B-24BD03C85ECE")]
    [ComImport()]
    public interface IDrvQuasarStepperV1 : IDrvQuasarControllerV1Device
    {

        /// <summary>
        /// InternalCall on a ComImport member means the call goes straight to the COM object. A
        /// failing HRESULT from any member in this file comes back as an exception, usually a
        /// COMException, rather than as a return value.
        /// </summary>
        [DispId(1)]
        [TypeLibFunc((short)64)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void Beep();

        /// <summary>
        /// Both directions marshal as BSTR. The setter's [In] means the native side's changes to
        /// the string are not copied back into the caller's variable.
        /// </summary>
        [DispId(2)]
        string Name
        {
            [DispId(2)]
            [TypeLibFunc((short)64)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            get;

            [DispId(2)]
            [TypeLibFunc((short)64)]
            [param: MarshalAs(UnmanagedType.BStr)]
            [param: In()]
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// Read-only here; no setter slot is declared, so nothing in this interface can assign the
        /// ID.
        /// </summary>
        [DispId(3)]
        int ID
        {
            [DispId(3)]
            [TypeLibFunc((short)64)]
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// The class name goes out as a BSTR, and the result comes back as an IDispatch pointer
        /// wrapped in a runtime callable wrapper. The caller must cast the result to a known
        /// interface or use late binding, and a null pointer arrives as null.
        /// </summary>
        [DispId(100)]
        [TypeLibFunc((short)64)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        object Add([MarshalAs(UnmanagedType.BStr)] [In()] string sClass);

        [DispId(101)]
        string Class
        {
            [DispId(101)]
            [TypeLibFunc((short)64)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// This count and TotalSubNodes at DispId 108 are separate native queries; this file does
        /// not derive either value from the other.
        /// </summary>
        [DispId(102)]
        int SubNodes
        {
            [DispId(102)]
            [TypeLibFunc((short)64)]
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(103)]
        int RefCount
        {
            [DispId(103)]
            [TypeLibFunc((short)64)]
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// A plain int; this file declares no enum for its values, and the set of possible values
        /// comes from State_Choices.
        /// </summary>
        [DispId(104)]
        int State
        {
            [DispId(104)]
            [TypeLibFunc((short)64)]
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Struct marshaling turns the returned VARIANT into whatever managed type matches its
        /// contents, so a SAFEARRAY arrives as a managed array. Callers must check the runtime type
        /// before using it.
        /// </summary>
        [DispId(105)]
        object State_Choices
        {
            [DispId(105)]
            [TypeLibFunc((short)64)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Typed as int rather than bool, so callers compare against the native values instead of
        /// relying on a boolean conversion.
        /// </summary>
        [DispId(106)]
        int Calibrateable
        {
            [DispId(106)]
            [TypeLibFunc((short)64)]
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(107)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void DoCalibration();

        /// <summary>
        /// DispId 0 makes this the default member for late-bound callers. The index travels as a
        /// VARIANT, so an integer position or a string key both marshal without overloads, and the
        /// element comes back as IDispatch.
        /// </summary>
        [DispId(0)]
        object this[[MarshalAs(UnmanagedType.Struct)] [In()] object vIndex]
        {
            [DispId(0)]
            [TypeLibFunc((short)64)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(108)]
        int TotalSubNodes
        {
            [DispId(108)]
            [TypeLibFunc((short)64)]
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Read and written as a raw IDispatch pointer. Any value passed to the setter must be
        /// exposable through IDispatch, such as a COM object previously obtained through these
        /// interfaces.
        /// </summary>
        [DispId(300)]
        object Controller
        {
            [DispId(300)]
            [TypeLibFunc((short)64)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            get;

            [DispId(300)]
            [TypeLibFunc((short)64)]
            [param: MarshalAs(UnmanagedType.IDispatch)]
            [param: In()]
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            set;
        }

        [DispId(301)]
        object Controller_Choices
        {
            [DispId(301)]
            [TypeLibFunc((short)64)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// PositionMin and PositionMax are doubles, while the Phys position properties below are
        /// ints. No conversion between the two kinds happens on the managed side.
        /// </summary>
        [DispId(502)]
        double PositionMin
        {
            [DispId(502)]
            [TypeLibFunc((short)64)]
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            get;

            [DispId(502)]
            [TypeLibFunc((short)64)]
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }

        [DispId(503)]
        double PositionMax
        {
            [DispId(503)]
            [TypeLibFunc((short)64)]
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            get;

            [DispId(503)]
            [TypeLibFunc((short)64)]
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }

        [DispId(504)]
        int NumberOfCalPoints
        {
            [DispId(504)]
            [TypeLibFunc((short)64)]
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Whole numbers only. A value assigned here goes unchanged to the native setter, and any
        /// range check against PositionDevMinPhys or PositionDevMaxPhys is left to the COM object.
        /// </summary>
        [DispId(505)]
        int PositionDevPhys
        {
            [DispId(505)]
            [TypeLibFunc((short)64)]
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            get;

            [DispId(505)]
            [TypeLibFunc((short)64)]
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }

        /// <summary>
        /// Declared void, so the caller learns of problems only through an exception. The call
        /// returns when the native method returns.
        /// </summary>
        [DispId(506)]
        [TypeLibFunc((short)64)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void RunHome();

        [DispId(507)]
        int PositionDevMinPhys
        {
            [DispId(507)]
            [TypeLibFunc((short)64)]
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            get;

            [DispId(507)]
            [TypeLibFunc((short)64)]
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }

        [DispId(508)]
        int PositionDevMaxPhys
        {
            [DispId(508)]
            [TypeLibFunc((short)64)]
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            get;

            [DispId(508)]
            [TypeLibFunc((short)64)]
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }

        /// <summary>
        /// A separate read-only query from State at DispId 104; the two are fetched independently.
        /// </summary>
        [DispId(509)]
        int CurrentState
        {
            [DispId(509)]
            [TypeLibFunc((short)64)]
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Typed as an enum, so the value crosses as that enum's underlying integer. A native value
        /// with no matching member still arrives as an unnamed enum value rather than failing.
        /// </summary>
        [DispId(510)]
        EFunctionCode FunctionCode
        {
            [DispId(510)]
            [TypeLibFunc((short)64)]
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            get;

            [DispId(510)]
            [TypeLibFunc((short)64)]
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }

        [DispId(511)]
        object FunctionCode_Choices
        {
            [DispId(511)]
            [TypeLibFunc((short)64)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Marshaled the same way as FunctionCode; FlashID_Choices returns its allowed values as a
        /// VARIANT.
        /// </summary>
        [DispId(512)]
        EFlashID FlashID
        {
            [DispId(512)]
            [TypeLibFunc((short)64)]
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            get;

            [DispId(512)]
            [TypeLibFunc((short)64)]
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }

        [DispId(513)]
        object FlashID_Choices
        {
            [DispId(513)]
            [TypeLibFunc((short)64)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Get and set pass a double by value with no managed-side validation; zero or negative
        /// values go through unchanged.
        /// </summary>
        [DispId(514)]
        double RotationFactor
        {
            [DispId(514)]
            [TypeLibFunc((short)64)]
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            get;

            [DispId(514)]
            [TypeLibFunc((short)64)]
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }

        /// <summary>
        /// The timeout is a bare int. Its unit is given only as text by MotorTimeOut_Unit, so
        /// callers should read that string rather than assume a unit.
        /// </summary>
        [DispId(515)]
        int MotorTimeOut
        {
            [DispId(515)]
            [TypeLibFunc((short)64)]
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            get;

            [DispId(515)]
            [TypeLibFunc((short)64)]
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }

        [DispId(516)]
        string MotorTimeOut_Unit
        {
            [DispId(516)]
            [TypeLibFunc((short)64)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            get;
        }
    }

    /// <summary>
    /// Follows the same dual-interface layout rule: the shared DispId 1–108 block is redeclared in
    /// the same order before this interface's own members. The GUID must match the native
    /// interface, or the cast to this type fails with an InvalidCastException.
    /// </summary>
    [TypeLibType((short)4176)]
    [Guid("BF998492-FC8B-11D1-9735-006008657DC4")]
    [ComImport()]
    public interface IDrvRXEZDrive : IDrvZDrive
    {

        [DispId(1)]
        [TypeLibFunc((short)64)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void Beep();

        [DispId(2)]
        string Name
        {
            [DispId(2)]
            [TypeLibFunc((short)64)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            get;

            [DispId(2)]
            [TypeLibFunc((short)64)]
            [param: MarshalAs(UnmanagedType.BStr)]
            [param: In()]
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            set;
        }

        [DispId(3)]
        int ID
        {
            [DispId(3)]
            [TypeLibFunc((short)64)]
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(100)]
        [TypeLibFunc((short)64)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        object Add([MarshalAs(UnmanagedType.BStr)] [In()] string sClass);

        [DispId(101)]
        string Class
        {
            [DispId(101)]
            [TypeLibFunc((short)64)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(102)]
        int SubNodes
        {
            [DispId(102)]
            [TypeLibFunc((short)64)]
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(103)]
        int RefCount
        {
            [DispId(103)]
            [TypeLibFunc((short)64)]
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(104)]
        int State
        {
            [DispId(104)]
            [TypeLibFunc((short)64)]
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(105)]
        object State_Choices
        {
            [DispId(105)]
            [TypeLibFunc((short)64)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(106)]
        int Calibrateable
        {
            [DispId(106)]
            [TypeLibFunc((short)64)]
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(107)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void DoCalibration();

        [DispId(0)]
        object this[[MarshalAs(UnmanagedType.Struct)] [In()] object vIndex]
        {
            [DispId(0)]
            [TypeLibFunc((short)64)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(108)]
        int TotalSubNodes
        {
            [DispId(108)]
            [TypeLibFunc((short)64)]
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// DispIds are scoped per interface, so 300 here names this int property and is unrelated
        /// to Controller at DispId 300 in IDrvQuasarStepperV1.
        /// </summary>
        [DispId(300)]
        int Type
        {
            [DispId(300)]
            [TypeLibFunc((short)64)]
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            get;

            [DispId(300)]
            [TypeLibFunc((short)64)]
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }

        /// <summary>
        /// Returned as a VARIANT like the other _Choices properties, so the managed result's type
        /// depends on what the native side packs into it.
        /// </summary>
        [DispId(301)]
        object Type_Choices
        {
            [DispId(301)]
            [TypeLibFunc((short)64)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            get;
        }
    }
}
