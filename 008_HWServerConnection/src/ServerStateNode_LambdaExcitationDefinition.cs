/*
 * Declares the lambda excitation definition node and the node type for its dynamic children. The
 * definition connects entries for the excitation wavelength range and steps, the laser line, the
 * SP unit that may follow the excitation, and the mode and light source with their list entries.
 * It also holds a WLL constant power spectrum flag and image ID, and a lambda-lambda detection
 * range with gap limits and an image counter. It then registers dynamic children under the
 * LambdaExcitationLambdaSubList name, and CreateDynamicChildNode returns a new sub list node for
 * each. Each sub list node holds read-only excitation and detection bounds and an excitation step
 * count.
 */
using System;

using SoftwarePatterns;

namespace HWServerConnection
{
  /// <summary>
  /// Summary description for ServerStateNode_LambdaExcitationDefinition.
  /// </summary>
  public class ServerStateNode_LambdaExcitationDefinition : ServerStateNode
  {
    /// <summary>
    /// Excitation wavelengths and their step size are ints here, while the lambda-lambda detection
    /// range below uses doubles.
    /// </summary>
    public ITSubjectEntry<int> WavelengthBegin = null;
    public ITSubjectEntry<int> WavelengthEnd = null;
    /// <summary>
    /// StepCount and LambdaStepSize are separate writable entries; this class does not derive one
    /// from the other.
    /// </summary>
    public ITSubjectEntry<int> StepCount = null;
    public ITSubjectEntry<int> LambdaStepSize = null;
    public ITSubjectEntryReadOnly<string> LambdaUnit = null;
    public ITSubjectEntry<int> LaserLineIndex = null;
    public ITSubjectEntry<bool> IsAutomaticSPUnitMovementActive = null;
    public ITSubjectEntryReadOnly<bool> CanDoAutomaticSPUnitMovement = null;
    public ITSubjectEntry<double> ExcitationGapToSPUnit = null;
    public ITSubjectEntry<double> SPUnitMaxLambdaInAutomaticMode = null;
    public ITSubjectEntry<int> LambdaExcitationMode = null;
    /// <summary>
    /// List entries hold a System.Array. The constructor seeds the mode and light source lists with
    /// a one-element int array and the band width mode list with an empty one.
    /// </summary>
    public ITSubjectEntryReadOnly<Array> LambdaExcitationModeList = null;
    public ITSubjectEntry<int> LambdaExcitationLightSource = null;
    public ITSubjectEntryReadOnly<Array> LambdaExcitationLightSourceList = null;
    public ITSubjectEntry<int> WLLConstPowerSpectrumChanged = null; //Note: 1 == True, 0 == false
    public ITSubjectEntry<UInt32> WLLConstPowerSpectrumDCImageID = null;
    /// <summary>
    /// Band width of the detection while the SP unit follows the excitation
    /// (ELambdaBandWidthMode, out of LambdaBandWithModeList; its size for UserDefined).
    /// </summary>
    public ITSubjectEntry<int> LambdaBandWithModeForSPUnitMovement = null;
    public ITSubjectEntryReadOnly<Array> LambdaBandWithModeList = null;
    public ITSubjectEntry<double> LambdaBandWithSize = null;
    /// <summary>
    /// Lambda-lambda scan: the detection range, its steps and band width, the SP channel
    /// (EChannel) that detects, the geometry of the range (ELambdaLambdaRangeGeometry) and the gaps
    /// kept between excitation and detection. The server counts the images in
    /// LambdaLambdaImageCounter and lists the resulting ranges as LambdaExcitationLambdaSubList
    /// children.
    /// </summary>
    public ITSubjectEntry<double> LambdaLambdaDetectBegin = null;
    public ITSubjectEntry<double> LambdaLambdaDetectEnd = null;
    /// <summary>
    /// Both a step count and a step size are held for the detection range, each writable. Nothing
    /// in this class keeps them consistent with begin and end, so whoever writes one must look
    /// after the others.
    /// </summary>
    public ITSubjectEntry<int> LambdaLambdaDetectNoOfSteps = null;
    public ITSubjectEntry<double> LambdaLambdaDetectStepSize = null;
    public ITSubjectEntry<double> LambdaLambdaDetectBandWidth = null;
    public ITSubjectEntry<int> LambdaLambdaDetectSPChannel = null;
    public ITSubjectEntry<int> LambdaLambdaDetectionRangeGeometry = null;
    /// <summary>
    /// The min gap flag is read-only while the max gap flag is writable; both start at false and
    /// both gaps at 0.
    /// </summary>
    public ITSubjectEntryReadOnly<bool> LambdaLambdaUseMinGapExctToDetct = null;
    public ITSubjectEntry<double> LambdaLambdaMinGapExctToDetct = null;
    public ITSubjectEntry<bool> LambdaLambdaUseMaxGapExctToDetct = null;
    public ITSubjectEntry<double> LambdaLambdaMaxGapExctToDetct = null;
    public ITSubjectEntryReadOnly<int> LambdaLambdaImageCounter = null;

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
      // This is the only numeric entry here that starts above 0: the SP unit maximum begins at
      // 750.
      SPUnitMaxLambdaInAutomaticMode = CreateConnectedEntry<double>("SPUnitMaxLambdaInAutomaticMode", 750);
      LambdaExcitationMode = CreateConnectedEntry<int>("LambdaExcitationMode", 0);
      // Array.CreateInstance(typeof(int), 1) gives an int array of length one whose element is 0,
      // so a reader sees one mode, 0, until the entry gets another value.
      Array LEModeArray = Array.CreateInstance(typeof(int), 1);
      LambdaExcitationModeList = CreateConnectedEntry<Array>("LambdaExcitationModeList", LEModeArray);
      LambdaExcitationLightSource = CreateConnectedEntry<int>("LambdaExcitationLightSource", 0);
      Array LambdaExcitationLightSourceArray = Array.CreateInstance(typeof(int), 1);
      LambdaExcitationLightSourceList = CreateConnectedEntry<Array>("LambdaExcitationLightSourceList", LambdaExcitationLightSourceArray);
      WLLConstPowerSpectrumChanged = CreateConnectedEntry<int>("WLLConstPowerSpectrumChanged", 0);
      WLLConstPowerSpectrumDCImageID = CreateConnectedEntry<UInt32>("WLLConstPowerSpectrumDCImageID", 0);
      LambdaBandWithModeForSPUnitMovement = CreateConnectedEntry<int>("LambdaBandWithModeForSPUnitMovement", 0);
      // Here the start array has length 0, so code iterating the band width modes must handle zero
      // elements, unlike the two lists above.
      LambdaBandWithModeList = CreateConnectedEntry<Array>("LambdaBandWithModeList", Array.CreateInstance(typeof(int), 0));
      LambdaBandWithSize = CreateConnectedEntry<double>("LambdaBandWithSize", 0);
      LambdaLambdaDetectBegin = CreateConnectedEntry<double>("LambdaLambdaDetectBegin", 0);
      LambdaLambdaDetectEnd = CreateConnectedEntry<double>("LambdaLambdaDetectEnd", 0);
      LambdaLambdaDetectNoOfSteps = CreateConnectedEntry<int>("LambdaLambdaDetectNoOfSteps", 0);
      LambdaLambdaDetectStepSize = CreateConnectedEntry<double>("LambdaLambdaDetectStepSize", 0);
      LambdaLambdaDetectBandWidth = CreateConnectedEntry<double>("LambdaLambdaDetectBandWidth", 0);
      LambdaLambdaDetectSPChannel = CreateConnectedEntry<int>("LambdaLambdaDetectSPChannel", 0);
      LambdaLambdaDetectionRangeGeometry = CreateConnectedEntry<int>("LambdaLambdaDetectionRangeGeometry", 0);
      LambdaLambdaUseMinGapExctToDetct = CreateConnectedEntry<bool>("LambdaLambdaUseMinGapExctToDetct", false);
      LambdaLambdaMinGapExctToDetct = CreateConnectedEntry<double>("LambdaLambdaMinGapExctToDetct", 0);
      LambdaLambdaUseMaxGapExctToDetct = CreateConnectedEntry<bool>("LambdaLambdaUseMaxGapExctToDetct", false);
      LambdaLambdaMaxGapExctToDetct = CreateConnectedEntry<double>("LambdaLambdaMaxGapExctToDetct", 0);
      LambdaLambdaImageCounter = CreateConnectedEntry<int>("LambdaLambdaImageCounter", 0);
      // The sub list name registered here and the type CreateDynamicChildNode returns below are
      // the same class.
      CreateDynamicChildrenConnection(ServerStateNode_LambdaExcitationLambdaSubList.StaticNodeName);
    }

    public override ServerStateNode CreateDynamicChildNode()
    {
      return new ServerStateNode_LambdaExcitationLambdaSubList();
    }
  }

  /// <summary>
  /// One excitation range of a lambda-lambda scan with the detection range that goes with it.
  /// </summary>
  public class ServerStateNode_LambdaExcitationLambdaSubList : ServerStateNode
  {
    /// <summary>
    /// Excitation bounds are ints and detection bounds doubles, matching the types of
    /// WavelengthBegin/End and LambdaLambdaDetectBegin/End in the definition node.
    /// </summary>
    public ITSubjectEntryReadOnly<int> ExcitationBegin = null;
    public ITSubjectEntryReadOnly<int> ExcitationEnd = null;
    public ITSubjectEntryReadOnly<int> ExcitationStepCount = null;
    public ITSubjectEntryReadOnly<double> DetectionBegin = null;
    public ITSubjectEntryReadOnly<double> DetectionEnd = null;

    public static string StaticNodeName { get { return "LambdaExcitationLambdaSubList"; } }
    public ServerStateNode_LambdaExcitationLambdaSubList() :
      base(StaticNodeName)
    {
      ExcitationBegin = CreateConnectedEntry<int>("ExcitationBegin", 0);
      // All five entries are typed read-only, and this node registers no children of its own.
      ExcitationEnd = CreateConnectedEntry<int>("ExcitationEnd", 0);
      ExcitationStepCount = CreateConnectedEntry<int>("ExcitationStepCount", 0);
      DetectionBegin = CreateConnectedEntry<double>("DetectionBegin", 0);
      DetectionEnd = CreateConnectedEntry<double>("DetectionEnd", 0);
    }
  }
}
