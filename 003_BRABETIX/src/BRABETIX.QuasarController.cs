/*
 * Declares two COM interfaces that let managed code drive a native Quasar controller object.
 * Neither interface has a managed body, so the runtime forwards every call to the COM object
 * behind the wrapper. Both interfaces declare the same leading members, with the same dispatch ids
 * and in the same order (1 to 108, then 300 and 301). IDrvQuasarController goes on with USB,
 * phase, speed, magnification and system-type members (302 to 312). Early-bound calls use vtable
 * slots, so declaration order is the layout contract, while late-bound callers reach members by
 * DispId.
 */
namespace BRABETIX
{
  using System;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;

  /// <summary>
  /// The runtime matches this interface to the native object by this Guid when it queries for the
  /// interface during a cast, so changing the Guid makes that cast throw InvalidCastException.
  /// </summary>
  [ComImport()]
  [Guid("EC8DE813-21D8-439A-8015-E20E0AAF3E63")]
  [TypeLibType(4176)]
  public interface IDrvQuasarController : IPhysicalDevice
  {
    /// <summary>
    /// InternalCall with the Runtime code type means there is no IL body, and the runtime's COM
    /// stub makes the call. PreserveSig is not set, so a failing HRESULT from any member is thrown
    /// as an exception rather than returned.
    /// </summary>
    [DispId(1)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [TypeLibFunc(64)]
    void Beep();

    /// <summary>
    /// The string is marshaled as a BSTR in both directions. The setter's parameter is marked In,
    /// so it is passed to the native side only.
    /// </summary>
    [DispId(2)]
    string Name
    {
      [DispId(2)]
      [return: MarshalAs(UnmanagedType.BStr)]
      [TypeLibFunc(64)]
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      get;
      [DispId(2)]
      [TypeLibFunc(64)]
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      [param: MarshalAs(UnmanagedType.BStr)]
      [param: In]
      set;
    }

    /// <summary>
    /// Read-only, so the interface declares a getter slot and no setter slot.
    /// </summary>
    [DispId(3)]
    int ID
    {
      [DispId(3)]
      [TypeLibFunc(64)]
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      get;
    }

    /// <summary>
    /// The class name is sent as a BSTR and the result comes back as an IDispatch pointer typed as
    /// object. Its members can then be reached late-bound, or by casting it to an interface whose
    /// Guid it answers to.
    /// </summary>
    [DispId(100)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [TypeLibFunc(64)]
    object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);

    [DispId(101)]
    string Class
    {
      [DispId(101)]
      [return: MarshalAs(UnmanagedType.BStr)]
      [TypeLibFunc(64)]
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      get;
    }

    [DispId(102)]
    int SubNodes
    {
      [DispId(102)]
      [TypeLibFunc(64)]
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      get;
    }

    [DispId(103)]
    int RefCount
    {
      [DispId(103)]
      [TypeLibFunc(64)]
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      get;
    }

    [DispId(104)]
    int State
    {
      [DispId(104)]
      [TypeLibFunc(64)]
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      get;
    }

    /// <summary>
    /// Returned as a VARIANT (UnmanagedType.Struct), which the marshaler turns into the managed
    /// type matching the variant's type, so callers must check what they receive.
    /// </summary>
    [DispId(105)]
    object State_Choices
    {
      [DispId(105)]
      [return: MarshalAs(UnmanagedType.Struct)]
      [TypeLibFunc(64)]
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      get;
    }

    [DispId(106)]
    int Calibrateable
    {
      [DispId(106)]
      [TypeLibFunc(64)]
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      get;
    }

    /// <summary>
    /// Takes no arguments and returns nothing, so a failure can reach the caller only as an
    /// exception.
    /// </summary>
    [DispId(107)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    void DoCalibration();

    /// <summary>
    /// DispId 0 makes this indexer the default member for late-bound callers. vIndex goes across as
    /// a VARIANT, so the declaration accepts any value the marshaler can convert, and the result
    /// comes back as an IDispatch object.
    /// </summary>
    [DispId(0)]
    object this[
      [In, MarshalAs(UnmanagedType.Struct)] object vIndex] 
    {
      [DispId(0)]
      [return: MarshalAs(UnmanagedType.IDispatch)]
      [TypeLibFunc(64)]
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      get;
    }

    [DispId(108)]
    int TotalSubNodes
    {
      [DispId(108)]
      [TypeLibFunc(64)]
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      get;
    }

    /// <summary>
    /// Both accessors pass an IDispatch pointer, so a managed object assigned here is marshaled as
    /// an IDispatch interface. The getter comes before the setter and takes the earlier slot.
    /// </summary>
    [DispId(300)]
    object Controller
    {
      [DispId(300)]
      [return: MarshalAs(UnmanagedType.IDispatch)]
      [TypeLibFunc(64)]
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      get;
      [DispId(300)]
      [TypeLibFunc(64)]
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      [param: MarshalAs(UnmanagedType.IDispatch)]
      [param: In]
      set;
    }

    /// <summary>
    /// Same VARIANT return as State_Choices, so the same caution applies to the returned type.
    /// </summary>
    [DispId(301)]
    object Controller_Choices
    {
      [DispId(301)]
      [return: MarshalAs(UnmanagedType.Struct)]
      [TypeLibFunc(64)]
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      get;
    }

    /// <summary>
    /// USBVendor, USBProduct and USBDevice each carry a BSTR both ways and take two slots, one for
    /// the getter and one for the setter.
    /// </summary>
    [DispId(302)]
    string USBVendor
    {
      [DispId(302)]
      [return: MarshalAs(UnmanagedType.BStr)]
      [TypeLibFunc(64)]
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      get;
      [DispId(302)]
      [TypeLibFunc(64)]
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      [param: MarshalAs(UnmanagedType.BStr)]
      [param: In]
      set;
    }

    [DispId(303)]
    string USBProduct
    {
      [DispId(303)]
      [return: MarshalAs(UnmanagedType.BStr)]
      [TypeLibFunc(64)]
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      get;
      [DispId(303)]
      [TypeLibFunc(64)]
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      [param: MarshalAs(UnmanagedType.BStr)]
      [param: In]
      set;
    }

    /// <summary>
    /// The int setters pass the value by value with no range check on the managed side; any limit
    /// is enforced by the native object.
    /// </summary>
    [DispId(304)]
    int PhaseDevMin
    {
      [DispId(304)]
      [TypeLibFunc(64)]
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      get;
      [DispId(304)]
      [TypeLibFunc(64)]
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      [param: In]
      set;
    }

    [DispId(305)]
    int PhaseDevMax
    {
      [DispId(305)]
      [TypeLibFunc(64)]
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      get;
      [DispId(305)]
      [TypeLibFunc(64)]
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      [param: In]
      set;
    }

    [DispId(306)]
    int SpeedDevMin
    {
      [DispId(306)]
      [TypeLibFunc(64)]
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      get;
      [DispId(306)]
      [TypeLibFunc(64)]
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      [param: In]
      set;
    }

    [DispId(307)]
    int SpeedDevMax
    {
      [DispId(307)]
      [TypeLibFunc(64)]
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      get;
      [DispId(307)]
      [TypeLibFunc(64)]
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      [param: In]
      set;
    }

    /// <summary>
    /// Read-only BSTR, so it takes a single slot, unlike the read-write string members around it.
    /// </summary>
    [DispId(308)]
    string Revision
    {
      [DispId(308)]
      [return: MarshalAs(UnmanagedType.BStr)]
      [TypeLibFunc(64)]
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      get;
    }

    /// <summary>
    /// A double crosses unchanged as an 8-byte floating value.
    /// </summary>
    [DispId(309)]
    double InternalMagnification
    {
      [DispId(309)]
      [TypeLibFunc(64)]
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      get;
      [DispId(309)]
      [TypeLibFunc(64)]
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      [param: In]
      set;
    }

    /// <summary>
    /// Read-write int that sits next to SystemType_Choices in both DispId order and slot order.
    /// </summary>
    [DispId(310)]
    int SystemType
    {
      [DispId(310)]
      [TypeLibFunc(64)]
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      get;
      [DispId(310)]
      [TypeLibFunc(64)]
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      [param: In]
      set;
    }

    [DispId(311)]
    object SystemType_Choices
    {
      [DispId(311)]
      [return: MarshalAs(UnmanagedType.Struct)]
      [TypeLibFunc(64)]
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      get;
    }

    /// <summary>
    /// Last member of the interface. Appending new members after it is the only change that leaves
    /// every existing slot where it is.
    /// </summary>
    [DispId(312)]
    string USBDevice
    {
      [DispId(312)]
      [return: MarshalAs(UnmanagedType.BStr)]
      [TypeLibFunc(64)]
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      get;
      [DispId(312)]
      [TypeLibFunc(64)]
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      [param: MarshalAs(UnmanagedType.BStr)]
      [param: In]
      set;
    }
  }

  /// <summary>
  /// A separate Guid, so the native object must answer to this IID on its own. Its members repeat
  /// the first interface's leading members in the same order and with the same DispIds, so the two
  /// vtables match up to Controller_Choices. The interface stops there, so the USB, phase, speed
  /// and system settings are reachable only through IDrvQuasarController.
  /// </summary>
  [ComImport()]
  [TypeLibType(4176)]
  [Guid("68DF8D61-28DC-459C-B3FC-80A57241FCBC")]
  public interface IDrvQuasarControllerDevice : IPhysicalDevice
  {
    [TypeLibFunc(64)]
    [DispId(1)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    void Beep();

    [DispId(2)]
    string Name
    {
      [DispId(2)]
      [return: MarshalAs(UnmanagedType.BStr)]
      [TypeLibFunc(64)]
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      get;
      [DispId(2)]
      [TypeLibFunc(64)]
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      [param: MarshalAs(UnmanagedType.BStr)]
      [param: In]
      set;
    }

    [DispId(3)]
    int ID
    {
      [DispId(3)]
      [TypeLibFunc(64)]
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      get;
    }

    /// <summary>
    /// Two attributes combined in one list here; this is the same metadata as listing them
    /// separately.
    /// </summary>
    [TypeLibFunc(64), DispId(100)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);

    [DispId(101)]
    string Class
    {
      [DispId(101)]
      [return: MarshalAs(UnmanagedType.BStr)]
      [TypeLibFunc(64)]
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      get;
    }

    [DispId(102)]
    int SubNodes
    {
      [DispId(102)]
      [TypeLibFunc(64)]
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      get;
    }

    [DispId(103)]
    int RefCount
    {
      [DispId(103)]
      [TypeLibFunc(64)]
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      get;
    }

    [DispId(104)]
    int State
    {
      [DispId(104)]
      [TypeLibFunc(64)]
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      get;
    }

    [DispId(105)]
    object State_Choices
    {
      [DispId(105)]
      [return: MarshalAs(UnmanagedType.Struct)]
      [TypeLibFunc(64)]
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      get;
    }

    [DispId(106)]
    int Calibrateable
    {
      [DispId(106)]
      [TypeLibFunc(64)]
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      get;
    }

    [DispId(107)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    void DoCalibration();

    /// <summary>
    /// Default indexer under DispId 0, matching the first interface's indexer in both slot and
    /// marshaling.
    /// </summary>
    [DispId(0)]
    object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] 
    {
      [DispId(0)]
      [return: MarshalAs(UnmanagedType.IDispatch)]
      [TypeLibFunc(64)]
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      get;
    }

    [DispId(108)]
    int TotalSubNodes
    {
      [DispId(108)]
      [TypeLibFunc(64)]
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      get;
    }

    /// <summary>
    /// Read-write IDispatch property. Its setter slot comes right after the getter, as in the first
    /// interface.
    /// </summary>
    [DispId(300)]
    object Controller
    {
      [DispId(300)]
      [return: MarshalAs(UnmanagedType.IDispatch)]
      [TypeLibFunc(64)]
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      get;
      [DispId(300)]
      [TypeLibFunc(64)]
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      [param: MarshalAs(UnmanagedType.IDispatch)]
      [param: In]
      set;
    }

    /// <summary>
    /// Final member, and this interface's vtable ends here. Adding members above it would shift its
    /// slot away from the matching slot in IDrvQuasarController.
    /// </summary>
    [DispId(301)]
    object Controller_Choices
    {
      [DispId(301)]
      [return: MarshalAs(UnmanagedType.Struct)]
      [TypeLibFunc(64)]
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      get;
    }
  }
}
