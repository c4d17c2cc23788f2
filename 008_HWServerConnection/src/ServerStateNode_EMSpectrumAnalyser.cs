/*
 * Declares the EM spectrum analyser node, which connects seven entries by string key when
 * constructed: a capability flag and an activity flag, three UInt32 image IDs, a UInt32 scan
 * update counter and a writable auto noise reduction switch. It registers no dynamic children and
 * does not override CreateDynamicChildNode. Every entry starts at false or 0.
 */
using System;

using SoftwarePatterns;

namespace HWServerConnection
{
  /// <summary>
  /// Summary description for ServerStateNode_EMSpectrumAnalyser.
  /// </summary>
  public class ServerStateNode_EMSpectrumAnalyser : ServerStateNode
  {
    public ITSubjectEntryReadOnly<bool> CanDoEMSpectrumAnalyser = null;
    public ITSubjectEntryReadOnly<bool> IsEMSpectrumAnalyserActive = null;
    public ITSubjectEntryReadOnly<UInt32> DCNoiceImageID = null;
    public ITSubjectEntryReadOnly<UInt32> DCSpectrumImageID = null;
    /// <summary>
    /// UseAutoNoiceReduction is the only writable entry of this node; its key string keeps the same
    /// Noice spelling as the field name.
    /// </summary>
    public ITSubjectEntry<bool> UseAutoNoiceReduction = null;
    public ITSubjectEntryReadOnly<UInt32> ScanUpdateCounter = null;
    public ITSubjectEntryReadOnly<UInt32> DCRAWSpectrumImageID = null;

    public static string StaticNodeName { get { return "EMSpectrumAnalyser"; } }
    public ServerStateNode_EMSpectrumAnalyser() :
      base(StaticNodeName)
    {
      CanDoEMSpectrumAnalyser = CreateConnectedEntry<bool>("CanDoEMSpectrumAnalyser", false);
      IsEMSpectrumAnalyserActive = CreateConnectedEntry<bool>("IsEMSpectrumAnalyserActive", false);
      DCNoiceImageID = CreateConnectedEntry<UInt32>("DCNoiceImageID", 0);
      DCSpectrumImageID = CreateConnectedEntry<UInt32>("DCSpectrumImageID", 0);
      DCRAWSpectrumImageID = CreateConnectedEntry<UInt32>("DCRAWSpectrumImageID", 0);
      UseAutoNoiceReduction = CreateConnectedEntry<bool>("UseAutoNoiceReduction", false);
      ScanUpdateCounter = CreateConnectedEntry<UInt32>("ScanUpdateCounter", 0);
    }
  }
}
