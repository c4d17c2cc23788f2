using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using CommonDataStructures.Attachments;
using CommonDataStructures.ROIs;
using HWServerConnection;
using LASLife.Modules;
using TaldeVel;
using VelmeTro.GUI;
using Xunit;

namespace LASLife.Tests
{
  public partial class AcquisitionTests
  {
    /// <summary>
    /// A9 over the Machine, which can bleach: the bleach panel's Enable, ticked again, is taken by
    /// the server, which keeps the bleach points in a ROI set of the data container. Two points
    /// are set in the viewer's bleach point set; the panel lists them, the second chosen goes to
    /// the server as its current point and its duration (2 s) is stored with it; the server
    /// choosing the first point again shows its own duration (100 ms) in the panel, the second
    /// brings back 2 s.
    /// </summary>
    [Fact]
    public void BleachPointsGoToTheServerWithTheirDurations()
    {
      ModuleBleach Bleach = m_App.Run(() => Field<ModuleBleach>(AcquisitionPage, "m_ModuleBleach"));
      CheckBox Enable = m_App.Run(() => Field<CheckBox>(Bleach, "m_CheckBoxBleachRoi"));
      LMSComboBox Points = m_App.Run(() => Field<LMSComboBox>(Bleach, "m_ComboBoxBleachPoints"));
      LMSComboBox Unit = m_App.Run(() => Field<LMSComboBox>(Bleach, "m_ComboBoxUnitDuration"));
      NumericUpDown Duration = m_App.Run(() => Field<NumericUpDown>(Bleach, "m_NumericDuration"));
      ROISet Set = m_App.Run(() => ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_BeamparkROIScan));
      try
      {
        m_App.Run(() => Enable.Checked = false);
        Answered(() => !(bool)m_Tree.GetValue("Confocal/ROIScan/EnableBleachScan"));
        m_App.Run(() => Enable.Checked = true);
        Answered(() => Set.DataManagerROI != null);
        Assert.True((bool)m_Tree.GetValue("Confocal/ROIScan/EnableBleachScan"));
        m_App.Run(delegate()
        {
          for (int i = 0; i < 2; ++i)
            Set.Add(new SingleROI(EROIType.eROI_BLPoint, EROIAction.eROIA_All, EROITransformationType.eTT_MoveResizeRotate));
          SoftwarePatterns.SubjectManager.Update();
        });
        Assert.True(m_App.Pump(() => Points.Items.Count == 2));
        m_App.Run(delegate()
        {
          Points.SelectedIndex = 1;
          Raise(Points, "SelectionChangeComitted");
          Duration.Value = 2;
          Choose(Unit, "s");
        });
        Answered(() => ServerStateNode_Root.Instance.Confocal.ROIScan.CurrentBleachPoint.Value == 1);
        Assert.Equal(1, m_Tree.GetValue("Confocal/ROIScan/CurrentBleachPoint"));
        DMObject Kept = m_App.Run(() => (DMObject)GUISubject.DataManager.Instance.Factory.GetElement((int)(uint)m_Tree.GetValue("Confocal/ROIScan/CurrentDCBleachPointROISetID")).GetChildren()[1]);
        BleachPointAttachment Stored = new BleachPointAttachment();
        Assert.True(m_App.Run(() => Kept.GetAttachment(Stored)));
        Assert.Equal(2000u, Stored.Duration);

        m_Tree.SetValue("Confocal/ROIScan/CurrentBleachPoint", 0);
        Assert.True(m_App.Pump(() => Points.SelectedIndex == 0 && Duration.Value == 100 && Unit.Text == "ms"));
        m_Tree.SetValue("Confocal/ROIScan/CurrentBleachPoint", 1);
        Assert.True(m_App.Pump(() => Points.SelectedIndex == 1 && Duration.Value == 2 && Unit.Text == "s"));
      }
      finally
      {
        m_App.Run(delegate() { Set.Clear(); SoftwarePatterns.SubjectManager.Update(); });
        Assert.True(m_App.Pump(() => Points.Items.Count == 0));
        Assert.True(ServerInterface.Flush(5000));
      }
    }

    /// <summary>
    /// A9 Save and Load of the bleach panel: two points, the second of 2 s, saved to the file
    /// chosen in the save dialog; with the points gone, the file chosen in the open dialog brings
    /// both back into the panel, and the server choosing the second shows its 2 s.
    /// </summary>
    [Fact]
    public void BleachPointsSavedToAFileAreLoadedBack()
    {
      ModuleBleach Bleach = m_App.Run(() => Field<ModuleBleach>(AcquisitionPage, "m_ModuleBleach"));
      LMSComboBox Points = m_App.Run(() => Field<LMSComboBox>(Bleach, "m_ComboBoxBleachPoints"));
      LMSComboBox Unit = m_App.Run(() => Field<LMSComboBox>(Bleach, "m_ComboBoxUnitDuration"));
      NumericUpDown Duration = m_App.Run(() => Field<NumericUpDown>(Bleach, "m_NumericDuration"));
      ROISet Set = m_App.Run(() => ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_BeamparkROIScan));
      string File = Path.Combine(Path.GetTempPath(), "BleachPoints" + Guid.NewGuid().ToString("N") + ".bpr");
      try
      {
        m_App.Run(delegate()
        {
          for (int i = 0; i < 2; ++i)
            Set.Add(new SingleROI(EROIType.eROI_BLPoint, EROIAction.eROIA_All, EROITransformationType.eTT_MoveResizeRotate));
          SoftwarePatterns.SubjectManager.Update();
        });
        Assert.True(m_App.Pump(() => Points.Items.Count == 2));
        m_App.Run(delegate()
        {
          Points.SelectedIndex = 1;
          Raise(Points, "SelectionChangeComitted");
          Duration.Value = 2;
          Choose(Unit, "s");
        });
        Answered(() => ServerStateNode_Root.Instance.Confocal.ROIScan.CurrentBleachPoint.Value == 1);
        ChooseFile(Bleach, "m_ButtonSave", File);
        Assert.True(m_App.Pump(() => System.IO.File.Exists(File)));

        m_App.Run(delegate() { Set.Clear(); SoftwarePatterns.SubjectManager.Update(); });
        Assert.True(m_App.Pump(() => Points.Items.Count == 0));
        ChooseFile(Bleach, "m_ButtonLoad", File);
        Answered(() => Points.Items.Count == 2);
        m_Tree.SetValue("Confocal/ROIScan/CurrentBleachPoint", 0);
        Assert.True(m_App.Pump(() => Points.SelectedIndex == 0 && Duration.Value == 100 && Unit.Text == "ms"));
        m_Tree.SetValue("Confocal/ROIScan/CurrentBleachPoint", 1);
        Assert.True(m_App.Pump(() => Points.SelectedIndex == 1 && Duration.Value == 2 && Unit.Text == "s"));
      }
      finally
      {
        m_App.Run(delegate() { Set.Clear(); SoftwarePatterns.SubjectManager.Update(); });
        Assert.True(m_App.Pump(() => Points.Items.Count == 0));
        Assert.True(ServerInterface.Flush(5000));
        System.IO.File.Delete(File);
      }
    }

    /// <summary>
    /// Clicks the panel's button Button (its handler opens the file dialog in the program's loop)
    /// and chooses File in the dialog, as a user types it and confirms.
    /// </summary>
    private void ChooseFile(Control Panel, string Button, string File)
    {
      m_App.Run(() => Panel.BeginInvoke(new MethodInvoker(() => Call(Panel, Button + "_Click", Panel, EventArgs.Empty))));
      m_App.ChooseInFileDialog(File);
    }
  }
}
