/*
 * Declares how managed code reaches a COM device object through interop, inheriting the members of
 * IPhysicalDevice. The interface holds no logic: under ComImport every member is an InternalCall,
 * so the runtime forwards each call to the COM object and marshals the values across. Strings
 * cross as BSTRs, object-typed values as VARIANTs, and child objects come back as IDispatch
 * pointers. The members with DispIds below 300 handle naming, child nodes (Add and the indexer),
 * state and calibration. Those from 300 upward hold device settings, where each numeric limit
 * pairs with a read-only unit string.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BRABETIX
{
    /// <summary>
    /// The GUID must equal the interface ID the COM server exposes, because casting an object to
    /// this interface makes the runtime query the object for exactly that ID; if they differ, the
    /// cast throws InvalidCastException. When calls go through the vtable, slots follow declaration
    /// order, so reordering members would send calls to the wrong methods.
    /// </summary>
    [ComImport]
    [TypeLibType((short)4176)]
    [Guid("B72C1231-BA49-11D1-94FD-00A02479E7D5")]
    public interface IDrvPmtSimulator : IPhysicalDevice
    {
        /// <summary>
        /// Takes no arguments and returns nothing; any effect happens inside the COM object.
        /// </summary>
        [TypeLibFunc((short)64)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        void Beep();

        /// <summary>
        /// Both accessors share DispId 2, which is how a single COM property exposes its get and
        /// put under one dispatch number; the value travels as a BSTR in both directions.
        /// </summary>
        [DispId(2)]
        string Name
        {
            [TypeLibFunc((short)64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(2)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [TypeLibFunc((short)64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(2)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Read-only from managed code; only the COM object assigns it.
        /// </summary>
        [DispId(3)]
        int ID
        {
            [TypeLibFunc((short)64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(3)]
            get;
        }

        /// <summary>
        /// Passes the class name as a BSTR and returns the new child as an IDispatch pointer.
        /// Callers must cast or late-bind the result to reach its members.
        /// </summary>
        [TypeLibFunc((short)64)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(100)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In][MarshalAs(UnmanagedType.BStr)] string sClass);

        [DispId(101)]
        string Class
        {
            [TypeLibFunc((short)64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(101)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(102)]
        int SubNodes
        {
            [TypeLibFunc((short)64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(102)]
            get;
        }

        [DispId(103)]
        int RefCount
        {
            [TypeLibFunc((short)64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(103)]
            get;
        }

        [DispId(104)]
        int State
        {
            [TypeLibFunc((short)64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(104)]
            get;
        }

        /// <summary>
        /// Returned as a VARIANT, so the caller must check the runtime type of the boxed value
        /// before using it.
        /// </summary>
        [DispId(105)]
        object State_Choices
        {
            [TypeLibFunc((short)64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(105)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        /// <summary>
        /// Declared as an int rather than a bool, so callers compare it with zero instead of
        /// testing it directly.
        /// </summary>
        [DispId(106)]
        int Calibrateable
        {
            [TypeLibFunc((short)64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(106)]
            get;
        }

        /// <summary>
        /// Runs synchronously as a COM call; any failure the server reports comes back to the
        /// caller as a COMException.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(107)]
        void DoCalibration();

        /// <summary>
        /// DispId 0 marks this as the default member, so late-bound callers can index the object
        /// directly. The index goes in as a VARIANT, so an int or a string can be passed, and the
        /// child comes back as IDispatch.
        /// </summary>
        [DispId(0)]
        object this[[In][MarshalAs(UnmanagedType.Struct)] object vIndex]
        {
            [TypeLibFunc((short)64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(108)]
        int TotalSubNodes
        {
            [TypeLibFunc((short)64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(108)]
            get;
        }

        /// <summary>
        /// Settable device settings start at DispId 300, apart from the members used by every node;
        /// both accessors of each property share one number.
        /// </summary>
        [DispId(300)]
        int DetectorNumber
        {
            [TypeLibFunc((short)64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(300)]
            get;
            [TypeLibFunc((short)64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(300)]
            [param: In]
            set;
        }

        /// <summary>
        /// The Dev limits are whole numbers, while the matching limits without Dev (HighVoltageMin
        /// and the others) are doubles with their own unit strings.
        /// </summary>
        [DispId(301)]
        int HighVoltageDevMin
        {
            [TypeLibFunc((short)64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(301)]
            get;
            [TypeLibFunc((short)64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(301)]
            [param: In]
            set;
        }

        [DispId(302)]
        int HighVoltageDevMax
        {
            [TypeLibFunc((short)64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(302)]
            get;
            [TypeLibFunc((short)64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(302)]
            [param: In]
            set;
        }

        [DispId(303)]
        int VideoOffsetDevMin
        {
            [TypeLibFunc((short)64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(303)]
            get;
            [TypeLibFunc((short)64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(303)]
            [param: In]
            set;
        }

        [DispId(304)]
        int VideoOffsetDevMax
        {
            [TypeLibFunc((short)64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(304)]
            get;
            [TypeLibFunc((short)64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(304)]
            [param: In]
            set;
        }

        /// <summary>
        /// A double that takes its meaning from HighVoltageMin_Unit, so the number alone does not
        /// say what scale it is on.
        /// </summary>
        [DispId(305)]
        double HighVoltageMin
        {
            [TypeLibFunc((short)64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(305)]
            get;
            [TypeLibFunc((short)64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(305)]
            [param: In]
            set;
        }

        /// <summary>
        /// Has only a getter: the unit is fixed by the COM object and cannot be changed from
        /// managed code.
        /// </summary>
        [DispId(306)]
        string HighVoltageMin_Unit
        {
            [TypeLibFunc((short)64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(306)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(307)]
        double HighVoltageMax
        {
            [TypeLibFunc((short)64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(307)]
            get;
            [TypeLibFunc((short)64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(307)]
            [param: In]
            set;
        }

        [DispId(308)]
        string HighVoltageMax_Unit
        {
            [TypeLibFunc((short)64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(308)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(309)]
        double VideoOffsetMin
        {
            [TypeLibFunc((short)64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(309)]
            get;
            [TypeLibFunc((short)64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(309)]
            [param: In]
            set;
        }

        [DispId(310)]
        string VideoOffsetMin_Unit
        {
            [TypeLibFunc((short)64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(310)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(311)]
        double VideoOffsetMax
        {
            [TypeLibFunc((short)64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(311)]
            get;
            [TypeLibFunc((short)64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(311)]
            [param: In]
            set;
        }

        [DispId(312)]
        string VideoOffsetMax_Unit
        {
            [TypeLibFunc((short)64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(312)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Valid values can be read from LogicalChannel_Choices; these declarations apply no range
        /// check before the value reaches the COM object.
        /// </summary>
        [DispId(313)]
        int LogicalChannel
        {
            [TypeLibFunc((short)64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(313)]
            get;
            [TypeLibFunc((short)64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(313)]
            [param: In]
            set;
        }

        /// <summary>
        /// Also returned as a VARIANT, so the caller must inspect the type of the value before
        /// reading entries from it.
        /// </summary>
        [DispId(314)]
        object LogicalChannel_Choices
        {
            [TypeLibFunc((short)64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(314)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        /// <summary>
        /// Marshalled like Name, as a BSTR in both directions, but under its own DispId 315, so the
        /// two names are separate values.
        /// </summary>
        [DispId(315)]
        string SecondName
        {
            [TypeLibFunc((short)64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(315)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [TypeLibFunc((short)64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(315)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }
}
