using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using BRABETIX;
using CommonDataStructures.SpectralDataBase;
using HWServerConnection;
using LASLife.Modules;
using LASLife.TabPages;
using VelmeTro.GUI;
using Xunit;

namespace LASLife.Tests
{
  /// <summary>
  /// A2, the beam path over the hardware-server stand-in's Machine (a visible AOTF with the argon
  /// line 488 nm and its shutter, an AOBS line at 488 nm, the SP detector PMT 1 with a band of
  /// 500-550 nm): each element's control writes its node, and the panel shows what the server holds.
  /// </summary>
  public partial class AcquisitionTests
  {
    /// <summary> The beam path settings of the running server, made as the main window makes its own. </summary>
    private static ModuleBeamPathSettings BeamPathSettings(TabControlBeamPath BeamPath)
    {
      return Field<ModuleBeamPathSettings>(Field<object>(BeamPath, "BeamPathSettings"), "m_ModuleBeamPath");
    }

    /// <summary>
    /// A2 (lasers/AOTF): the 488 nm slider is locked while the argon laser is off and free once
    /// it is on; the visible shutter opens, the slider's intensity reaches the line's node, the
    /// spectrum draws the 488 nm line, and an intensity the server sets is shown by the slider and its label.
    /// </summary>
    [Fact]
    public void BeamPathAOTFSliderSetsTheLineIntensityAndShowsTheServers()
    {
      TabControlBeamPath BeamPath = m_App.Run(() => new TabControlBeamPath(false));
      ModuleAOTF_VisibleLaser Visible = m_App.Run(() => Field<ModuleAOTF_VisibleLaser>(Field<ModuleAOTF>(BeamPathSettings(BeamPath), "m_ModuleAOTF"), "m_ModuleVisible"));
      ModuleAOTFSlider Line = m_App.Run(() => (ModuleAOTFSlider)Field<ArrayList>(Visible, "m_ModuleAOTFSliderList")[0]);
      RALVONOTrackBar Slider = m_App.Run(() => Field<RALVONOTrackBar>(Line, "m_SliderAOTF"));
      CheckBox Shutter = m_App.Run(() => Field<CheckBox>(Visible, "m_StateInfo_Shutter"));
      try
      {
        Assert.False(m_App.Run(() => Line.Enabled));
        m_Tree.SetValue("Confocal/LaserList/Laser/PowerState", true);
        Assert.True(m_App.Pump(() => Line.Enabled));

        m_App.Run(delegate()
        {
          Shutter.Checked = true;
          Slider.Value = 30;
        });
        Answered(() => (double)m_Tree.GetValue("Confocal/AOTFList/AOTF/LaserLine/LaserLineValue/Intensity") == 30);
        Assert.True((bool)m_Tree.GetValue("Confocal/ShutterList/Shutter/IsShutterActive"));
        Assert.True(m_App.Pump(() => Field<LASLife.Controls.SpectrumControl>(Field<ModuleSpectrophotometer>(BeamPathSettings(BeamPath), "m_ModuleSpectrophotometer"), "m_SpectrumControl").LaserLines.Contains(488)));

        m_Tree.SetValue("Confocal/AOTFList/AOTF/LaserLine/LaserLineValue/Intensity", 4.3);
        Assert.True(m_App.Pump(() => Slider.Value == 4));
        Assert.Equal("4.3%", m_App.Run(() => Field<Control>(Line, "m_LabelIntensity").Text));
      }
      finally
      {
        m_App.Run(delegate()
        {
          Slider.Value = 0;
          Shutter.Checked = false;
        });
        Assert.True(ServerInterface.Flush(5000));
        m_Tree.SetValue("Confocal/LaserList/Laser/PowerState", false);
        m_App.Run(() => BeamPath.Dispose());
      }
    }

    /// <summary>
    /// A2 (lasers/AOTF): the visible shutter, open, is shown closed and disabled while the server
    /// blocks it, and stays open in the server; unblocked, it shows open again.
    /// </summary>
    [Fact]
    public void BeamPathAOTFShutterBlockedByTheServerStaysOpenInTheServer()
    {
      TabControlBeamPath BeamPath = m_App.Run(() => new TabControlBeamPath(false));
      ModuleAOTF_VisibleLaser Visible = m_App.Run(() => Field<ModuleAOTF_VisibleLaser>(Field<ModuleAOTF>(BeamPathSettings(BeamPath), "m_ModuleAOTF"), "m_ModuleVisible"));
      CheckBox Shutter = m_App.Run(() => Field<CheckBox>(Visible, "m_StateInfo_Shutter"));
      try
      {
        m_App.Run(() => Shutter.Checked = true);
        Answered(() => (bool)m_Tree.GetValue("Confocal/ShutterList/Shutter/IsShutterActive"));
        m_Tree.SetValue("Confocal/ShutterList/Shutter/IsShutterBlocked", true);
        Assert.True(m_App.Pump(() => !Shutter.Checked && !Shutter.Enabled));
        Assert.True(ServerInterface.Flush(5000));
        Assert.True((bool)m_Tree.GetValue("Confocal/ShutterList/Shutter/IsShutterActive"));

        m_Tree.SetValue("Confocal/ShutterList/Shutter/IsShutterBlocked", false);
        Assert.True(m_App.Pump(() => Shutter.Checked && Shutter.Enabled));
      }
      finally
      {
        m_Tree.SetValue("Confocal/ShutterList/Shutter/IsShutterBlocked", false);
        m_App.Run(() => Shutter.Checked = false);
        Assert.True(ServerInterface.Flush(5000));
        m_App.Run(() => BeamPath.Dispose());
      }
    }

    /// <summary>
    /// A2 (lasers/AOTF): a server with a shutter of the pulsed 635 nm laser, and none of a 405 nm
    /// laser, gets the 635 nm pulse module in the AOTF panel.
    /// </summary>
    [Fact]
    public void BeamPathAOTFShowsThePulsed635LaserOfItsShutter()
    {
      int Shutter635 = m_Tree.CopyFolder(m_Tree.NodeID("Confocal/ShutterList/Shutter"), "LightSourceQualifier", (int)ELightSourceQualifier.eLightSourceQualifierC635AOTF);
      TabControlBeamPath BeamPath = null;
      try
      {
        Assert.True(m_App.Pump(() => GUISubject.Helper.ShutterHelper.CanDoShutter(ELightSourceQualifier.eLightSourceQualifierC635AOTF)));
        BeamPath = m_App.Run(() => new TabControlBeamPath(false));
        Assert.NotNull(m_App.Run(() => Field<ModuleAOTF_635Laser>(Field<ModuleAOTF>(BeamPathSettings(BeamPath), "m_ModuleAOTF"), "m_Module635")));
      }
      finally
      {
        if (BeamPath != null)
          m_App.Run(() => BeamPath.Dispose());
        m_Tree.RemoveFolder(Shutter635);
      }
    }

    /// <summary>
    /// A2 (lasers/AOTF): with two pulsed lasers the chaser's visible AOTF panel finds them and
    /// can offer 2-laser PIE.
    /// </summary>
    [Fact]
    public void BeamPathChaserOffersPIEForTwoPulsedLasers()
    {
      m_Tree.SetValue("Confocal/LaserList/Laser/CanDoPulseFreq", true);
      int Second = m_Tree.CopyFolder(m_Tree.NodeID("Confocal/LaserList/Laser"), "LaserName", "Pulsed 2");
      ModuleAOTF_ChaserVisible Chaser = null;
      try
      {
        Assert.True(m_App.Pump(() => ServerStateNode_Root.Instance.Confocal.LaserList.Count == 2));
        Chaser = m_App.Run(() => new ModuleAOTF_ChaserVisible());
        Assert.True(m_App.Run(() => Chaser.CheckLasers() && Field<bool>(Chaser, "bCanDoPIE")));
      }
      finally
      {
        if (Chaser != null)
          m_App.Run(() => Chaser.Dispose());
        m_Tree.RemoveFolder(Second);
        m_Tree.SetValue("Confocal/LaserList/Laser/CanDoPulseFreq", false);
      }
    }

    /// <summary>
    /// A2 (dyes): a dye chosen in the detector's dye list is the server's dye of PMT 1; a dye the
    /// server sets is shown; "More ..." opens the dye configuration and leaves the detector's dye.
    /// </summary>
    [Fact]
    public void BeamPathDyeChosenForTheDetectorReachesTheServer()
    {
      TabControlBeamPath BeamPath = m_App.Run(() => new TabControlBeamPath(false));
      ModuleDetectionUnit Unit = m_App.Run(() => (ModuleDetectionUnit)Field<ArrayList>(BeamPathSettings(BeamPath), "ListOfDetectionUnits")[0]);
      LMSComboBox Dyes = m_App.Run(() => Field<LMSComboBox>(Unit, "m_ComboBoxDyes"));
      string First = "User/A2 Dye 1";
      string Second = "User/A2 Dye 2";
      try
      {
        // Two dyes of the user's spectral database, and its dye list as the main window's start
        // makes it.
        m_App.Run(delegate()
        {
          foreach (string Name in new string[] { "A2 Dye 1", "A2 Dye 2" })
          {
            Spectrum Dye = SpectralDataBase.Instance.Create("User", Name);
            Dye.Type = SpecrumType.Dye;
            Dye.Save();
            Dye.Dispose();
          }
          new GUISubject.Commands.Command_SpectralDB_CreateNiceDyeDisplayNameList().Do();
        });
        Assert.True(m_App.Run(() => Dyes.Items.Contains(First) && Dyes.Items.Contains(Second)));
        m_App.Run(() => Choose(Dyes, First));
        Answered(() => (string)m_Tree.GetValue("Confocal/DetectorList/Detector/DyeName") == First);

        m_Tree.SetValue("Confocal/DetectorList/Detector/DyeName", Second);
        Assert.True(m_App.Pump(() => (string)Dyes.SelectedItem == Second));

        m_App.Run(() => Choose(Dyes, "More ... "));
        Assert.Equal("Dyes-Floating", m_App.Run(() => GUISubject.GUISubjectNode.Instance.ConfigID.Get()));
        Assert.Equal(Second, m_App.Run(() => (string)Dyes.SelectedItem));
        Assert.True(ServerInterface.Flush(5000));
        Assert.Equal(Second, m_Tree.GetValue("Confocal/DetectorList/Detector/DyeName"));
      }
      finally
      {
        m_App.Run(delegate()
        {
          Choose(Dyes, "None");
          foreach (string Name in new string[] { First, Second })
          {
            if (SpectralDataBase.Instance.GetDye(Name) != null)
              SpectralDataBase.Instance.GetDye(Name).Destroy();
          }
          new GUISubject.Commands.Command_SpectralDB_CreateNiceDyeDisplayNameList().Do();
        });
        Assert.True(ServerInterface.Flush(5000));
        m_App.Run(() => BeamPath.Dispose());
      }
    }

    /// <summary>
    /// A2 (AOBS, spectrophotometer): the AOBS panel opened from the beam path sets the 488 nm line
    /// to reflection, and shows the server's fluorescence; the detector's band drawn in the
    /// spectrophotometer reaches PMT 1, and a band the server sets is drawn.
    /// </summary>
    [Fact]
    public void BeamPathAOBSLineAndDetectorBandReachTheServer()
    {
      TabControlBeamPath BeamPath = m_App.Run(() => new TabControlBeamPath(false));
      ModuleBeamPathSettings Settings = m_App.Run(() => BeamPathSettings(BeamPath));
      LMSMultipleRangeBar Bands = m_App.Run(() => Field<LMSMultipleRangeBar>(Field<ModuleSpectrophotometer>(Settings, "m_ModuleSpectrophotometer"), "m_RangeControl"));
      ModuleAOBS AOBS = null;
      try
      {
        m_App.Run(() => Call(Settings, "m_LLabelAOBS_LinkClicked", null, null));
        AOBS = m_App.Run(() => Field<ModuleAOBS>(Settings, "moduleAOBS"));
        AOBSLineControls Line488 = m_App.Run(() => (AOBSLineControls)Field<ArrayList>(AOBS, "AOBSControls")[0]);
        m_App.Run(() => Line488.rbRefl.Checked = true);
        Answered(() => (bool)m_Tree.GetValue("Confocal/AOBSLineList/AOBSLine/IsReflection"));
        m_Tree.SetValue("Confocal/AOBSLineList/AOBSLine/IsReflection", false);
        Assert.True(m_App.Pump(() => Line488.rbFluo.Checked && !Line488.rbRefl.Checked));

        m_App.Run(() => Field<Delegate>(Bands, "EventDataChanged").DynamicInvoke(Bands, new LMSMultipleRangeBar.RangeDataArgs(0, 510, 600, VelmeTro.SubControls.ERangeBarAction.raEndLinearAction)));
        Answered(() => (double)m_Tree.GetValue("Confocal/DetectorList/Detector/RightWaveLength") == 600);
        Assert.Equal(510.0, m_Tree.GetValue("Confocal/DetectorList/Detector/LeftWaveLength"));

        m_Tree.SetValues(new string[] { "Confocal/DetectorList/Detector/LeftWaveLength", "Confocal/DetectorList/Detector/RightWaveLength" }, new object[] { 520.0, 580.0 });
        double Left = 0, Right = 0;
        Assert.True(m_App.Pump(delegate()
        {
          Bands.GetXWorldDataRange(0, ref Left, ref Right);
          return Left == 520 && Right == 580;
        }));
      }
      finally
      {
        m_Tree.SetValues(new string[] { "Confocal/DetectorList/Detector/LeftWaveLength", "Confocal/DetectorList/Detector/RightWaveLength" }, new object[] { 500.0, 550.0 });
        m_App.Run(delegate()
        {
          if (AOBS != null)
            AOBS.Dispose();
          BeamPath.Dispose();
        });
      }
    }

    /// <summary> Clicks the tab Index of the beam path's tabs, as the mouse does. </summary>
    private static void ClickTab(RALVONOTabControl Tabs, int Index)
    {
      FieldInfo Clicked = typeof(RALVONOTabControl).GetField("m_nClickedTab", BindingFlags.NonPublic | BindingFlags.Instance);
      Clicked.SetValue(Tabs, Index);
      // The tab control has its window, as on screen: only then a selection raises Selecting.
      IntPtr Window = Tabs.Handle;
      Tabs.SelectedIndex = Index;
      Clicked.SetValue(Tabs, -1);
    }

    /// <summary>
    /// A2 (STED): with STED switched on at the server's start (the Machine's configuration may
    /// switch it on), the beam path has a CONFOCAL and a STED page; a click on STED switches the
    /// server to STED and the settings move to the STED page; CONFOCAL switches back.
    /// </summary>
    [Fact]
    public void BeamPathSTEDPageSwitchesTheServerToSTEDAndBack()
    {
      ITCS Server = m_App.Run(() => (ITCS)ServerInterface.Instance().TcsLib);
      string Config = m_App.Run(() => (string)ServerInterface.Instance().GetConfigFileNames()[0]);
      TabControlBeamPath BeamPath = null;
      try
      {
        m_App.Run(() => Server.LoadHWConfig(Config, 0x02, "DMI6000"));
        Assert.True(m_App.Pump(() => ServerStateNode_Root.Instance.Confocal.STEDDefinition.CanDoSTED.Value));
        BeamPath = m_App.Run(() => new TabControlBeamPath(false));
        RALVONOTabControl Tabs = m_App.Run(() => Field<RALVONOTabControl>(BeamPath, "m_TabControl"));
        Control Settings = m_App.Run(() => Field<Control>(BeamPath, "BeamPathSettings"));
        Assert.Equal(new string[] { "CONFOCAL", "STED" }, m_App.Run(() => new string[] { Tabs.TabPages[0].Text, Tabs.TabPages[1].Text }));

        m_App.Run(() => ClickTab(Tabs, 1));
        Assert.True((bool)m_Tree.GetValue("Confocal/STEDDefinition/IsSTEDActive"));
        Assert.True(m_App.Pump(() => Tabs.SelectedIndex == 1 && Settings.Parent == Tabs.TabPages[1]));

        m_App.Run(() => ClickTab(Tabs, 0));
        Assert.False((bool)m_Tree.GetValue("Confocal/STEDDefinition/IsSTEDActive"));
        Assert.True(m_App.Pump(() => Tabs.SelectedIndex == 0 && Settings.Parent == Tabs.TabPages[0]));
      }
      finally
      {
        m_App.Run(() => Server.LoadHWConfig(Config, 0, "DMI6000"));
        m_Tree.SetValue("Confocal/STEDDefinition/IsSTEDActive", false);
        Assert.True(m_App.Pump(() => !ServerStateNode_Root.Instance.Confocal.STEDDefinition.CanDoSTED.Value && !ServerStateNode_Root.Instance.Confocal.STEDDefinition.IsSTEDActive.Value));
        if (BeamPath != null)
          m_App.Run(() => BeamPath.Dispose());
      }
    }

    /// <summary>
    /// A2 in the one-monitor layout, where the viewer covers the beam path: the main window's
    /// beam path settings are on the Setup page of the acquire tabs.
    /// </summary>
    [Fact]
    public void BeamPathShowsOnTheSetupPageInTheOneMonitorLayout()
    {
      TabControlAcquire Acquire = m_App.Run(() => Field<TabControlAcquire>(MainFrame.Instance, "m_TabAcquire"));
      TabControl Tabs = m_App.Run(() => Field<TabControl>(Acquire, "m_LMSTabControl"));
      TabPage Shown = m_App.Run(() => Tabs.SelectedTab);
      try
      {
        Assert.True(m_App.Run(() => GUISubject.GUISubjectNode.Instance.IsOneMonitorSolution.Value));
        m_App.Run(() => Tabs.SelectedTab = Field<TabPage>(Acquire, "TabPageSetup"));
        Assert.True(m_App.Pump(() => LASLife.GUI.GUIManager.Instance().GetRegisteredControl("SrollablePanelBeamPathSettings").Parent == LASLife.GUI.GUIManager.Instance().GetRegisteredControl("TabPageSetup")));
      }
      finally
      {
        m_App.Run(() => Tabs.SelectedTab = Shown);
      }
    }

    /// <summary>
    /// A2 (notch filter wheel): the analyzer panel of the beam path turns the notch wheel to its
    /// empty slot and shows the slot the server reports; a slot beyond the wheel's highest one
    /// (lowered by the server) is not sent.
    /// </summary>
    [Fact]
    public void BeamPathNotchWheelTakesItsSlotsOnly()
    {
      const string Wheel = "Confocal/HWParameter/NotchFilterWheel2/";
      ModulePolarizationFilter Filters = m_App.Run(() => new ModulePolarizationFilter());
      LMSListBox Notch = m_App.Run(() => Field<LMSListBox>(Filters, "m_ListBoxPolWheelRight"));
      try
      {
        Assert.Equal(new string[] { "NF 488/561/633", "Empty" }, m_App.Run(() => new string[] { Notch.Items[0].ToString(), Notch.Items[1].ToString() }));
        m_App.Run(() => Notch.SelectedIndex = 1);
        Answered(() => (int)m_Tree.GetValue(Wheel + "CurrentSlotPosition") == 1);
        m_Tree.SetValue(Wheel + "CurrentSlotPosition", 0);
        Assert.True(m_App.Pump(() => Notch.SelectedIndex == 0));

        m_Tree.SetValue(Wheel + "SlotIndexMax", 0);
        Assert.True(m_App.Pump(() => ServerStateNode_Root.Instance.Confocal.HWParameter.NotchFilterWheel2.SlotIndexMax.Value == 0));
        m_App.Run(() => Notch.SelectedIndex = 1);
        Assert.True(ServerInterface.Flush(5000));
        Assert.Equal(0, m_Tree.GetValue(Wheel + "CurrentSlotPosition"));
      }
      finally
      {
        m_Tree.SetValues(new string[] { Wheel + "SlotIndexMax", Wheel + "CurrentSlotPosition" }, new object[] { 1, 0 });
        m_App.Run(() => Filters.Dispose());
      }
    }

    /// <summary> The CARS laser dialog of the beam path's CARS AOTF, made for the server's laser. </summary>
    private ModuleCARSLaser CARSLaserDialog()
    {
      return m_App.Run(delegate()
      {
        foreach (ServerStateNode_Laser Laser in ServerStateNode_Root.Instance.Confocal.LaserList)
          return new ModuleCARSLaser(Laser);
        return null;
      });
    }

    /// <summary>
    /// A2 (CARS laser): with the pump at 800 nm and the Stokes laser at 1040 nm, a pump of 1100 nm
    /// is refused, and Tune sends the pump the laser had, not the refused one.
    /// </summary>
    [Fact]
    public void CARSLaserTuneAfterARefusedPumpSendsTheKeptPump()
    {
      const string Laser = "Confocal/LaserList/Laser/";
      ModuleCARSLaser Dialog = CARSLaserDialog();
      try
      {
        m_Tree.SetValues(new string[] { Laser + "Wavelength", Laser + "PumpWavelength" }, new object[] { 8000, 10400 });
        Assert.True(m_App.Pump(() => Field<Control>(Dialog, "lmsLabelStokesWaveValue").Text == "1040 nm" && Field<Control>(Dialog, "lmsLabelPumpWaveValue").Text == "800 nm"));
        m_App.Run(delegate()
        {
          Field<Control>(Dialog, "lmsTextBoxPump").Text = "1100";
          Call(Dialog, "btnApply_Click", Dialog, EventArgs.Empty);
        });
        Assert.Contains("Pump wavelength must be smaller than Stokes wavelength.", m_App.Messages);
        Assert.True(ServerInterface.Flush(5000));
        Assert.Equal(8000, m_Tree.GetValue(Laser + "Wavelength"));
      }
      finally
      {
        m_Tree.SetValues(new string[] { Laser + "Wavelength", Laser + "PumpWavelength" }, new object[] { 0, 0 });
        m_App.Run(() => Dialog.Dispose());
      }
    }

    /// <summary>
    /// A2 (CARS laser): after a short press on the closed shutter, and the shutter opened by the
    /// server, a click on it more than a second later closes it.
    /// </summary>
    [Fact]
    public void CARSLaserShutterOpenedElsewhereClosesOnAClick()
    {
      const string Shutter = "Confocal/LaserList/Laser/ShutterState";
      ModuleCARSLaser Dialog = CARSLaserDialog();
      Control Button = m_App.Run(() => Field<Control>(Dialog, "m_ButtonShutter"));
      MouseEventArgs Left = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);
      try
      {
        m_App.Run(delegate()
        {
          Call(Dialog, "ButtonShutter_MouseDown", Button, Left);
          Call(Dialog, "ButtonShutter_MouseUp", Button, Left);
        });
        Assert.True(ServerInterface.Flush(5000));
        m_Tree.SetValue(Shutter, true);
        Assert.True(m_App.Pump(() => Field<Control>(Dialog, "lmsLabelShutterValue").Text == "open"));
        System.Threading.Thread.Sleep(1100);
        m_App.Run(delegate()
        {
          Call(Dialog, "ButtonShutter_MouseDown", Button, Left);
          Call(Dialog, "ButtonShutter_MouseUp", Button, Left);
        });
        Assert.True(ServerInterface.Flush(5000));
        Assert.False((bool)m_Tree.GetValue(Shutter));
      }
      finally
      {
        m_Tree.SetValue(Shutter, false);
        m_App.Run(() => Dialog.Dispose());
      }
    }
  }
}
