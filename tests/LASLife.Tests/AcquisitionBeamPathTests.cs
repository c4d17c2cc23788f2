using System;
using System.Collections;
using System.Windows.Forms;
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
    /// it is on; the visible shutter opens, the slider's intensity reaches the line's node, and an
    /// intensity the server sets is shown by the slider and its label.
    /// </summary>
    [Fact]
    public void BeamPathAOTFSliderSetsTheLineIntensityAndShowsTheServers()
    {
      // The server reports its AOTF as the visible one once its tree is built (the test's main
      // window, made before the server, would read the tree half built).
      m_Tree.SetValue("Confocal/AOTFList/AOTF/AOTFeType", (int)BRABETIX.EAotfQualifier.eVisible);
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
        m_Tree.SetValues(new string[] { "Confocal/LaserList/Laser/PowerState", "Confocal/AOTFList/AOTF/AOTFeType" }, new object[] { false, 0 });
        m_App.Run(() => BeamPath.Dispose());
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
  }
}
