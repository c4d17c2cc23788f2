/*
 * Declares a second COM dual interface for a driver object with the same members, DispIds and
 * marshaling as IDrvMicroControllerV1, but under its own Guid. Calls go through InternalCall stubs
 * that the runtime forwards to the COM object, so nothing is computed in managed code. A cast to
 * this interface works only when the object answers QueryInterface for this Guid. An object that
 * supports only the other interface makes the cast throw InvalidCastException.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace BRABETIX
{
  /// <summary>
  /// Vtable slots follow declaration order after IUnknown and IDispatch, so the member order must
  /// stay as the COM side defines it. Reordering the attributes inside one bracket changes nothing.
  /// </summary>
  [ComImport, Guid("F6FFBE85-F497-11D1-9732-006008657DC4"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
  public interface IDrvMicroControllerV2 : IDrvV24MicroControllerBase
  {
    [DispId(1), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
    void Beep();

    /// <summary>
    /// Getter and setter share DispId 2. The setter marshals the managed string into a BSTR for the
    /// duration of the call.
    /// </summary>
    [DispId(2)]
    string Name
    {
      [DispId(2), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
      [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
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
    /// Returns the new COM object as IDispatch; the caller receives a runtime callable wrapper and
    /// must cast it to reach typed members.
    /// </summary>
    [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(100), MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);

    [DispId(101)]
    string Class
    {
      [DispId(101), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
    }

    [DispId(102)]
    int SubNodes
    {
      [TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall), DispId(102)]
      get;
    }

    [DispId(103)]
    int RefCount
    {
      [TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall), DispId(103)]
      get;
    }

    [DispId(104)]
    int State
    {
      [MethodImpl(MethodImplOptions.InternalCall), DispId(104), TypeLibFunc(TypeLibFuncFlags.FHidden)]
      get;
    }

    /// <summary>
    /// The VARIANT can hold any automation type, so callers should test the returned object's type
    /// instead of assuming one.
    /// </summary>
    [DispId(105)]
    object State_Choices
    {
      [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(105)]
      [return: MarshalAs(UnmanagedType.Struct)]
      get;
    }

    [DispId(106)]
    int Calibrateable
    {
      [DispId(106), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
      get;
    }

    [MethodImpl(MethodImplOptions.InternalCall), DispId(107)]
    void DoCalibration();

    /// <summary>
    /// Default member, id 0: late-bound code indexing the object lands here. The VARIANT key lets
    /// one indexer accept different key types, and interpreting the key is left to the COM object.
    /// </summary>
    [DispId(0)]
    object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex]
    {
      [DispId(0), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.IDispatch)]
      get;
    }

    [DispId(108)]
    int TotalSubNodes
    {
      [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(108), MethodImpl(MethodImplOptions.InternalCall)]
      get;
    }

    /// <summary>
    /// Values cross as IDispatch in both directions, so the setter needs an object the marshaler
    /// can expose through IDispatch.
    /// </summary>
    [DispId(300)]
    object ComPort
    {
      [MethodImpl(MethodImplOptions.InternalCall), DispId(300), TypeLibFunc(TypeLibFuncFlags.FHidden)]
      [return: MarshalAs(UnmanagedType.IDispatch)]
      get;
      [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(300), MethodImpl(MethodImplOptions.InternalCall)]
      [param: In, MarshalAs(UnmanagedType.IDispatch)]
      set;
    }

    [DispId(301)]
    object ComPort_Choices
    {
      [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(301)]
      [return: MarshalAs(UnmanagedType.Struct)]
      get;
    }

    /// <summary>
    /// The int is sent by value. Its unit is reported separately by TimeOut_Unit.
    /// </summary>
    [DispId(302)]
    int Timeout
    {
      [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(302), MethodImpl(MethodImplOptions.InternalCall)]
      get;
      [DispId(302), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
      [param: In]
      set;
    }

    [DispId(303)]
    string TimeOut_Unit
    {
      [DispId(303), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
    }

    [DispId(400)]
    string Version
    {
      [DispId(400), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
    }

    /// <summary>
    /// The int is copied one way to the COM object; BusyWaitTime_Unit names its unit.
    /// </summary>
    [DispId(401)]
    int BusyWaitTime
    {
      [TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall), DispId(401)]
      get;
      [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(401), MethodImpl(MethodImplOptions.InternalCall)]
      [param: In]
      set;
    }

    [DispId(402)]
    string BusyWaitTime_Unit
    {
      [DispId(402), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
    }
  }
}
