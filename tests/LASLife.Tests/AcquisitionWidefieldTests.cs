using System;
using System.Linq;
using System.Windows.Forms;
using BRABETIX;
using HWServerConnection;
using LASAF.Controls.IlluminationWFControls;
using LASAF.Modules.ShadingCorrectionSetup;
using LASLife.Modules;
using LASLife.TabPages;
using SoftwarePatterns;
using VelmeTro.GUI;
using VelmeTro.SubControls;
using Xunit;

namespace LASLife.Tests
{
  /// <summary>
  /// A11: the widefield camera's panels on the camera system (Service, System, Camera), over the
  /// Machine's camera of the hardware-server stand-in.
  /// </summary>
  public partial class AcquisitionTests
  {
    private const string CameraChannel = "Camera/CameraChannelList/CameraChannel/";

    /// <summary>
    /// Runs Test on the camera's acquisition page of the widefield system; the system is
    /// switched back to the confocal afterwards.
    /// </summary>
    private void OnWidefield(Action<TabPageAcquisitionWF> Test)
    {
      TabControlAcquire Tabs = m_App.Run(() => Field<TabControlAcquire>(MainFrame.Instance, "m_TabAcquire"));
      try
      {
        m_App.Run(() => Call(MainFrame.Instance, "OnSystemMenuClicked", Field<MenuCommand>(MainFrame.Instance, "menuSystemWidefield"), EventArgs.Empty));
        Assert.True(m_App.Pump(() => Field<TabPage>(Tabs, "TabPageAquire").Controls.Contains(Tabs.TabPageAcquisitionWF)));
        Test(m_App.Run(() => Tabs.TabPageAcquisitionWF));
      }
      finally
      {
        m_App.Run(() => Call(MainFrame.Instance, "OnSystemMenuClicked", Field<MenuCommand>(MainFrame.Instance, "menuSystemConfocal"), EventArgs.Empty));
        Assert.True(m_App.Pump(() => Field<TabPage>(Tabs, "TabPageAquire").Controls.Contains(AcquisitionPage)));
      }
    }

    /// <summary>
    /// Clicks the step Index of the shading setup's workflow bar, as the bar raises it, and gives
    /// the page the setup shows then.
    /// </summary>
    private static Control ShadingStep(Form Setup, int Index)
    {
      RALVONOWorkflowBar Bar = Field<RALVONOWorkflowBar>(Setup, "ralvonoWorkflowBar1");
      Call(Bar, "SendChangeEvent", Bar.WorkflowItems[Index]);
      return Assert.Single(Field<Control>(Setup, "ralvonoPanelBack").Controls.Cast<Control>());
    }

    /// <summary>
    /// A11 (camera): binning 2 x 2 chosen in the camera panel is taken by the camera, whose image
    /// then has 256 x 256 pixels, as the panel's title shows; a gain of 12 typed in is held at
    /// the camera's highest (10), in the server and in the panel; a gain that is no number gives
    /// the panel's message and leaves the camera's gain.
    /// </summary>
    [Fact]
    public void CameraPanelSetsBinningAndGainAsTheCameraHoldsThem()
    {
      OnWidefield(delegate(TabPageAcquisitionWF Page)
      {
        ModuleImageWF Camera = m_App.Run(() => Field<ModuleImageWF>(Page, "m_ModuleImageWF"));
        LMSComboBox Binning = m_App.Run(() => Field<LMSComboBox>(Camera, "m_ComboBoxBinning"));
        Control Gain = m_App.Run(() => Field<Control>(Camera, "m_TextBoxGain"));
        try
        {
          m_App.Run(delegate()
          {
            Binning.SelectedIndex = Binning.Items.IndexOf("2x2");
            Submit(Gain, "12");
          });
          Answered(() => Camera.Text.Contains("2x2 | 256 * 256 px"));
          Assert.Equal(2, m_Tree.GetValue("Camera/CameraFormat/Binning"));
          Assert.Equal(256u, m_Tree.GetValue("Camera/CameraFormat/ImageSizeX"));
          Assert.Equal(10f, m_Tree.GetValue(CameraChannel + "GainValue"));
          Assert.Equal("10", m_App.Run(() => Gain.Text));

          m_App.Messages.Clear();
          m_App.Run(() => Submit(Gain, "ten"));
          Assert.Contains("Sorry, this is not a valid number.", m_App.Messages);
          Assert.True(ServerInterface.Flush(5000));
          Assert.Equal(10f, m_Tree.GetValue(CameraChannel + "GainValue"));
        }
        finally
        {
          m_App.Run(delegate()
          {
            Binning.SelectedIndex = 0;
            Submit(Gain, "1");
          });
          Assert.True(ServerInterface.Flush(5000));
        }
      });
    }

    /// <summary>
    /// A11 (camera): a camera whose gain range starts below zero (-20 to 10, as a dB range does)
    /// gets its gain slider, scaled to whole steps: -2 to 1.
    /// </summary>
    [Fact]
    public void CameraPanelTakesAGainRangeThatStartsBelowZero()
    {
      object Min = m_Tree.GetValue("Camera/GainValueMin");
      ModuleImageWF Camera = m_App.Run(() => new ModuleImageWF());
      RALVONOTrackBar Gain = m_App.Run(() => Field<RALVONOTrackBar>(Camera, "m_TrackBarGain"));
      try
      {
        m_Tree.SetValue("Camera/GainValueMin", -20f);
        // The range is scaled on the program's thread; a panel that never comes back from it
        // leaves the program hanging.
        System.Threading.Tasks.Task<bool> Shown = System.Threading.Tasks.Task.Run(() => m_App.Pump(() => Gain.Minimum == -2 && Gain.Maximum == 1));
        Assert.True(Shown.Wait(60000) && Shown.Result);
      }
      finally
      {
        m_Tree.SetValue("Camera/GainValueMin", Min);
      }
      m_App.Run(() => Camera.Dispose());
    }

    /// <summary>
    /// A11 (setup settings, debug): the widefield setup's settings panel shows the exposure and
    /// gain the camera's channel holds after the server changes them.
    /// </summary>
    [Fact]
    public void SetupSettingsShowTheChannelsExposureAndGain()
    {
      object Exposure = m_Tree.GetValue(CameraChannel + "ExposureTime");
      object Gain = m_Tree.GetValue(CameraChannel + "GainValue");
      ModuleSetupSettingsWF Settings = m_App.Run(() => new ModuleSetupSettingsWF());
      try
      {
        m_Tree.SetValue(CameraChannel + "ExposureTime", 0.025f);
        m_Tree.SetValue(CameraChannel + "GainValue", 4f);
        Assert.True(m_App.Pump(() => Field<Control>(Settings, "m_TextBoxSettings").Text.Contains("exposure 0.025 s,") && Field<Control>(Settings, "m_TextBoxSettings").Text.Contains("gain 4")));
      }
      finally
      {
        m_App.Run(() => Settings.Dispose());
        m_Tree.SetValue(CameraChannel + "ExposureTime", Exposure);
        m_Tree.SetValue(CameraChannel + "GainValue", Gain);
      }
    }

    /// <summary>
    /// A11 (illumination): the illumination panel of the camera page opens the shutter and sets
    /// the lamp to 40 in the camera channel; a shutter the server closes shows closed; a lamp
    /// intensity beyond its range (150 of 0 to 100) is not sent, and the box shows the lamp's 40
    /// again.
    /// </summary>
    [Fact]
    public void IlluminationPanelSetsShutterAndLamp()
    {
      OnWidefield(delegate(TabPageAcquisitionWF Page)
      {
        ModuleIlluminationWF Illumination = m_App.Run(() => Field<ModuleIlluminationWF>(Page, "m_ModuleIlluminationWF"));
        Assert.Equal(m_App.Run(() => Field<ModuleImageWF>(Page, "m_ModuleImageWF").Bottom + 8), m_App.Run(() => Illumination.Top));
        IlluminationWFShutterControl Shutter = m_App.Run(() => Assert.Single(Illumination.Controls.OfType<IlluminationWFShutterControl>()));
        CheckBox Open = m_App.Run(() => Field<CheckBox>(Shutter, "lmsPushButtonOpen"));
        Control Lamp = m_App.Run(() => Field<Control>(Assert.Single(Illumination.Controls.OfType<IlluminationWFLightSourceControl>()), "lmsTextBox1"));
        try
        {
          m_App.Run(delegate()
          {
            Open.Checked = true;
            Submit(Lamp, "40");
          });
          Assert.True(ServerInterface.Flush(5000));
          Assert.True((bool)m_Tree.GetValue(CameraChannel + "ShutterList/WFShutter/Open"));
          Assert.Equal(40, m_Tree.GetValue(CameraChannel + "LightSourceList/WFLightSource/Intensity"));

          m_Tree.SetValue(CameraChannel + "ShutterList/WFShutter/Open", false);
          Assert.True(m_App.Pump(() => !Open.Checked));

          m_App.Run(() => Submit(Lamp, "150"));
          Assert.Equal("40", m_App.Run(() => Lamp.Text));
          Assert.True(ServerInterface.Flush(5000));
          Assert.Equal(40, m_Tree.GetValue(CameraChannel + "LightSourceList/WFLightSource/Intensity"));
        }
        finally
        {
          m_App.Run(() => Submit(Lamp, "0"));
          Assert.True(ServerInterface.Flush(5000));
        }
      });
    }

    /// <summary>
    /// A11 (shading setup): the camera panel's shading button asks the camera's light path for the
    /// online shading correction setup; the setup, made as the light path makes it, sets the correction for series scans only; the server's change to live image
    /// and series shows on its first page; its second step keeps the stage's position, the stage
    /// is moved off the slide, its third records the channel's shading reference into an
    /// experiment (valid) and drops it again, and its last step drives the stage back.
    /// </summary>
    [Fact]
    public void ShadingSetupSetsTheCorrectionAndRestoresThePosition()
    {
      OnWidefield(delegate(TabPageAcquisitionWF Page)
      {
        LMSToolBar Tools = m_App.Run(() => Field<LMSToolBar>(Field<ModuleImageWF>(Page, "m_ModuleImageWF"), "m_ToolBar"));
        ITSubjectEntry<bool> Request = GUISubject.GUISubjectNode.Instance.ShowOnlineShadingCorrectionReferenceWizard;
        bool Asked = false;
        IObserver LightPath = m_App.Run(() => SubjectManager.CreateObserver("LightPath"));
        try
        {
          m_App.Run(delegate()
          {
            LightPath.Register(Request);
            LightPath.UpdateEvent += delegate(object Sender, EventArgs Args) { Asked |= LightPath.HasEntryChanged(Request); };
            ToolBarBtn Shading = Tools.Buttons.Cast<ToolBarBtn>().Single(Button => "ShadingCorrection".Equals(Button.Tag));
            Field<Delegate>(Tools, "ButtonClick").DynamicInvoke(Tools, new LMSToolBar.ToolBarBtnClickEventArgs(Shading));
          });
          Assert.True(m_App.Pump(() => Asked));
        }
        finally
        {
          m_App.Run(delegate()
          {
            Request.Value = false;
            LightPath.Dispose();
          });
        }
      });
      Form Setup = m_App.Run(delegate()
      {
        Form Created = (Form)Activator.CreateInstance(typeof(ModuleImageWF).Assembly.GetType("LASAF.Modules.ModuleShadingCorrectionSetup"), true);
        Created.Show();
        Call(Created, "UpdateSettings");
        return Created;
      });
      try
      {
        ShadingCorrectionSetupPage1 Settings = m_App.Run(() => Field<ShadingCorrectionSetupPage1>(Setup, "m_ShadingCorrectionSetupPage1"));
        CheckBox Series = m_App.Run(() => Field<CheckBox>(Settings, "ralvonoCheckBox2"));
        CheckBox Live = m_App.Run(() => Field<CheckBox>(Settings, "ralvonoCheckBox1"));
        m_App.Run(delegate()
        {
          Series.Checked = true;
          Call(Settings, "ralvonoCheckBox2_Click", Series, EventArgs.Empty);
        });
        Assert.True(ServerInterface.Flush(5000));
        Assert.Equal((int)EOnlineShadingCorrectionActivationState.ONLINE_SHADING_CORRECTION_ACTIVATION_STATE_EXPERIMENT_ONLY, m_Tree.GetValue("Camera/OnlineShadingCorrectionExperimentActivationState"));
        m_Tree.SetValue("Camera/OnlineShadingCorrectionExperimentActivationState", (int)EOnlineShadingCorrectionActivationState.ONLINE_SHADING_CORRECTION_ACTIVATION_STATE_ON);
        Assert.True(m_App.Pump(() => Live.Checked && Series.Checked));

        m_Tree.SetValues(new string[] { "Stage/PosDevX", "Stage/PosDevY", "Acquire/ZPosition" }, new object[] { 0.03, 0.02, 0.0001 });
        m_App.Run(delegate()
        {
          ShadingCorrectionSetupPage2 Prepare = Field<ShadingCorrectionSetupPage2>(Setup, "m_ShadingCorrectionSetupPage2");
          Assert.Same(Prepare, ShadingStep(Setup, 1));
          Call(Prepare, "lmsButton1_Click", null, EventArgs.Empty);
        });
        Assert.True(ServerInterface.Flush(5000));
        m_Tree.SetValues(new string[] { "Stage/PosDevX", "Stage/PosDevY", "Acquire/ZPosition" }, new object[] { 0.07, 0.0, 0.00009 });

        ShadingCorrectionSetupPage3 Acquire = m_App.Run(() => Field<ShadingCorrectionSetupPage3>(Setup, "m_ShadingCorrectionSetupPage3"));
        LMSListView Channels = m_App.Run(() => Field<LMSListView>(Acquire, "lmsListView1"));
        m_App.Run(delegate()
        {
          Assert.Same(Acquire, ShadingStep(Setup, 2));
          Call(Acquire, "lmsButtonAllChannelsStartAcquisition_Click", null, EventArgs.Empty);
        });
        Assert.True(ServerInterface.Flush(5000));
        Assert.True(m_App.Pump(() => Channels.Items.Count == 1 && Channels.Items[0].SubItems[1].Text == "valid"));
        int Reference = (int)m_Tree.GetValue(CameraChannel + "OnlineShadingCorrectionReferenceID");
        Assert.Equal("Shading Reference", m_App.Run(() => TaldeVel.DataContainerClient.Instance().GetFactory().GetElement(Reference).Name));
        // The channel by its name (a focus leaving the channel's name box may have sent the name
        // with the unsaved mark it shows).
        Assert.Equal("   FCr 1  -  " + m_Tree.GetValue(CameraChannel + "UserDefName").ToString().TrimEnd('*'), m_App.Run(() => Channels.Items[0].SubItems[0].Text.TrimEnd('*')));
        m_App.Run(() => Call(Acquire, "lmsButtonAllChannelsDeleteReferences_Click", null, EventArgs.Empty));
        Assert.True(ServerInterface.Flush(5000));
        Assert.True(m_App.Pump(() => Channels.Items[0].SubItems[1].Text == "-"));
        Assert.Equal(0, m_Tree.GetValue(CameraChannel + "OnlineShadingCorrectionReferenceID"));
        m_App.Run(delegate()
        {
          ShadingCorrectionSetupPage4 Restore = Field<ShadingCorrectionSetupPage4>(Setup, "m_ShadingCorrectionSetupPage4");
          Assert.Same(Restore, ShadingStep(Setup, 3));
          Call(Restore, "lmsButton1_Click", null, EventArgs.Empty);
        });
        Assert.True(ServerInterface.Flush(5000));
        Assert.Equal(new object[] { 0.03, 0.02, 0.0001 }, new object[] { m_Tree.GetValue("Stage/PosDevX"), m_Tree.GetValue("Stage/PosDevY"), m_Tree.GetValue("Acquire/ZPosition") });
      }
      finally
      {
        m_Tree.SetValues(new string[] { "Camera/OnlineShadingCorrectionExperimentActivationState", "Stage/PosDevX", "Stage/PosDevY", "Acquire/ZPosition" }, new object[] { 0, 0.0, 0.0, 0.0 });
        m_App.Run(() => Setup.Dispose());
      }
    }

    /// <summary>
    /// A11 (camera calibration): the calibration dialog, opened as the camera's light path opens
    /// it, shows the camera's stored factor (1.25); without a measured calibration line (no camera
    /// image to measure) Accept gives the dialog's message, and the camera keeps its factor; a new
    /// factor that reaches the camera then shows as the current one, and the previous factor stays.
    /// </summary>
    [Fact]
    public void CameraCalibrationShowsTheStoredFactorAndRefusesAnUnmeasuredOne()
    {
      m_Tree.SetValue("Camera/CameraCalibration/CalibrationFactor", 1.25);
      Assert.True(m_App.Pump(() => ServerStateNode_Root.Instance.Camera.Calibration.CalibrationFactor.Value == 1.25));
      LASLife.Forms.FormCameraCalibrationDialog Dialog = m_App.Run(delegate()
      {
        LASLife.Forms.FormCameraCalibrationDialog Created = new LASLife.Forms.FormCameraCalibrationDialog();
        Created.Show();
        return Created;
      });
      try
      {
        Assert.Equal("1.25", m_App.Run(() => Field<Control>(Dialog, "lmsTextBoxStoredCalibrationFactor").Text));
        m_App.Messages.Clear();
        m_App.Run(() => Call(Dialog, "lmsAccepButton_Click", null, EventArgs.Empty));
        Assert.Contains("The calibration factor is not valid", m_App.Messages);
        Assert.True(ServerInterface.Flush(5000));
        Assert.Equal(1.25, m_Tree.GetValue("Camera/CameraCalibration/CalibrationFactor"));
        m_Tree.SetValue("Camera/CameraCalibration/CalibrationFactor", 1.5);
        Assert.True(m_App.Pump(() => Field<Control>(Dialog, "lmsTextBoxCalFactor").Text == "1.5"));
        Assert.Equal("1.25", m_App.Run(() => Field<Control>(Dialog, "lmsTextBoxStoredCalibrationFactor").Text));
      }
      finally
      {
        m_App.Run(() => Call(Dialog, "lmsCancelButton_Click", null, EventArgs.Empty));
        m_Tree.SetValue("Camera/CameraCalibration/CalibrationFactor", 0.0);
      }
    }

    /// <summary>
    /// A11/C3 (channel dyes): the widefield channel button's right-click menu names each of its
    /// entries, Properties (the dye editor) among them.
    /// </summary>
    [Fact]
    public void ChannelButtonMenuNamesItsEntries()
    {
      TabControlBeamPath BeamPath = m_App.Run(() => new TabControlBeamPath(false));
      ModuleFluorochrome Module = m_App.Run(() => Field<ModuleFluorochrome>(Field<object>(BeamPath, "LightPathSettings"), "m_ModuleLightPath"));
      string[] Texts = m_App.Run(() => Field<LMSToolBar>(Module, "m_ToolBarChannels").Buttons[1].LMSContextMenu.MenuCommands.Cast<MenuCommand>().Select(Command => Command.Text).ToArray());
      Assert.Contains("Properties", Texts);
      Assert.DoesNotContain("", Texts);
    }

    /// <summary>
    /// A11 (LED illumination): for a channel that can take the LEDs, the coded slider switched
    /// from LED to lamp by the microscope frees the lamp panel and locks the LED channels' panel.
    /// </summary>
    [Fact]
    public void CodedSliderSwitchedToTheLampFreesTheLampPanel()
    {
      const string Mode = "Microscope/ILLEDIllumination/CodedSliderMode";
      TabControlBeamPath BeamPath = m_App.Run(() => new TabControlBeamPath(false));
      ModuleFluorochrome Module = m_App.Run(() => Field<ModuleFluorochrome>(Field<object>(BeamPath, "LightPathSettings"), "m_ModuleLightPath"));
      Control Lamp = m_App.Run(() => Field<Control>(Module, "m_LampPanel"));
      Control LEDs = m_App.Run(() => Field<Control>(Module, "m_LEDChannelsControlPanel"));
      try
      {
        m_Tree.SetValues(new string[] { CameraChannel + "IsILLEDValid", Mode }, new object[] { true, (int)EMicroscopeILLedLightMode.ILLed_LED });
        Assert.True(m_App.Pump(() => !Lamp.Enabled && LEDs.Enabled));
        m_Tree.SetValue(Mode, (int)EMicroscopeILLedLightMode.ILLed_Lamp);
        Assert.True(m_App.Pump(() => Lamp.Enabled && !LEDs.Enabled));
      }
      finally
      {
        m_Tree.SetValues(new string[] { CameraChannel + "IsILLEDValid", Mode }, new object[] { false, 0 });
        m_App.Run(() => BeamPath.Dispose());
      }
    }

    /// <summary>
    /// A11 (GIST camera extension): in the GIST steps the camera panel shows the auto exposure
    /// settings; a minimum exposure time submitted empty is not sent and the panel goes on, and
    /// 0.5 then reaches the server.
    /// </summary>
    [Fact]
    public void GISTExtensionSendsOnlyAnExposureTimeThatIsANumber()
    {
      const string MinExposure = "Acquire/InScanImageProcessing/GIST/AutoExposureControlMinRegulatorValue";
      OnWidefield(delegate(TabPageAcquisitionWF Page)
      {
        ModuleImageWF Camera = m_App.Run(() => Field<ModuleImageWF>(Page, "m_ModuleImageWF"));
        try
        {
          Control MinTime = m_App.Run(delegate()
          {
            Call(Camera, "ShowGISTExtension", true);
            return Field<Control>(Assert.Single(Camera.Controls.OfType<LASAF.GISTWizard.GISTCameraPanelExtension>()), "TextBoxMinExpoTime");
          });
          m_App.Run(() => Submit(MinTime, ""));
          m_App.Run(() => Submit(MinTime, "0.5"));
          Assert.True(ServerInterface.Flush(5000));
          Assert.Equal(0.5, m_Tree.GetValue(MinExposure));
        }
        finally
        {
          m_App.Run(() => Call(Camera, "ShowGISTExtension", false));
          m_Tree.SetValue(MinExposure, 0.0);
        }
      });
    }
  }
}
