/*
 * Defines scanner commands sent to the hardware server, plus two client state nodes for scan
 * progress and FLIM. CommandsScanner names its target "Scanner" in the base constructor, and its
 * DoCommand only calls Send. Each derived command sets a Command string and its parameters, then
 * calls base.DoCommand, so the result of the send becomes its own result. The data-source switch
 * first checks camera and confocal capability, licensing and the ATL mode through CanDoSwitch, and
 * it does not send when that check fails. The state nodes create their entries with keys and typed
 * defaults in their constructors.
 */
using System;
using SoftwarePatterns;
using TaldeVel;
using BRABETIX;
using CommonDataStructures;
using VelmeTro.GUI;
using CommonDataStructures.License;

namespace HWServerConnection
{
  public class CommandsScanner : CommandHWServer
  {
    public CommandsScanner()
      : base("Scanner")
    {
      m_bInit = true;
    }

    protected override bool DoCommand()
    {
      // Returns whatever Send returns, so derived commands report the outcome of the send instead
      // of a constant.
      return base.Send();
    }
  }
  
  public class CommandScanner_ScanMode: CommandsScanner
  {
    /// <summary>
    /// Defaults to the empty string, which is sent as is if the caller does not assign it.
    /// </summary>
    public string ScanMode = "";
    
    protected override bool DoCommand()
    {
      Set("Command", "ScanMode");
      Set("ScanMode", ScanMode);
      return base.DoCommand();
    }
  }

  public class CommandScanner_ApplyImageSettings : CommandsScanner
  {
    public UInt32 DCImageID;

    protected override bool DoCommand()
    {
      Set("Command", "ApplyImageSettings");
      Set("DCImageID", DCImageID.ToString());
      return base.DoCommand();
    }
  }
  
  public class CommandScanner_LoadSeqSettingFromXMLFile : CommandsScanner
  {
    public string FileName = "";

    protected override bool DoCommand()
    {
      Set("Command", "LoadSeqSettingFromXMLFile");      
      // The parameter key is spelled "Filename", which differs in case from the field name.
      Set("Filename", FileName);

      return base.DoCommand();
    }
  }

  public class CommandScanner_SwitchActiveDataSource : CommandsScanner
  {   
    public UInt32 DataSourceType;

    /// <summary>
    /// Static, so callers can ask whether switching is possible before building a command; it reads
    /// the cached license and the current server state each time it is called.
    /// </summary>
    static public bool CanDoSwitch()
    {
      LMSLicense Confandcamlicense = LMSLicense.GetCachedLicense(ProductCodes.CNFANDCAM);

      // The stored system type and ATL mode are converted through UInt32 to their enum types
      // before they are compared.
      ESystemType csystype = (ESystemType)(UInt32)ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentSystemType.Get();
      EATLUIMode atlmode = (EATLUIMode)(UInt32)ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get();
      // A StLSM system counts as switchable without a license, while any other system type needs a
      // valid CNFANDCAM license. For example, a StLSM system with no valid license gives
      // bIsUpgradeable true and therefore bCanswitch true.
      bool bIsUpgradeable = (csystype == ESystemType.StLSM);
      bool bCanswitch = bIsUpgradeable || Confandcamlicense.IsValid();

      // All four conditions must hold: the camera and confocal are both possible, switching is
      // allowed, and the ATL mode is not eATLUIModeWizard.
      bool bCanDoSwitch =
        ((bool)ServerStateNode_Root.Instance.Camera.CanDoCamera.Get() &&
        (bool)ServerStateNode_Root.Instance.Confocal.CanDoConfocal.Get() &&
        bCanswitch &&
        (atlmode != EATLUIMode.eATLUIModeWizard));

      return bCanDoSwitch;
    }

    protected override bool DoCommand()
    {
      LMSLicense Confandcamlicense = LMSLicense.GetCachedLicense(ProductCodes.CNFANDCAM);

      // When the check fails, the user sees a message box and nothing is sent; false is returned
      // in place of Send's result.
      if (!CanDoSwitch())
      {
        RALVONOMessageBox.Show("No License for switching between Camera and Confocal!");
        return false;
      }
      Set("Command", "SwitchActiveDataSource");
      Set("DataSourceType", DataSourceType.ToString());
      return base.DoCommand();
    }
  }


  public class CommandScanner_ActivateSTED : CommandsScanner
  {
    public UInt32 Activate;

    protected override bool DoCommand()
    {
      Set("Command", "ActivateSTED");
      Set("Activate", Activate.ToString());
      return base.DoCommand();
    }
  }


  ////////////////////////////////////////////////////////////////
  public class CommandScanner_ActivateBleachPointCalibration : CommandsScanner
  {
    public UInt32 Activate;

    protected override bool DoCommand()
    {
      Set("Command", "ActivateBleachPointCalibration");
      Set("Activate", Activate.ToString());
      return base.DoCommand();
    }
  }


  ////////////////////////////////////////////////////////////////
  public class CommandScanner_AddIntensityCompensationInterpolationPoint : CommandsScanner
  {

    protected override bool DoCommand()
    {
      Set("Command", "AddIntensityCompensationInterpolationPoint");
      return base.DoCommand();
    }
  }
  

  ////////////////////////////////////////////////////////////////
  public class CommandScanner_RemoveAllIntensityCompensationInterpolationPoints : CommandsScanner
  {
    protected override bool DoCommand()
    {
      Set("Command", "RemoveAllIntensityCompensationInterpolationPoints");
      return base.DoCommand();
    }
  }



  ////////////////////////////////////////////////////////////////
  public class CommandScanner_RemoveIntensityCompensationInterpolationPointAt : CommandsScanner
  {
    /// <summary>
    /// The Z position is sent as a signed integer string under "ZPosition".
    /// </summary>
    public int zPosition;
    protected override bool DoCommand()
    {
      Set("Command", "RemoveIntensityCompensationInterpolationPointAt");
      Set("ZPosition", zPosition.ToString());
      return base.DoCommand();
    }
  }

  ////////////////////////////////////////////////////////////////
  public class CommandScanner_ActivateIntensityCompensationPositions : CommandsScanner
  {
    public int zPosition;
    public int nWithAotfAndPMTSetting;
    protected override bool DoCommand()
    {
      Set("Command", "ActivateIntensityCompensationPositions");
      Set("ZPosition", zPosition.ToString());
      // Sent as an int, not converted to "1" or "0" like the boolean flags elsewhere; the value
      // passes through unchanged.
      Set("WithAotfAndPMTSetting", nWithAotfAndPMTSetting.ToString());
      return base.DoCommand();
    }
  }
            


  ////////////////////////////////////////////////////////////////
  public class CommandScanner_SetSupercontinuumWavelength : CommandsScanner
  {
    /// <summary>
    /// The defaults are a line index of -1 and a wavelength of 1, and they are sent as they are if
    /// the caller leaves them.
    /// </summary>
    public Int32 nLineIndex = -1;
    public Int32 nWaveLength = 1;
    public Boolean bCheckValid;

    protected override bool DoCommand()
    {
      Set("Command", "SetSupercontinuumWavelength");
      Set("LineIndex", nLineIndex.ToString());
      Set("WaveLength", nWaveLength.ToString());
      // CheckValid goes out as "1" or "0".
      Set("CheckValid", (bCheckValid ? 1 : 0).ToString());
      return base.DoCommand();
    }
  }


  ////////////////////////////////////////////////////////////////
  public class CommandScanner_SetAOTFLineCheckState : CommandsScanner
  {
    public Int32 nLineIndex = -1;
    public EAotfQualifier AOTFQualifier;
    public Boolean bChecked;

    protected override bool DoCommand()
    {
      Set("Command", "SetAOTFLineCheckState");
      Set("LineIndex", nLineIndex.ToString());
      // The enum is sent as its underlying Int32 number, not as its name.
      Set("AOTFQualifier", ((Int32)AOTFQualifier).ToString());
      Set("Checked", (bChecked ? 1 : 0).ToString());
      return base.DoCommand();
    }
  }

  ////////////////////////////////////////////////////////////////
  public class CommandScanner_AlignmentUnitCompensateBeamOffset : CommandsScanner
  {
    /// <summary>
    /// nBeamSelect defaults to -1 in every alignment-unit command; the offsets default to 0.
    /// </summary>
    public Int32 nBeamSelect = -1;
    public Int32 nOffsetX;
    public Int32 nOffsetY;

    protected override bool DoCommand()
    {
      // The command string is "CompensateBeamOffset", without the AlignmentUnit prefix used in the
      // class name and in the other alignment commands.
      Set("Command", "CompensateBeamOffset");
      Set("BeamSelect", nBeamSelect.ToString());
      Set("OffsetX", nOffsetX.ToString());
      Set("OffsetY", nOffsetY.ToString());
      return base.DoCommand();
    }
  }


  ////////////////////////////////////////////////////////////////
  public class CommandScanner_AlignmentUnitSetXPos : CommandsScanner
  {
    public Int32 nBeamSelect = -1;
    public Int32 nXPos;

    protected override bool DoCommand()
    {
      Set("Command", "AlignmentUnitSetXPos");
      Set("BeamSelect", nBeamSelect.ToString());
      Set("XPos", nXPos.ToString());
      return base.DoCommand();
    }
  }


  ////////////////////////////////////////////////////////////////
  public class CommandScanner_AlignmentUnitSetYPos : CommandsScanner
  {
    public Int32 nBeamSelect = -1;
    public Int32 nYPos;

    protected override bool DoCommand()
    {
      Set("Command", "AlignmentUnitSetYPos");
      Set("BeamSelect", nBeamSelect.ToString());
      Set("YPos", nYPos.ToString());
      return base.DoCommand();
    }
  }


  ////////////////////////////////////////////////////////////////
  public class CommandScanner_AlignmentUnitSetHome : CommandsScanner
  {
    public Int32 nBeamSelect = -1;

    protected override bool DoCommand()
    {
      Set("Command", "AlignmentUnitSetHome");
      Set("BeamSelect", nBeamSelect.ToString());
      return base.DoCommand();
    }
  }


  public class CommandPlayground1 : CommandsScanner
  {
    public string Value;

    protected override bool DoCommand()
    {
      Set("Command", "CommandPlayground1");      
      // Value is sent exactly as given, and null is not replaced by an empty string.
      Set("Value", Value);

      return base.DoCommand();
    }
  }

  public class CommandPlayground2 : CommandsScanner
  {
    public string Value;

    protected override bool DoCommand()
    {
      Set("Command", "CommandPlayground2");
      Set("Value", Value);

      return base.DoCommand();
    }
  }
  

  /// <summary>
  /// Holds scan progress reported by the server: image IDs, frame and time counters, remaining
  /// time, multi-position preparation and the last auto-exported paths. LastDCImageID is the only
  /// writable entry.
  /// </summary>
  public class ServerStateNode_ScanUpdate : ServerStateNode
  {
    public ITSubjectEntryReadOnly<UInt32> CurrentDCImageID;
    public ITSubjectEntryReadOnly<UInt32> CurrentInFramePos;
    public ITSubjectEntryReadOnly<UInt32> CurrentChannelMask;
    public ITSubjectEntryReadOnly<UInt32> CurrentFrameNr;
    public ITSubjectEntryReadOnly<UInt32> CurrentLiveCycle;
    public ITSubjectEntryReadOnly<UInt32> FrameIterations;
    public ITSubjectEntryReadOnly<UInt32> CurrentFrameCount;
    public ITSubjectEntryReadOnly<UInt32> TimeIterations;
    public ITSubjectEntryReadOnly<UInt32> CurrentTimeCycle;
    public ITSubjectEntryReadOnly<double> RemainingScanningTime;
    public ITSubjectEntryReadOnly<bool> IsPreparingMultiPos;
    public ITSubjectEntryReadOnly<UInt32> PreparedImages;
    public ITSubjectEntryReadOnly<UInt32> PrepareImageCount;
    public ITSubjectEntryReadOnly<bool> PreventViewerFrameNumberControl;
    public ITSubjectEntry<UInt32> LastDCImageID;
    public ITSubjectEntryReadOnly<UInt32> CurrentOnlineProjectionDCImageID;

    static public string StaticNodeName { get { return "ScanUpdate"; } }
    public ITSubjectEntryReadOnly<string> LastAutoExportedImagePath;
    public ITSubjectEntryReadOnly<string> LastAutoExportedMetafilePath;

    public ServerStateNode_ScanUpdate()
      : base(StaticNodeName)
    {
      // The (UInt32) casts make the generic type argument UInt32; a bare 0 would infer int and
      // would not match the field types.
      CurrentDCImageID = CreateConnectedEntry("CurrentDCImageID", (UInt32)0);
      CurrentInFramePos = CreateConnectedEntry("CurrentInFramePos", (UInt32)0);
      CurrentChannelMask = CreateConnectedEntry("CurrentChannelMask", (UInt32)0);
      CurrentFrameNr = CreateConnectedEntry("CurrentFrameNr", (UInt32)0);
      CurrentLiveCycle = CreateConnectedEntry("CurrentLiveCycle", (UInt32)0);
      FrameIterations = CreateConnectedEntry("FrameIterations", (UInt32)0);
      CurrentFrameCount = CreateConnectedEntry("CurrentFrameCount", (UInt32)0);
      TimeIterations = CreateConnectedEntry("TimeIterations", (UInt32)0);
      CurrentTimeCycle = CreateConnectedEntry("CurrentTimeCycle", (UInt32)0);
      RemainingScanningTime = CreateConnectedEntry("RemainingScanningTime", 0.0);
      IsPreparingMultiPos = CreateConnectedEntry("IsPreparingMultiPos", false);
      PreparedImages = CreateConnectedEntry("PreparedImages", (UInt32)0);
      PrepareImageCount = CreateConnectedEntry("PrepareImageCount", (UInt32)0);
      PreventViewerFrameNumberControl = CreateConnectedEntry("PreventViewerFrameNumberControl", false);
      LastDCImageID = CreateConnectedEntry("LastDCImageID", (UInt32)0);
      CurrentOnlineProjectionDCImageID = CreateConnectedEntry("CurrentOnlineProjectionDCImageID", (UInt32)0);

      // Only the current image ID has change tracing to the log file switched on.
      CurrentDCImageID.TraceChangesInLogFile = true;
      // The two export paths start as empty strings, not null.
      LastAutoExportedImagePath = CreateConnectedEntry<string>("LastAutoExportedImagePath", "");
      LastAutoExportedMetafilePath = CreateConnectedEntry<string>("LastAutoExportedMetafilePath", "");
    }
  }
  
  
  #region FLIM States
  /// <summary>
  /// Holds FLIM capability, running state, per-channel photon count rates and acquisition settings.
  /// Counts, detector capabilities and the info text are read-only. Detector choice, timing,
  /// repetition, photon limit, naming, run count and comment are writable.
  /// </summary>
  public class ServerStateNode_FLIM : ServerStateNode
  {
    public ITSubjectEntryReadOnly<bool> CanDoFLIM;
    public ITSubjectEntryReadOnly<int> CurrentFLIMStep;
    public ITSubjectEntryReadOnly<bool> IsFLIMActive;
    public ITSubjectEntryReadOnly<bool> IsRunning;
    public ITSubjectEntryReadOnly<int> CountsPerSecond;
    public ITSubjectEntryReadOnly<int> CountsPerSecond2Chan;
    public ITSubjectEntryReadOnly<int> CountsPerSecond3Chan;
    public ITSubjectEntryReadOnly<int> CountsPerSecond4Chan;
    public ITSubjectEntryReadOnly<float> CountsPerMolecule;
    public ITSubjectEntryReadOnly<float> CountsPerMolecule2Chan;
    public ITSubjectEntryReadOnly<UInt64> DisplayPhotonCountPerPixel;
    public ITSubjectEntryReadOnly<bool> CanDoInternFlimDetector;
    public ITSubjectEntryReadOnly<bool> CanDoExternFlimDetector;
    public ITSubjectEntry<bool> IsInternFlimDetectorUsed;
    public ITSubjectEntry<int> AcquisitionTimeMode;
    public ITSubjectEntry<double> ImageDuration;
    public ITSubjectEntry<int> FrameRepetition;
    public ITSubjectEntry<int> MaxPhotonCountPerPixel;
    public ITSubjectEntry<string> BaseNameMeasurement;
    public ITSubjectEntry<int> RunCount;
    public ITSubjectEntry<string> Comment;
    public ITSubjectEntryReadOnly<string> InfoText;

    static public string StaticNodeName { get { return "FLIM"; } }

    public ITSubjectEntryReadOnly<bool> CanDoMicroFLIMWLL;
    public ITSubjectEntryReadOnly<bool> IsMicroFLIMWLL;

    public ServerStateNode_FLIM()
      : base(StaticNodeName)
    {
      // Unlike the other capability flags in these nodes, CanDoFLIM starts as true.
      CanDoFLIM = CreateConnectedEntry("CanDoFLIM", true);
      CurrentFLIMStep = CreateConnectedEntry("CurrentFLIMStep", 0);

      IsFLIMActive = CreateConnectedEntry("IsFLIMActive", false);
      IsRunning = CreateConnectedEntry("IsRunning", false);

      CountsPerSecond = CreateConnectedEntry("CountsPerSecond", 0);
      // 0.0f makes this a float entry, while the per-second counts are int entries.
      CountsPerMolecule = CreateConnectedEntry("CountsPerMolecule", 0.0f);

      CountsPerSecond2Chan = CreateConnectedEntry("CountsPerSecond2Chan", 0);
      CountsPerSecond3Chan = CreateConnectedEntry("CountsPerSecond3Chan", 0);
      CountsPerSecond4Chan = CreateConnectedEntry("CountsPerSecond4Chan", 0);
      CountsPerMolecule2Chan = CreateConnectedEntry("CountsPerMolecule2Chan", 0.0f);

      // The cast gives a UInt64 entry that matches the field type.
      DisplayPhotonCountPerPixel = CreateConnectedEntry("DisplayPhotonCountPerPixel", (UInt64)0);

      CanDoInternFlimDetector = CreateConnectedEntry("CanDoInternFlimDetector", false);
      CanDoExternFlimDetector = CreateConnectedEntry("CanDoExternFlimDetector", false);
      // The internal detector starts out marked as used, even though both detector capability
      // flags start as false.
      IsInternFlimDetectorUsed = CreateConnectedEntry("IsInternFlimDetectorUsed", true);

      AcquisitionTimeMode = CreateConnectedEntry("AcquisitionTimeMode", 0);
      ImageDuration = CreateConnectedEntry("ImageDuration", 0.0);
      FrameRepetition = CreateConnectedEntry("FrameRepetition", 0);
      MaxPhotonCountPerPixel = CreateConnectedEntry("MaxPhotonCountPerPixel", 0);

      BaseNameMeasurement = CreateConnectedEntry("BaseNameMeasurement", "");
      RunCount = CreateConnectedEntry("RunCount", 0);
      Comment = CreateConnectedEntry("Comment", "");

      InfoText = CreateConnectedEntry("InfoText", "");

      // Explicit type arguments are used here; they match what the literals would infer.
      CanDoMicroFLIMWLL = CreateConnectedEntry<bool>("CanDoMicroFLIMWLL", false);
      IsMicroFLIMWLL = CreateConnectedEntry<bool>("IsMicroFLIMWLL", false);
    }
  }
  #endregion

 

}
