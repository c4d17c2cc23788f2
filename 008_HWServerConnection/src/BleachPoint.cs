/*
 * Declares the client-side state tree for FRAP. A FRAP node holds capability flags, user switches
 * and the current step, plus a child list. Each entry in that list describes one definition step
 * with its type, time, frame count and minimized flag. Every value is created in a constructor
 * through CreateConnectedEntry from a key string and a default, and the declared field types split
 * the entries into read-only and writable ones. The list node names its children by the step
 * node's StaticNodeName and builds them through CreateDynamicChildNode, so the name and the node
 * type must stay in step.
 */
using SoftwarePatterns;
using TaldeVel;
using BRABETIX;
using CommonDataStructures;
using CommonDataStructures.License;
using GUI = VelmeTro.GUI;


namespace HWServerConnection 
{
  #region FRAP State


  public class ServerStateNode_DefinitionStep : ServerStateNode
  {
    public ITSubjectEntryReadOnly<int> StepType;
    public ITSubjectEntry<double> Time;
    public ITSubjectEntry<int> FrameCount;
    public ITSubjectEntry<bool> IsMinimized;
    
    static public string StaticNodeName
    {
      get { return "DefinitionStep"; }
    }

    public ServerStateNode_DefinitionStep()
      : base(StaticNodeName)
    {

      // Each default literal fixes the entry type: 0 gives int, 0.0 gives double and false gives
      // bool, matching the declared field types.
      StepType = CreateConnectedEntry("StepType", 0);
      Time = CreateConnectedEntry("Time", 0.0);
      FrameCount = CreateConnectedEntry("FrameCount", 0);
      IsMinimized = CreateConnectedEntry("IsMinimized", false);
    }

  }

  public class ServerStateNode_DefinitionStepList : ServerStateNode
  {
    static public string StaticNodeName
    {
      get { return "DefinitionStepList"; }
    }

    public ServerStateNode_DefinitionStepList()
      : base(StaticNodeName)
    {
      // The child name passed here is the string returned by
      // ServerStateNode_DefinitionStep.StaticNodeName, which ties the dynamic children to the node
      // type built in CreateDynamicChildNode.
      CreateDynamicChildrenConnection(ServerStateNode_DefinitionStep.StaticNodeName);
    }

    /// <summary>
    /// Returns a new step node with default values on each call; the constructor declared the
    /// children under this node's name.
    /// </summary>
    public override ServerStateNode CreateDynamicChildNode()
    {
      return new ServerStateNode_DefinitionStep();
    }

  }




  public class ServerStateNode_FRAP : ServerStateNode
  {
    public ServerStateNode_DefinitionStepList DefinitionStepList;
    static public string StaticNodeName
    {
      get { return "FRAP"; }
    }
    public ITSubjectEntry<bool> IsFlyModeEnabled;
    public ITSubjectEntryReadOnly<bool> CanDoFlyMode;
    public ITSubjectEntryReadOnly<bool> CanDoZoomIn;    
    public ITSubjectEntry<bool> IsZoomInEnabled;
    public ITSubjectEntryReadOnly<bool> CanDoChangeFormat;    
    public ITSubjectEntry<bool> IsChangeFormatEnabled;
    public ITSubjectEntry<bool> IsSetBackGrd1ChnToZeroEnabled;

    public ITSubjectEntryReadOnly<int> CurrentFRAPStep;
    public ITSubjectEntry<bool> UseBleachPointInsteadOfROI;
    public ITSubjectEntryReadOnly<bool> CanDoUseBleachPointInsteadOfROI;
    
    public ITSubjectEntryReadOnly<bool> CanDoFRAPStepPrePost;
    public ITSubjectEntryReadOnly<bool> CanDoFRAPStepBleach;
    public ITSubjectEntryReadOnly<bool> CanDoFRAPStepTime;
    public ITSubjectEntryReadOnly<bool> CanDoFRAPStepEvaluation;
    public ITSubjectEntryReadOnly<bool> CanDoFRAP;

    /// <summary>
    /// What is bleached (EFrapBleachMode: ROIs, cells, points), and whether the system can
    /// bleach points and manipulate cells.
    /// </summary>
    public ITSubjectEntry<int> UseBleachMode;
    public ITSubjectEntryReadOnly<bool> CanDoBleachPointInsteadOfROI;
    public ITSubjectEntryReadOnly<bool> CanDoCellManipulation;
    public ITSubjectEntry<bool> IsCellManipulationEnabled;
    public ITSubjectEntryReadOnly<bool> IsSmallVersion;

    public ServerStateNode_FRAP()
      : base(StaticNodeName)
    {
      // The step list is constructed and attached as a child before any of this node's own entries
      // are created.
      DefinitionStepList = new ServerStateNode_DefinitionStepList();
      CreateChildConnection(DefinitionStepList);

      IsFlyModeEnabled = CreateConnectedEntry("IsFlyModeEnabled", false);
      CanDoFlyMode = CreateConnectedEntry("CanDoFlyMode", false);
      CanDoZoomIn = CreateConnectedEntry("CanDoZoomIn", false);
      IsZoomInEnabled = CreateConnectedEntry("IsZoomInEnabled", false);
      CanDoChangeFormat = CreateConnectedEntry("CanDoChangeFormat", false);
      IsChangeFormatEnabled = CreateConnectedEntry("IsChangeFormatEnabled", false);
      IsSetBackGrd1ChnToZeroEnabled = CreateConnectedEntry("IsSetBackGrd1ChnToZeroEnabled", false);
      UseBleachPointInsteadOfROI = CreateConnectedEntry("UseBleachPointInsteadOfROI", false);
      CanDoUseBleachPointInsteadOfROI = CreateConnectedEntry("CanDoUseBleachPointInsteadOfROI", false);
      
      CurrentFRAPStep = CreateConnectedEntry("CurrentFRAPStep", 0);
      CanDoFRAPStepPrePost = CreateConnectedEntry("CanDoFRAPStepPrePost", false);
      CanDoFRAPStepBleach = CreateConnectedEntry("CanDoFRAPStepBleach", false);
      CanDoFRAPStepTime = CreateConnectedEntry("CanDoFRAPStepTime", false);
      CanDoFRAPStepEvaluation = CreateConnectedEntry("CanDoFRAPStepEvaluation", false);
      // The key string here is "bCanDoFRAP", which differs from the field name CanDoFRAP.
      CanDoFRAP = CreateConnectedEntry("bCanDoFRAP", false);
      // From here on the type argument is given explicitly; it matches what the literal would
      // infer.
      UseBleachMode = CreateConnectedEntry<int>("UseBleachMode", 0);
      CanDoBleachPointInsteadOfROI = CreateConnectedEntry<bool>("CanDoBleachPointInsteadOfROI", false);
      CanDoCellManipulation = CreateConnectedEntry<bool>("CanDoCellManipulation", false);
      IsCellManipulationEnabled = CreateConnectedEntry<bool>("IsCellManipulationEnabled", false);
      IsSmallVersion = CreateConnectedEntry<bool>("IsSmallVersion", false);
    }
  }
          
  #endregion FRAP State
}
