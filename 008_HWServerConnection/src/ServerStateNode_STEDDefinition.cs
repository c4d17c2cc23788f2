/*
 * Declares the STED definition node. It connects capability and support flags, pixel size and zoom
 * limits, two delay lines with the first one's range, default and unit, the STED output power, an
 * error code and several beam routing alignment entries, each by string key. It has no dynamic
 * children. Most entries start at false, 0 or an empty string; the exceptions are noted where they
 * are created.
 */
using SoftwarePatterns;

namespace HWServerConnection
{
  /// <summary>
  /// Summary description for ServerStateNode_STEDDefinition.
  /// </summary>
  public class ServerStateNode_STEDDefinition : ServerStateNode
  {
    public ITSubjectEntryReadOnly<bool> CanDoSTED = null;
    public ITSubjectEntryReadOnly<bool> IsSTEDActive = null;
    public ITSubjectEntryReadOnly<bool> CanDoTurnSTEDFilteWheels = null;
    public ITSubjectEntryReadOnly<bool> CanDoTurnMFPFilterWheel = null;
    public ITSubjectEntryReadOnly<double> ZoomLimit = null;
    public ITSubjectEntry<int> MaxPixelSize = null;
    public ITSubjectEntryReadOnly<string> MaxPixelSizeUnit = null;
    public ITSubjectEntryReadOnly<double> MaxPinholeAiry = null;
    public ITSubjectEntry<int> DelayLine = null;
    public ITSubjectEntryReadOnly<int> DelayLineDefault = null;
    public ITSubjectEntryReadOnly<int> MaxDelayLine = null;
    public ITSubjectEntryReadOnly<int> MinDelayLine = null;
    public ITSubjectEntryReadOnly<string> DelayLineUnit = null;
    public ITSubjectEntryReadOnly<int> STEDOutputPower = null;
    /// <summary>
    /// Status and data are plain writable ints. StatusID and StatusText further below are separate
    /// entries, with the text starting empty.
    /// </summary>
    public ITSubjectEntry<int> BeamRoutingAlignment_Status = null;
    public ITSubjectEntry<int> BeamRoutingAlignment_Data = null;

    public static string StaticNodeName { get { return "STEDDefinition"; } }
    /// <summary>
    /// What is wrong with the STED settings (0 nothing), the second delay line, and the state of
    /// the beam routing alignment (-1 when the GUI took note of it).
    /// </summary>
    public ITSubjectEntryReadOnly<int> STEDErrorDefinition;
    public ITSubjectEntryReadOnly<bool> SupportSTEDFirstDelayLine;
    public ITSubjectEntryReadOnly<bool> SupportSTEDSecondDelayLine;
    public ITSubjectEntry<int> DelayLine2;
    public ITSubjectEntryReadOnly<bool> CanDoSTEDBeamrouting;
    public ITSubjectEntry<int> BeamRoutingAlignment_StatusID;
    public ITSubjectEntry<string> BeamRoutingAlignment_StatusText;

    public ServerStateNode_STEDDefinition() : 
      base(StaticNodeName)
    {
      CanDoSTED = CreateConnectedEntry<bool>("CanDoSTED", false);
      IsSTEDActive = CreateConnectedEntry<bool>("IsSTEDActive", false);
      CanDoTurnSTEDFilteWheels = CreateConnectedEntry<bool>("CanDoTurnSTEDFilteWheels", false);
      // This capability flag starts at true, while every other CanDo flag in this node starts at
      // false.
      CanDoTurnMFPFilterWheel = CreateConnectedEntry<bool>("CanDoTurnMFPFilterWheel", true);
      MaxPixelSize = CreateConnectedEntry<int>("MaxPixelSize", 0);
      // Unit strings start filled: the pixel size unit as "nm" here and the delay line unit as
      // "ps" below.
      MaxPixelSizeUnit = CreateConnectedEntry<string>("MaxPixelSizeUnit", "nm");
      ZoomLimit = CreateConnectedEntry<double>("ZoomLimit", 0);
      MaxPinholeAiry = CreateConnectedEntry<double>("MaxPinholeAiry",0);
      MaxDelayLine = CreateConnectedEntry<int>("MaxDelayLine",0);
      MinDelayLine = CreateConnectedEntry<int>("MinDelayLine",0);
      // DelayLine is writable and its min, max and default are read-only. All four start at 0, so
      // the range has zero width until filled, and nothing here clamps DelayLine into it.
      DelayLine = CreateConnectedEntry<int>("DelayLine",0);
      DelayLineDefault = CreateConnectedEntry<int>("DelayLineDefault", 0);
      DelayLineUnit = CreateConnectedEntry<string>("DelayLineUnit", "ps");
      // Output power starts at -1 rather than 0, so -1 is what readers see before another value is
      // set.
      STEDOutputPower = CreateConnectedEntry<int>("STEDOutputPower", -1);
      BeamRoutingAlignment_Status = CreateConnectedEntry<int>("BeamRoutingAlignment_Status", 0);
      BeamRoutingAlignment_Data = CreateConnectedEntry<int>("BeamRoutingAlignment_Data", 0);
      STEDErrorDefinition = CreateConnectedEntry<int>("STEDErrorDefinition", 0);
      SupportSTEDFirstDelayLine = CreateConnectedEntry<bool>("SupportSTEDFirstDelayLine", false);
      SupportSTEDSecondDelayLine = CreateConnectedEntry<bool>("SupportSTEDSecondDelayLine", false);
      // The second delay line has its own writable entry but no min, max, default or unit entries
      // of its own.
      DelayLine2 = CreateConnectedEntry<int>("DelayLine2", 0);
      CanDoSTEDBeamrouting = CreateConnectedEntry<bool>("CanDoSTEDBeamrouting", false);
      BeamRoutingAlignment_StatusID = CreateConnectedEntry<int>("BeamRoutingAlignment_StatusID", 0);
      BeamRoutingAlignment_StatusText = CreateConnectedEntry<string>("BeamRoutingAlignment_StatusText", "");
    }
 }
}
