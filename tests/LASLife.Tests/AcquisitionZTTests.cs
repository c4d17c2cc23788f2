using System;
using System.Threading;
using System.Windows.Forms;
using GUISubject.SubjectNodes;
using HWServerConnection;
using LASLife.Controls;
using LASLife.Modules;
using Xunit;

namespace LASLife.Tests
{
  /// <summary>
  /// A5 and A6 beyond the z stack and the time lapse: the z compensation panel and the pause
  /// within a series, over the hardware-server stand-in.
  /// </summary>
  public partial class AcquisitionTests
  {
    /// <summary>
    /// The Z panel's Compensation link opens the compensation panel (the Machine's confocal
    /// compensates).
    /// </summary>
    private ModuleZCompensation OpenZCompensation(ModuleZScan Z)
    {
      m_App.Run(() => Call(Z, "m_LinkLabelCompensation_Click", null, EventArgs.Empty));
      Assert.True(m_App.Pump(() => Field<ModuleZCompensation>(MainFrame.Instance, "m_eZCompensationDlg") != null));
      return m_App.Run(() => Field<ModuleZCompensation>(MainFrame.Instance, "m_eZCompensationDlg"));
    }

    /// <summary>
    /// A5 (Z compensation): a point added at the focus position (120 µm) is kept by the server and
    /// listed as the server names it; with the focus moved away, Move To takes it back to the
    /// point; the method chosen (Linear) is the server's, and the panel opened again shows it and
    /// the point; Remove All empties the server's points and the list.
    /// </summary>
    [Fact]
    public void ZCompensationKeepsItsPointsAndMethodInTheServer()
    {
      ModuleZScan Z = m_App.Run(() => Field<ModuleZScan>(AcquisitionPage, "m_ModuleZScan"));
      ZStackControl Stack = m_App.Run(() => Field<ZStackControl>(Z, "m_ZStackControl"));
      ModuleZCompensation Compensation = OpenZCompensation(Z);
      ZCompensationControl Control = m_App.Run(() => Field<ZCompensationControl>(Compensation, "m_Control"));
      try
      {
        m_App.Run(delegate()
        {
          Stack.ActuatorPosition = 120;
          Raise(Stack, "ActuatorPositionChanged");
        });
        Answered(() => Math.Abs((double)m_Tree.GetValue("Acquire/ZPosition") - 0.00012) < 1e-12);
        m_App.Run(() => Call(Compensation, "lmsButtonAdd_Click", null, EventArgs.Empty));
        Answered(() => Control.ralvonoCheckedListBoxPoints.Items.Count == 1);
        Assert.Equal("120.000 µm", m_App.Run(() => Control.ralvonoCheckedListBoxPoints.Items[0]));

        m_App.Run(delegate()
        {
          Stack.ActuatorPosition = -40;
          Raise(Stack, "ActuatorPositionChanged");
        });
        Answered(() => Math.Abs((double)m_Tree.GetValue("Acquire/ZPosition") + 0.00004) < 1e-12);
        m_App.Run(delegate()
        {
          Control.ralvonoCheckedListBoxPoints.SelectedIndex = 0;
          Call(Compensation, "lmsButtonMoveTo_Click", null, EventArgs.Empty);
        });
        Answered(() => Math.Round(Stack.ActuatorPosition, 6) == 120);
        Assert.Equal(0.00012, (double)m_Tree.GetValue("Acquire/ZPosition"), 9);

        m_App.Run(() => Control.ralvonoComboBox1.SelectedIndex = Control.ralvonoComboBox1.Items.IndexOf("Linear"));
        Answered(() => (int)m_Tree.GetValue("Confocal/StackIntensityCompensation/CurrentMode") == 1);
        m_App.Run(delegate()
        {
          GUISubject.GUISubjectNode.Instance.ZCompensationDialogVisible.Value = false;
          SoftwarePatterns.SubjectManager.Update();
        });
        Compensation = OpenZCompensation(Z);
        Control = m_App.Run(() => Field<ZCompensationControl>(Compensation, "m_Control"));
        Assert.Equal("Linear", m_App.Run(() => Control.ralvonoComboBox1.Text));
        Assert.Equal("120.000 µm", m_App.Run(() => Control.ralvonoCheckedListBoxPoints.Items[0]));

        m_App.Run(() => Call(Compensation, "lmsButtonRemoveAll_Click", null, EventArgs.Empty));
        Answered(() => Control.ralvonoCheckedListBoxPoints.Items.Count == 0);
        Assert.Equal(0, m_App.Run(() => ServerStateNode_Root.Instance.Confocal.StackIntensityCompensation.Count));
      }
      finally
      {
        m_App.Run(delegate()
        {
          Call(Compensation, "lmsButtonRemoveAll_Click", null, EventArgs.Empty);
          Control.ralvonoComboBox1.SelectedIndex = 0;
          GUISubject.GUISubjectNode.Instance.ZCompensationDialogVisible.Value = false;
          SoftwarePatterns.SubjectManager.Update();
          Stack.ActuatorPosition = 0;
          Raise(Stack, "ActuatorPositionChanged");
        });
        Assert.True(ServerInterface.Flush(5000));
      }
    }

    /// <summary>
    /// A5 (Z compensation): the method chosen in the list is the server's mode of that row, also
    /// where the mode's value (3) is not its row (0).
    /// </summary>
    [Fact]
    public void ZCompensationSetsTheModeOfTheChosenRow()
    {
      const string Compensation = "Confocal/StackIntensityCompensation/";
      ModuleZScan Z = m_App.Run(() => Field<ModuleZScan>(AcquisitionPage, "m_ModuleZScan"));
      m_Tree.SetValues(new[] { Compensation + "StackIntensityCompensationModeList/StackIntensityCompensationMode/Mode", Compensation + "CurrentMode" }, new object[] { 3, 1 });
      try
      {
        ZCompensationControl Control = m_App.Run(() => Field<ZCompensationControl>(OpenZCompensation(Z), "m_Control"));
        Assert.Equal("Linear", m_App.Run(() => Control.ralvonoComboBox1.Text));
        m_App.Run(() => Control.ralvonoComboBox1.SelectedIndex = Control.ralvonoComboBox1.Items.IndexOf("No Compensation"));
        Answered(() => (int)m_Tree.GetValue(Compensation + "CurrentMode") == 3);
      }
      finally
      {
        m_Tree.SetValues(new[] { Compensation + "StackIntensityCompensationModeList/StackIntensityCompensationMode/Mode", Compensation + "CurrentMode" }, new object[] { 0, 0 });
        m_App.Run(delegate()
        {
          GUISubject.GUISubjectNode.Instance.ZCompensationDialogVisible.Value = false;
          SoftwarePatterns.SubjectManager.Update();
        });
      }
    }

    /// <summary>
    /// A stand whose compensation is no longer there (CanDo off in the server) closes the
    /// compensation panel.
    /// </summary>
    [Fact]
    public void ZCompensationClosesWhenTheServerCannotCompensate()
    {
      ModuleZScan Z = m_App.Run(() => Field<ModuleZScan>(AcquisitionPage, "m_ModuleZScan"));
      OpenZCompensation(Z);
      try
      {
        m_Tree.SetValue("Confocal/StackIntensityCompensation/CanDo", false);
        Assert.True(m_App.Pump(() => Field<ModuleZCompensation>(MainFrame.Instance, "m_eZCompensationDlg") == null));
        Assert.False(m_App.Run(() => GUISubject.GUISubjectNode.Instance.ZCompensationDialogVisible.Value));
      }
      finally
      {
        m_Tree.SetValue("Confocal/StackIntensityCompensation/CanDo", true);
        Assert.True(m_App.Pump(() => ServerStateNode_Root.Instance.Confocal.StackIntensityCompensation.CanDo.Get().Equals(true)));
        m_App.Run(delegate()
        {
          GUISubject.GUISubjectNode.Instance.ZCompensationDialogVisible.Value = false;
          SoftwarePatterns.SubjectManager.Update();
        });
      }
    }

    /// <summary>
    /// A6 (in-series pause): behind the acquisition licence, a series of four time points is
    /// started; Pause asks the server for the pause, which begins after the running time point:
    /// the pause dialog shows and the series holds; Pause again continues it, and the series ends
    /// with its four time points.
    /// </summary>
    [Fact]
    public void InSeriesPauseHoldsTheSeriesUntilItIsContinued()
    {
      CurrentScanButtonsSubjectNode Buttons = m_App.Run(() => CurrentScanButtonsSubjectNode.Instance);
      LASAF.Forms.FormPause PauseDialog = m_App.Run(() => Field<LASAF.Forms.FormPause>(Field<InSeriesPauseWindowManager>(MainFrame.Instance, "m_InSeriesPauseWindowManager"), "m_FormPause"));
      uint Finished = m_App.Run(() => ServerStateNode_Root.Instance.Acquire.AcquisitionFinishedCounter.Value);
      m_Tree.SetValue("Acquire/AcquireTStackInfo/RepeatCount", 4u);
      try
      {
        m_App.Run(() => Buttons.StartSeries.OnClick());
        Assert.True(m_App.Pump(() => Buttons.Pause.Enabled.Value));
        m_App.Run(() => Buttons.Pause.OnClick());
        Assert.True(m_App.Pump(() => PauseDialog.Visible));
        Assert.True(m_App.Run(() => Buttons.Pause.Checked.Value));
        object Frame = m_Tree.GetValue("Acquire/FrameNumber");
        Thread.Sleep(2000);
        Assert.True((bool)m_Tree.GetValue("Acquire/IsInSeriesPauseActive"));
        Assert.Equal(Frame, m_Tree.GetValue("Acquire/FrameNumber"));

        m_App.Run(() => Buttons.Pause.OnClick());
        Assert.True(m_App.Pump(() => ServerStateNode_Root.Instance.Acquire.AcquisitionFinishedCounter.Value == Finished + 1));
        Assert.Equal(4, m_Tree.GetValue("Acquire/FrameNumber"));
        Assert.False(m_App.Run(() => PauseDialog.Visible));
      }
      finally
      {
        m_Tree.SetValue("Acquire/AcquireTStackInfo/RepeatCount", 1u);
      }
    }

    /// <summary>
    /// A series of one time point cannot be paused: the Pause button stays disabled, and a pause
    /// asked for anyway is not taken by the server; the series ends unpaused.
    /// </summary>
    [Fact]
    public void InSeriesPauseIsNotTakenForASingleTimePoint()
    {
      CurrentScanButtonsSubjectNode Buttons = m_App.Run(() => CurrentScanButtonsSubjectNode.Instance);
      uint Finished = m_App.Run(() => ServerStateNode_Root.Instance.Acquire.AcquisitionFinishedCounter.Value);
      m_App.Run(() => Buttons.StartSeries.OnClick());
      Assert.True(m_App.Pump(() => ServerStateNode_Root.Instance.Acquire.ScanState.Value == (int)BRABETIX.EScanState.eScanSeries));
      Assert.False(m_App.Run(() => Buttons.Pause.Enabled.Value));
      m_App.Run(() => Buttons.ScanPause.OnToggelPause());
      Assert.True(m_App.Pump(() => ServerStateNode_Root.Instance.Acquire.AcquisitionFinishedCounter.Value == Finished + 1));
      Assert.False((bool)m_Tree.GetValue("Acquire/IsInSeriesPauseActive"));
      Assert.False(m_App.Run(() => Buttons.ScanPause.ShowPauseDialog.Value));
    }
  }
}
