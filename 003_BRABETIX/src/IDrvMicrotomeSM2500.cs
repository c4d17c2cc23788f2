/*
 * Exposes a COM dual interface for a device driver object to .NET, derived from IDrvV24Device. It
 * repeats the common node members, Name, ID, Add, the indexer, State, calibration and the ComPort
 * and Timeout pair, then adds DeviceNumber and TestDelay. Every member is an InternalCall stub
 * that the runtime forwards to the COM object, marshaling strings as BSTR and object values as
 * VARIANT or IDispatch. Casting a COM object to this interface requires that it answer
 * QueryInterface for the Guid below.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace BRABETIX
{
  /// <summary>
  /// Member declaration order fixes the vtable slots after IUnknown and IDispatch, so adding
  /// DeviceNumber or TestDelay anywhere but in matching COM order would misroute early-bound calls.
  /// </summary>
  [ComImport, Guid("B4A95470-9A3A-4F4C-B212-B8ED52441CD5"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
  public interface IDrvMicrotomeSM2500 : IDrvV24Device
  {
    /// <summary>
    /// Splitting the attributes over separate brackets means the same as listing them in one.
    /// </summary>
    [DispId(1)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    void Beep();

    /// <summary>
    /// Getter and setter share DispId 2, and strings cross as BSTR, freed by the marshaler after
    /// the call.
    /// </summary>
    [DispId(2)]
    string Name
    {
      [DispId(2), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
      [TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
      [param: In, MarshalAs(UnmanagedType.BStr)]
      set;
    }

    [DispId(3)]
    int ID
    {
      [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(3)]
      get;
    }

    /// <summary>
    /// Returns an IDispatch-wrapped COM object for the given class name string; cast the result to
    /// use typed members.
    /// </summary>
    [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(100), MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);

    [DispId(101)]
    string Class
    {
      [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(101), MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
    }

    [DispId(102)]
    int SubNodes
    {
      [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(102), MethodImpl(MethodImplOptions.InternalCall)]
      get;
    }

    [DispId(103)]
    int RefCount
    {
      [DispId(103), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
      get;
    }

    [DispId(104)]
    int State
    {
      [DispId(104), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
      get;
    }

    /// <summary>
    /// Returned as a VARIANT, so the managed type is whatever the COM object stores; inspect it
    /// before use.
    /// </summary>
    [DispId(105)]
    object State_Choices
    {
      [DispId(105), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.Struct)]
      get;
    }

    [DispId(106)]
    int Calibrateable
    {
      [TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall), DispId(106)]
      get;
    }

    [DispId(107)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void DoCalibration();

    /// <summary>
    /// DispId 0 marks the default member that late-bound indexing calls. The VARIANT index lets the
    /// COM object accept different key types.
    /// </summary>
    [DispId(0)]
    object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex]
    {
      [DispId(0), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
      [return: MarshalAs(UnmanagedType.IDispatch)]
      get;
    }

    [DispId(108)]
    int TotalSubNodes
    {
      [DispId(108), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
      get;
    }

    /// <summary>
    /// Both accessors marshal through IDispatch, so the setter needs a COM-callable object.
    /// </summary>
    [DispId(300)]
    object ComPort
    {
      [TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall), DispId(300)]
      [return: MarshalAs(UnmanagedType.IDispatch)]
      get;
      [DispId(300), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
      [param: In, MarshalAs(UnmanagedType.IDispatch)]
      set;
    }

    [DispId(301)]
    object ComPort_Choices
    {
      [DispId(301), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
      [return: MarshalAs(UnmanagedType.Struct)]
      get;
    }

    /// <summary>
    /// The int is passed by value; TimeOut_Unit gives its unit as a string.
    /// </summary>
    [DispId(302)]
    int Timeout
    {
      [MethodImpl(MethodImplOptions.InternalCall), DispId(302), TypeLibFunc(TypeLibFuncFlags.FHidden)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(302)]
      [param: In]
      set;
    }

    [DispId(303)]
    string TimeOut_Unit
    {
      [MethodImpl(MethodImplOptions.InternalCall), DispId(303), TypeLibFunc(TypeLibFuncFlags.FHidden)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
    }

    /// <summary>
    /// A plain int property: the setter copies the value to the COM object, and the getter reads
    /// back what that object reports.
    /// </summary>
    [DispId(406)]
    int DeviceNumber
    {
      [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(406), MethodImpl(MethodImplOptions.InternalCall)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(406)]
      [param: In]
      set;
    }

    /// <summary>
    /// Sent and read as a plain int. This interface declares no unit property for it, so its scale
    /// is set by the COM object alone.
    /// </summary>
    [DispId(407)]
    int TestDelay
    {
      [DispId(407), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
      get;
      [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(407), MethodImpl(MethodImplOptions.InternalCall)]
      [param: In]
      set;
    }
  }
}
