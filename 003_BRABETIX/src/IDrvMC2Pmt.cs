/*
 * Declares a COM dual dispatch interface that extends IDrvMC1Pmt, so .NET code can call an
 * existing COM object through these members by fixed dispatch IDs. The Guid and each DispId must
 * match the COM side exactly, or calls bind to the wrong member or fail.
 */
namespace BRABETIX {
using System;
using System.Runtime.InteropServices;

/// <summary>
/// ComImport means .NET supplies no implementation, and every call is marshalled to the COM object.
/// </summary>
[ComImport]
[TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FHidden)]
[Guid("14809181-E478-11D3-B646-00104B555804")]
public interface IDrvMC2Pmt : IDrvMC1Pmt {
  [DispId(1)]
  void Beep();

  [DispId(2)]
  string Name { get; set; }

  [DispId(3)]
  int ID { get; }

  /// <summary>
  /// sClass is sent as a BSTR, and the result comes back as an IDispatch reference typed as object.
  /// </summary>
  [DispId(100)]
  [return: MarshalAs(UnmanagedType.IDispatch)]
  object Add([In][MarshalAs(UnmanagedType.BStr)] string sClass);

  [DispId(101)]
  string Class { get; }

  [DispId(102)]
  int SubNodes { get; }

  [DispId(103)]
  int RefCount { get; }

  [DispId(104)]
  int State { get; }

  [DispId(105)]
  object State_Choices { get; }

  [DispId(106)]
  int Calibrateable { get; }

  [DispId(107)]
  void DoCalibration();

  /// <summary>
  /// DispId 0 makes this indexer the default member, and vIndex is passed as a VARIANT.
  /// </summary>
  [DispId(0)]
  object this[[In][MarshalAs(UnmanagedType.Struct)] object vIndex] {
    [return: MarshalAs(UnmanagedType.IDispatch)]
    get;
  }

  [DispId(108)]
  int TotalSubNodes { get; }

  /// <summary>
  /// Both the getter and the setter marshal the value as an IDispatch reference.
  /// </summary>
  [DispId(300)]
  object MicroController {
    [return: MarshalAs(UnmanagedType.IDispatch)]
    get;
    [param: MarshalAs(UnmanagedType.IDispatch)]
    set;
  }

  [DispId(301)]
  object MicroController_Choices { get; }

  [DispId(400)]
  int DetectorNumber { get; set; }

  [DispId(401)]
  int HighVoltageDevMin { get; }

  [DispId(402)]
  int HighVoltageDevMax { get; }

  [DispId(403)]
  int VideoOffsetDevMin { get; set; }

  [DispId(404)]
  int VideoOffsetDevMax { get; set; }

  [DispId(405)]
  double HighVoltageMax { get; }

  [DispId(406)]
  double HighVoltageMin { get; }

  [DispId(407)]
  double VideoOffsetMax { get; set; }

  [DispId(408)]
  double VideoOffsetMin { get; set; }

  [DispId(409)]
  string HighVoltageMin_Unit { get; }

  [DispId(410)]
  string HighVoltageMax_Unit { get; }

  [DispId(411)]
  string VideoOffsetMin_Unit { get; }

  [DispId(412)]
  string VideoOffsetMax_Unit { get; }

  [DispId(413)]
  object StateMachine {
    [return: MarshalAs(UnmanagedType.IDispatch)]
    get;
    [param: MarshalAs(UnmanagedType.IDispatch)]
    set;
  }

  [DispId(414)]
  object StateMachine_Choices { get; }

  [DispId(415)]
  int LogicalChannel { get; set; }

  [DispId(416)]
  object LogicalChannel_Choices { get; }
}
}
