/*
 * Gives .NET code a typed view of a COM dual interface on a driver object, reached through the
 * vtable or through IDispatch. Every member is an InternalCall stub with no body: the runtime
 * marshals the arguments and forwards each call to the COM object, so no logic runs in managed
 * code. Strings cross as BSTR, object values as VARIANT or IDispatch, and plain ints pass by
 * value. A cast from a COM object to this interface succeeds only if that object answers
 * QueryInterface for the Guid given below.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace BRABETIX
{
  /// <summary>
  /// For a ComImport interface the runtime assigns vtable slots in declaration order, after the
  /// IUnknown and IDispatch slots. Reordering, inserting or removing a member here would shift
  /// every later early-bound call onto the wrong native slot.
  /// </summary>
  [ComImport, Guid("F6FFBE83-F497-11D1-9732-006008657DC4"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
  public interface IDrvMicroControllerV1 : IDrvV24MicroControllerBase
  {
    [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(1)]
    void Beep();

    /// <summary>
    /// Each DispId must equal the id the COM object uses, because late-bound calls look members up
    /// by these numbers; a property's getter and setter share one id.
    /// </summary>
    [DispId(2)]
    string Name
    {
      // The returned BSTR is turned into a managed string, and the marshaler releases the native
      // copy.
      [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(2)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(2)]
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
    /// The class name goes in as a BSTR. The result comes back as an IDispatch pointer wrapped in a
    /// runtime callable wrapper, so callers cast it to whatever interface they need.
    /// </summary>
    [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(100), MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);

    [DispId(101)]
    string Class
    {
      [DispId(101), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
    }

    [DispId(102)]
    int SubNodes
    {
      [DispId(102), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
      get;
    }

    [DispId(103)]
    int RefCount
    {
      [MethodImpl(MethodImplOptions.InternalCall), DispId(103), TypeLibFunc(TypeLibFuncFlags.FHidden)]
      get;
    }

    [DispId(104)]
    int State
    {
      [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(104), MethodImpl(MethodImplOptions.InternalCall)]
      get;
    }

    /// <summary>
    /// Marshaled as a VARIANT, so the managed type of the value depends on what the COM object
    /// stores; check it before casting.
    /// </summary>
    [DispId(105)]
    object State_Choices
    {
      [MethodImpl(MethodImplOptions.InternalCall), DispId(105), TypeLibFunc(TypeLibFuncFlags.FHidden)]
      [return: MarshalAs(UnmanagedType.Struct)]
      get;
    }

    [DispId(106)]
    int Calibrateable
    {
      [DispId(106), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
      get;
    }

    [DispId(107), MethodImpl(MethodImplOptions.InternalCall)]
    void DoCalibration();

    /// <summary>
    /// DispId 0 makes this indexer the default member, which late-bound clients invoke when they
    /// index the object directly. The key travels as a VARIANT, so an int or a string passes
    /// unchanged, and the COM object decides which it accepts.
    /// </summary>
    [DispId(0)]
    object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex]
    {
      [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0)]
      [return: MarshalAs(UnmanagedType.IDispatch)]
      get;
    }

    [DispId(108)]
    int TotalSubNodes
    {
      [DispId(108), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
      get;
    }

    /// <summary>
    /// Both accessors pass the value as an IDispatch pointer, so an assigned object must be
    /// marshalable as IDispatch, such as one returned by another COM call.
    /// </summary>
    [DispId(300)]
    object ComPort
    {
      [DispId(300), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.IDispatch)]
      get;
      [DispId(300), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
      [param: In, MarshalAs(UnmanagedType.IDispatch)]
      set;
    }

    [DispId(301)]
    object ComPort_Choices
    {
      [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(301), MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.Struct)]
      get;
    }

    /// <summary>
    /// The [In] int is copied one way to the COM object. The unit of the number is not fixed by
    /// this declaration and is read as a string from TimeOut_Unit.
    /// </summary>
    [DispId(302)]
    int Timeout
    {
      [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(302), MethodImpl(MethodImplOptions.InternalCall)]
      get;
      [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(302), MethodImpl(MethodImplOptions.InternalCall)]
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
    /// Follows the Timeout pattern: the int is passed by value, and BusyWaitTime_Unit reports its
    /// unit.
    /// </summary>
    [DispId(401)]
    int BusyWaitTime
    {
      [DispId(401), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(401)]
      [param: In]
      set;
    }

    [DispId(402)]
    string BusyWaitTime_Unit
    {
      [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(402), MethodImpl(MethodImplOptions.InternalCall)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
    }
  }
}
