/*
 * Shows the laser configuration page of a confocal setup. It builds one row per
 * non-manually-powered laser, with a power checkbox and, depending on laser type, a warm-up label,
 * power-control or EPS checkboxes and a power slider with a linked percentage box. User input goes
 * back to the hardware-server state nodes, either directly or through command objects, and then
 * calls SubjectManager.Update. State changes come back through m_Observer into OnUpdateObserver,
 * which rebuilds the rows when the laser count changes and otherwise refreshes the existing
 * controls. The three ArrayLists and each control's Tag tie the controls to their laser and AOTF
 * nodes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Diagnostics;

// own includes
using GUILogic;
using GUISubject;
using SoftwarePatterns;
using ResLibrary;

using ImageConversion;

using VelmeTro.GUI; // LMSLinkLabel;

namespace LASLife.Configuration
{
  #region class ConfigModuleLaser

  public class ConfigModuleLaser : ConfigBaseModule
  {

    protected IValidator m_Validator;

    protected LMSControlPanel m_PanelUVLaser;
    protected LMSControlPanel m_PanelVisibleSpectrumLaser;
    protected LMSControlPanel m_ModuleAvailableLasers;

    protected Bitmap m_Bitmap_help;

    private VelmeTro.GUI.LMSLinkLabel m_LinkLabelMPShutter;

    /// <summary>
    /// One power checkbox per laser row, each with its laser node as Tag; GetCheckBox searches this
    /// list, and UpdateUI empties it before rebuilding.
    /// </summary>
    private ArrayList m_CurrentLaserCheckBoxes = new ArrayList();
    /// <summary>
    /// Power-control checkboxes of AotfControllerWLL rows; each Tag is an Info holding the laser
    /// and its matching AOTF node.
    /// </summary>
    private ArrayList m_AdditionalWLLControls = new ArrayList();
    /// <summary>
    /// EPS checkboxes of AotfControllerVIS rows, tagged like the WLL list; a click on one sets all
    /// of them to the same state.
    /// </summary>
    private ArrayList m_VIS_EPS_Checkboxes = new ArrayList();

    public ConfigModuleLaser() : base()
    {
      // Every node registered below can raise OnUpdateObserver, which tells changed entries apart
      // with HasEntryChanged.
      m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
      m_Observer.Register(GUISubject.GUISubjectNode.Instance.ConfigModuleDataList);
      m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.LaserList.CountEntry);

      m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.LaserList.WaitingForReachPowerState);

      foreach (HWServerConnection.ServerStateNode_AOTF aotf in HWServerConnection.ServerStateNode_Root.Instance.Confocal.AOTFList)
{ string strAOTFType = (string)aotf.AOTFType.Get();
        BRABETIX.EAotfQualifier eAOTFType = (BRABETIX.EAotfQualifier)(int)aotf.AOTFeType.Get();
        // Only visible and supercontinuum-visible AOTFs have their power-control state watched,
        // because that state drives the EPS and power-control checkboxes.
        if (eAOTFType == BRABETIX.EAotfQualifier.eSupercontinuumVisible || eAOTFType == BRABETIX.EAotfQualifier.eVisible)
        {
          m_Observer.Register(aotf.PowerControlState);
        }
      }
      foreach (HWServerConnection.ServerStateNode_Laser laser in HWServerConnection.ServerStateNode_Root.Instance.Confocal.LaserList)
      {
        m_Observer.Register(laser.ShutterState);
        m_Observer.Register(laser.PowerState);
        m_Observer.Register(laser.CanDoLinearOutputPower);
        m_Observer.Register(laser.IsComPortReady);

        m_Observer.Register(laser.WarmedUpValue);
        m_Observer.Register(laser.WarmingUp);
        m_Observer.Register(laser.OutputPowerDev);

        m_Observer.Register(laser.IsLaserPowerTemporaryBlocked);
      }

      LinkHelp("DLG_configuration_laser_switch.html");

      // The MP shutter link is added only when the system can do STED and a MultiPhoton shutter
      // capability is found. The bottom-left anchor keeps it 28 pixels above the lower edge when
      // the page is resized.
      if (HWServerConnection.ServerStateNode_Root.Instance.Confocal.STEDDefinition.CanDoSTED.Value)
      {
        if (GUISubject.Helper.ShutterHelper.GetShutterCanDo(BRABETIX.ELightSourceQualifier.MultiPhoton) != null)
        {
          m_LinkLabelMPShutter = new LMSLinkLabel();
          m_LinkLabelMPShutter.Text = "MP Shutter";
          m_LinkLabelMPShutter.Click += new EventHandler(LinkLabelMPShutter_Click);
          m_LinkLabelMPShutter.Location = new Point(40, this.Height - 28);
          m_LinkLabelMPShutter.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);

          Controls.Add(m_LinkLabelMPShutter);
        }
      }
    }

    /// <summary>
    /// Opens the shutter dialog for the STEDProtection light source. The link stays disabled until
    /// that dialog's Closing event, so this link opens only one dialog at a time.
    /// </summary>
    private void LinkLabelMPShutter_Click(object sender, System.EventArgs e)
    {
      LASLife.Modules.ModuleLaserMPdialog ModuleLaserMPdialog = new LASLife.Modules.ModuleLaserMPdialog((int)BRABETIX.ELightSourceQualifier.STEDProtection);
      ModuleLaserMPdialog.TopMost = true;
      ModuleLaserMPdialog.Show();
      m_LinkLabelMPShutter.Enabled = false;
      ModuleLaserMPdialog.Closing += new System.ComponentModel.CancelEventHandler(this.DlglaserMP_Closing);
      SoftwarePatterns.SubjectManager.Update();
    }
    private void DlglaserMP_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
      m_LinkLabelMPShutter.Enabled = true;
    }
    /// <summary>
    /// Before the page is disposed, any open STEDProtection shutter is closed and observers are
    /// told about it, so the shutter is not left open after the page goes away.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      foreach (HWServerConnection.ServerStateNode_Laser laser in HWServerConnection.ServerStateNode_Root.Instance.Confocal.LaserList)
      {
        if (laser != null)
        {
          int laserType = (int)laser.LaserType.Get();
          if (laserType == (int)BRABETIX.ELightSourceQualifier.STEDProtection)
          {
            bool bShutterState = (bool)laser.ShutterState.Get();
            if (bShutterState)
            {
              laser.ShutterState.Set(false);
              m_Observer.Update();
            }
          }
        }
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Runs on every change of a registered node. A change in the laser count rebuilds all rows.
    /// Any other change only updates the existing controls. ValidateCheckBoxes always runs last, so
    /// its power-and-not-blocked rule wins over the plain PowerState value set earlier.
    /// </summary>
    private void OnUpdateObserver(object sender, System.EventArgs e)
    {

      if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.LaserList.CountEntry))
      {
        UpdateUI();
      }

      // Shows the wait cursor on the main frame for as long as the server reports it is waiting
      // for a laser to reach its power state.
      if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.LaserList.WaitingForReachPowerState))
      {
        if (MainFrame.Instance != null)
        {
          bool value = (bool)HWServerConnection.ServerStateNode_Root.Instance.Confocal.LaserList.WaitingForReachPowerState.Get();
          if (value == true)
            MainFrame.Instance.Cursor = System.Windows.Forms.Cursors.WaitCursor;
          else
            MainFrame.Instance.Cursor = System.Windows.Forms.Cursors.Default;
        }
      }

      // Counted for every laser, including manually powered ones that get no row, so it matches
      // the numbering UpdateUI gives the warm-up labels.
      int nElementIndex = 1;
      foreach (HWServerConnection.ServerStateNode_Laser laser in HWServerConnection.ServerStateNode_Root.Instance.Confocal.LaserList)
      {
        int laserType = (int)laser.LaserType.Get();
        if (laserType == (int)BRABETIX.ELightSourceQualifier.STEDProtection)
        {
          if (m_Observer.HasEntryChanged(laser.WarmingUp))
          {
            LMSCheckBox stedCheckBox = GetCheckBox(laser);
            if (stedCheckBox != null)
            {
              stedCheckBox.Enabled = !(bool)laser.WarmingUp.Get();
            }
          }
          bool bWarmedUpChanged = m_Observer.HasEntryChanged(laser.WarmedUpValue);
          if (bWarmedUpChanged)
          {
            int nWarmedUpValue = (int)laser.WarmedUpValue.Get();
            UpdateWarmUpControl(laser, nWarmedUpValue, nElementIndex);
          }
        }
        if (m_Observer.HasEntryChanged(laser.PowerState))
        {
          LMSCheckBox lmsCheckBox = GetCheckBox(laser);
          if (lmsCheckBox != null)
          {
            lmsCheckBox.Checked = laser.PowerState.Value;
          }
        }
        // The slider and text box are refreshed when either the output power or the on/off state
        // changes, since the power state enables or disables both.
        if (m_Observer.HasEntryChanged(laser.OutputPowerDev) || m_Observer.HasEntryChanged(laser.PowerState))
        {
          bool canDoLinearOutputPower = (bool)laser.CanDoLinearOutputPower.Get();
          if (canDoLinearOutputPower)
          {
            foreach (Control ctrl in m_ModuleAvailableLasers.Controls)
            {
              if (ctrl is LaserTrackBar)
              {
                LaserTrackBar trackBar = ctrl as LaserTrackBar;
                Info info = (Info)trackBar.Tag;
                if (laser.Equals((HWServerConnection.ServerStateNode_Laser)info.Laser))
                {
                  try
                  {
                    trackBar.Enabled = laser.PowerState.Value;
                    double OutputPowerDevMax = (int)laser.OutputPowerDevMax.Get() - (int)laser.OutputPowerDevMin.Get();
                    // Maps the device output onto the slider range and rounds with +0.5. Example:
                    // dev 3000 in 0..4000 with a slider of 0..100 gives 0.75*100+0+0.5 = 75.5, so
                    // 75.
                    double ValueTrackbar = (int)(((int)laser.OutputPowerDev.Get() - (int)laser.OutputPowerDevMin.Get()) / OutputPowerDevMax * (trackBar.Maximum - trackBar.Minimum) + trackBar.Minimum + 0.5);
                    RALVONOTextBox lmsTextBox = (RALVONOTextBox)info.LinkedObject;
                    lmsTextBox.Enabled = trackBar.Enabled;
                    trackBar.ActualValue = (int)ValueTrackbar;
                    int nPercentVal = PercentalPowerTarget(laser);
                    lmsTextBox.Text = nPercentVal.ToString();
                    // Setting Value would raise Slider_ValueChanged, which writes
                    // TargetOutputPowerDev back to the node. Detaching the handler shows the
                    // target without sending it again, and finally re-attaches it even if the
                    // assignment throws.
                    trackBar.ValueChanged -= Slider_ValueChanged;
                    try
                    {
                      trackBar.Value = nPercentVal;
                    }
                    finally
                    {
                      trackBar.ValueChanged += Slider_ValueChanged;
                    }
                  }
                  catch
                  {  }
                }
              }
            }
          }
          UpdateAdditionalWLLControls();
          UpdateVIS_EPS_Checkboxes();
        }
        nElementIndex++;
      }
      ValidateCheckBoxes();
    }
    /// <summary>
    /// Returns the position of Val between Min and Max as 0..100, clamped. Example: Val 300, Min
    /// 100, Max 500 gives 200/400*100 = 50.
    /// </summary>
    private float Percentage(int Val, int Min, int Max)
    {
      return RALVONOTools.Limiter<float>.Limit((Val - Min) / (float)(Max - Min) * 100, 0f, 100f);
    }

    /// <summary>
    /// Rounds the target output percentage to a whole number for the slider and text box. For
    /// example, 37.6 becomes 38.
    /// </summary>
    private int PercentalPowerTarget(HWServerConnection.ServerStateNode_Laser Laser)
    {
      return (int)Math.Round(Percentage(Laser.TargetOutputPowerDev.Value, Laser.OutputPowerDevMin.Value, Laser.OutputPowerDevMax.Value));
    }

    #region FormUpdate

    /// <summary>
    /// Rebuilds all laser rows from the current LaserList. Rows start at y=40, and each row moves
    /// the next one down by 40 plus the checkbox height, so the second row sits at 80 plus that
    /// height. The panel height is set to the final offset so RelocateTabControls can size around
    /// it.
    /// </summary>
    private void UpdateUI()
    {
      int yPos = 40;
      int yOffset = yPos;

      // Clearing the controls together with the three lists keeps GetCheckBox and the update
      // methods from reaching controls of an earlier build.
      m_ModuleAvailableLasers.Controls.Clear();
      m_CurrentLaserCheckBoxes.Clear();
      m_AdditionalWLLControls.Clear();
      m_VIS_EPS_Checkboxes.Clear();

      int nElementIndex = 1;
      foreach (HWServerConnection.ServerStateNode_Laser laser in HWServerConnection.ServerStateNode_Root.Instance.Confocal.LaserList)
      {
        // Manually powered lasers get no row, but they still advance nElementIndex below.
        if ( (bool)laser.IsManualPowered.Get() == false )
        { 
          string strLaserName = (string) laser.LaserName.Get();
          bool bPowerState = (bool)laser.PowerState.Get();
          bool bCanDoLinearOutputPower = (bool)laser.CanDoLinearOutputPower.Get();

          LMSCheckBox LaserCheckBox = CreateLaserCheckBox(strLaserName, bPowerState, yOffset);
          LaserCheckBox.Tag = laser;

          bool bWarmingUp = (bool)laser.WarmingUp.Get();
          int laserType = (int)laser.LaserType.Get();
          if (laserType == (int)BRABETIX.ELightSourceQualifier.STEDProtection)
          {
            bool bEnableState = !bWarmingUp;
            LaserCheckBox.Enabled = bEnableState;
            // The warm-up label sits 60 pixels right of the checkbox. The checkbox stays disabled
            // while the laser is warming up, and OnUpdateObserver re-enables it when WarmingUp
            // changes.
            Point location = new Point(LaserCheckBox.Right + 60, yOffset);
            int nWarmedUpValue = (int)laser.WarmedUpValue.Get();
            CreateWarmUpControl(laser, location, nWarmedUpValue, nElementIndex);
          }
          if (laserType == (int)BRABETIX.ELightSourceQualifier.AotfControllerWLL)
          {
            CreateAdditionalWllControls(laser, LaserCheckBox.Right + 60, yOffset);
          }
          if (laserType == (int)BRABETIX.ELightSourceQualifier.AotfControllerVIS)
          {
            CreateAdditionalVISControls(laser, LaserCheckBox.Right + 60, yOffset);
          }
          #region TrackBar

          if (bCanDoLinearOutputPower)
          {
            Point pointSlider = new Point(LaserCheckBox.Right + 70, yOffset);
            CreatePowerSlider(laser, pointSlider);
          }

          #endregion

          yOffset += yPos + LaserCheckBox.Height;
        }
        nElementIndex++;
      }

      m_ModuleAvailableLasers.Height = yOffset;
    }

    /// <summary>
    /// Sets the module caption and name and loads the help bitmap from resources.
    /// </summary>
    protected override void InitModule()
    {
      this.Text = ResObj.Instance.GetString("ID_ConfigModuleLaser_ModuleText");
      this.Name = "ConfigModuleLaser";

      m_Bitmap_help = ResObj.Instance.GetBitmap("ID_Bitmap_Chain");
    }

    protected void InitDescriptionControls()
    {
      this.BottomLine = false;

      this.m_PictureBox.Image = ResObj.Instance.GetBitmap("ID_Config_Laser_enable");

      m_LabelHWIdentifier.Text = ResObj.Instance.GetString("ID_ConfigModuleLaser_HWIdentifier");

      m_LabelHWDescription.Text = " "; // Empty string would hide the control, hide complete group instead!
      m_LabelFWDescription.Text = ""; // Empty string would hide the control, hide grey text instead!
    }

    /// <summary>
    /// The panel must exist before UpdateUI, because UpdateUI adds every row control to it.
    /// </summary>
    protected override void CreateControls()
    {
      InitDescriptionControls();
      this.CreateModuleAvailableLasers();
      UpdateUI();
    }

    /// <summary>
    /// Chains the sizes downward: the panel is 40 pixels narrower than the tab page, the tab
    /// control ends 50 pixels below the panel, and the module ends 40 pixels below the tab control.
    /// Each height is assigned only when it differs from the current one.
    /// </summary>
    protected override void RelocateTabControls()
    {
      m_ModuleAvailableLasers.Size = new System.Drawing.Size(this.m_TabPageBlank.Width - 40, m_ModuleAvailableLasers.Height);

      if (this.m_TabControl.Height != m_ModuleAvailableLasers.Bottom + 50)
      {
        this.m_TabControl.Size = new System.Drawing.Size(this.m_TabControl.Size.Width, m_ModuleAvailableLasers.Bottom + 50);
      }

      if (this.Height != m_TabControl.Bottom + 40)
      {
        this.Height = m_TabControl.Bottom + 40;
      }
    }

    #endregion

    /// <summary>
    /// Creates the power checkbox at x=20 and registers it in m_CurrentLaserCheckBoxes. The handler
    /// is attached to Click, which a standard CheckBox raises on user clicks but not when code sets
    /// Checked. Because of that, the Checked updates made in this class do not send new commands.
    /// </summary>
    private LMSCheckBox CreateLaserCheckBox(String Description, bool check, int yPos)
    {
      LMSCheckBox LaserCheckBox = new LMSCheckBox();
      LaserCheckBox.Checked = check;
      LaserCheckBox.Location = new System.Drawing.Point(20, yPos);
      LaserCheckBox.Text = Description;
      LaserCheckBox.Width = 100;
      LaserCheckBox.Click += new System.EventHandler(check_CheckStateChanged);

      m_CurrentLaserCheckBoxes.Add(LaserCheckBox);
      m_ModuleAvailableLasers.Controls.Add(LaserCheckBox);
      return LaserCheckBox;
    }
    /// <summary>
    /// Shows a laser as on only when it is powered and its power is not temporarily blocked. It
    /// then refreshes the WLL and VIS extra checkboxes.
    /// </summary>
    private void ValidateCheckBoxes()
    {
      foreach (HWServerConnection.ServerStateNode_Laser Laser in HWServerConnection.ServerStateNode_Root.Instance.Confocal.LaserList)
      {
        if (Laser != null)
        {
          LMSCheckBox powerCheckBox = GetCheckBox(Laser);
          if (powerCheckBox != null)
          {
            powerCheckBox.Checked = Laser.PowerState.Value && !Laser.IsLaserPowerTemporaryBlocked.Value;
          }
        }
      }
      UpdateAdditionalWLLControls();
      UpdateVIS_EPS_Checkboxes();
    }
    /// <summary>
    /// Matches Tag by reference and returns the first match, or null for a laser that has no row,
    /// such as a manually powered one.
    /// </summary>
    private LMSCheckBox GetCheckBox(HWServerConnection.ServerStateNode_Laser LaserNode)
    {
      foreach (LMSCheckBox CheckBox in m_CurrentLaserCheckBoxes)
      {
        if (CheckBox.Tag == LaserNode)
        {
          return CheckBox;
        }
      }
      return null;
    }

    /// <summary>
    /// Adds the power-control checkbox at x=130 on the row, linked through Info to the laser and to
    /// the AOTF whose type number equals the laser type. Its visibility and state are set right
    /// away by UpdateAdditionalWLLControls.
    /// </summary>
    private void CreateAdditionalWllControls(HWServerConnection.ServerStateNode_Laser LaserNode, int xPos, int yPos)
    {
      Info info = new Info();
      {
        LMSCheckBox lmsPowerControlCheckBox = new LMSCheckBox();
        lmsPowerControlCheckBox.Checked = false;
        lmsPowerControlCheckBox.Location = new System.Drawing.Point(130, yPos);
        lmsPowerControlCheckBox.Text = "Enhanced Power Stabilization";
        lmsPowerControlCheckBox.Width = 200;
        lmsPowerControlCheckBox.Click += new System.EventHandler(CheckBoxWLLPowerControl_Click);
        m_AdditionalWLLControls.Add(lmsPowerControlCheckBox);
        m_ModuleAvailableLasers.Controls.Add(lmsPowerControlCheckBox);
        info.Laser = LaserNode;
        info.LinkedObject = FindAOTFByLaserType((int)LaserNode.LaserType.Get());
        lmsPowerControlCheckBox.Tag = info;

        LASLife.Modules.ScanDependentEnabler ScanDependentEnablerPowerControl = new LASLife.Modules.ScanDependentEnabler(lmsPowerControlCheckBox);

      }
      {
        // The calibrate button keeps the Info object as its final Tag, because the second Tag
        // assignment replaces the laser node.
        LMSButton lmsCalibrateButton = new LMSButton();
        lmsCalibrateButton.Name = "WLLButton";
        lmsCalibrateButton.Size = new System.Drawing.Size(135, 25);
        lmsCalibrateButton.Text = "Calibrate";
        lmsCalibrateButton.Location = new System.Drawing.Point(585, yPos);
        lmsCalibrateButton.Tag = LaserNode;
        lmsCalibrateButton.Click += new System.EventHandler(ButtonWLLReferenceMeasurement_Click);
        lmsCalibrateButton.Tag = info;
      }
      UpdateAdditionalWLLControls();
    }

    /// <summary>
    /// Adds the EPS checkbox at x=130 on the row, linked through Info like the WLL control, and
    /// sets its state from the AOTF at once.
    /// </summary>
    private void CreateAdditionalVISControls(HWServerConnection.ServerStateNode_Laser LaserNode, int xPos, int yPos)
    {
      Info info = new Info();
      { 
        LMSCheckBox lmsEpsCheckBox = new LMSCheckBox();
        lmsEpsCheckBox.Checked = false;
        lmsEpsCheckBox.Location = new System.Drawing.Point(130, yPos);
        lmsEpsCheckBox.Text = "EPS";
        lmsEpsCheckBox.Width = 50;
        lmsEpsCheckBox.Click += new System.EventHandler(CheckBoxVisPowerControl_Click);
        
        m_VIS_EPS_Checkboxes.Add(lmsEpsCheckBox);
        m_ModuleAvailableLasers.Controls.Add(lmsEpsCheckBox);
        info.Laser = LaserNode;
        info.LinkedObject = FindAOTFByLaserType((int)LaserNode.LaserType.Get());
        lmsEpsCheckBox.Tag = info;
        LASLife.Modules.ScanDependentEnabler ScanDependentEnablerPowerControl = new LASLife.Modules.ScanDependentEnabler(lmsEpsCheckBox);
      }
      UpdateVIS_EPS_Checkboxes();
    }

    /// <summary>
    /// Returns the first AOTF whose type number equals the given laser type, or null when none
    /// does.
    /// </summary>
    private HWServerConnection.ServerStateNode_AOTF FindAOTFByLaserType(int LaserType)
    {
      foreach (HWServerConnection.ServerStateNode_AOTF aotf in HWServerConnection.ServerStateNode_Root.Instance.Confocal.AOTFList)
      {
        if ((int)(aotf.AOTFeType.Get()) == LaserType)
        {
          return aotf;
        }
      }
      return null;
    }

    /// <summary>
    /// Shows a WLL power-control checkbox only when its AOTF can do power control, with Checked
    /// taken from the AOTF state. An exception from any control ends the pass: the remaining
    /// controls keep their previous state, and the exception goes to DebugTracer.
    /// </summary>
    private void UpdateAdditionalWLLControls()
    {
      HWServerConnection.ServerStateNode_AOTF aotf = null;
      try
      {
        foreach (Control control in m_AdditionalWLLControls)
        {
          Info info = control.Tag as Info;
          HWServerConnection.ServerStateNode_Laser LaserNode = info.Laser as HWServerConnection.ServerStateNode_Laser;
          aotf = info.LinkedObject as HWServerConnection.ServerStateNode_AOTF;
          if ((bool)aotf.CanDoPowerControl.Get())
          {
            control.Visible = true;
            ((LMSCheckBox)control).Checked = (bool)aotf.PowerControlState.Get();
          }
          else
          {
            control.Visible = false;
          }
        }
      }
      catch (Exception ex)
      {
        DebugTracer dt = new DebugTracer();
        dt.Write(ex);
        dt.Trace();
      }
    }
    /// <summary>
    /// Does the same as UpdateAdditionalWLLControls, for the VIS EPS checkboxes.
    /// </summary>
    private void UpdateVIS_EPS_Checkboxes()
    {
      HWServerConnection.ServerStateNode_AOTF aotf = null;
      try
      {
        foreach (LMSCheckBox powerCheckBox in m_VIS_EPS_Checkboxes)
        {
          Info info = powerCheckBox.Tag as Info;
          HWServerConnection.ServerStateNode_Laser LaserNode = info.Laser as HWServerConnection.ServerStateNode_Laser;
          aotf = info.LinkedObject as HWServerConnection.ServerStateNode_AOTF;
          if ((bool)aotf.CanDoPowerControl.Get())
          {
            powerCheckBox.Visible = true;
            powerCheckBox.Checked = (bool)aotf.PowerControlState.Get();
          }
          else
          {
            powerCheckBox.Visible = false;
          }
        }
      }
      catch (Exception ex)
      {
        DebugTracer dt = new DebugTracer();
        dt.Write(ex);
        dt.Trace();
      }
    }

    /// <summary>
    /// Copies the clicked state to every EPS checkbox so all VIS rows show one setting. It then
    /// sends the switch-and-calibrate command for the experiment element selected in the tree and
    /// notifies subjects.
    /// </summary>
    private void CheckBoxVisPowerControl_Click(object sender, System.EventArgs e)
    {
      LMSCheckBox sendercheckBox = (LMSCheckBox)sender;
      
      foreach (LMSCheckBox checkBox in m_VIS_EPS_Checkboxes)
      {
        checkBox.Checked = sendercheckBox.Checked;
      }
      
      HWServerConnection.Command_VIS_Powercontrol_SwitchAndCalibrate cmd = new HWServerConnection.Command_VIS_Powercontrol_SwitchAndCalibrate();
      {
        int nCurrentDCObjectID = GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Value;
        cmd.CurrentDCObjectID = nCurrentDCObjectID;
        cmd.bControlState = sendercheckBox.Checked;
        cmd.Do();
        SubjectManager.Update();
      }
    }
    /// <summary>
    /// Sends the WLL power-control switch-and-calibrate command with the clicked state for the
    /// selected experiment element. The checkbox is corrected later from PowerControlState through
    /// the observer.
    /// </summary>
    private void CheckBoxWLLPowerControl_Click(object sender, System.EventArgs e)
    {
      LMSCheckBox powerCheckBox = (LMSCheckBox)sender;

      HWServerConnection.Command_WLL_Powercontrol_SwitchAndCalibrate cmd = new HWServerConnection.Command_WLL_Powercontrol_SwitchAndCalibrate();
      {
        int nCurrentDCObjectID = GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Value;
        cmd.CurrentDCObjectID = nCurrentDCObjectID;
        cmd.bControlState = powerCheckBox.Checked;
        cmd.Do();
        SubjectManager.Update();
      }
    }
    /// <summary>
    /// Starts a WLL reference measurement for the selected experiment element.
    /// </summary>
    private void ButtonWLLReferenceMeasurement_Click(object sender, System.EventArgs e)
    {
      HWServerConnection.Command_WLL_PerformRefMeasurement cmd = new HWServerConnection.Command_WLL_PerformRefMeasurement();
      {
        int nCurrentDCObjectID = GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Value;
        cmd.CurrentDCObjectID = nCurrentDCObjectID;
        cmd.Do();
        SubjectManager.Update();
      }
    }
    #region TrackBar
    /// <summary>
    /// Pairs a laser node with one related object: the AOTF node for power-control and EPS
    /// checkboxes, and the percentage text box for a slider.
    /// </summary>
    internal class Info
    {
      public Object Laser;
      public Object LinkedObject;
    }
    /// <summary>
    /// Builds the slider group at the given point: a Standby label 60 wide, the slider 250 wide 10
    /// pixels further right, then the Max label, the text box and a % label. The slider limits are
    /// OutputPowerMin and OutputPowerMax clamped to 0..100.
    /// </summary>
    private LaserTrackBar CreatePowerSlider(HWServerConnection.ServerStateNode_Laser LaserNode, Point location)
    {
      double deviceRange = (int)LaserNode.OutputPowerDevMax.Get() - (int)LaserNode.OutputPowerDevMin.Get();
      double powerRange = (double)LaserNode.OutputPowerMax.Get() - (double)LaserNode.OutputPowerMin.Get();
      
      Info info = new Info();
      
      LaserTrackBar SliderControl = new LaserTrackBar();
      RALVONOTextBox lmsTextBox = new RALVONOTextBox();
      lmsTextBox.IsIntDigit = true;
      LMSLabel lmsLabel_StandBy = new LMSLabel();
      LMSLabel lmsLabel_Max = new LMSLabel();
      LMSLabel lmsLabel_Percentage = new LMSLabel();
      
      SliderControl.Minimum = RALVONOTools.Limiter<int>.Limit((int)(double)LaserNode.OutputPowerMin.Get(), 0, 100);
      SliderControl.Maximum = RALVONOTools.Limiter<int>.Limit((int)(double)LaserNode.OutputPowerMax.Get(), 0, 100);
      // Maps the device output into the power range. Example: dev 2048 in 0..4095 with power
      // 0..100 gives 2048/4095*100+0+0.5 = 50.5, truncated to 50. ValueChanged is attached only
      // after this line, so building the slider sends nothing to the laser.
      SliderControl.Value = (int)((((int)LaserNode.OutputPowerDev.Get() - (int)LaserNode.OutputPowerDevMin.Get()) / deviceRange) * powerRange + (double)LaserNode.OutputPowerMin.Get() + 0.5);
      SliderControl.ActualValue = SliderControl.Value;
      SliderControl.TickFrequency = 10;
      SliderControl.ValueChanged += new System.EventHandler(Slider_ValueChanged);
      SliderControl.Enabled = LaserNode.PowerState.Value;
      
      lmsLabel_StandBy.Text = "Standby";
      lmsLabel_StandBy.Location = location;
      lmsLabel_StandBy.Size = new System.Drawing.Size(60, 20);
      lmsLabel_StandBy.TextAlign = ContentAlignment.BottomRight;
      SliderControl.Location = new Point(lmsLabel_StandBy.Right + 10, location.Y);
      SliderControl.Size = new System.Drawing.Size(250, 32);

      lmsLabel_Max.Location = new Point(SliderControl.Right + 5, location.Y);
      lmsLabel_Max.Size = new System.Drawing.Size(35, 20);
      lmsLabel_Max.Text = ResObj.Instance.GetString("ID_ConfigModuleLaser_LabelMax");
      lmsLabel_Max.TextAlign = ContentAlignment.BottomLeft;

      lmsTextBox.Text = SliderControl.Value.ToString();
      lmsTextBox.Location = new Point(lmsLabel_Max.Right + 10, location.Y);
      lmsTextBox.Size = new System.Drawing.Size(30, 32);
      lmsTextBox.TextSubmitted += OnLaserPowerTextSubmitted;
      lmsTextBox.Enabled = SliderControl.Enabled;

      lmsLabel_Percentage.Location = new Point(lmsTextBox.Right + 5, location.Y);
      lmsLabel_Percentage.Size = new System.Drawing.Size(25, 20);
      lmsLabel_Percentage.Text = "%";
      lmsLabel_Percentage.TextAlign = ContentAlignment.MiddleLeft;
      
      // The Info tag lets Slider_ValueChanged find its text box and lets OnLaserPowerTextSubmitted
      // find its slider.
      info.Laser = LaserNode;
      info.LinkedObject = lmsTextBox;
      SliderControl.Tag = info;
      
      m_ModuleAvailableLasers.Controls.Add(lmsLabel_StandBy);
      m_ModuleAvailableLasers.Controls.Add(lmsLabel_Max);
      m_ModuleAvailableLasers.Controls.Add(SliderControl);
      m_ModuleAvailableLasers.Controls.Add(lmsTextBox);
      m_ModuleAvailableLasers.Controls.Add(lmsLabel_Percentage);
      return SliderControl;
    }
    #endregion

    #region Laser Warmup
    /// <summary>
    /// Names the label after the row index so UpdateWarmUpControl can find it. The short text is
    /// used only at exactly 100, and the label stays hidden at 0 or below. Example: 40 gives "Laser
    /// 40% warmed up. Laser can only be started if 100% warmed up."
    /// </summary>
    private LMSLabel CreateWarmUpControl(HWServerConnection.ServerStateNode_Laser LaserNode, Point location, int nWarmedUpValue, int nElementIndex)
    {
      LMSLabel WarmedUpLabel = new LMSLabel();
      WarmedUpLabel.Name = nElementIndex.ToString();
      string strWarmedUpValue = nWarmedUpValue.ToString();
      string strWarnedUpLabelText = "Laser " + strWarmedUpValue + "% warmed up. Laser can only be started if 100% warmed up.";
      string strWarnedUpLabelTextCompleted = strWarmedUpValue + "% warmed up.";
      if (nWarmedUpValue == 100)
      {
        WarmedUpLabel.Text = strWarnedUpLabelTextCompleted;
      }
      else
      {
        WarmedUpLabel.Text = strWarnedUpLabelText;
      }
      WarmedUpLabel.Location = location;
      WarmedUpLabel.Size = new System.Drawing.Size(400, 20);
      WarmedUpLabel.TextAlign = ContentAlignment.MiddleLeft;
      if (nWarmedUpValue <= 0)
      {
        WarmedUpLabel.Visible = false;
      }
      m_ModuleAvailableLasers.Controls.Add(WarmedUpLabel);
      return WarmedUpLabel;
    }

    /// <summary>
    /// Finds the warm-up label by its index name and rewrites its text with the same rule as
    /// CreateWarmUpControl. A positive value makes it visible, but this method never hides it.
    /// Control.Update repaints at once. The second loop makes every checkbox in the panel visible
    /// when the value is positive.
    /// </summary>
    private void UpdateWarmUpControl(HWServerConnection.ServerStateNode_Laser LaserNode, int nWarmedUpValue, int nElementIndex)
    {
      string strWarmedUpValue = nWarmedUpValue.ToString();
      string strWarnedUpLabelText = "Laser " + strWarmedUpValue + "% warmed up. Laser can only be started if 100% warmed up.";
      string strWarnedUpLabelTextCompleted = strWarmedUpValue + "% warmed up.";
      foreach (Control control in m_ModuleAvailableLasers.Controls)
      {
        if (control is LMSLabel)
        {
          if (control.Name == nElementIndex.ToString())
          {
            if (nWarmedUpValue > 0)
            {
              control.Visible = true;
            }
            if (nWarmedUpValue == 100)
            {
              control.Text = strWarnedUpLabelTextCompleted;
            }
            else
            {
              control.Text = strWarnedUpLabelText;
            }
            control.Update();
          }
        }
      }
      foreach (Control control in m_ModuleAvailableLasers.Controls)
      {
        if (control is LMSCheckBox)
        {
          if (nWarmedUpValue > 0)
          {
            control.Visible = true;
          }
          control.Update();
        }
      }
    }
    #endregion
    /// <summary>
    /// Handles a click on a power checkbox. When a linear-power laser is switched off, its slider
    /// is moved to the minimum, which through Slider_ValueChanged also sets the target power to the
    /// lowest device value. The action then depends on the laser type.
    /// </summary>
    private void check_CheckStateChanged(object sender, System.EventArgs e)
    {
      LMSCheckBox LaserCheckBox = (LMSCheckBox)sender;
      HWServerConnection.ServerStateNode_Laser laser = (HWServerConnection.ServerStateNode_Laser)LaserCheckBox.Tag;
      if (laser != null)
      {
        if (laser.CanDoLinearOutputPower.Value)
        {
          if (!LaserCheckBox.Checked)
          {
            foreach (Control ctrl in m_ModuleAvailableLasers.Controls)
            {
              if (ctrl is LaserTrackBar)
              {
                LaserTrackBar trackBar = ctrl as LaserTrackBar;
                Info info = (Info)trackBar.Tag;
                if (laser.Equals(info.Laser as HWServerConnection.ServerStateNode_Laser))
                {
                  trackBar.Value = trackBar.Minimum;
                }
              }
            }
          }
        }
        {
          int laserType = (int)laser.LaserType.Get();
          switch (laserType)
          {
            case (int)BRABETIX.ELightSourceQualifier.STEDProtection:
              { bool bWarmingUp = !((bool)laser.WarmingUp.Get());
                if (bWarmingUp)
                { laser.PowerState.Value = LaserCheckBox.Checked;
                  SoftwarePatterns.SubjectManager.Update();
                }
              }
              break;
            case (int)BRABETIX.ELightSourceQualifier.AotfControllerWLL:
              {
                HWServerConnection.Command_WLL_Laser_SwitchAndCalibrate cmd = new HWServerConnection.Command_WLL_Laser_SwitchAndCalibrate();
                int nCurrentDCObjectID = GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Value;
                cmd.CurrentDCObjectID = nCurrentDCObjectID;
                // The requested state goes into the command, and a checked box is reset to
                // unchecked. It then shows on again only once PowerState reports it through the
                // observer.
                cmd.bPowerState = LaserCheckBox.Checked;
                if (LaserCheckBox.Checked)
                {
                  LaserCheckBox.Checked = false;
                }
                cmd.Do();
                SoftwarePatterns.SubjectManager.Update();
              }
              break;
            default:
              { laser.PowerState.Value = LaserCheckBox.Checked;
                SoftwarePatterns.SubjectManager.Update();
              }
              break;
          }
        }
      }

      {
        // After a STEDProtection laser is switched off by the user, its open shutter is closed
        // too.
        int laserType = (int)laser.LaserType.Get();
        if( laserType == (int)BRABETIX.ELightSourceQualifier.STEDProtection)
        {
          if (!LaserCheckBox.Checked)
          {
            bool bShutterState = (bool)laser.ShutterState.Get();
            if (bShutterState)
            {
              laser.ShutterState.Set(false);
              m_Observer.Update();
            }
          }
        }
      }

    }

    /// <summary>
    /// Creates the panel that holds all laser rows at (20,20). UpdateUI later sets its height and
    /// RelocateTabControls its width, and the anchor stretches it with the page.
    /// </summary>
    private void CreateModuleAvailableLasers()
    {
      m_ModuleAvailableLasers = new LMSControlPanel();
      m_ModuleAvailableLasers.Name = "ModuleAvailableLasers";
      m_ModuleAvailableLasers.CaptionLine = false;
      m_ModuleAvailableLasers.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
      m_ModuleAvailableLasers.Location = new Point(20, 20);
      m_ModuleAvailableLasers.Size = new Size(300, 200);
      m_TabPageBlank.Controls.Add(m_ModuleAvailableLasers);
    }
    /// <summary>
    /// Converts the slider position to device units and sets it as the laser's target output.
    /// Example: slider 25 in 0..100 with dev 0..4000 gives 0.25*4000+0 = 1000. If reading the range
    /// throws, SliderVal stays 0 and that value is sent. The text box always shows the slider value
    /// afterwards.
    /// </summary>
    private void Slider_ValueChanged(object sender, EventArgs e)
    {
      LaserTrackBar SliderControl = (LaserTrackBar)sender;
      Info info = (Info)SliderControl.Tag;
      HWServerConnection.ServerStateNode_Laser LaserNode = (HWServerConnection.ServerStateNode_Laser)info.Laser;
      RALVONOTextBox PowerBox = (RALVONOTextBox)info.LinkedObject;
      double SliderVal = 0;

      if (LaserNode != null)
      {
        try
        {
          double slider = (int)LaserNode.OutputPowerDevMax.Get() - (int)LaserNode.OutputPowerDevMin.Get();
          double track = SliderControl.Maximum - SliderControl.Minimum;
          SliderVal = ((SliderControl.Value - SliderControl.Minimum) / track) * slider + (int)LaserNode.OutputPowerDevMin.Get();
        }
        catch
        {
        }
        LaserNode.TargetOutputPowerDev.Set((int)SliderVal);
        m_Observer.Update();
      }

      PowerBox.Text = SliderControl.Value.ToString();
    }

    /// <summary>
    /// Parses the typed percentage and moves the slider whose linked box is this one, dropping any
    /// fraction. The slider's ValueChanged then sends the target and rewrites the text. Text that
    /// does not parse throws, and the exception is only traced.
    /// </summary>
    private void OnLaserPowerTextSubmitted(object sender, EventArgs e)
    {
      RALVONOTextBox PowerBox = (RALVONOTextBox)sender;
      double dblPowerValue;
      try
      {
        dblPowerValue = Convert.ToDouble(PowerBox.Text);

        foreach (Control ctrl in m_ModuleAvailableLasers.Controls)
        {
          if (ctrl is LaserTrackBar)
          {
            LaserTrackBar trackBar = ctrl as LaserTrackBar;
            Info info = (Info)trackBar.Tag;
            HWServerConnection.ServerStateNode_Laser LaserNode = (HWServerConnection.ServerStateNode_Laser)info.Laser;
            RALVONOTextBox lmsTrackBoxValue = (RALVONOTextBox)info.LinkedObject;
            if (lmsTrackBoxValue.Equals(PowerBox))
            {
              trackBar.Value = (int)dblPowerValue;
            }
          }
        }
      }
      catch (System.Exception x)
      {
        DebugTracer dt = new DebugTracer();
        dt.Write(x);
        dt.Trace();
      }
    }


  }
  #endregion

}
