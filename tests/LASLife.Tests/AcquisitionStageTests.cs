using System;
using System.Collections;
using System.Windows.Forms;
using BRABETIX;
using GUISubject;
using GUISubject.ParameterSafes;
using HWServerConnection;
using LASLife.Forms;
using LASLife.Modules;
using LASLife.TabPages;
using VelmeTro.GUI;
using VelmeTro.SubControls;
using Xunit;

namespace LASLife.Tests
{
  /// <summary>
  /// A8 (stage and focus): the tile scan, the uniform random sampling of its tiles and the
  /// autofocus, over the hardware-server stand-in.
  /// </summary>
  public partial class AcquisitionTests
  {
    #region helpers
    /// <summary> Whether the acquisition page is told to show the module ModuleID. </summary>
    private static bool Shown(string ModuleID)
    {
      foreach (ScanModeParameter Module in (ArrayList)GUISubjectNode.Instance.AquisitionMode.Get())
      {
        if (Module.ModuleID == ModuleID && Module.CheckState)
          return true;
      }
      return false;
    }

    /// <summary> Sets the tile scan panel's number of fields as a user does. </summary>
    private static void TileFields(ModuleStageTileScan Tiles, int X, int Y)
    {
      Field<NumericUpDown>(Tiles, "m_UpDownFieldsX").Value = X;
      Field<NumericUpDown>(Tiles, "m_UpDownFieldsY").Value = Y;
    }
    #endregion

    /// <summary>
    /// A8 tile scan: the stage button of the scan mode panel shows the tile scan panel; its
    /// fields, overlaps and merging reach the server, and a grid the server changes shows in the
    /// panel.
    /// </summary>
    [Fact]
    public void TileScanSendsItsGridAndShowsTheServersGrid()
    {
      ModuleScanMode Mode = m_App.Run(() => Field<ModuleScanMode>(AcquisitionPage, "m_ModuleScanMode"));
      ModuleStageTileScan Tiles = m_App.Run(() => Field<ModuleStageTileScan>(AcquisitionPage, "m_ModuleStageTileScan"));
      LMSToolBar StageModes = m_App.Run(() => Field<LMSToolBar>(Mode, "m_ToolBarStageMode"));
      ToolBarBtn TileScan = m_App.Run(() => StageModes.Buttons[0]);
      try
      {
        m_App.Run(delegate()
        {
          TileScan.CheckState = true;
          Field<Delegate>(StageModes, "ButtonClick").DynamicInvoke(StageModes, new LMSToolBar.ToolBarBtnClickEventArgs(TileScan));
        });
        Assert.True(m_App.Run(() => Shown("ModuleStageTileScan")));
        m_App.Run(delegate()
        {
          TileFields(Tiles, 4, 3);
          Submit(Field<Control>(Tiles, "m_TextBoxOverlapX"), "15");
          Submit(Field<Control>(Tiles, "m_TextBoxOverlapY"), "10");
          Field<CheckBox>(Tiles, "m_CheckBoxMergeImages").Checked = true;
        });
        Answered(() => ServerStateNode_Root.Instance.Stage.TileScan.MergeImages.Value);

        Assert.Equal(4, m_Tree.GetValue("Stage/StageTileScan/ScanFieldX"));
        Assert.Equal(3, m_Tree.GetValue("Stage/StageTileScan/ScanFieldY"));
        Assert.Equal(0.15, (double)m_Tree.GetValue("Stage/StageTileScan/SetPercentageOverlapX"), 9);
        Assert.Equal(0.10, (double)m_Tree.GetValue("Stage/StageTileScan/SetPercentageOverlapY"), 9);
        Assert.True((bool)m_Tree.GetValue("Stage/StageTileScan/MergeImages"));

        m_Tree.SetValue("Stage/StageTileScan/ScanFieldX", 6);
        Assert.True(m_App.Pump(() => Field<NumericUpDown>(Tiles, "m_UpDownFieldsX").Value == 6));
      }
      finally
      {
        m_App.Run(delegate()
        {
          TileFields(Tiles, 1, 1);
          Submit(Field<Control>(Tiles, "m_TextBoxOverlapX"), "0");
          Submit(Field<Control>(Tiles, "m_TextBoxOverlapY"), "0");
          Field<CheckBox>(Tiles, "m_CheckBoxMergeImages").Checked = false;
          TileScan.CheckState = false;
          Field<Delegate>(StageModes, "ButtonClick").DynamicInvoke(StageModes, new LMSToolBar.ToolBarBtnClickEventArgs(TileScan));
        });
        Assert.True(ServerInterface.Flush(5000));
      }
    }

    /// <summary>
    /// On an acquisition page too short for all its panels (as in the main window's column),
    /// the tile scan panel shown by its stage button makes the page collapse the panels above it
    /// until it fits (the XY panel here), once: a collapsed panel stays collapsed.
    /// </summary>
    [Fact]
    public void TileScanOnAShortPageCollapsesThePanelsAboveIt()
    {
      Form Window = m_App.Run(() => new Form());
      try
      {
        TabPageAcquisition Page = m_App.Run(delegate()
        {
          Window.ClientSize = new System.Drawing.Size(330, 560);
          TabPageAcquisition Made = new TabPageAcquisition(false);
          Window.Controls.Add(Made);
          Window.Show();
          return Made;
        });
        LMSToolBar StageModes = m_App.Run(() => Field<LMSToolBar>(Field<ModuleScanMode>(Page, "m_ModuleScanMode"), "m_ToolBarStageMode"));
        m_App.Run(delegate()
        {
          StageModes.Buttons[0].CheckState = true;
          Field<Delegate>(StageModes, "ButtonClick").DynamicInvoke(StageModes, new LMSToolBar.ToolBarBtnClickEventArgs(StageModes.Buttons[0]));
        });
        Assert.True(m_App.Pump(() => Field<Control>(Page, "m_ModuleStageTileScan").Visible));
        Assert.Equal(ControlPanelState.Collapsed, m_App.Run(() => Field<LMSControlPanel>(Page, "m_ModuleXYScan").PanelState));
        Assert.True(m_App.Run(() => Field<Control>(Page, "m_ModuleStageTileScan").Bottom <= Page.Height));
      }
      finally
      {
        m_App.Run(delegate()
        {
          LMSToolBar StageModes = Field<LMSToolBar>(Field<ModuleScanMode>(Window.Controls[0], "m_ModuleScanMode"), "m_ToolBarStageMode");
          StageModes.Buttons[0].CheckState = false;
          Field<Delegate>(StageModes, "ButtonClick").DynamicInvoke(StageModes, new LMSToolBar.ToolBarBtnClickEventArgs(StageModes.Buttons[0]));
          Window.Close();
        });
      }
    }

    /// <summary>
    /// An overlap that is no number gives the tile scan panel's own message and the server keeps
    /// its overlap; one below the least overlap the stage needs is sent as that least overlap.
    /// </summary>
    [Fact]
    public void TileScanRefusesAnOverlapThatIsNoNumberAndRaisesOneBelowTheStagesLeast()
    {
      ModuleStageTileScan Tiles = m_App.Run(() => Field<ModuleStageTileScan>(AcquisitionPage, "m_ModuleStageTileScan"));
      Control OverlapX = m_App.Run(() => Field<Control>(Tiles, "m_TextBoxOverlapX"));
      m_App.Messages.Clear();
      m_App.Run(() => Submit(OverlapX, "ten"));
      Assert.Contains("Sorry, this is not a valid number.", m_App.Messages);
      Assert.True(ServerInterface.Flush(5000));
      Assert.Equal(0.0, m_Tree.GetValue("Stage/StageTileScan/SetPercentageOverlapX"));

      m_Tree.SetValue("Stage/StageTileScan/MinimumPercentageOverlapX", 0.05);
      try
      {
        Assert.True(m_App.Pump(() => ServerStateNode_Root.Instance.Stage.TileScan.MinimumPercentageOverlapX.Value == 0.05));
        m_App.Run(() => Submit(OverlapX, "2"));
        Answered(() => OverlapX.Text == "5");
        Assert.Equal(0.05, (double)m_Tree.GetValue("Stage/StageTileScan/SetPercentageOverlapX"), 9);
      }
      finally
      {
        m_Tree.SetValues(new string[] { "Stage/StageTileScan/MinimumPercentageOverlapX", "Stage/StageTileScan/SetPercentageOverlapX" }, new object[] { 0.0, 0.0 });
      }
    }

    /// <summary>
    /// A8 uniform random sampling: opened from the tile scan panel over a grid of 4 x 3 tiles,
    /// the generator marks every second column in each row (column by column in the server's
    /// list) and sends the intervals and the random start, whose offset the server reports back
    /// into the window; Clear All empties the server's list.
    /// </summary>
    [Fact]
    public void RandomSamplingSendsEveryIntervalsTileAndShowsTheServersOffset()
    {
      ModuleStageTileScan Tiles = m_App.Run(() => Field<ModuleStageTileScan>(AcquisitionPage, "m_ModuleStageTileScan"));
      FormUniformRandomSampling Sampling = null;
      bool FlipX = m_App.Run(() => GUISubjectNode.Instance.XaxesFlipState.Value);
      bool FlipY = m_App.Run(() => GUISubjectNode.Instance.YaxesFlipState.Value);
      try
      {
        // The stage's axes unflipped (Mark & Find flips both on the confocal when no user data
        // gives them), so the server's list is in the grid's own order.
        m_App.Run(delegate()
        {
          GUISubjectNode.Instance.XaxesFlipState.Set(false);
          GUISubjectNode.Instance.YaxesFlipState.Set(false);
          TileFields(Tiles, 4, 3);
        });
        Answered(() => ServerStateNode_Root.Instance.Stage.TileScan.UniformRandomSamplingList.Value.Length == 12);
        Sampling = m_App.Run(delegate()
        {
          Call(Tiles, "m_ButtonRandomSampling_Click", null, EventArgs.Empty);
          foreach (Form Open in Application.OpenForms)
          {
            if (Open is FormUniformRandomSampling)
              return (FormUniformRandomSampling)Open;
          }
          return null;
        });
        Assert.NotNull(Sampling);
        m_App.Run(delegate()
        {
          Field<NumericUpDown>(Sampling, "lmsNumericUpDownColumn").Value = 2;
          Call(Sampling, "lmsNumericUpDownColumn_Click", null, EventArgs.Empty);
          Field<NumericUpDown>(Sampling, "lmsNumericUpDownRow").Value = 1;
          Call(Sampling, "lmsNumericUpDownRow_Click", null, EventArgs.Empty);
          Call(Sampling, "lmsButtonGenerator_Click", null, EventArgs.Empty);
        });
        Answered(() => Field<Control>(Sampling, "LabelRandomOffsetValues").Text.Contains("m"));

        Assert.Equal(new int[] { 1, 1, 1, 0, 0, 0, 1, 1, 1, 0, 0, 0 }, (int[])m_Tree.GetValue("Stage/StageTileScan/UniformRandomSamplingList"));
        Assert.Equal(2, m_Tree.GetValue("Stage/StageTileScan/IntervalURSCols"));
        Assert.Equal(1, m_Tree.GetValue("Stage/StageTileScan/IntervalURSRaws"));
        double Random = (double)m_Tree.GetValue("Stage/StageTileScan/RandomValueCol");
        Assert.True(Random >= 0 && Random < 1);

        m_App.Run(() => Call(Sampling, "lmsButtonClearAll_Click", null, EventArgs.Empty));
        Answered(() => Array.IndexOf(ServerStateNode_Root.Instance.Stage.TileScan.UniformRandomSamplingList.Value, 1) < 0);
        Assert.Equal(new int[12], (int[])m_Tree.GetValue("Stage/StageTileScan/UniformRandomSamplingList"));
      }
      finally
      {
        m_App.Run(delegate()
        {
          if (Sampling != null)
            Sampling.Close();
          TileFields(Tiles, 1, 1);
          GUISubjectNode.Instance.XaxesFlipState.Set(FlipX);
          GUISubjectNode.Instance.YaxesFlipState.Set(FlipY);
        });
        Assert.True(ServerInterface.Flush(5000));
      }
    }

    /// <summary>
    /// A8 autofocus: on the camera's acquisition mode panel the autofocus button stays disabled
    /// without the acquisition licence, though the server can focus; behind the gate its click
    /// switches the series autofocus on in the server. The scan mode panel's best focus button
    /// shows the autofocus panel with it, and the panel's capture range reaches the server.
    /// </summary>
    [Fact]
    public void AutoFocusStopsAtTheLicenceAndBehindItSendsSeriesAutofocusAndItsRange()
    {
      ModuleAcquisitionModeWF Camera = m_App.Run(() => new ModuleAcquisitionModeWF());
      ModuleScanMode Mode = m_App.Run(() => Field<ModuleScanMode>(AcquisitionPage, "m_ModuleScanMode"));
      ModuleAutoFocus Focus = m_App.Run(() => Field<ModuleAutoFocus>(AcquisitionPage, "m_ModuleAutoFocus"));
      try
      {
        ToolBarBtn CameraFocus = m_App.Run(() => Field<LMSToolBar>(Camera, "m_ToolBarFocus").Buttons[0]);
        Assert.True(m_App.Run(() => ServerStateNode_Root.Instance.Acquire.CanDoAutoFocus.Value));
        Assert.False(m_App.Run(() => CameraFocus.Enabled));

        m_App.Run(delegate()
        {
          CameraFocus.CheckState = true;
          Call(Camera, "m_ToolBarFocus_ButtonClick", CameraFocus, EventArgs.Empty);
        });
        Answered(() => ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.IsSeriesScanAutofocusActive.Value);
        Assert.True((bool)m_Tree.GetValue("Acquire/AutoFocusInfo/IsSeriesScanAutofocusActive"));

        ToolBarBtn BestFocus = m_App.Run(() => Field<LMSToolBar>(Mode, "m_ToolBarBestFocus").Buttons[0]);
        m_App.Run(() => Call(Mode, "m_ToolBarBestFocus_ButtonClick", BestFocus, EventArgs.Empty));
        Assert.True(m_App.Pump(() => BestFocus.CheckState && Shown("ModuleAutoFocus")));
        m_App.Run(() => Submit(Field<Control>(Focus, "m_TextBoxCaptureRange"), "40"));
        Answered(() => ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.FocusRange.Value == 40);
        Assert.Equal(40, m_Tree.GetValue("Acquire/AutoFocusInfo/FocusRange"));
      }
      finally
      {
        m_App.Run(delegate()
        {
          Submit(Field<Control>(Focus, "m_TextBoxCaptureRange"), "0");
          ToolBarBtn BestFocus = Field<LMSToolBar>(Mode, "m_ToolBarBestFocus").Buttons[0];
          BestFocus.CheckState = false;
          Call(Mode, "m_ToolBarBestFocus_ButtonClick", BestFocus, EventArgs.Empty);
          Camera.Dispose();
        });
        Assert.True(ServerInterface.Flush(5000));
      }
    }

    /// <summary>
    /// A8 focus stabilizer (Machine has one): in the autofocus panel, made as the acquisition
    /// page makes it, Adaptive Focus Control is chosen and switched on in the server; the offset
    /// it stands at is stored, and recalled after the focus drifted, the server holds it again.
    /// Switching it off drops the stored offset: switched on again, a recall sends nothing, and
    /// the server holds nothing.
    /// </summary>
    [Fact]
    public void FocusStabilizerHoldsTheStoredOffsetAndForgetsItWhenSwitchedOff()
    {
      const string AFC = "Microscope/AFC/";
      ModuleAutoFocus Focus = m_App.Run(() => new ModuleAutoFocus());
      CheckBox Active = m_App.Run(() => Field<CheckBox>(Focus, "m_chboxFSActivate"));
      try
      {
        m_App.Run(delegate()
        {
          LMSComboBox Subsystems = Field<LMSComboBox>(Focus, "m_cbAutoFocusSubsystem");
          Subsystems.SelectedIndex = Subsystems.Items.IndexOf("Adaptive Focus Control");
          Active.Checked = true;
          Call(Focus, "m_chboxFSEnable_Click", Active, EventArgs.Empty);
        });
        Answered(() => ServerStateNode_Root.Instance.Microscope.AFC.IsMirrorActive.Value);
        Assert.NotEqual(0, m_Tree.GetValue("Acquire/AutoFocusInfo/Subsystem"));

        m_App.Run(() => Call(Focus, "m_btnFSStoreAFCPos_Click", null, EventArgs.Empty));
        m_Tree.SetValue(AFC + "CurrentOffset", 15000.0);
        Assert.True(m_App.Pump(() => ServerStateNode_Root.Instance.Microscope.AFC.CurrentOffset.Value == 15000));
        m_App.Messages.Clear();
        m_App.Run(() => Call(Focus, "m_btnFSRecallAFCPos_Click", null, EventArgs.Empty));
        Assert.DoesNotContain("Can't recall AFC Position!", m_App.Messages);
        Assert.Equal(12500.0, m_Tree.GetValue(AFC + "SetPointOffset"));
        Assert.True((bool)m_Tree.GetValue(AFC + "IsHoldCurrentZPos"));

        m_App.Run(delegate()
        {
          Active.Checked = false;
          Call(Focus, "m_chboxFSEnable_Click", Active, EventArgs.Empty);
        });
        Answered(() => !ServerStateNode_Root.Instance.Microscope.AFC.IsMirrorActive.Value);
        m_App.Run(delegate()
        {
          Active.Checked = true;
          Call(Focus, "m_chboxFSEnable_Click", Active, EventArgs.Empty);
        });
        Answered(() => ServerStateNode_Root.Instance.Microscope.AFC.IsMirrorActive.Value);
        m_App.Run(() => Call(Focus, "m_btnFSRecallAFCPos_Click", null, EventArgs.Empty));
        Assert.True(ServerInterface.Flush(5000));
        Assert.Equal(0.0, m_Tree.GetValue(AFC + "SetPointOffset"));
        Assert.False((bool)m_Tree.GetValue(AFC + "IsHoldCurrentZPos"));
      }
      finally
      {
        m_App.Run(() => Focus.Dispose());
        m_Tree.SetValues(new string[] { "Acquire/AutoFocusInfo/Subsystem", AFC + "IsMirrorActive", AFC + "CurrentOffset" }, new object[] { 0, false, 12500.0 });
      }
    }

    /// <summary>
    /// A8 Mark &amp; Find: the panel's mark button, clicked in its tool bar, marks the stage's
    /// position in the server and lists it; the focus stabiliser's offset field shows the offset
    /// stored with the position chosen in the list; its clear button removes the position chosen
    /// in the list, and its clear all button, answered OK, clears them.
    /// </summary>
    [Fact]
    public void MarkAndFindButtonsMarkAndClearThePositions()
    {
      ModuleScanMode Mode = m_App.Run(() => Field<ModuleScanMode>(AcquisitionPage, "m_ModuleScanMode"));
      ModuleStageMarkandFind MarkFind = m_App.Run(() => Field<ModuleStageMarkandFind>(AcquisitionPage, "m_ModulStageMarkFind"));
      LMSToolBar StageModes = m_App.Run(() => Field<LMSToolBar>(Mode, "m_ToolBarStageMode"));
      LMSToolBar Positions = m_App.Run(() => Field<LMSToolBar>(MarkFind, "m_ToolBarMF2"));
      ToolBarBtn MarkAndFind = m_App.Run(() => StageModes.Buttons[1]);
      try
      {
        m_App.Run(delegate()
        {
          MarkAndFind.CheckState = true;
          Field<Delegate>(StageModes, "ButtonClick").DynamicInvoke(StageModes, new LMSToolBar.ToolBarBtnClickEventArgs(MarkAndFind));
        });
        Answered(() => ServerStateNode_Root.Instance.Stage.UseMode.Value == (int)EStageUseMode.E_MARK_AND_FIND_USE);
        m_Tree.SetValues(new string[] { "Stage/PosDevX", "Stage/PosDevY" }, new object[] { 0.02, 0.01 });
        m_App.Run(() => Field<Delegate>(Positions, "ButtonClick").DynamicInvoke(Positions, new LMSToolBar.ToolBarBtnClickEventArgs(Positions.Buttons[0])));
        Answered(() => Field<LMSComboBox>(MarkFind, "m_ComboPositions").Items.Count == 1);
        Assert.Equal(new double[] { 0.02, 0.01, 0 }, (double[])m_Tree.GetValue("Stage/PositionList"));
        m_Tree.SetValue("Stage/PosDevX", 0.05);
        m_App.Run(() => Field<Delegate>(Positions, "ButtonClick").DynamicInvoke(Positions, new LMSToolBar.ToolBarBtnClickEventArgs(Positions.Buttons[0])));
        Answered(() => Field<LMSComboBox>(MarkFind, "m_ComboPositions").Items.Count == 2);
        m_Tree.SetValue("Stage/PositionPSDOffsetList", new double[] { 12, 34 });
        Assert.True(m_App.Pump(() => ((Array)ServerStateNode_Root.Instance.Stage.PositionPSDOffsetList.Get()).Length == 2));
        m_App.Run(() => Field<LMSComboBox>(MarkFind, "m_ComboPositions").SelectedIndex = 1);
        Assert.Equal("34", m_App.Run(() => Field<Control>(MarkFind, "m_TBPSDOffset").Text));

        m_App.Run(delegate()
        {
          Field<LMSComboBox>(MarkFind, "m_ComboPositions").SelectedIndex = 0;
          Assert.Equal("12", Field<Control>(MarkFind, "m_TBPSDOffset").Text);
          Field<Delegate>(Positions, "ButtonClick").DynamicInvoke(Positions, new LMSToolBar.ToolBarBtnClickEventArgs(Positions.Buttons[1]));
        });
        Answered(() => Field<LMSComboBox>(MarkFind, "m_ComboPositions").Items.Count == 1);
        Assert.Equal(new double[] { 0.05, 0.01, 0 }, (double[])m_Tree.GetValue("Stage/PositionList"));

        m_App.Run(() => Field<Delegate>(Positions, "ButtonClick").DynamicInvoke(Positions, new LMSToolBar.ToolBarBtnClickEventArgs(Positions.Buttons[2])));
        Answered(() => Field<LMSComboBox>(MarkFind, "m_ComboPositions").Items.Count == 0);
      }
      finally
      {
        m_App.Run(delegate()
        {
          Call(MarkFind, "ClearAllPoints");
          MarkAndFind.CheckState = false;
          Field<Delegate>(StageModes, "ButtonClick").DynamicInvoke(StageModes, new LMSToolBar.ToolBarBtnClickEventArgs(MarkAndFind));
        });
        m_Tree.SetValue("Stage/PositionPSDOffsetList", new double[0]);
        Assert.True(ServerInterface.Flush(5000));
      }
    }

    /// <summary>
    /// A8 Mark &amp; Find: the folder of the file chosen in the panel's save or load dialog is
    /// kept for the next dialog, the file's name cut at this system's directory separator.
    /// </summary>
    [Fact]
    public void MarkAndFindKeepsTheFolderOfTheChosenFile()
    {
      ModuleStageMarkandFind MarkFind = m_App.Run(() => Field<ModuleStageMarkandFind>(AcquisitionPage, "m_ModulStageMarkFind"));
      string Folder = ParameterSafe_UserSettings.Instance.MarkAndFindDirectory;
      try
      {
        m_App.Run(() => Call(MarkFind, "PersistDirectory", System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Positions.maf")));
        Assert.Equal(System.IO.Path.GetTempPath().TrimEnd(System.IO.Path.DirectorySeparatorChar), ParameterSafe_UserSettings.Instance.MarkAndFindDirectory);
      }
      finally
      {
        ParameterSafe_UserSettings.Instance.MarkAndFindDirectory = Folder;
      }
    }
  }
}
