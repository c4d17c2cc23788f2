/*
 * Exposes a COM object to managed code as an interface that has no managed implementation: the
 * runtime forwards every call to the underlying COM object. Strings cross the boundary as BSTR,
 * object references as IDispatch and open-typed values as VARIANT. Most numeric settings have a
 * read-only string companion ending in _Unit at the next DispId. Several int settings have a
 * _Choices companion that returns a VARIANT.
 */
namespace BRABETIX {
  using System;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;

  /// <summary>
  /// ComImport with no InterfaceType attribute makes this a dual interface, so early-bound calls
  /// use vtable slots in declaration order while late-bound calls use the DispIds. Reordering,
  /// inserting or removing members shifts the slots, and renumbering a DispId breaks late-bound
  /// callers.
  /// </summary>
  [TypeLibType(4176), Guid("39C9919A-6239-11D4-8F99-00C04FA150DA")]
  [ComImport]
  public interface IDrvMCX2StageControllerEx : IDrvV24Device {
    /// <summary>
    /// InternalCall marks that no managed body exists; the runtime routes the call to the COM
    /// object.
    /// </summary>
    [MethodImpl( MethodImplOptions.InternalCall),
    DispId(1), TypeLibFunc(0x40)]
    void Beep();
    [DispId(2)]
    string Name {
      // The getter and setter share DispId 2, as a COM property get and put do. The setter
      // marshals the managed string into a BSTR for the call.
      [MethodImpl( MethodImplOptions.InternalCall),
      DispId(2), TypeLibFunc(0x40)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
      [MethodImpl( MethodImplOptions.InternalCall),
      DispId(2), TypeLibFunc(0x40)]
      [param: In, MarshalAs(UnmanagedType.BStr)]
      set;
    }
    [DispId(3)]
    int ID {
      [MethodImpl( MethodImplOptions.InternalCall),
      DispId(3), TypeLibFunc(0x40)]
      get;
    }
    /// <summary>
    /// Passes the class name as a BSTR and returns whatever IDispatch pointer the COM side hands
    /// back, typed as object. Callers cast it or use late binding to reach its members.
    /// </summary>
    [MethodImpl( MethodImplOptions.InternalCall),
    DispId(100), TypeLibFunc(0x40)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
    [DispId(101)]
    string Class {
      [MethodImpl( MethodImplOptions.InternalCall),
      DispId(101), TypeLibFunc(0x40)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
    }
    [DispId(102)]
    int SubNodes {
      [MethodImpl( MethodImplOptions.InternalCall),
      DispId(102), TypeLibFunc(0x40)]
      get;
    }
    [DispId(103)]
    int RefCount {
      [MethodImpl( MethodImplOptions.InternalCall),
      DispId(103), TypeLibFunc(0x40)]
      get;
    }
    [DispId(104)]
    int State {
      [MethodImpl( MethodImplOptions.InternalCall),
      DispId(104), TypeLibFunc(0x40)]
      get;
    }
    /// <summary>
    /// Returns a VARIANT surfaced as object, so its runtime type depends on what the COM object
    /// fills in. Check it before casting.
    /// </summary>
    [DispId(105)]
    object State_Choices {
      [MethodImpl( MethodImplOptions.InternalCall),
      DispId(105), TypeLibFunc(0x40)]
      [return: MarshalAs(UnmanagedType.Struct)]
      get;
    }
    [DispId(106)]
    int Calibrateable {
      [MethodImpl( MethodImplOptions.InternalCall),
      DispId(106), TypeLibFunc(0x40)]
      get;
    }
    /// <summary>
    /// Unlike its neighbours, this method carries no TypeLibFunc attribute, so its type-library
    /// function flags differ from theirs.
    /// </summary>
    [MethodImpl( MethodImplOptions.InternalCall),
    DispId(107)]
    void DoCalibration();
    /// <summary>
    /// DispId 0 is the COM default member, so late-bound and scripting callers reach this indexer
    /// without naming it. The index is marshaled as a VARIANT, so any value the marshaller can
    /// convert to one is accepted on the managed side.
    /// </summary>
    [DispId(0)]
    object this[
      [In, MarshalAs(UnmanagedType.Struct)] object vIndex] {
      [MethodImpl( MethodImplOptions.InternalCall),
      DispId(0), TypeLibFunc(0x40)]
      [return: MarshalAs(UnmanagedType.IDispatch)]
      get;
    }
    [DispId(108)]
    int TotalSubNodes {
      [MethodImpl( MethodImplOptions.InternalCall),
      DispId(108), TypeLibFunc(0x40)]
      get;
    }
    /// <summary>
    /// ComPort is read and assigned as an IDispatch object reference, not as a string or number.
    /// The COM object decides how long it holds an assigned reference.
    /// </summary>
    [DispId(300)]
    object ComPort {
      [MethodImpl( MethodImplOptions.InternalCall),
      DispId(300), TypeLibFunc(0x40)]
      [return: MarshalAs(UnmanagedType.IDispatch)]
      get;
      [MethodImpl( MethodImplOptions.InternalCall),
      DispId(300), TypeLibFunc(0x40)]
      [param: In, MarshalAs(UnmanagedType.IDispatch)]
      set;
    }
    [DispId(301)]
    object ComPort_Choices {
      [MethodImpl( MethodImplOptions.InternalCall),
      DispId(301), TypeLibFunc(0x40)]
      [return: MarshalAs(UnmanagedType.Struct)]
      get;
    }
    /// <summary>
    /// The _Unit properties are read-only strings supplied by the COM object, so code that converts
    /// a value should read its matching _Unit property rather than assume a unit. TimeOut_Unit is
    /// capitalised differently from Timeout. Late-bound callers look members up by name, so both
    /// spellings must stay as they are.
    /// </summary>
    [DispId(302)]
    int Timeout {
      [MethodImpl( MethodImplOptions.InternalCall),
      DispId(302), TypeLibFunc(0x40)]
      get;
      [MethodImpl( MethodImplOptions.InternalCall),
      DispId(302), TypeLibFunc(0x40)]
      [param: In]
      set;
    }
    [DispId(303)]
    string TimeOut_Unit {
      [MethodImpl( MethodImplOptions.InternalCall),
      DispId(303), TypeLibFunc(0x40)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
    }
    /// <summary>
    /// AutoWait is a read-write int with a _Choices companion rather than a _Unit companion, like
    /// State and Joystick.
    /// </summary>
    [DispId(400)]
    int AutoWait {
      [MethodImpl( MethodImplOptions.InternalCall),
      DispId(400), TypeLibFunc(0x40)]
      get;
      [MethodImpl( MethodImplOptions.InternalCall),
      DispId(400), TypeLibFunc(0x40)]
      [param: In]
      set;
    }
    [DispId(401)]
    object AutoWait_Choices {
      [MethodImpl( MethodImplOptions.InternalCall),
      DispId(401), TypeLibFunc(0x40)]
      [return: MarshalAs(UnmanagedType.Struct)]
      get;
    }
    [DispId(402)]
    int PosTimeout {
      [MethodImpl( MethodImplOptions.InternalCall),
      DispId(402), TypeLibFunc(0x40)]
      get;
      [MethodImpl( MethodImplOptions.InternalCall),
      DispId(402), TypeLibFunc(0x40)]
      [param: In]
      set;
    }
    [DispId(403)]
    string PosTimeout_Unit {
      [MethodImpl( MethodImplOptions.InternalCall),
      DispId(403), TypeLibFunc(0x40)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
    }
    [DispId(404)]
    int StatusPollTime {
      [MethodImpl( MethodImplOptions.InternalCall),
      DispId(404), TypeLibFunc(0x40)]
      get;
      [MethodImpl( MethodImplOptions.InternalCall),
      DispId(404), TypeLibFunc(0x40)]
      [param: In]
      set;
    }
    [DispId(405)]
    string StatusPollTime_Unit {
      [MethodImpl( MethodImplOptions.InternalCall),
      DispId(405), TypeLibFunc(0x40)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
    }
    [DispId(406)]
    string VersionInfo {
      [MethodImpl( MethodImplOptions.InternalCall),
      DispId(406), TypeLibFunc(0x40)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
    }
    /// <summary>
    /// Speed, CalibrationSpeed, JoystickSpeed and Acceleration are doubles passed by value, and
    /// each has a read-only _Unit string at the next DispId.
    /// </summary>
    [DispId(407)]
    double Speed {
      [MethodImpl( MethodImplOptions.InternalCall),
      DispId(407), TypeLibFunc(0x40)]
      get;
      [MethodImpl( MethodImplOptions.InternalCall),
      DispId(407), TypeLibFunc(0x40)]
      [param: In]
      set;
    }
    [DispId(408)]
    string Speed_Unit {
      [MethodImpl( MethodImplOptions.InternalCall),
      DispId(408), TypeLibFunc(0x40)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
    }
    [DispId(409)]
    double CalibrationSpeed {
      [MethodImpl( MethodImplOptions.InternalCall),
      DispId(409), TypeLibFunc(0x40)]
      get;
      [MethodImpl( MethodImplOptions.InternalCall),
      DispId(409), TypeLibFunc(0x40)]
      [param: In]
      set;
    }
    [DispId(410)]
    string CalibrationSpeed_Unit {
      [MethodImpl( MethodImplOptions.InternalCall),
      DispId(410), TypeLibFunc(0x40)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
    }
    [DispId(411)]
    double JoystickSpeed {
      [MethodImpl( MethodImplOptions.InternalCall),
      DispId(411), TypeLibFunc(0x40)]
      get;
      [MethodImpl( MethodImplOptions.InternalCall),
      DispId(411), TypeLibFunc(0x40)]
      [param: In]
      set;
    }
    [DispId(412)]
    string JoystickSpeed_Unit {
      [MethodImpl( MethodImplOptions.InternalCall),
      DispId(412), TypeLibFunc(0x40)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
    }
    [DispId(413)]
    double Acceleration {
      [MethodImpl( MethodImplOptions.InternalCall),
      DispId(413), TypeLibFunc(0x40)]
      get;
      [MethodImpl( MethodImplOptions.InternalCall),
      DispId(413), TypeLibFunc(0x40)]
      [param: In]
      set;
    }
    [DispId(414)]
    string Acceleration_Unit {
      [MethodImpl( MethodImplOptions.InternalCall),
      DispId(414), TypeLibFunc(0x40)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;
    }
    /// <summary>
    /// ActiveAxes declares only a getter, so it cannot be assigned through this interface.
    /// </summary>
    [DispId(415)]
    int ActiveAxes {
      [MethodImpl( MethodImplOptions.InternalCall),
      DispId(415), TypeLibFunc(0x40)]
      get;
    }
    [DispId(416)]
    int Joystick {
      [MethodImpl( MethodImplOptions.InternalCall),
      DispId(416), TypeLibFunc(0x40)]
      get;
      [MethodImpl( MethodImplOptions.InternalCall),
      DispId(416), TypeLibFunc(0x40)]
      [param: In]
      set;
    }
    [DispId(417)]
    object Joystick_Choices {
      [MethodImpl( MethodImplOptions.InternalCall),
      DispId(417), TypeLibFunc(0x40)]
      [return: MarshalAs(UnmanagedType.Struct)]
      get;
    }
    /// <summary>
    /// The three TestTimeout settings are read-write ints with neither a _Unit nor a _Choices
    /// companion. This interface therefore reports no unit or allowed values for them.
    /// </summary>
    [DispId(418)]
    int TestTimeout1 {
      [MethodImpl( MethodImplOptions.InternalCall),
      DispId(418), TypeLibFunc(0x40)]
      get;
      [MethodImpl( MethodImplOptions.InternalCall),
      DispId(418), TypeLibFunc(0x40)]
      [param: In]
      set;
    }
    [DispId(419)]
    int TestTimeout2 {
      [MethodImpl( MethodImplOptions.InternalCall),
      DispId(419), TypeLibFunc(0x40)]
      get;
      [MethodImpl( MethodImplOptions.InternalCall),
      DispId(419), TypeLibFunc(0x40)]
      [param: In]
      set;
    }
    [DispId(420)]
    int TestTimeout3 {
      [MethodImpl( MethodImplOptions.InternalCall),
      DispId(420), TypeLibFunc(0x40)]
      get;
      [MethodImpl( MethodImplOptions.InternalCall),
      DispId(420), TypeLibFunc(0x40)]
      [param: In]
      set;
    }
  }
}
