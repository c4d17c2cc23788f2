/*
 * Declares the managed view of a COM dual interface so .NET code can drive a Galvo device object
 * that a COM server creates. The runtime supplies every member body: each call goes through this
 * interface's vtable slot to the native object. Strings are marshaled as BSTR, object results as
 * IDispatch pointers or VARIANTs, and a failing HRESULT comes back as a managed exception.
 * Late-bound callers reach the same members through IDispatch by their DispId numbers instead.
 * Nothing is stored on the managed side, so each getter and setter reads or writes the COM object
 * directly.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BRABETIX {
  /// <summary>
  /// The Guid is the interface ID requested through QueryInterface when a COM object is cast to
  /// this type; if it differs from the server's, the cast throws InvalidCastException.
  /// </summary>
  [ComImport]
  [Guid("A26F950A-E2F4-11D4-8FC8-00C04FA150DA")]
  [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
  public interface IDrvMA4GalvoV1 : IDrvMA4ControllerV1Device {
    /// <summary>
    /// TypeLibFunc 0x40 is FHidden, which hides the member from type-library browsers and has no
    /// effect on calls; the same flag appears on most members below.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1)]
    [TypeLibFunc((short)0x40)]
    void Beep();

    /// <summary>
    /// The getter receives a BSTR that the marshaler turns into a managed string and frees; the
    /// setter builds a BSTR from the managed string and passes it one way only.
    /// </summary>
    [DispId(2)]
    string Name
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc((short)0x40)]
      [DispId(2)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc((short)0x40)]
      [DispId(2)]
      [param: MarshalAs(UnmanagedType.BStr)]
      [param: In]
      set;
    }

    /// <summary>
    /// No setter is declared, so assigning ID from C# does not compile.
    /// </summary>
    [DispId(3)]
    int ID
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc((short)0x40)]
      [DispId(3)]
      get;
    }

    /// <summary>
    /// sClass is sent as a BSTR; the IDispatch result arrives wrapped in a runtime callable
    /// wrapper, so callers cast it to a known interface or use dynamic to reach its members.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(100)]
    [TypeLibFunc((short)0x40)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);

    [DispId(101)]
    string Class
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc((short)0x40)]
      [DispId(101)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
    }

    [DispId(102)]
    int SubNodes
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc((short)0x40)]
      [DispId(102)]
      get;
    }

    [DispId(103)]
    int RefCount
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc((short)0x40)]
      [DispId(103)]
      get;
    }

    [DispId(104)]
    int State
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc((short)0x40)]
      [DispId(104)]
      get;
    }

    /// <summary>
    /// Marshaled as a VARIANT, so the managed type of the result depends on what the server puts in
    /// it; for example, a VARIANT holding a SAFEARRAY arrives as a System.Array. Check the runtime
    /// type before casting; the same holds for the other _Choices members.
    /// </summary>
    [DispId(105)]
    object State_Choices
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc((short)0x40)]
      [DispId(105)]
      [return: MarshalAs(UnmanagedType.Struct)]
      get;
    }

    [DispId(106)]
    int Calibrateable
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc((short)0x40)]
      [DispId(106)]
      get;
    }

    /// <summary>
    /// Unlike most members, this method carries no TypeLibFunc flag, so type-library browsers show
    /// it rather than hiding it.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(107)]
    void DoCalibration();

    /// <summary>
    /// DispId 0 is DISPID_VALUE, making this indexer the default member that late-bound callers can
    /// index directly. vIndex travels as a VARIANT, so any value convertible to one compiles; which
    /// kinds the server accepts is not fixed by this declaration.
    /// </summary>
    [DispId(0)]
    object this[
        [MarshalAs(UnmanagedType.Struct), In] object vIndex
    ]
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc((short)0x40)]
      [DispId(0)]
      [return: MarshalAs(UnmanagedType.IDispatch)]
      get;
    }

    [DispId(108)]
    int TotalSubNodes
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc((short)0x40)]
      [DispId(108)]
      get;
    }

    /// <summary>
    /// Both directions use an IDispatch pointer: the getter returns a wrapped COM object, and the
    /// setter marshals the assigned object as IDispatch.
    /// </summary>
    [DispId(300)]
    object Controller
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc((short)0x40)]
      [DispId(300)]
      [return: MarshalAs(UnmanagedType.IDispatch)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc((short)0x40)]
      [DispId(300)]
      [param: MarshalAs(UnmanagedType.IDispatch)]
      [param: In]
      set;
    }

    [DispId(301)]
    object Controller_Choices
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc((short)0x40)]
      [DispId(301)]
      [return: MarshalAs(UnmanagedType.Struct)]
      get;
    }

    /// <summary>
    /// int values pass by value with no conversion; In on the setter parameter only states the
    /// direction.
    /// </summary>
    [DispId(500)]
    int Type
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc((short)0x40)]
      [DispId(500)]
      get;
      [param: In]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc((short)0x40)]
      [DispId(500)]
      set;
    }

    [DispId(501)]
    object Type_Choices
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc((short)0x40)]
      [DispId(501)]
      [return: MarshalAs(UnmanagedType.Struct)]
      get;
    }

    /// <summary>
    /// Each min and max has its own setter, and the managed side checks nothing, so any rule that
    /// min stays at or below max rests with the COM object; a violation would surface only as a
    /// failing HRESULT turned into an exception.
    /// </summary>
    [DispId(502)]
    int GainDevMin
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc((short)0x40)]
      [DispId(502)]
      get;
      [param: In]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc((short)0x40)]
      [DispId(502)]
      set;
    }

    [DispId(503)]
    int GainDevMax
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc((short)0x40)]
      [DispId(503)]
      get;
      [param: In]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc((short)0x40)]
      [DispId(503)]
      set;
    }

    [DispId(504)]
    double GainMin
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc((short)0x40)]
      [DispId(504)]
      get;
      [param: In]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc((short)0x40)]
      [DispId(504)]
      set;
    }

    [DispId(505)]
    double GainMax
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc((short)0x40)]
      [DispId(505)]
      get;
      [param: In]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc((short)0x40)]
      [DispId(505)]
      set;
    }

    [DispId(506)]
    double OffsetMin
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc((short)0x40)]
      [DispId(506)]
      get;
      [param: In]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc((short)0x40)]
      [DispId(506)]
      set;
    }

    [DispId(507)]
    double OffsetMax
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc((short)0x40)]
      [DispId(507)]
      get;
      [param: In]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc((short)0x40)]
      [DispId(507)]
      set;
    }

    [DispId(508)]
    int OffsetDevMin
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc((short)0x40)]
      [DispId(508)]
      get;
      [param: In]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc((short)0x40)]
      [DispId(508)]
      set;
    }

    [DispId(509)]
    int OffsetDevMax
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc((short)0x40)]
      [DispId(509)]
      get;
      [param: In]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc((short)0x40)]
      [DispId(509)]
      set;
    }

    /// <summary>
    /// DispIds skip from 509 to 512 here and from 513 to 516 below; each number must match the
    /// server's exactly, so leave the gaps in place rather than renumbering.
    /// </summary>
    [DispId(512)]
    int PositionDevMin
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc((short)0x40)]
      [DispId(512)]
      get;
      [param: In]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc((short)0x40)]
      [DispId(512)]
      set;
    }

    [DispId(513)]
    int PositionDevMax
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc((short)0x40)]
      [DispId(513)]
      get;
      [param: In]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc((short)0x40)]
      [DispId(513)]
      set;
    }

    /// <summary>
    /// The _Unit properties are read-only BSTR strings and give no way to change the unit from
    /// managed code.
    /// </summary>
    [DispId(516)]
    string OffsetMin_Unit
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc((short)0x40)]
      [DispId(516)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
    }

    [DispId(517)]
    string OffsetMax_Unit
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc((short)0x40)]
      [DispId(517)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
    }

    [DispId(518)]
    int DampingDelay
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc((short)0x40)]
      [DispId(518)]
      get;
      [param: In]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc((short)0x40)]
      [DispId(518)]
      set;
    }

    [DispId(519)]
    string DampingDelay_Unit
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc((short)0x40)]
      [DispId(519)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
    }

    /// <summary>
    /// EFlashID is marshaled as its underlying integral value, and the runtime does no range check,
    /// so a number the server returns outside the enum's named members still converts.
    /// </summary>
    [DispId(520)]
    EFlashID FlashID
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc((short)0x40)]
      [DispId(520)]
      get;
      [param: In]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc((short)0x40)]
      [DispId(520)]
      set;
    }

    [DispId(521)]
    object FlashID_Choices
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc((short)0x40)]
      [DispId(521)]
      [return: MarshalAs(UnmanagedType.Struct)]
      get;
    }

    /// <summary>
    /// The ParkPos properties are read-only: no setter is declared, so the managed side can only
    /// read them.
    /// </summary>
    [DispId(522)]
    int ParkPosMirror
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc((short)0x40)]
      [DispId(522)]
      get;
    }

    [DispId(523)]
    int ParkPosPolFilter
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc((short)0x40)]
      [DispId(523)]
      get;
    }

    [DispId(524)]
    int ParkPosRefDiode
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc((short)0x40)]
      [DispId(524)]
      get;
    }

    [DispId(525)]
    int NumberOfCalPoints
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc((short)0x40)]
      [DispId(525)]
      get;
    }

    [DispId(526)]
    int CalDataVersion
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc((short)0x40)]
      [DispId(526)]
      get;
    }

    /// <summary>
    /// StepSize is a double, passed by value as an 8-byte floating-point number in both directions
    /// with no conversion.
    /// </summary>
    [DispId(527)]
    double StepSize
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc((short)0x40)]
      [DispId(527)]
      get;
      [param: In]
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc((short)0x40)]
      [DispId(527)]
      set;
    }

    [DispId(528)]
    string StepSize_Unit
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [TypeLibFunc((short)0x40)]
      [DispId(528)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
    }
  }
}
