namespace TaldeVel
{
  /// <summary>
  /// The trigger outputs of an acquisition: the output line numbers (-1 when unused) and their
  /// timing.
  /// </summary>
  public class DMTriggerOutValues
  {
    /// <summary> Line pulsed on every frame. </summary>
    public int    OutTrigger = -1;

    /// <summary> Line pulsed when the series starts. </summary>
    public int    OutTriggerOnSeriesStart = -1;

    /// <summary> Line pulsed when the series ends. </summary>
    public int    OutTriggerOnSeriesEnd = -1;

    /// <summary> Seconds between the series start and its pulse. </summary>
    public double OutTriggerOnStartDeltaTime;

    /// <summary> Frames between two sync pulses. </summary>
    public int    SyncOutTriggerCycle;

    /// <summary> Seconds between a frame and its sync pulse. </summary>
    public double SyncOutTriggerDeltaTime;

    /// <summary> Number of sync pulses. </summary>
    public int    SyncOutTriggerPulseCount;

    /// <summary> Frame of the first sync pulse. </summary>
    public int    SyncOutTriggerStartOffset;
  }
}
