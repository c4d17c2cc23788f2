/*
 * Declares the ROI scan node. It connects capability flags, writable switches for ROI, bleach and
 * 3D-limited ROI scans, current ROI set IDs, the current bleach point, AOTF limits and zoom-in
 * state, each by string key. It has no dynamic children. Every flag starts at false and the set
 * IDs at 0; the bleach point and the 3D section bounds start at other values.
 */
using System;

using SoftwarePatterns;

namespace HWServerConnection
{
  /// <summary>
  /// Summary description for ServerStateNode_ROIScan.
  /// </summary>
  public class ServerStateNode_ROIScan : ServerStateNode
  {
    public ITSubjectEntryReadOnly<bool> CanDoROIScan = null;
    /// <summary>
    /// Set IDs are UInt32, while the current bleach point is a signed int, which lets it hold -1.
    /// </summary>
    public ITSubjectEntryReadOnly<UInt32> CurrentDCROISetID = null;
    public ITSubjectEntryReadOnly<UInt32> CurrentDCBleachPointROISetID = null;
    public ITSubjectEntry<int> CurrentBleachPoint = null;
    public ITSubjectEntryReadOnly<bool> CanDoROIBiDir = null;
    /// <summary>
    /// set to true for roi scan, TRUE=DC_ROI_SCAN , FALSE=DC_SYSTEM_SCAN
    /// </summary>
    public ITSubjectEntry<bool> EnableRoiScan = null;
    /// <summary>
    /// set to true for Bleaching , use together with DC_ROI_SCAN
    /// </summary>
    public ITSubjectEntry<bool> EnableBleachScan = null;
    /// <summary>
    /// tests wether scan system hardware supports bleaching
    /// </summary>
    public ITSubjectEntryReadOnly<bool> CanDoBleach = null;

    public ITSubjectEntryReadOnly<bool> IsBleachPointCalibrationEnabled = null;
   
    public ITSubjectEntryReadOnly<double> MinAOTFPixelResolution = null;
    public ITSubjectEntryReadOnly<bool> IsAotfHighLowSwitchAvailable = null;
    public ITSubjectEntryReadOnly<bool> CanDoROIZoomIn = null;
    public ITSubjectEntryReadOnly<bool> EnableZoomInRoiScanning = null;
    public ITSubjectEntryReadOnly<bool> CanDoUndoLastRoiZoomIn = null;

    public ITSubjectEntryReadOnly<bool> CanDo3DLimitedRoiScan = null;
    public ITSubjectEntry<bool> Is3DLimitedRoiScanEnabled = null;
    public ITSubjectEntry<int> First3DRoiSection = null;
    public ITSubjectEntry<int> Last3DRoiSection = null;

    public static string StaticNodeName { get { return "ROIScan"; } }
    /// <summary>
    /// Declared without an initializer below the node name, but assigned last in the constructor
    /// like the other entries.
    /// </summary>
    public ITSubjectEntryReadOnly<bool> IsManipulationROIEnabled;

    public ServerStateNode_ROIScan() :
      base(StaticNodeName)
    {
      CanDoROIScan = CreateConnectedEntry<bool>("CanDoROIScan", false);
      CurrentDCROISetID = CreateConnectedEntry<UInt32>("CurrentDCROISetID", 0);
      CurrentDCBleachPointROISetID = CreateConnectedEntry<UInt32>("CurrentDCBleachPointROISetID", 0);
      // The bleach point starts at -1, not 0, so -1 is the value seen before any other is written;
      // code using it as an index must allow for it.
      CurrentBleachPoint = CreateConnectedEntry<int>("CurrentBleachPoint", -1);
      CanDoROIBiDir = CreateConnectedEntry<bool>("CanDoROIBiDir", false);
      CanDoBleach = CreateConnectedEntry<bool>("CanDoBleach", false);
      EnableRoiScan = CreateConnectedEntry<bool>("EnableRoiScan", false);
      // The flag is set on the entry CreateConnectedEntry just returned, so it must follow that
      // call; EnableRoiScan is the only entry in this node with it set.
      EnableRoiScan.TraceChangesInLogFile = true;
      MinAOTFPixelResolution = CreateConnectedEntry<double>("MinAOTFPixelResolution", 0);
      IsAotfHighLowSwitchAvailable = CreateConnectedEntry<bool>("IsAotfHighLowSwitchAvailable", false);
      CanDoROIZoomIn = CreateConnectedEntry<bool>("CanDoROIZoomIn", false);
      EnableZoomInRoiScanning = CreateConnectedEntry<bool>("EnableZoomInRoiScanning", false);
      CanDoUndoLastRoiZoomIn = CreateConnectedEntry<bool>("CanDoUndoLastRoiZoomIn", false);
      EnableBleachScan = CreateConnectedEntry<bool>("EnableBleachScan", false);
      IsBleachPointCalibrationEnabled = CreateConnectedEntry<bool>("IsBleachPointCalibrationEnabled", false);
      CanDo3DLimitedRoiScan = CreateConnectedEntry<bool>("CanDo3DLimitedRoiScan", false);
      Is3DLimitedRoiScanEnabled = CreateConnectedEntry<bool>("Is3DLimitedRoiScanEnabled", false);
      // Both 3D section bounds start at 1, not 0, so first equals last by default. They are
      // writable, while CanDo3DLimitedRoiScan is read-only.
      First3DRoiSection = CreateConnectedEntry<int>("First3DRoiSection", 1);
      Last3DRoiSection = CreateConnectedEntry<int>("Last3DRoiSection", 1);
      IsManipulationROIEnabled = CreateConnectedEntry<bool>("IsManipulationROIEnabled", false);
    }
  }
}
