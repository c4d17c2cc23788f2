using System;

using SoftwarePatterns;

namespace HWServerConnection
{
  /// <summary>
  /// Summary description for ServerStateNode_LambdaExcitationDefinition.
  /// </summary>
  public class ServerStateNode_LambdaExcitationDefinition : ServerStateNode
  {
    public ITSubjectEntry<int> WavelengthBegin = null;
    public ITSubjectEntry<int> WavelengthEnd = null;
    public ITSubjectEntry<int> StepCount = null;
    public ITSubjectEntry<int> LambdaStepSize = null;
    public ITSubjectEntryReadOnly<string> LambdaUnit = null;
    public ITSubjectEntry<int> LaserLineIndex = null;
    public ITSubjectEntry<bool> IsAutomaticSPUnitMovementActive = null;
    public ITSubjectEntryReadOnly<bool> CanDoAutomaticSPUnitMovement = null;
    public ITSubjectEntry<double> ExcitationGapToSPUnit = null;
    public ITSubjectEntry<double> SPUnitMaxLambdaInAutomaticMode = null;
    public ITSubjectEntry<int> LambdaExcitationMode = null;
    public ITSubjectEntryReadOnly<Array> LambdaExcitationModeList = null;
    public ITSubjectEntry<int> LambdaExcitationLightSource = null;
    public ITSubjectEntryReadOnly<Array> LambdaExcitationLightSourceList = null;
    /// <summary>
    /// An int used as a flag: 1 means changed, 0 means unchanged; write only those two values.
    /// </summary>
    public ITSubjectEntry<int> WLLConstPowerSpectrumChanged = null; //Note: 1 == True, 0 == false
    public ITSubjectEntry<UInt32> WLLConstPowerSpectrumDCImageID = null;

    public static string StaticNodeName { get { return "LambdaExcitationDefinition"; } }
    public ServerStateNode_LambdaExcitationDefinition() : 
      base(StaticNodeName)
    {
      WavelengthBegin = CreateConnectedEntry<int>("WavelengthBegin", 0);
      WavelengthEnd = CreateConnectedEntry<int>("WavelengthEnd", 0);
      StepCount = CreateConnectedEntry<int>("StepCount", 0);
      LambdaStepSize = CreateConnectedEntry<int>("LambdaStepSize", 0);
      LambdaUnit = CreateConnectedEntry<string>("LambdaUnit", "");
      LaserLineIndex = CreateConnectedEntry<int>("LaserLineIndex", 0);
      IsAutomaticSPUnitMovementActive = CreateConnectedEntry<bool>("IsAutomaticSPUnitMovementActive", false);
      CanDoAutomaticSPUnitMovement = CreateConnectedEntry<bool>("CanDoAutomaticSPUnitMovement", false);
      ExcitationGapToSPUnit = CreateConnectedEntry<double>("ExcitationGapToSPUnit", 0);
      // Starts at 750 rather than 0, so automatic mode has a nonzero upper limit before the server
      // reports its own.
      SPUnitMaxLambdaInAutomaticMode = CreateConnectedEntry<double>("SPUnitMaxLambdaInAutomaticMode", 750);
      LambdaExcitationMode = CreateConnectedEntry<int>("LambdaExcitationMode", 0);
      // Each list starts as a one-element int array, not null, so readers can take its length and
      // elements before the server fills it.
      Array LEModeArray = Array.CreateInstance(typeof(int), 1);
      LambdaExcitationModeList = CreateConnectedEntry<Array>("LambdaExcitationModeList", LEModeArray);
      LambdaExcitationLightSource = CreateConnectedEntry<int>("LambdaExcitationLightSource", 0);
      Array LambdaExcitationLightSourceArray = Array.CreateInstance(typeof(int), 1);
      LambdaExcitationLightSourceList = CreateConnectedEntry<Array>("LambdaExcitationLightSourceList", LambdaExcitationLightSourceArray);
      WLLConstPowerSpectrumChanged = CreateConnectedEntry<int>("WLLConstPowerSpectrumChanged", 0);
      WLLConstPowerSpectrumDCImageID = CreateConnectedEntry<UInt32>("WLLConstPowerSpectrumDCImageID", 0);
    }
  }
}
