using System;
using System.Windows.Forms;
using HWServerConnection;
using LASLife.Forms;
using LASLife.Modules;
using VelmeTro.GUI;
using Xunit;

namespace LASLife.Tests
{
  /// <summary>
  /// A4 and A9 beyond the XY panel's lists: the free formats and free speeds of the XY panel, the
  /// λ scan, and the beam-park calibration of the bleach points.
  /// </summary>
  public partial class AcquisitionTests
  {
    /// <summary>
    /// Chooses "More ..." of a combo box of the XY panel (its handler shows the dialog modally,
    /// so it runs after this call returns) and gives back the dialog of type T once it is shown.
    /// </summary>
    private T More<T>(ModuleXYScan XY, string Combo) where T : Form
    {
      m_App.Run(() => XY.BeginInvoke(new Action(() => Choose(Field<LMSComboBox>(XY, Combo), "More ... "))));
      T Dialog = null;
      Assert.True(m_App.Pump(delegate()
      {
        foreach (Form Open in Application.OpenForms)
          Dialog = (Open is T && Open.Visible) ? (T)Open : Dialog;
        return Dialog != null;
      }), typeof(T).Name + " did not open");
      return Dialog;
    }

    /// <summary>
    /// A4 free formats: More ... of the format list opens the free format dialog; the width and
    /// height typed there reach the server, and the format list shows the new format, chosen.
    /// </summary>
    [Fact]
    public void FreeFormatReachesTheServerAndTheFormatList()
    {
      ModuleXYScan XY = m_App.Run(() => Field<ModuleXYScan>(AcquisitionPage, "m_ModuleXYScan"));
      LMSComboBox Formats = m_App.Run(() => Field<LMSComboBox>(XY, "m_ComboBoxScanFormat"));
      try
      {
        FormFreeFormats Dialog = More<FormFreeFormats>(XY, "m_ComboBoxScanFormat");
        m_App.Run(delegate()
        {
          Submit(Field<Control>(Dialog, "TextBoxFormatX"), "300");
          Submit(Field<Control>(Dialog, "TextBoxFormatY"), "260");
          Field<Button>(Dialog, "lmsButton1").PerformClick();
        });
        Assert.True(m_App.Pump(() => !Dialog.Visible));
        Answered(() => (string)Formats.SelectedItem == "300 x 260");
        Assert.Equal(300u, m_Tree.GetValue("Confocal/ScanningParameter/FormatX"));
        Assert.Equal(260u, m_Tree.GetValue("Confocal/ScanningParameter/FormatY"));
      }
      finally
      {
        m_App.Run(() => Choose(Formats, "512 x 512"));
        Assert.True(ServerInterface.Flush(5000));
      }
    }

    /// <summary>
    /// A4 free speeds: More ... of the speed list opens the free speed dialog; the speed typed
    /// there reaches the server, and the speed list shows it, chosen.
    /// </summary>
    [Fact]
    public void FreeSpeedReachesTheServerAndTheSpeedList()
    {
      ModuleXYScan XY = m_App.Run(() => Field<ModuleXYScan>(AcquisitionPage, "m_ModuleXYScan"));
      LMSComboBox Speeds = m_App.Run(() => Field<LMSComboBox>(XY, "m_ComboBoxSpeed"));
      try
      {
        FormFreeSpeeds Dialog = More<FormFreeSpeeds>(XY, "m_ComboBoxSpeed");
        m_App.Run(delegate()
        {
          Submit(Field<Control>(Dialog, "m_TextBoxSpeed"), "555");
          Field<Button>(Dialog, "ralvonoButton1").PerformClick();
        });
        // the dialog's loop ends, and the panel sets the speed
        Assert.True(m_App.Pump(() => !Dialog.Visible));
        Answered(() => (string)Speeds.SelectedItem == "555 Hz");
        Assert.Equal(555, m_Tree.GetValue("Confocal/ScanningParameter/Speed"));
      }
      finally
      {
        m_App.Run(() => Choose(Speeds, "400 Hz"));
        Assert.True(ServerInterface.Flush(5000));
      }
    }

    /// <summary>
    /// The free format and free speed dialogs, as the XY panel makes them: a width or speed that
    /// is no number gives the dialog's message; one beyond the largest format or the fastest
    /// speed is held at it.
    /// </summary>
    [Fact]
    public void FreeFormatAndSpeedDialogsCheckWhatIsTyped()
    {
      m_App.Messages.Clear();
      m_App.Run(delegate()
      {
        using (FormFreeFormats Formats = new FormFreeFormats())
        {
          Submit(Field<Control>(Formats, "TextBoxFormatX"), "");
          Submit(Field<Control>(Formats, "TextBoxFormatX"), "5000");
          Assert.Equal(1024, Formats.FormatX);
        }
        using (FormFreeSpeeds Speeds = new FormFreeSpeeds())
        {
          Submit(Field<Control>(Speeds, "m_TextBoxSpeed"), "fast");
          Submit(Field<Control>(Speeds, "m_TextBoxSpeed"), "5000");
          Assert.Equal(1400, Speeds.Speed);
        }
      });
      Assert.Equal(new[] { "Sorry, this is not a valid number.", "Sorry, this is not a valid number." }, m_App.Messages);
    }

    /// <summary>
    /// The free format dialog on a scanner that does formats taller than wide and free columns
    /// only: on the format 256 x 512 its height slider reaches 512, and only the width slider is
    /// on.
    /// </summary>
    [Fact]
    public void FreeFormatDialogTakesATallFormatAndFreeColumns()
    {
      string[] Nodes = { "Confocal/ScanningParameter/CanDoVerticalFormats", "Confocal/ScanningParameter/CanDoFreeColumns", "Confocal/ScanningParameter/FormatX", "Confocal/ScanningParameter/FormatY" };
      m_Tree.SetValues(Nodes, new object[] { true, true, 256u, 512u });
      try
      {
        Assert.True(m_App.Pump(() => (uint)ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatY.Get() == 512u));
        m_App.Run(delegate()
        {
          using (FormFreeFormats Formats = new FormFreeFormats())
          {
            Assert.Equal(512, Field<RALVONOTrackBar>(Formats, "TrackBarFormatY").Maximum);
            Assert.True(Field<Control>(Formats, "TrackBarFormatX").Enabled);
            Assert.False(Field<Control>(Formats, "TrackBarFormatY").Enabled);
          }
        });
      }
      finally
      {
        m_Tree.SetValues(Nodes, new object[] { false, false, 512u, 512u });
      }
    }

    /// <summary>
    /// The section thickness panel, as the XY panel's link opens it: a refraction index that is
    /// no number gives the panel's message, and the index the thickness is worked out with stays.
    /// </summary>
    [Fact]
    public void SectionThicknessRefusesARefractionIndexThatIsNoNumber()
    {
      object Index = m_App.Run(() => GUISubject.GUISubjectNode.Instance.SectionThicknessDefraction.Get());
      m_App.Messages.Clear();
      m_App.Run(delegate()
      {
        using (ModulZStackSectionThicknessControl Thickness = new ModulZStackSectionThicknessControl())
          Submit(Field<ZStackSectionThicknessControl>(Thickness, "m_Control").lmsTextBoxRefractIndex, "n");
      });
      Assert.Equal(new[] { "Sorry, this is not a valid number." }, m_App.Messages);
      Assert.Equal(Index, m_App.Run(() => GUISubject.GUISubjectNode.Instance.SectionThicknessDefraction.Get()));
    }

    /// <summary>
    /// A4 λ scan: the scan mode xyλ reaches the server; the λ panel refuses an end beyond the
    /// detectors' spectrum (400-800 nm); its end, begin and number of steps reach the server,
    /// which works out the step size; the panel shows both.
    /// </summary>
    [Fact]
    public void LambdaScanSetsItsRangeAndStepsAndShowsTheServersStepSize()
    {
      ModuleScanMode Mode = m_App.Run(() => Field<ModuleScanMode>(AcquisitionPage, "m_ModuleScanMode"));
      ModuleLambdaScan Lambda = m_App.Run(() => Field<ModuleLambdaScan>(AcquisitionPage, "m_ModuleLambdaScan"));
      try
      {
        m_App.Run(() => Choose(Field<LMSComboBox>(Mode, "m_ComboBoxScanModes"), "xyλ"));
        Answered(() => (string)ServerStateNode_Root.Instance.Acquire.ActiveScanMode.Get() == "xyλ");
        m_App.Messages.Clear();
        m_App.Run(delegate()
        {
          Submit(Field<Control>(Lambda, "m_TextBoxEnd"), "900");
          Submit(Field<Control>(Lambda, "m_TextBoxEnd"), "800");
          Submit(Field<Control>(Lambda, "m_TextBoxBegin"), "500");
          Submit(Field<Control>(Lambda, "m_TextBoxSteps"), "16");
        });
        Answered(() => Field<Control>(Lambda, "m_TextBoxLambdaSteps").Text == "20");

        Assert.Equal(500.0, m_Tree.GetValue("Confocal/LambdaDefinition/LeftBegin"));
        Assert.Equal(800.0, m_Tree.GetValue("Confocal/LambdaDefinition/RightEnd"));
        Assert.Equal(16, m_Tree.GetValue("Confocal/LambdaDefinition/StepCount"));
        Assert.Equal(20.0, m_Tree.GetValue("Confocal/LambdaDefinition/LambdaStepSize"));
        Assert.Equal("800", m_App.Run(() => Field<Control>(Lambda, "m_TextBoxEnd").Text));
        Assert.Equal(new[] { "Sorry, this is not a valid number." }, m_App.Messages);
      }
      finally
      {
        m_App.Run(() => Choose(Field<LMSComboBox>(Mode, "m_ComboBoxScanModes"), "xyz"));
        Assert.True(ServerInterface.Flush(5000));
      }
    }

    /// <summary>
    /// A λ begin that is not below the end gives the λ panel's message, and the server keeps its
    /// begin.
    /// </summary>
    [Fact]
    public void LambdaScanRefusesABeginBeyondItsEnd()
    {
      ModuleLambdaScan Lambda = m_App.Run(() => Field<ModuleLambdaScan>(AcquisitionPage, "m_ModuleLambdaScan"));
      m_App.Run(() => Submit(Field<Control>(Lambda, "m_TextBoxEnd"), "600"));
      Assert.True(ServerInterface.Flush(5000));
      object Begin = m_Tree.GetValue("Confocal/LambdaDefinition/LeftBegin");
      m_App.Messages.Clear();
      m_App.Run(() => Submit(Field<Control>(Lambda, "m_TextBoxBegin"), "700"));
      Assert.Contains("Begin value must be lower than end value.", m_App.Messages);
      Assert.True(ServerInterface.Flush(5000));
      Assert.Equal(Begin, m_Tree.GetValue("Confocal/LambdaDefinition/LeftBegin"));
    }

    /// <summary>
    /// A9 beam-park calibration, opened by the bleach panel's Calibration button: the dialog
    /// puts its bleach point into the beam-park set and asks the server to prepare; Calibrate
    /// stays off while the server is idle (in the full start no scan passes the acquisition
    /// licence) and comes on while it scans; the calibration goes to the server, which bleaches
    /// the point while the dialog has the bleach point calibration on and reports it finished;
    /// Set Calibration sends the offset of the crosshair from the point, and the dialog, closed,
    /// asks the server to restore its settings.
    /// </summary>
    [Fact]
    public void BeamParkCalibrationIsDoneByTheServerAndItsOffsetsStored()
    {
      ModuleBleach Bleach = m_App.Run(() => Field<ModuleBleach>(AcquisitionPage, "m_ModuleBleach"));
      LASLife.FCSWizard.BeamParkCalibrationDialog Dialog = null;
      CommonDataStructures.ROIs.ROISet Points = m_App.Run(() => CommonDataStructures.ROIs.ROIRepository.Instance.GetROISet(CommonDataStructures.ROIs.ROIRepository.ROISetID_FCSBeamparkROIScan));
      try
      {
        m_App.Run(delegate()
        {
          Call(Bleach, "m_ButtonCalibrate_Click", null, EventArgs.Empty);
          Dialog = Field<LASLife.FCSWizard.BeamParkCalibrationDialog>(Bleach, "m_CalibrationDialog");
        });
        Answered(() => Points.Count == 1 && ServerStateNode_Root.Instance.Acquire.FCS.PrepareSettings.Value);
        Assert.Equal(TaldeVel.EROIType.eROI_BLPoint, m_App.Run(() => ((CommonDataStructures.ROIs.ROI)Points[0]).ROIType));
        Assert.True((bool)m_Tree.GetValue("Acquire/FCS/PrepareSettings"));
        Control Calibrate = m_App.Run(() => Field<Control>(Dialog, "lmsStateInfoControlCalibrate"));
        Assert.False(m_App.Run(() => Calibrate.Enabled));

        m_Tree.SetValue("Acquire/AcquisitionState", (int)BRABETIX.EScanState.eScanContinuous);
        Assert.True(m_App.Pump(() => Calibrate.Enabled));
        uint Finished = m_App.Run(() => ServerStateNode_Root.Instance.Acquire.AcquisitionFinishedCounter.Value);
        m_App.Run(() => Call(Dialog, "lmsStateInfoControlCalibrate_Click", null, EventArgs.Empty));
        Answered(() => Field<bool>(Dialog, "m_bIsCalibrateDone"));
        Assert.True(ServerInterface.Flush(5000));
        Assert.False((bool)m_Tree.GetValue("Acquire/FCS/IsCalibrateFinished"));

        // the dialog's capture of the bleached point has ended; the server scans again, and the
        // crosshair is put 16 pixels right of the point
        Assert.True(m_App.Pump(() => ServerStateNode_Root.Instance.Acquire.ScanState.Value == (int)BRABETIX.EScanState.eScanIdle));
        m_Tree.SetValue("Acquire/AcquisitionState", (int)BRABETIX.EScanState.eScanContinuous);
        Control SetCalibration = m_App.Run(() => Field<Control>(Dialog, "lmsButtonSetCalib"));
        Assert.True(m_App.Pump(() => SetCalibration.Enabled));
        m_App.Run(delegate()
        {
          LASLife.Viewer.ViewerControlMultiple.SubjectNode.Instance.CrosshairPosition.Set(new System.Drawing.Point(272, 256));
          Call(Dialog, "lmsButtonSetCalib_Click", null, EventArgs.Empty);
        });
        Assert.True(m_App.Pump(() => Dialog.IsDisposed));
        // the closed dialog captures a fresh frame, as it did after the calibration
        Assert.True(m_App.Pump(() => ServerStateNode_Root.Instance.Acquire.AcquisitionFinishedCounter.Value == Finished + 2));
        Assert.True(ServerInterface.Flush(5000));
        // 16 of the image's 512 pixels
        Assert.Equal(-0.03125, m_Tree.GetValue("Acquire/FCS/CorrectionOffsetX"));
        Assert.Equal(0.0, m_Tree.GetValue("Acquire/FCS/CorrectionOffsetY"));
        Assert.True((bool)m_Tree.GetValue("Acquire/FCS/RestoreSettings"));
        Assert.False((bool)m_Tree.GetValue("Acquire/FCS/PrepareSettings"));
      }
      finally
      {
        m_Tree.SetValue("Acquire/AcquisitionState", (int)BRABETIX.EScanState.eScanIdle);
        m_App.Run(delegate()
        {
          if (Dialog != null && !Dialog.IsDisposed)
            Dialog.Close();
        });
        Assert.True(ServerInterface.Flush(5000));
      }
    }

    /// <summary>
    /// A4 correction ring of an objective whose ring turns from -1 to 1: the slider shows the ring
    /// at -0.5, the reference set there is stored with the objective and stays set while the ring
    /// moves, and Go to turns the ring back to it.
    /// </summary>
    [Fact]
    public void CorrectionRingGoesBackToANegativeReference()
    {
      ModuleXYScan XY = m_App.Run(() => Field<ModuleXYScan>(AcquisitionPage, "m_ModuleXYScan"));
      string Objective = "Microscope/ObjectiveList/ObjectiveInfo/";
      object Slot = m_Tree.GetValue("Microscope/SlotPosition");
      try
      {
        // the objective's ring is known while another objective is in, then it is turned in and
        // its ring turned to -0.5
        m_Tree.SetValues(new string[] { Objective + "IsMotCorrApplicable", Objective + "MotCorrMin", Objective + "MotCorrMax", "Microscope/SlotPosition" }, new object[] { true, -1.0, 1.0, 1u });
        Assert.True(m_App.Pump(() => ((ServerStateNode_ObjectiveInfo)(object)ServerStateNode_Root.Instance.Microscope.ObjectiveList[0]).MotCorrMin.Value == -1 && ServerStateNode_Root.Instance.Microscope.SlotPosition.Value == 1));
        m_Tree.SetValue("Microscope/SlotPosition", 0u);
        Assert.True(m_App.Pump(() => Field<NumericUpDown>(XY, "m_NumUpDownMotCorrRing").Minimum == -1));
        Assert.True(ServerInterface.Flush(5000));
        m_Tree.SetValue("Microscope/CurrentMotCorrPos", -0.5);
        Assert.True(m_App.Pump(() => ServerStateNode_Root.Instance.Microscope.CurrentMotCorrPos.Value == -0.5));
        m_App.Run(delegate()
        {
          Field<CheckBox>(XY, "m_ButtonMotCorrSet").Checked = true;
          Call(XY, "m_ButtonMotCorrSet_Click", null, EventArgs.Empty);
        });
        Answered(() => (double)m_Tree.GetValue(Objective + "MotCorrRefPos") == -0.5);
        Assert.Equal(-50, m_App.Run(() => Field<VelmeTro.GUI.RALVONOTrackBar>(XY, "m_TrackBarMotCorrRing").ValueWithoutEvent));

        m_Tree.SetValue("Microscope/CurrentMotCorrPos", 0.3);
        Assert.True(m_App.Pump(() => ServerStateNode_Root.Instance.Microscope.CurrentMotCorrPos.Value == 0.3));
        Assert.True(m_App.Run(() => Field<CheckBox>(XY, "m_ButtonMotCorrSet").Checked));
        m_App.Run(() => Call(XY, "m_ButtonMotCorrGoTo_Click", null, EventArgs.Empty));
        Assert.True(ServerInterface.Flush(5000));
        Assert.Equal(-0.5, m_Tree.GetValue("Microscope/CurrentMotCorrPos"));
      }
      finally
      {
        m_Tree.SetValues(new string[] { Objective + "IsMotCorrApplicable", Objective + "MotCorrMin", Objective + "MotCorrMax", Objective + "MotCorrRefPos", "Microscope/CurrentMotCorrPos", "Microscope/SlotPosition" }, new object[] { false, 0.0, 0.0, 0.0, 0.0, 1u });
        Assert.True(m_App.Pump(() => ServerStateNode_Root.Instance.Microscope.SlotPosition.Value == 1));
        m_Tree.SetValue("Microscope/SlotPosition", Slot);
        Assert.True(ServerInterface.Flush(5000));
      }
    }

    /// <summary>
    /// A9: the beam-park calibration dialog closed at once, before its delayed setup has run:
    /// nothing of the setup runs after the close, no error reaches the message loop, and the
    /// server is not asked to prepare again.
    /// </summary>
    [Fact]
    public void BeamParkCalibrationClosedAtOnceRunsNoSetupAfterwards()
    {
      ModuleBleach Bleach = m_App.Run(() => Field<ModuleBleach>(AcquisitionPage, "m_ModuleBleach"));
      ProcessTools.Listen(m_App);
      ProcessTools.TakeErrors();
      m_App.Run(delegate()
      {
        Call(Bleach, "m_ButtonCalibrate_Click", null, EventArgs.Empty);
        Field<LASLife.FCSWizard.BeamParkCalibrationDialog>(Bleach, "m_CalibrationDialog").Close();
      });
      m_App.Pump(() => false, 1500);
      Assert.Equal("", ProcessTools.TakeErrors());
      Assert.True(ServerInterface.Flush(5000));
      Assert.False((bool)m_Tree.GetValue("Acquire/FCS/PrepareSettings"));
    }
  }
}
