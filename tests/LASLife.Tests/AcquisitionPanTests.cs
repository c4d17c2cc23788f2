using System;
using System.Runtime.InteropServices;
using BRABETIX;
using CommonDataStructures.License;
using GUISubject.SubjectNodes;
using HWServerConnection;
using LASLife.Modules;
using TaldeVel;
using VelmeTro.GUI;
using VelmeTro.SubControls;
using Xunit;

namespace LASLife.Tests
{
  public partial class AcquisitionTests
  {
    /// <summary>
    /// A4: the XY panel's pan arrows (full version) move the scan field by the configuration's
    /// pane percentage; behind the acquisition licence a captured frame shows the specimen moved
    /// the other way (right and up: its rings' centre a quarter of the field left and down).
    /// </summary>
    [Fact]
    public void XYPanelPanArrowsMoveTheCapturedField()
    {
      const string Pane = "Confocal/ScanningParameter/PanePercentage";
      ModuleXYScan XY = m_App.Run(() => Field<ModuleXYScan>(AcquisitionPage, "m_ModuleXYScan"));
      byte[] Before = Captured();
      try
      {
        m_Tree.SetValue(Pane, 25);
        m_App.Run(delegate()
        {
          LicenseHelper.IsFreeVersion = false;
          Pan(XY, EDirection.eRight);
          Pan(XY, EDirection.eTop);
        });
        byte[] After = Captured();
        for (int y = 128; y < 512; ++y)
          for (int x = 0; x < 384; ++x)
            Assert.Equal(Before[(y - 128) * 512 + x + 128], After[y * 512 + x]);
      }
      finally
      {
        m_App.Run(delegate()
        {
          Pan(XY, EDirection.eCenter);
          LicenseHelper.IsFreeVersion = true;
        });
        m_Tree.SetValue(Pane, 30);
      }
    }

    /// <summary> Clicks the pan button of the XY panel for Direction. </summary>
    private static void Pan(ModuleXYScan XY, EDirection Direction)
    {
      foreach (ToolBarBtn Button in Field<LMSToolBar>(XY, "m_ToolBarPanning").Buttons)
        if ((EDirection)Button.Tag == Direction)
          Call(Button, "OnClick", EventArgs.Empty);
    }

    /// <summary> Captures a frame (behind the licence gate) and returns its 512 x 512 pixels. </summary>
    private byte[] Captured()
    {
      uint Finished = m_App.Run(() => ServerStateNode_Root.Instance.Acquire.AcquisitionFinishedCounter.Value);
      m_App.Run(() => CurrentScanButtonsSubjectNode.Instance.Capture.OnClick());
      Assert.True(m_App.Pump(() => ServerStateNode_Root.Instance.Acquire.AcquisitionFinishedCounter.Value == Finished + 1));
      int ImageID = m_App.Run(() => (int)ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentDCImageID.Value);
      byte[] Pixels = new byte[512 * 512];
      m_App.Run(delegate()
      {
        using (MemoryAccess Memory = ((DMImage)DataContainerClient.Instance().GetFactory().GetElement(ImageID)).GetMemory(false))
          unsafe { Marshal.Copy(new IntPtr(Memory.GetMemoryPtr()), Pixels, 0, Pixels.Length); }
      });
      return Pixels;
    }
  }
}
