/*
 * Declares two COM interfaces so managed code can call a COM server's device objects, either
 * through their vtables or by dispatch ID. Both are ComImport, so they have no managed bodies.
 * After a cast that queries the native object for the interface's GUID, the runtime forwards each
 * call to that object. Both begin with the same run of members, DispIds 1 through 108, and then
 * add their own block numbered from 300 upward. Strings cross as BSTRs, returned objects as
 * IDispatch pointers and loosely typed values as VARIANTs.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BRABETIX
{
    /// <summary>
    /// The Guid below is the interface ID the runtime asks for when a COM object is cast to this
    /// type. If the server does not answer to it, the cast throws InvalidCastException.
    /// </summary>
    [TypeLibType((short)4176)]
    [Guid("D2E50441-D169-11D2-A160-00104B5785F5")]
    [ComImport]
    public interface IDrvSCSIControllerV1 : IPhysicalDevice
    {
        /// <summary>
        /// From here through TotalSubNodes, the members repeat in the same order and with the same
        /// DispIds at the top of IDrvSDKAutofocus.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc((short)64)]
        void Beep();

        /// <summary>
        /// The property and each of its accessors carry DispId 2. Late-bound callers tell the
        /// getter from the setter by invoke kind (property get or property put), not by number.
        /// </summary>
        [DispId(2)]
        string Name
        {
            [DispId(2)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // In marks the BSTR as input only, so nothing is marshaled back to the caller after
            // the server returns.
            [DispId(2)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [param: MarshalAs(UnmanagedType.BStr), In]
            set;
        }

        /// <summary>
        /// Only a getter is declared, so there is no setter slot and assigning ID does not compile.
        /// </summary>
        [DispId(3)]
        int ID
        {
            [DispId(3)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            get;
        }

        /// <summary>
        /// Sends the class name as a BSTR and receives an IDispatch pointer, which arrives as a
        /// runtime-callable wrapper typed object. Callers must cast it to a known COM interface or
        /// use dynamic to reach its members.
        /// </summary>
        [DispId(100)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc((short)64)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([MarshalAs(UnmanagedType.BStr), In] string sClass);

        [DispId(101)]
        string Class
        {
            [DispId(101)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(102)]
        int SubNodes
        {
            [DispId(102)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            get;
        }

        [DispId(103)]
        int RefCount
        {
            [DispId(103)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            get;
        }

        [DispId(104)]
        int State
        {
            [DispId(104)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            get;
        }

        /// <summary>
        /// UnmanagedType.Struct on an object return means a VARIANT. The runtime converts it to the
        /// matching managed type, so a SAFEARRAY, for instance, arrives as a managed array.
        /// </summary>
        [DispId(105)]
        object State_Choices
        {
            [DispId(105)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        [DispId(106)]
        int Calibrateable
        {
            [DispId(106)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            get;
        }

        /// <summary>
        /// Declared without the TypeLibFunc flag its neighbours carry. That attribute is
        /// type-library metadata only and does not change how the call is dispatched.
        /// </summary>
        [DispId(107)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DoCalibration();

        /// <summary>
        /// DispId 0 is DISPID_VALUE, the default member, so late-bound callers reach this indexer
        /// by indexing the object itself. The index travels as a VARIANT, so a number, a string or
        /// another boxed value can be passed without conversion here.
        /// </summary>
        [DispId(0)]
        object this[[MarshalAs(UnmanagedType.Struct), In] object vIndex]
        {
            [DispId(0)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(108)]
        int TotalSubNodes
        {
            [DispId(108)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            get;
        }

        /// <summary>
        /// Start of the block this interface adds, DispIds 300 to 311, laid out after the shared
        /// members in the vtable.
        /// </summary>
        [DispId(300)]
        string AspiDLLName
        {
            [DispId(300)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(300)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [param: MarshalAs(UnmanagedType.BStr), In]
            set;
        }

        [DispId(301)]
        string SCSIVendor
        {
            [DispId(301)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(301)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [param: MarshalAs(UnmanagedType.BStr), In]
            set;
        }

        [DispId(302)]
        string SCSIProduct
        {
            [DispId(302)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(302)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [param: MarshalAs(UnmanagedType.BStr), In]
            set;
        }

        [DispId(303)]
        string Revision
        {
            [DispId(303)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// A C# int maps to a 32-bit COM long passed by value, so getting or setting it is a single
        /// call with no out parameter.
        /// </summary>
        [DispId(304)]
        int TransferTimeout
        {
            [DispId(304)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            get;
            [DispId(304)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [param: In]
            set;
        }

        /// <summary>
        /// Read-only BSTR; only a getter slot exists, so this string can be read but not changed
        /// through this interface.
        /// </summary>
        [DispId(305)]
        string TransferTimeout_Unit
        {
            [DispId(305)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(306)]
        string LogFilePathRelative
        {
            [DispId(306)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(306)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [param: MarshalAs(UnmanagedType.BStr), In]
            set;
        }

        [DispId(307)]
        string LogFileName
        {
            [DispId(307)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(307)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [param: MarshalAs(UnmanagedType.BStr), In]
            set;
        }

        /// <summary>
        /// A plain int setting; Logging_Choices, at the next DispId, is a separate read-only
        /// VARIANT property and is not consulted when Logging is set from managed code.
        /// </summary>
        [DispId(308)]
        int Logging
        {
            [DispId(308)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            get;
            [DispId(308)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [param: In]
            set;
        }

        [DispId(309)]
        object Logging_Choices
        {
            [DispId(309)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        /// <summary>
        /// Like TransferTimeout, the setter takes the int by value with In, so values outside
        /// whatever range the server accepts are only rejected, if at all, by the native side.
        /// </summary>
        [DispId(310)]
        int LogFileLimit
        {
            [DispId(310)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            get;
            [DispId(310)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [param: In]
            set;
        }

        [DispId(311)]
        string LogFileLimit_Unit
        {
            [DispId(311)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }

    /// <summary>
    /// A separate interface ID with the same dual, declaration-order layout, so the same rules on
    /// member order and on cast failure apply here.
    /// </summary>
    [TypeLibType((short)4176)]
    [Guid("A615BEAF-D195-438D-8FE0-1338C77A5091")]
    [ComImport]
    public interface IDrvSDKAutofocus : IDrvSDKDevice
    {
        /// <summary>
        /// Shared block again, matching IDrvSCSIControllerV1 member for member through
        /// TotalSubNodes; only the members after it differ.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc((short)64)]
        void Beep();

        [DispId(2)]
        string Name
        {
            [DispId(2)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(2)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [param: MarshalAs(UnmanagedType.BStr), In]
            set;
        }

        [DispId(3)]
        int ID
        {
            [DispId(3)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            get;
        }

        /// <summary>
        /// Same signature and DispId as Add on the other interface. Code holding either interface
        /// type can call it the same way, but the vtable call still goes through the interface it
        /// was cast to.
        /// </summary>
        [DispId(100)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc((short)64)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([MarshalAs(UnmanagedType.BStr), In] string sClass);

        [DispId(101)]
        string Class
        {
            [DispId(101)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(102)]
        int SubNodes
        {
            [DispId(102)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            get;
        }

        [DispId(103)]
        int RefCount
        {
            [DispId(103)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            get;
        }

        [DispId(104)]
        int State
        {
            [DispId(104)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            get;
        }

        [DispId(105)]
        object State_Choices
        {
            [DispId(105)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        [DispId(106)]
        int Calibrateable
        {
            [DispId(106)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            get;
        }

        [DispId(107)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DoCalibration();

        [DispId(0)]
        object this[[MarshalAs(UnmanagedType.Struct), In] object vIndex]
        {
            [DispId(0)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(108)]
        int TotalSubNodes
        {
            [DispId(108)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            get;
        }

        /// <summary>
        /// Get and set both pass an IDispatch pointer. An assigned value must be a COM object
        /// exposing IDispatch or a managed object the runtime can wrap in a COM-callable wrapper,
        /// and assigning null sends a null pointer.
        /// </summary>
        [DispId(300)]
        object Microscope
        {
            [DispId(300)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
            [DispId(300)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [param: MarshalAs(UnmanagedType.IDispatch), In]
            set;
        }

        /// <summary>
        /// Read-only VARIANT, converted by the runtime like State_Choices; nothing in this
        /// declaration ties its contents to the values Microscope will accept.
        /// </summary>
        [DispId(301)]
        object Microscope_Choices
        {
            [DispId(301)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        [DispId(302)]
        string DeviceType
        {
            [DispId(302)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Settings from DispId 400 on. Most settable ints here are followed at the next DispId by
        /// a read-only _Choices VARIANT; NumberOfSamples is not.
        /// </summary>
        [DispId(400)]
        int TriggerPortName
        {
            [DispId(400)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            get;
            [DispId(400)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [param: In]
            set;
        }

        [DispId(401)]
        object TriggerPortName_Choices
        {
            [DispId(401)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        /// <summary>
        /// Read-only BSTR with no setter slot and no companion _Choices property.
        /// </summary>
        [DispId(402)]
        string FrameGrabber
        {
            [DispId(402)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Setter and getter sit in adjacent vtable slots, getter first, so they must stay together
        /// in this order.
        /// </summary>
        [DispId(403)]
        int VideoFormat
        {
            [DispId(403)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            get;
            [DispId(403)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [param: In]
            set;
        }

        [DispId(404)]
        object VideoFormat_Choices
        {
            [DispId(404)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        [DispId(405)]
        int AcceleratedMode
        {
            [DispId(405)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            get;
            [DispId(405)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [param: In]
            set;
        }

        [DispId(406)]
        object AcceleratedMode_Choices
        {
            [DispId(406)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        /// <summary>
        /// Same pattern as VideoFormat and AcceleratedMode: an int read and written by value, with
        /// its _Choices VARIANT at DispId 408.
        /// </summary>
        [DispId(407)]
        int FocusRangeMode
        {
            [DispId(407)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            get;
            [DispId(407)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [param: In]
            set;
        }

        [DispId(408)]
        object FocusRangeMode_Choices
        {
            [DispId(408)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        /// <summary>
        /// The last member, so it occupies the final vtable slot. Adding members after it leaves
        /// earlier slots unchanged, while inserting anything before it moves it.
        /// </summary>
        [DispId(409)]
        int NumberOfSamples
        {
            [DispId(409)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            get;
            [DispId(409)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [param: In]
            set;
        }
    }
}
