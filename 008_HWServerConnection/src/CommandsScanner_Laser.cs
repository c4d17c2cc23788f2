using System;

namespace HWServerConnection
{
  /// <summary>
  /// Opens (Activate 1) or closes (0) the shutter of the multiphoton laser.
  /// </summary>
  public class CommandScanner_ActivateMPShutter : CommandsScanner
  {
    public UInt32 Activate = 0;

    protected override bool DoCommand()
    {
      Set("Command", "ActivateMPShutter");
      Set("Activate", Activate.ToString());
      return base.DoCommand();
    }
  }

  /// <summary>
  /// Opens (Activate 1) or closes (0) the shutter of the second multiphoton laser.
  /// </summary>
  public class CommandScanner_ActivateMP2Shutter : CommandsScanner
  {
    public UInt32 Activate = 0;

    protected override bool DoCommand()
    {
      Set("Command", "ActivateMP2Shutter");
      Set("Activate", Activate.ToString());
      return base.DoCommand();
    }
  }

  /// <summary>
  /// Moves the GDD fine tuning of the multiphoton laser by Increment steps (negative goes down).
  /// </summary>
  public class CommandScanner_GDDFineTuning : CommandsScanner
  {
    public int Increment = 0;

    protected override bool DoCommand()
    {
      Set("Command", "GDDFineTuning");
      Set("Increment", Increment.ToString());
      return base.DoCommand();
    }
  }

  /// <summary>
  /// Sets the STED delay line of channel nChannelID back to its default delay time.
  /// </summary>
  public class CommandScanner_SetDefaultDelayTime : CommandsScanner
  {
    public int nChannelID = 0;

    protected override bool DoCommand()
    {
      Set("Command", "SetDefaultDelayTime");
      Set("ChannelID", nChannelID.ToString());
      return base.DoCommand();
    }
  }

  /// <summary>
  /// Stops the wavelength tuning of the CARS laser.
  /// </summary>
  public class Command_CARSStopWLTuning : CommandsScanner
  {
    protected override bool DoCommand()
    {
      Set("Command", "CARSStopWLTuning");
      return base.DoCommand();
    }
  }

  /// <summary>
  /// Base of the white light laser jobs that measure with images in the current experiment
  /// (switching, power control and calibration).
  /// </summary>
  public class Command_WLL_Base : Command_StartAcquiring_Base
  {
    protected bool SendWLLControl(string Param, double AdditionalValue)
    {
      int DCExperimentID = GetCurrentExperimentID();
      if (0 == DCExperimentID)
      {
        return false;
      }
      SendAcquireControl2(Param, (uint)DCExperimentID, AdditionalValue, 0);
      return true;
    }
  }

  /// <summary>
  /// Switches the white light laser on or off (bPowerState) and calibrates it.
  /// </summary>
  public class Command_WLL_Laser_SwitchAndCalibrate : Command_WLL_Base
  {
    public bool bPowerState = false;

    protected override bool DoCommand()
    {
      return SendWLLControl("WLL_Laser_SwitchAndCalibrate", bPowerState ? 1.0 : 0.0);
    }
  }

  /// <summary>
  /// Switches the power control of the white light laser on or off (bControlState) and calibrates
  /// it.
  /// </summary>
  public class Command_WLL_Powercontrol_SwitchAndCalibrate : Command_WLL_Base
  {
    public bool bControlState = false;

    protected override bool DoCommand()
    {
      return SendWLLControl("WLL_Powercontrol_SwitchAndCalibrate", bControlState ? 1.0 : 0.0);
    }
  }

  /// <summary>
  /// Switches the power control of the visible lasers on or off (bControlState) and calibrates it.
  /// </summary>
  public class Command_VIS_Powercontrol_SwitchAndCalibrate : Command_WLL_Base
  {
    public bool bControlState = false;

    protected override bool DoCommand()
    {
      return SendWLLControl("VIS_Powercontrol_SwitchAndCalibrate", bControlState ? 1.0 : 0.0);
    }
  }

  /// <summary>
  /// Measures the reference of the white light laser.
  /// </summary>
  public class Command_WLL_PerformRefMeasurement : Command_WLL_Base
  {
    protected override bool DoCommand()
    {
      return SendWLLControl("WLL_PerformRefMeasurement", 0.0);
    }
  }
}
