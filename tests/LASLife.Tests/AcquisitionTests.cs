using System;
using System.Reflection;
using System.Windows.Forms;
using BRABETIX;
using HWServerConnection;
using LASLife.Controls;
using LASLife.Modules;
using LASLife.TabPages;
using LASLife.Viewer;
using TaldeVel;
using VelmeTro.GUI;
using VelmeTro.SubControls;
using Xunit;

namespace LASLife.Tests
{
  /// <summary>
  /// The acquisition jobs (A1-A11) over the hardware-server stand-in, started as the full start
  /// starts it: each panel of the main window is driven as a user drives it (its control's event
  /// raised), the value reaches the server's node, and the panel shows what the server holds.
  /// </summary>
  [Collection("Application")]
  public partial class AcquisitionTests
  {
    private LASLifeApp m_App;
    private HWServer.ServerNodeTree m_Tree;

    public AcquisitionTests(LASLifeApp App)
    {
      m_App = App;
      m_Tree = App.StartServer();
    }

    #region helpers
    /// <summary> The private field Name of Owner (of its class or a base class). </summary>
    private static T Field<T>(object Owner, string Name)
    {
      for (Type Class = Owner.GetType(); Class != null; Class = Class.BaseType)
      {
        FieldInfo Info = Class.GetField(Name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
        if (Info != null)
          return (T)Info.GetValue(Owner);
      }
      throw new MissingFieldException(Owner.GetType().Name, Name);
    }

    /// <summary> Raises the event Name of Source as the control raises it for a user. </summary>
    private static void Raise(object Source, string Name)
    {
      Delegate Handlers = Field<Delegate>(Source, Name);
      if (Handlers != null)
        Handlers.DynamicInvoke(Source, EventArgs.Empty);
    }

    /// <summary> Calls the private method Name of Owner as its event calls it. </summary>
    private static object Call(object Owner, string Name, params object[] Arguments)
    {
      return Owner.GetType().GetMethod(Name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(Owner, Arguments);
    }

    /// <summary> Chooses the item Text of a combo box as a user does. </summary>
    private static void Choose(LMSComboBox Combo, string Text)
    {
      Combo.SelectedIndex = Combo.Items.IndexOf(Text);
      Raise(Combo, "SelectionChangeComitted");
    }

    /// <summary> Types Text into a text box and submits it with Return. </summary>
    private static void Submit(Control Box, string Text)
    {
      Box.Text = Text;
      Raise(Box, "TextSubmitted");
    }

    /// <summary>
    /// Sends what the panels changed to the server and lets its answer (the value changes it
    /// reports) reach the panels.
    /// </summary>
    private void Answered(Func<bool> Done)
    {
      Assert.True(ServerInterface.Flush(5000));
      Assert.True(m_App.Pump(Done));
    }

    private TabPageAcquisition AcquisitionPage
    {
      get { return Field<TabPageAcquisition>(Field<TabControlAcquire>(MainFrame.Instance, "m_TabAcquire"), "m_TabPageAcquisition"); }
    }
    #endregion

    /// <summary>
    /// A1: Service, System, Widefield switches the server to the camera; the acquisition pages
    /// follow with the camera's pages, and Confocal switches back.
    /// </summary>
    [Fact]
    public void SystemMenuSwitchesTheDataSourceAndThePagesFollow()
    {
      TabControlAcquire Tabs = m_App.Run(() => Field<TabControlAcquire>(MainFrame.Instance, "m_TabAcquire"));
      TabPage AcquirePage = m_App.Run(() => Field<TabPage>(Tabs, "TabPageAquire"));
      try
      {
        m_App.Run(() => Call(MainFrame.Instance, "OnSystemMenuClicked", Field<MenuCommand>(MainFrame.Instance, "menuSystemWidefield"), EventArgs.Empty));
        Assert.True(m_App.Pump(() => AcquirePage.Controls.Contains(Tabs.TabPageAcquisitionWF)));
        Assert.Equal(1u, m_Tree.GetValue("Acquire/ActiveDataSource/CurrentType"));
      }
      finally
      {
        m_App.Run(() => Call(MainFrame.Instance, "OnSystemMenuClicked", Field<MenuCommand>(MainFrame.Instance, "menuSystemConfocal"), EventArgs.Empty));
        Assert.True(m_App.Pump(() => AcquirePage.Controls.Contains(AcquisitionPage)));
      }
      Assert.Equal(0u, m_Tree.GetValue("Acquire/ActiveDataSource/CurrentType"));
    }

    /// <summary>
    /// A2: the beam path's detection unit of the Machine's detector (PMT 1) switches it on: the
    /// server's detector is active and the unit shows the server's state; switched off again, the
    /// server's detector is off.
    /// </summary>
    [Fact]
    public void BeamPathSwitchesTheDetectorOnAndOff()
    {
      // The beam path of the running server, made as the main window makes its own (the test's
      // main window was made before the server was started).
      TabControlBeamPath BeamPath = m_App.Run(() => new TabControlBeamPath(false));
      ModuleDetectionUnit Unit = m_App.Run(delegate()
      {
        ModuleBeamPathSettings Settings = Field<ModuleBeamPathSettings>(Field<object>(BeamPath, "BeamPathSettings"), "m_ModuleBeamPath");
        return (ModuleDetectionUnit)Field<System.Collections.ArrayList>(Settings, "ListOfDetectionUnits")[0];
      });
      CheckBox Active = m_App.Run(() => Field<CheckBox>(Unit, "m_CheckBoxActive"));
      try
      {
        m_App.Run(() => Active.Checked = true);
        Answered(() => (bool)m_Tree.GetValue("Confocal/DetectorList/Detector/IsActive"));
        Assert.True(m_App.Run(() => Active.Checked));
      }
      finally
      {
        m_App.Run(() => Active.Checked = false);
        Assert.True(ServerInterface.Flush(5000));
        m_App.Run(() => BeamPath.Dispose());
      }
      Assert.False((bool)m_Tree.GetValue("Confocal/DetectorList/Detector/IsActive"));
    }

    /// <summary>
    /// A3: without the acquisition licence Live, Capture and Start stay disabled; behind the gate
    /// the Start node's click sends the series to the server, whose scan writes an image into a
    /// new experiment of the data container, and the viewer takes it.
    /// </summary>
    [Fact]
    public void ScanButtonsStopAtTheLicenceAndBehindItTheSeriesWritesAnImage()
    {
      ModuleScanButtons Buttons = m_App.Run(() => ModuleScanButtons.Instance);
      Assert.False(m_App.Run(() => Field<Control>(Buttons, "m_ContinuousScan").Enabled));
      Assert.False(m_App.Run(() => Field<Control>(Buttons, "m_SingleScan").Enabled));
      Assert.False(m_App.Run(() => Field<Control>(Buttons, "m_SeriesScan").Enabled));

      uint Finished = m_App.Run(() => ServerStateNode_Root.Instance.Acquire.AcquisitionFinishedCounter.Value);
      m_App.Run(() => GUISubject.SubjectNodes.CurrentScanButtonsSubjectNode.Instance.StartSeries.OnClick());
      Assert.True(m_App.Pump(() => ServerStateNode_Root.Instance.Acquire.AcquisitionFinishedCounter.Value == Finished + 1));

      int ImageID = m_App.Run(() => (int)ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentDCImageID.Value);
      DMImage Image = Assert.IsType<DMImage>(m_App.Run(() => DataContainerClient.Instance().GetFactory().GetElement(ImageID)));
      Assert.NotNull(m_App.Run(() => DMExperiment.GetParentExperiment(Image)));
      Assert.Equal(512ul, m_App.Run(() => Image.GetImageDescription().GetDimDescription(EDimIdentifier.eDim_x).NumberOfElements));
      Assert.True(m_App.Pump(() => ViewerControlMultiple.SubjectNode.Instance.InputElementID.Value == ImageID));
    }

    /// <summary>
    /// A4: the XY panel sends the chosen format, speed and zoom; the server narrows the scanned
    /// field for the zoom, and the panel shows the field the server reports.
    /// </summary>
    [Fact]
    public void XYPanelSetsFormatSpeedAndZoom()
    {
      ModuleXYScan XY = m_App.Run(() => Field<ModuleXYScan>(AcquisitionPage, "m_ModuleXYScan"));
      try
      {
        m_App.Run(delegate()
        {
          Choose(Field<LMSComboBox>(XY, "m_ComboBoxScanFormat"), "256 x 256");
          Choose(Field<LMSComboBox>(XY, "m_ComboBoxSpeed"), "700 Hz");
          Submit(Field<Control>(XY, "m_TextBoxZoomFactor"), "2.5");
        });
        Answered(() => ServerStateNode_Root.Instance.Acquire.ImageSizeInfo.ImageSizeX.Value == 310e-6);

        Assert.Equal(256u, m_Tree.GetValue("Confocal/ScanningParameter/FormatX"));
        Assert.Equal(256u, m_Tree.GetValue("Confocal/ScanningParameter/FormatY"));
        Assert.Equal(700, m_Tree.GetValue("Confocal/ScanningParameter/Speed"));
        Assert.Equal(2.5, m_Tree.GetValue("Confocal/ScanningParameter/Zoom"));
        Assert.Contains("310", m_App.Run(() => Field<Control>(XY, "m_LabelImageDimValue").Text));
      }
      finally
      {
        m_App.Run(delegate()
        {
          Choose(Field<LMSComboBox>(XY, "m_ComboBoxScanFormat"), "512 x 512");
          Choose(Field<LMSComboBox>(XY, "m_ComboBoxSpeed"), "400 Hz");
          Submit(Field<Control>(XY, "m_TextBoxZoomFactor"), "1");
        });
        Assert.True(ServerInterface.Flush(5000));
      }
    }

    /// <summary>
    /// A4: a scan mode the server sets (as another panel sets it) shows in the scan mode panel's
    /// caption and list.
    /// </summary>
    [Fact]
    public void ScanModePanelShowsTheModeTheServerSets()
    {
      ModuleScanMode Mode = m_App.Run(() => Field<ModuleScanMode>(AcquisitionPage, "m_ModuleScanMode"));
      try
      {
        m_Tree.SetValue("Acquire/ActiveScanMode", "xyt");
        Assert.True(m_App.Pump(() => Mode.Text.EndsWith(": xyt") && Field<LMSComboBox>(Mode, "m_ComboBoxScanModes").Text == "xyt"));
      }
      finally
      {
        m_Tree.SetValue("Acquire/ActiveScanMode", "xyz");
        Assert.True(m_App.Pump(() => Mode.Text.EndsWith(": xyz")));
      }
    }

    /// <summary>
    /// A5: the Z panel drives the focus beyond the stand's travel (the server holds it at its
    /// end, and the panel shows it there), sets begin and end of the stack and its number of
    /// steps; the server works out the step size, and the panel shows it.
    /// </summary>
    [Fact]
    public void ZPanelSetsTheStackAndShowsTheServersStepSize()
    {
      ModuleZScan Z = m_App.Run(() => Field<ModuleZScan>(AcquisitionPage, "m_ModuleZScan"));
      ZStackControl Stack = m_App.Run(() => Field<ZStackControl>(Z, "m_ZStackControl"));
      try
      {
        m_App.Run(delegate()
        {
          Stack.ActuatorPosition = 400;
          Raise(Stack, "ActuatorPositionChanged");
        });
        Answered(() => Stack.ActuatorPosition == 250);
        Assert.Equal(0.00025, m_Tree.GetValue("Acquire/ZPosition"));

        m_App.Run(delegate()
        {
          Call(Stack, "ToggleLeftEdge");
          Stack.ActuatorPosition = 210;
          Raise(Stack, "ActuatorPositionChanged");
          Call(Stack, "ToggleRightEdge");
          Submit(Field<Control>(Z, "m_TextBoxNoOfSteps"), "5");
        });
        Answered(() => Field<Control>(Z, "m_TextBoxZStep").Text == "10");

        Assert.Equal(5u, m_Tree.GetValue("Acquire/AcquireZStackInfo/SectionsCount"));
        Assert.Equal(0.00025, (double)m_Tree.GetValue("Acquire/AcquireZStackInfo/BeginValue"), 9);
        Assert.Equal(0.00021, (double)m_Tree.GetValue("Acquire/AcquireZStackInfo/EndValue"), 9);
        Assert.Equal(10e-6, (double)m_Tree.GetValue("Acquire/AcquireZStackInfo/StepSize"), 9);
      }
      finally
      {
        m_App.Run(delegate()
        {
          Call(Stack, "ToggleLeftEdge");
          Call(Stack, "ToggleRightEdge");
          Stack.ActuatorPosition = 0;
          Raise(Stack, "ActuatorPositionChanged");
        });
        Assert.True(ServerInterface.Flush(5000));
      }
    }

    /// <summary>
    /// A number of z steps that is no number gives the Z panel's own message, and the server's
    /// stack keeps its sections.
    /// </summary>
    [Fact]
    public void ZPanelRefusesAStepCountThatIsNoNumber()
    {
      ModuleZScan Z = m_App.Run(() => Field<ModuleZScan>(AcquisitionPage, "m_ModuleZScan"));
      object Sections = m_Tree.GetValue("Acquire/AcquireZStackInfo/SectionsCount");
      m_App.Messages.Clear();
      m_App.Run(() => Submit(Field<Control>(Z, "m_TextBoxNoOfSteps"), "five"));
      Assert.Contains("Sorry, this is not a valid number.", m_App.Messages);
      Assert.True(ServerInterface.Flush(5000));
      Assert.Equal(Sections, m_Tree.GetValue("Acquire/AcquireZStackInfo/SectionsCount"));
    }

    /// <summary>
    /// A5: the Z panel's Focus button (a push button of the small size the panel asks for, with
    /// its text and no image) draws its text.
    /// </summary>
    [Fact]
    public void ZPanelFocusButtonShowsItsText()
    {
      ModuleZScan Z = m_App.Run(() => Field<ModuleZScan>(AcquisitionPage, "m_ModuleZScan"));
      RALVONOPushButton Focus = m_App.Run(() => Field<RALVONOPushButton>(Z, "m_ButtonFocus"));
      Assert.NotEqual("", m_App.Run(() => Focus.Text));
      Assert.NotEqual(Shown(Focus, Focus.Text), Shown(Focus, ""));
    }

    /// <summary> The pixels of the button drawn with the text given, as one string. </summary>
    private string Shown(RALVONOPushButton Button, string Text)
    {
      return m_App.Run(delegate()
      {
        string Old = Button.Text;
        Button.Text = Text;
        System.Text.StringBuilder Pixels = new System.Text.StringBuilder();
        using (System.Drawing.Bitmap Picture = new System.Drawing.Bitmap(Button.Width, Button.Height))
        {
          Button.DrawToBitmap(Picture, new System.Drawing.Rectangle(0, 0, Button.Width, Button.Height));
          for (int y = 0; y < Picture.Height; y++)
          {
            for (int x = 0; x < Picture.Width; x++)
            {
              Pixels.Append(Picture.GetPixel(x, y).ToArgb()).Append(' ');
            }
          }
        }
        Button.Text = Old;
        return Pixels.ToString();
      });
    }

    /// <summary>
    /// A6: in the xyt scan mode the time panel sends three time points at half a second; a time
    /// point takes at least one frame (512 lines at 400 Hz), so the server holds 1.28 s, and the
    /// panel shows that interval and the duration of the series.
    /// </summary>
    [Fact]
    public void TimePanelSetsTheSeriesAndShowsTheServersInterval()
    {
      ModuleScanMode Mode = m_App.Run(() => Field<ModuleScanMode>(AcquisitionPage, "m_ModuleScanMode"));
      ModuleTScan T = m_App.Run(() => Field<ModuleTScan>(AcquisitionPage, "m_ModuleTScan"));
      try
      {
        m_App.Run(() => Choose(Field<LMSComboBox>(Mode, "m_ComboBoxScanModes"), "xyt"));
        Answered(() => (string)ServerStateNode_Root.Instance.Acquire.ActiveScanMode.Get() == "xyt");
        m_App.Run(delegate()
        {
          Field<RadioButton>(T, "m_RadioCycle").Checked = true;
          Field<NumericUpDown>(T, "m_UpDownCycle").Value = 3;
          Field<Control>(T, "m_TBIntervalSec").Text = "0";
          Field<Control>(T, "m_TBIntervalMSec").Text = "500";
          Call(T, "m_ButtonSubmit_Click", null, EventArgs.Empty);
        });
        Answered(() => Field<Control>(T, "m_TBIntervalMSec").Text == "280");

        Assert.Equal("xyt", m_Tree.GetValue("Acquire/ActiveScanMode"));
        Assert.Equal(3u, m_Tree.GetValue("Acquire/AcquireTStackInfo/RepeatCount"));
        Assert.Equal(1.28, (double)m_Tree.GetValue("Acquire/AcquireTStackInfo/DelayTime"), 9);
        Assert.Equal("1", m_App.Run(() => Field<Control>(T, "m_TBIntervalSec").Text));
        Assert.Equal("3", m_App.Run(() => Field<Control>(T, "m_TBDurationSec").Text));
        Assert.Equal("840", m_App.Run(() => Field<Control>(T, "m_TBDurationMSec").Text));
      }
      finally
      {
        m_App.Run(delegate()
        {
          Field<NumericUpDown>(T, "m_UpDownCycle").Value = 1;
          Call(T, "m_ButtonSubmit_Click", null, EventArgs.Empty);
          Choose(Field<LMSComboBox>(Mode, "m_ComboBoxScanModes"), "xyz");
        });
        Assert.True(ServerInterface.Flush(5000));
      }
    }

    /// <summary>
    /// A6: an interval of a day or more that the server holds (25 h 1 min 1 s) shows its whole
    /// hours in the time panel, and a submit keeps it in the server.
    /// </summary>
    [Fact]
    public void TimePanelKeepsAnIntervalOfADayOrMore()
    {
      ModuleTScan T = m_App.Run(() => Field<ModuleTScan>(AcquisitionPage, "m_ModuleTScan"));
      object Delay = m_Tree.GetValue("Acquire/AcquireTStackInfo/DelayTime");
      try
      {
        m_Tree.SetValue("Acquire/AcquireTStackInfo/DelayTime", 90061.0);
        Assert.True(m_App.Pump(() => Field<Control>(T, "m_TBIntervalH").Text == "25" && Field<Control>(T, "m_TBIntervalSec").Text == "1"));
        m_App.Run(() => Call(T, "m_ButtonSubmit_Click", null, EventArgs.Empty));
        Assert.True(ServerInterface.Flush(5000));
        Assert.Equal(90061.0, (double)m_Tree.GetValue("Acquire/AcquireTStackInfo/DelayTime"), 6);
      }
      finally
      {
        m_Tree.SetValue("Acquire/AcquireTStackInfo/DelayTime", Delay);
      }
    }

    /// <summary>
    /// A6 (FLIM): a number of frame repetitions that is no number is not taken by the FLIM time
    /// series panel; its box shows the server's repetitions again, and the server keeps them.
    /// </summary>
    [Fact]
    public void FLIMTimeSeriesPanelKeepsTheRepetitionsForTextThatIsNoNumber()
    {
      ModuleFLIMTimeSeries Flim = m_App.Run(() => Field<ModuleFLIMTimeSeries>(AcquisitionPage, "m_ModuleFlimTimeSeries"));
      object Repetitions = m_Tree.GetValue("Acquire/FLIM/FrameRepetition");
      m_App.Run(() => Submit(Flim.TextBoxRepititions, "five"));
      Assert.Equal(Repetitions.ToString(), m_App.Run(() => Flim.TextBoxRepititions.Text));
      Assert.True(ServerInterface.Flush(5000));
      Assert.Equal(Repetitions, m_Tree.GetValue("Acquire/FLIM/FrameRepetition"));
    }

    /// <summary>
    /// A6 (user events): while the server runs a time-lapse job into a collection of an
    /// experiment, the user event of Ctrl+Space is stored in that collection's event list.
    /// </summary>
    [Fact]
    public void UserEventIsStoredInTheRunningJob()
    {
      DMExperiment Experiment = m_App.Run(() => DMExperiment.CreateNewExperiment("Events"));
      DMCollection Job = m_App.Run(() => DMCollection.CreateNewCollection("Job", DMObject.EDMObjectChildTypeTest.eDMCTTAcceptAll));
      Assert.True(m_App.Run(() => Experiment.AddChild(Job)));
      try
      {
        m_Tree.SetValues(new string[] { "Acquire/ATL/ATLMode", "Acquire/ATL/CurrentDCParentID" },
                         new object[] { (int)EATLUIMode.EATL_UIMode_ATLWithTimelapsePresettings, (uint)Job.ElementID });
        Assert.True(m_App.Pump(() => ServerStateNode_Root.Instance.Acquire.ATL.CurrentDCParentID.Value == (uint)Job.ElementID));
        Assert.True(m_App.Run(() => new LASLife.Commands.CommandAddUserEventToCurrentEventList().Do()));

        CommonDataStructures.Attachments.AcquisitionEventsAttachment Events = new CommonDataStructures.Attachments.AcquisitionEventsAttachment();
        m_App.Run(() => Job.GetAttachment(Events));
        Assert.Equal("User pressed Key", Assert.Single(Events.EventList).Name);
      }
      finally
      {
        m_Tree.SetValues(new string[] { "Acquire/ATL/ATLMode", "Acquire/ATL/CurrentDCParentID" }, new object[] { 0, 0u });
        m_App.Run(() => Experiment.Delete());
      }
    }

    /// <summary>
    /// A7: the sequential scan panel sets the server's sequential mode, between frames and then
    /// between lines, and its radio buttons follow the server's mode.
    /// </summary>
    [Fact]
    public void SequentialPanelSetsTheServersSequentialMode()
    {
      ModuleSequentialScan Sequential = m_App.Run(() => Field<ModuleSequentialScan>(AcquisitionPage, "m_ModuleSequentialScan"));
      RadioButton Frames = m_App.Run(() => Field<RadioButton>(Sequential, "m_RButtonFrames"));
      RadioButton Lines = m_App.Run(() => Field<RadioButton>(Sequential, "m_RButtonLines"));
      m_App.Run(() => Frames.Checked = true);
      Answered(() => ServerStateNode_Root.Instance.Confocal.ScanningParameter.SequentialMode.Value == (int)ESequentialMode.eSequentialFrame);
      Assert.Equal((int)ESequentialMode.eSequentialFrame, m_Tree.GetValue("Confocal/ScanningParameter/SequentialMode"));

      m_App.Run(() => Lines.Checked = true);
      Answered(() => ServerStateNode_Root.Instance.Confocal.ScanningParameter.SequentialMode.Value == (int)ESequentialMode.eSequentialLine);
      Assert.Equal((int)ESequentialMode.eSequentialLine, m_Tree.GetValue("Confocal/ScanningParameter/SequentialMode"));
      Assert.True(m_App.Run(() => Lines.Checked && !Frames.Checked));
    }

    /// <summary>
    /// A9: the beam path's ROI scan is switched on and the Machine's scanner takes it; the bleach
    /// points of the bleach panel, on a scanner that cannot bleach, are refused by the server, and
    /// the panel shows them off.
    /// </summary>
    [Fact]
    public void ROIScanIsTakenAndBleachPointsAreRefused()
    {
      TabControlBeamPath BeamPath = m_App.Run(() => new TabControlBeamPath(false));
      CheckBox ROIScan = m_App.Run(() => Field<CheckBox>(Field<ModuleROIScan>(Field<ModuleBeamPathSettings>(Field<object>(BeamPath, "BeamPathSettings"), "m_ModuleBeamPath"), "m_ModuleROIScan"), "m_CheckBoxROIScan"));
      CheckBox BleachPoints = m_App.Run(() => Field<CheckBox>(Field<ModuleBleach>(AcquisitionPage, "m_ModuleBleach"), "m_CheckBoxBleachRoi"));
      m_Tree.SetValues(new string[] { "Confocal/ROIScan/CanDoBleach", "Confocal/ROIScan/EnableBleachScan" }, new object[] { false, false });
      try
      {
        Answered(() => !ServerStateNode_Root.Instance.Confocal.ROIScan.EnableBleachScan.Value);
        m_App.Run(delegate()
        {
          ROIScan.Checked = true;
          BleachPoints.Checked = true;
        });
        Answered(() => !BleachPoints.Checked);
        Assert.True((bool)m_Tree.GetValue("Confocal/ROIScan/EnableRoiScan"));
        Assert.True(m_App.Run(() => ROIScan.Checked));
        Assert.False((bool)m_Tree.GetValue("Confocal/ROIScan/EnableBleachScan"));
      }
      finally
      {
        m_App.Run(() => ROIScan.Checked = false);
        m_Tree.SetValues(new string[] { "Confocal/ROIScan/CanDoBleach", "Confocal/ROIScan/EnableBleachScan" }, new object[] { true, true });
        Assert.True(ServerInterface.Flush(5000));
        m_App.Run(() => BeamPath.Dispose());
      }
    }

    /// <summary>
    /// A11: on the widefield system the camera page's Z and T scan modes stop at their licences
    /// (the server offers both); the exposure typed into the camera panel (7.4 ms) is held by the
    /// camera in whole steps of its shortest exposure (1 ms), and the panel shows 7 ms.
    /// </summary>
    [Fact]
    public void CameraPanelShowsTheExposureTheCameraHoldsAndZAndTStopAtTheirLicences()
    {
      TabControlAcquire Tabs = m_App.Run(() => Field<TabControlAcquire>(MainFrame.Instance, "m_TabAcquire"));
      try
      {
        m_App.Run(() => Call(MainFrame.Instance, "OnSystemMenuClicked", Field<MenuCommand>(MainFrame.Instance, "menuSystemWidefield"), EventArgs.Empty));
        Assert.True(m_App.Pump(() => Field<TabPage>(Tabs, "TabPageAquire").Controls.Contains(Tabs.TabPageAcquisitionWF)));
        ModuleAcquisitionModeWF Modes = m_App.Run(() => Field<ModuleAcquisitionModeWF>(Tabs.TabPageAcquisitionWF, "m_ModuleAcquisitionModeWF"));
        foreach (ToolBarBtn Mode in m_App.Run(() => Field<LMSToolBar>(Modes, "m_ToolBarScanModes").Buttons))
        {
          if (Mode.DataString == "z" || Mode.DataString == "t")
            Assert.False(m_App.Run(() => Mode.Enabled), Mode.DataString);
        }

        ModuleImageWF Camera = m_App.Run(() => Field<ModuleImageWF>(Tabs.TabPageAcquisitionWF, "m_ModuleImageWF"));
        m_App.Run(() => Submit(Field<Control>(Camera, "m_TextBoxExposure"), "7.4"));
        Answered(() => Field<Control>(Camera, "m_TextBoxExposure").Text == "7");
        Assert.Equal(0.007, (float)m_Tree.GetValue("Camera/CameraChannelList/CameraChannel/ExposureTime"), 6);
      }
      finally
      {
        m_App.Run(() => Call(MainFrame.Instance, "OnSystemMenuClicked", Field<MenuCommand>(MainFrame.Instance, "menuSystemConfocal"), EventArgs.Empty));
        Assert.True(m_App.Pump(() => Field<TabPage>(Tabs, "TabPageAquire").Controls.Contains(AcquisitionPage)));
      }
    }
  }
}
