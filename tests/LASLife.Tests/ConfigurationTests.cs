/*
 * Drives the program's configuration pages and its Service menu against the hardware server's node
 * tree. Most tests open a page through the workflow bar and ConfigID (Open), reach its private
 * controls by reflection (Field, SetProperty, Click, Submit), and change a value as a user would.
 * They then let the program's messages through (ServerHas, m_App.Pump) until the server node or
 * the program's own copy follows. The constructor starts the server once for the process and drops
 * the configuration panel's built pages, so pages are built after the connection. Every test in
 * the "Application" collection shares one program, so tests that change server nodes, files or
 * static flags put them back in finally blocks. Dialogs are answered by AnswerDialog's timer, and
 * message texts are read from m_App.Messages.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using BRABETIX;
using CommonDataStructures;
using CommonDataStructures.Dyes;
using CommonDataStructures.License;
using GUISubject;
using HWServerConnection;
using LASLife;
using LASLife.Configuration;
using LASLife.Modules;
using SoftwarePatterns;
using VelmeTro.GUI;
using Xunit;

namespace LASLife.Tests
{
  /// <summary>
  /// The configuration pages (C1-C5) and the Service menu (M2) over the hardware server, started
  /// in this process once as FormStartUp starts it (LASLifeApp.StartServer): Init, the sync
  /// handler attached, the machine configuration loaded for its active stand, the node tree read.
  /// </summary>
  [Collection("Application")]
  public class ConfigurationTests
  {
    /// <summary>
    /// The program under test, passed in by xUnit as the fixture of the "Application" collection,
    /// so each test class in that collection drives the same program and thread.
    /// </summary>
    private LASLifeApp m_App;
    /// <summary>
    /// Static because xUnit builds a new instance of this class for each test. An instance flag
    /// would start the server again before every test.
    /// </summary>
    private static bool s_ServerStarted;

    /// <summary>
    /// Runs before each test, but does the server start and page reset only the first time.
    /// </summary>
    public ConfigurationTests(LASLifeApp App)
    {
      m_App = App;
      if (!s_ServerStarted)
      {
        // Set before StartServer, so a start that throws is not tried again by each later test's
        // constructor.
        s_ServerStarted = true;
        m_App.StartServer();
        m_App.Run(delegate()
        {
          // A test that started the server without a configuration leaves the stand unloaded.
          ServerInterface Server = ServerInterface.Instance();
          // An empty LoadedConfiguration means no stand is loaded yet. The first configuration
          // file the server names is loaded for DMI6000, the stand the microscope page test
          // expects in its label.
          if (((HWServer.LCSServer)Server.TcsLib).LoadedConfiguration.Length == 0)
            ((ITCS)Server.TcsLib).LoadHWConfig((string)Server.GetConfigFileNames()[0], 0, "DMI6000");
          // Called here and after each later subject change in these tests, so the program's
          // observers take up the new state before the next step reads it.
          SubjectManager.Update();
          // The Lite start built the page of its first icon without a server; in the full start
          // every page is built after the server is connected, so the pages are built anew.
          object panel = Field(MainFrame.Instance, "m_ConfigPanelMain");
          Hashtable pages = (Hashtable)Field(panel, "m_Pages");
          foreach (Control built in pages.Values)
            built.Dispose();
          pages.Clear();
          // An empty ConfigID makes the first Open of any icon a change of ConfigID, so its page
          // is shown.
          GUISubjectNode.Instance.ConfigID.Set("");
          SubjectManager.Update();
        });
      }
    }

    /// <summary> The node tree of the stand-in server the program is connected to. </summary>
    private HWServer.ServerNodeTree Tree
    {
      // Read anew on each access through the ITCS interface of the server's TcsLib, so it always
      // follows the connected instance; the cast fails if the library's ServerNodes is of another
      // type.
      get { return (HWServer.ServerNodeTree)((ITCS)ServerInterface.Instance().TcsLib).ServerNodes; }
    }

    /// <summary>
    /// Chooses the Configuration workflow and the icon of ConfigID, as a click on both does, and
    /// gives back the page the main configuration panel shows.
    /// </summary>
    private Control Open(string ConfigID)
    {
      // Acquire is set first, then Configuration, so the change to Configuration is a change even
      // when an earlier test left that workflow chosen. The ConfigID is then set and both are
      // applied in one Update.
      return m_App.Run(delegate()
      {
        ((ISubjectEntry)GUISubjectNode.Instance.WorkflowBar).Set(EWorkflowBar.eWFB_Acquire);
        SubjectManager.Update();
        ((ISubjectEntry)GUISubjectNode.Instance.WorkflowBar).Set(EWorkflowBar.eWFB_Configuration);
        GUISubjectNode.Instance.ConfigID.Set(ConfigID);
        SubjectManager.Update();
        // After the Update the panel's m_CurrentPage is the page of ConfigID, built on first use
        // and taken from m_Pages after that.
        return (Control)Field(Field(MainFrame.Instance, "m_ConfigPanelMain"), "m_CurrentPage");
      });
    }

    /// <summary>
    /// Walks from the runtime type up its base types, because GetField with NonPublic finds no
    /// private field that a base class declares.
    /// </summary>
    private static object Field(object Owner, string Name)
    {
      for (Type type = Owner.GetType(); type != null; type = type.BaseType)
      {
        FieldInfo field = type.GetField(Name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
        if (field != null)
          return field.GetValue(Owner);
      }
      // A field missing on every type in the chain throws here, so a renamed control fails the
      // test with its name instead of with a null.
      throw new MissingFieldException(Owner.GetType().Name, Name);
    }

    /// <summary> Sets a property as the control's user does (an LMSComboBox is no ComboBox). </summary>
    private static void SetProperty(object Owner, string Name, object Value)
    {
      // Resolved on the runtime type by name, so it works for LMSComboBox, which a cast to
      // ComboBox would reject. A property the type lacks makes GetProperty return null and this
      // line throw.
      Owner.GetType().GetProperty(Name).SetValue(Owner, Value, null);
    }

    /// <summary> A click of the user on the control. </summary>
    private static void Click(Control Target)
    {
      // Calls Control's protected OnClick, which raises the Click event without mouse input. This
      // also works for check boxes and other controls that have no PerformClick.
      typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Target, new object[] { EventArgs.Empty });
    }

    /// <summary> Enter in the text box. </summary>
    private static void Submit(Control TextBox)
    {
      // Calls RALVONOTextBox's non-public SendTextSubmitted, as Enter does. The control passed
      // must be a RALVONOTextBox, or Invoke throws.
      typeof(RALVONOTextBox).GetMethod("SendTextSubmitted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(TextBox, null);
    }

    /// <summary> Chooses the main window's menu item (the Service menu's with /service, /debug). </summary>
    private void Choose(string MenuItem)
    {
      // MenuItem names a field of MainFrame holding a MenuCommand. The click runs on the program's
      // thread through m_App.Run.
      m_App.Run(delegate() { ((VelmeTro.SubControls.MenuCommand)Field(MainFrame.Instance, MenuItem)).PerformClick(); });
    }

    /// <summary>
    /// Answers the next dialog of type T the program shows: Fill, then OK, as the user does.
    /// </summary>
    private void AnswerDialog<T>(Action<T> Fill) where T : Form
    {
      // Must be called before the action that shows the dialog, because a modal dialog holds the
      // caller until it closes. The timer is made inside Run, so it ticks with the program's
      // messages while the dialog is up.
      m_App.Run(delegate()
      {
        Timer timer = new Timer();
        // Polls every 100 ms among the open forms for a visible one of type T.
        timer.Interval = 100;
        timer.Tick += delegate(object sender, EventArgs e)
        {
          foreach (Form open in Application.OpenForms)
          {
            if (open is T && open.Visible)
            {
              // The timer is disposed before Fill, so only the first matching dialog is answered
              // and a second tick cannot answer it again.
              timer.Dispose();
              Fill((T)open);
              // Setting DialogResult on a form shown modally closes it and hands OK back to the
              // code that showed it.
              open.DialogResult = DialogResult.OK;
              return;
            }
          }
        };
        timer.Start();
      });
    }

    /// <summary> Runs the main window's private method (its start or its closing calls it). </summary>
    private void CallMainFrame(string Method)
    {
      // Finds a non-public instance method of MainFrame by name and invokes it with no arguments,
      // so only parameterless methods can be called this way.
      m_App.Run(delegate() { typeof(MainFrame).GetMethod(Method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(MainFrame.Instance, null); });
    }

    /// <summary> Lets the program's messages through until the stand-in's node holds Value. </summary>
    private bool ServerHas(string Path, object Value)
    {
      // object.Equals compares type as well as value: a node holding 12u never equals the int 12.
      // Tests therefore pass uint, double or string values cast as the node holds them.
      return m_App.Pump(delegate() { return object.Equals(Tree.GetValue(Path), Value); });
    }

    [Fact]
    public void MicroscopePageSetsTheCameraPortAndItsDefaultInTheServer()
    {
      // The page's first child control is the microscope module. Its label must name the stand the
      // constructor loaded.
      Control page = Open("Microscope-Embedded");
      Assert.IsType<ConfigTabPageMicroscope>(page);
      ConfigModuleMicroscope module = (ConfigModuleMicroscope)page.Controls[0];
      Assert.Equal("DMI6000", m_App.Run(delegate() { return ((Control)Field(module, "m_LabelMic")).Text; }));

      // Choosing index 1 in the camera port box must reach the server's CameraPortExitIndex as the
      // int 1.
      m_App.Run(delegate() { SetProperty(Field(module, "m_ComboCameraPort"), "SelectedIndex", 1); });
      Assert.True(ServerHas("Microscope/CameraPortExitIndex", 1));
      m_App.Run(delegate() { ((Button)Field(module, "m_ButtonDefaultCameraPort")).PerformClick(); });
      // The default button copies the chosen index into CameraPortExitToUse. The label counts from
      // one, so index 1 reads "Port Configuration # 2".
      Assert.True(ServerHas("Microscope/CameraPortExitToUse", 1));
      Assert.Equal("Default Camera Port: Port Configuration # 2", m_App.Run(delegate() { return ((Control)Field(module, "m_LabelDefaultCameraPort")).Text; }));
    }

    [Fact]
    public void FilterPageShowsItsFilterRowsClearOfTheScrollBarsAndRenamesAFilterInTheServer()
    {
      const string Wheel = "Camera/CameraChannelList/ASIFilterWheel/";
      // The filter wheel is made available before the page is opened, so the page builds its
      // filter rows.
      Tree.SetValue(Wheel + "CanDoASIFilterWheel", true);
      try
      {
        Control filter = (Control)Field(Open("Filter-Embedded").Controls[0], "m_ModuleFilter");
        ModuleGridControl grid = (ModuleGridControl)Field(filter, "m_Grid");
        m_App.Run(delegate()
        {
          Control across = (Control)Field(grid, "m_HScroll");
          // Either the horizontal scroll bar is hidden or it sits at or below the last row, so it
          // covers no filter row.
          Assert.True(!across.Visible || across.Top >= grid.AllCellsHeight);
          Assert.False(((Control)Field(grid, "m_VScroll")).Visible);
        });

        Control name = (Control)Field(filter, "m_TB_FilterName");
        // Typing a name and submitting it must rename the first filter position in the server.
        m_App.Run(delegate() { name.Text = "Config Test Filter"; Submit(name); });
        Assert.True(ServerHas(Wheel + "ASIFilterPosList/ASIFilterPos/Name", "Config Test Filter"));
      }
      finally
      {
        // Both nodes are put back in one call: the wheel off and the name empty.
        Tree.SetValues(new string[] { Wheel + "CanDoASIFilterWheel", Wheel + "ASIFilterPosList/ASIFilterPos/Name" }, new object[] { false, "" });
      }
    }

    /// <summary>
    /// The grid of the filter page, with a row for each filter and three columns: a double click
    /// on the header of its fourth row leaves the rows as they are.
    /// </summary>
    [Fact]
    public void FilterGridTakesADoubleClickOnTheHeaderOfItsFourthRow()
    {
      m_App.Run(delegate()
      {
        // A grid is built on its own, outside any page, and disposed in finally.
        ModuleGridControl grid = new ModuleGridControl();
        try
        {
          // Four rows and three columns. ElementList[3] is the header of the fourth row, the row
          // at index 3.
          grid.CreateCells(4, 3, "");
          Control header = (Control)((LMSHeaderControl)Field(grid, "YHeader")).ElementList[3];
          typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(header, new object[] { EventArgs.Empty });
          string text = "";
          // After the double click the fourth row's first cell must still read "(3;0)", showing
          // the rows were left where they were.
          Assert.True(grid.GetTextAt(3, 0, ref text));
          Assert.Equal("(3;0)", text);
        }
        finally
        {
          ((Control)grid).Dispose();
        }
      });
    }

    [Fact]
    public void ObjectivesPageShowsTheObjectiveValuesBesideTheirCaptions()
    {
      Control module = Open("Objective-Embedded").Controls[0];
      m_App.Run(delegate()
      {
        // The value column starts after the widest caption the page measures, the description's.
        Control caption = (Control)Field(module, "m_LabelObjectiveDescription");
        Control value = (Control)Field(module, "m_LabelMagnificationValue");
        Assert.True(value.Left > caption.Left + caption.PreferredSize.Width);
        // The label must show the server's magnification formatted as double.ToString formats it
        // in the current culture.
        Assert.Equal(((double)Tree.GetValue("Microscope/ObjectiveList/ObjectiveInfo/Magnification")).ToString(), value.Text);
      });
    }

    [Fact]
    public void StagePageShowsTheTileScanAxesCorrectionWithinThePage()
    {
      Control module = Open("Stage-Embedded").Controls[0];
      m_App.Run(delegate()
      {
        Control page = (Control)Field(module, "m_TabPageBlank");
        Assert.True(((Control)Field(module, "m_TBAxesX")).Visible);
        // The tile scan axes panel must end within the blank tab page's client area, so none of it
        // is cut off.
        Assert.True(((Control)Field(module, "m_PanelTileScanAxes")).Bottom <= page.ClientSize.Height);
      });
    }

    [Fact]
    public void CameraPageTakesAGammaRangeThatStartsBelowZero()
    {
      Control module = Open("Camera-Embedded").Controls[0];
      object gamma = Field(module, "m_MultipleTrackBarGamma");
      try
      {
        // A minimum below zero is the case under test. The range -0.5..2 is written in one call.
        Tree.SetValues(new string[] { "Camera/GammaMin", "Camera/GammaMax" }, new object[] { -0.5f, 2f });
        // The range is scaled to whole steps on the program's thread: -0.5..2 becomes -5..20.
        // A page that never comes back from it leaves the program hanging.
        Task<bool> shown = Task.Run(delegate() { return m_App.Pump(delegate() { return (int)gamma.GetType().GetProperty("InnerMin").GetValue(gamma, null) == -5; }); });
        Assert.True(shown.Wait(60000) && shown.Result);
      }
      finally
      {
        // Both bounds are set back to 1.
        Tree.SetValues(new string[] { "Camera/GammaMin", "Camera/GammaMax" }, new object[] { 1f, 1f });
      }
    }

    [Fact]
    public void CARSPageDiscardsTheTypedCompoundOfAnEmptyList()
    {
      // The user's wavenumber file is kept and written back afterwards, since the tests delete and
      // rewrite it.
      string file = AppEnvironment.GetUserDataPath() + @"\CARS Wavenumbers.csv";
      string saved = File.Exists(file) ? File.ReadAllText(file) : null;
      ConfigModuleCARS module = null;
      try
      {
        m_App.Run(delegate()
        {
          // Deleted so the new module starts from an empty list.
          File.Delete(file);
          module = new ConfigModuleCARS();
          // New, then a typed compound, then Discard: the compound box must end empty, not keep
          // "Lipid".
          Click((Control)Field(module, "_btnNew"));
          ((Control)Field(module, "_txtCompound")).Text = "Lipid";
          Click((Control)Field(module, "_btnDiscard"));
        });
        Assert.Equal("", m_App.Run(delegate() { return ((Control)Field(module, "_txtCompound")).Text; }));
      }
      finally
      {
        m_App.Run(delegate()
        {
          // The module is built by the test and not shown on a page, so the test disposes it.
          if (module != null)
            module.Dispose();
          if (saved != null)
            File.WriteAllText(file, saved);
        });
      }
    }

    [Fact]
    public void CARSPageKeepsACompoundNameWithACommaAndDeletesNoneForANewEntry()
    {
      string file = AppEnvironment.GetUserDataPath() + @"\CARS Wavenumbers.csv";
      string saved = File.Exists(file) ? File.ReadAllText(file) : null;
      ConfigModuleCARS module = null;
      try
      {
        m_App.Run(delegate()
        {
          File.Delete(file);
          module = new ConfigModuleCARS();
          // A full new entry is saved with a compound holding a comma. A second module then reads
          // the same file, so the name must survive the file's commas.
          Click((Control)Field(module, "_btnNew"));
          ((Control)Field(module, "_txtWavenumber")).Text = "2850";
          ((Control)Field(module, "_txtVibrationalMode")).Text = "CH2 stretch";
          ((Control)Field(module, "_txtCompound")).Text = "Lipid, saturated";
          Click((Control)Field(module, "_btnSave"));
          module.Dispose();
          // A fresh module reads only the file, so its compound box shows what the save wrote.
          module = new ConfigModuleCARS();
        });
        Assert.Equal("Lipid, saturated", m_App.Run(delegate() { return ((Control)Field(module, "_txtCompound")).Text; }));
        m_App.Run(delegate()
        {
          // The user starts a new entry, then drops it with Delete.
          Click((Control)Field(module, "_btnNew"));
          ((Control)Field(module, "_txtCompound")).Text = "Lipid";
          // Delete on a new, unsaved entry must remove nothing; the saved "Lipid, saturated" must
          // still be in the file.
          Click((Control)Field(module, "_btnDelete"));
        });
        Assert.Contains("Lipid, saturated", File.ReadAllText(file));
      }
      finally
      {
        m_App.Run(delegate()
        {
          if (module != null)
            module.Dispose();
          if (saved != null)
            File.WriteAllText(file, saved);
          else
            File.Delete(file);
        });
      }
    }

    [Fact]
    public void ElectrophysiologyPageKeepsATypedSampleRateWithinTheCurrentMaximum()
    {
      const string DAQ = "DAQConfiguration/";
      // The five DAQ nodes the page reads. Their old values are taken first and written back in
      // finally.
      string[] paths = { DAQ + "CanDoDAQ", DAQ + "SampleRateMin", DAQ + "SampleRateMax", DAQ + "CurrentMaxSampleRate", DAQ + "CurrentSampleRate" };
      object[] before = Array.ConvertAll(paths, delegate(string Path) { return Tree.GetValue(Path); });
      ConfigModuleElektrophysiology module = null;
      try
      {
        // Worked case: the hardware can do 1000 to 101000 Hz but at present only up to 51000 Hz.
        // The current rate is 10000 Hz.
        Tree.SetValues(paths, new object[] { true, 1000.0, 101000.0, 51000.0, 10000.0 });
        // The module is built only once the program's copy holds 51000, so it reads the current
        // maximum and not an older value.
        Assert.True(m_App.Pump(delegate() { return ServerStateNode_Root.Instance.DAQConfiguration.CurrentMaxSampleRate.Value == 51000.0; }));
        m_App.Run(delegate()
        {
          module = new ConfigModuleElektrophysiology();
          Control rate = (Control)Field(Field(module, "m_PanelAquisitionBox"), "m_TextBoxSampleRate");
          // 80 kHz lies below what the hardware can do, above what it can do now.
          rate.Text = "80";
          Submit(rate);
        });
        Assert.True(ServerHas(DAQ + "CurrentSampleRate", 51000.0));
      }
      finally
      {
        m_App.Run(delegate()
        {
          if (module != null)
            module.Dispose();
        });
        // Runs after the module is disposed, so no page reacts to the old values being written
        // back.
        Tree.SetValues(paths, before);
      }
    }

    [Fact]
    public void CameraPageOffersTheCameraBitDepthsAndSetsTheChosenOneInTheServer()
    {
      Control module = Open("Camera-Embedded").Controls[0];
      object resolution = Field(module, "m_ComboBoxResolution");
      // The camera's bit depths are offered, its current one chosen.
      Assert.Equal("8 Bit", m_App.Run(delegate() { return resolution.GetType().GetProperty("SelectedItem").GetValue(resolution, null); }));
      try
      {
        // Index 1 must set the resolution 12, as a uint, matching the node's type.
        m_App.Run(delegate() { SetProperty(resolution, "SelectedIndex", 1); });
        Assert.True(ServerHas("Camera/CameraFormat/Resolution", (uint)12));
      }
      finally
      {
        // The camera is set back to 8 bit.
        Tree.SetValue("Camera/CameraFormat/Resolution", (uint)8);
      }
    }

    [Fact]
    public void LaserPageSwitchesTheLaserInTheServerAndShowsItsAnswer()
    {
      Control page = Open("Laser-Embedded");
      // Searches the available lasers for a check box reading "Argon". It gives back null if there
      // is none, which the next line reports.
      CheckBox laser = m_App.Run(delegate()
      {
        foreach (Control control in ((Control)Field(page.Controls[0], "m_ModuleAvailableLasers")).Controls)
          if (control is CheckBox && control.Text == "Argon")
            return (CheckBox)control;
        return null;
      });
      Assert.NotNull(laser);

      // The click must switch the laser on in the server.
      m_App.Run(delegate() { Click(laser); });
      Assert.True(ServerHas("Confocal/LaserList/Laser/PowerState", true));
      // The laser goes off on the server's side: the page follows.
      Tree.SetValue("Confocal/LaserList/Laser/PowerState", false);
      Assert.True(m_App.Pump(delegate() { return !laser.Checked; }));
    }

    [Fact]
    public void ObjectivesFloatFromTheBeamPathAndDockBackToTheirPage()
    {
      Control page = Open("Objective-Embedded");
      Control module = page.Controls[0];
      m_App.Run(delegate()
      {
        // Choosing the floating ConfigID moves the same module, not a new one, off its page into a
        // floating panel.
        GUISubjectNode.Instance.ConfigID.Set("Objective-Floating");
        SubjectManager.Update();
      });
      Assert.True(m_App.Pump(delegate() { return module.Parent is VelmeTro.SubControls.FloatingPanelForm && module.Parent.Visible; }));
      // While the module floats, every frame is disabled.
      Assert.True(m_App.Run(delegate() { return (bool)GUISubjectNode.Instance.DisableAllFrames.Get(); }));

      Control close = (Control)Field(module, "CloseBtnBox");
      Assert.True(m_App.Run(delegate() { return close.Visible; }));
      // The close box of the floating panel must bring the module back to its page undisposed. The
      // ID returns to Embedded and the frames and main window come back.
      m_App.Run(delegate() { Click(close); });
      Assert.True(m_App.Pump(delegate() { return module.Parent == page && !module.IsDisposed; }));
      Assert.Equal("Objective-Embedded", m_App.Run(delegate() { return (string)GUISubjectNode.Instance.ConfigID.Get(); }));
      Assert.False(m_App.Run(delegate() { return (bool)GUISubjectNode.Instance.DisableAllFrames.Get(); }));
      Assert.True(m_App.Pump(delegate() { return MainFrame.Instance.Visible; }));
    }

    [Fact]
    public void DyeAddedInTheFluorochromeEditorIsInTheDyeDatabaseAfterARestart()
    {
      // The Dyes icon opens the spectral database page; the dye database program that shows in
      // it is not running here, so dyes are edited in the fluorochrome editor.
      Assert.IsType<ZalteTro.Configuration.ConfigTabPageSpectralDatabase>(Open("Dyes-Embedded"));
      // The user's fluorochrome file is kept and written back, since the test saves into it.
      string file = AppEnvironment.GetUserSettingsPath() + @"\Fluorochromes.xml";
      string saved = File.Exists(file) ? File.ReadAllText(file) : null;
      // Every question the program asks during the test is answered Yes. The finally block sets
      // the answer back to OK.
      m_App.Answer = delegate(string Text) { return DialogResult.Yes; };
      try
      {
        m_App.Run(delegate()
        {
          // The editor is shown so its controls work as on screen; Accept takes the dye and
          // saveDyes writes the file.
          LASLife.Forms.FormFluorochromeProperties editor = new LASLife.Forms.FormFluorochromeProperties();
          editor.Show();
          ((Control)Field(editor, "inName")).Text = "Config Test Dye";
          ((Control)Field(editor, "inFullName")).Text = "Config test dye";
          ((Control)Field(editor, "inEmission")).Text = "521";
          ((Control)Field(editor, "inExcitation")).Text = "493";
          ((Button)Field(editor, "inAccept")).PerformClick();
          ((Button)Field(editor, "saveDyes")).PerformClick();
          editor.Close();
        });
        Assert.Contains("Config Test Dye", File.ReadAllText(file));

        // A restart builds the repository from its defaults and the file.
        Dye dye = m_App.Run(delegate()
        {
          // Reset and then a load from the file act as a restart. The dye must be absent after
          // Reset and present after the load, so it came from the file.
          DyeRepository.Instance.Reset();
          Assert.False(DyeRepository.Instance.Exists("Config Test Dye"));
          Assert.True(DyeRepository.Instance.loadDyesFromFile(file));
          return DyeRepository.Instance.GetDye("Config Test Dye");
        });
        // The values typed in the editor, 521 and 493, must come back as numbers.
        Assert.Equal(521, dye.Emission);
        Assert.Equal(493, dye.Excitation);
      }
      finally
      {
        m_App.Answer = delegate(string Text) { return DialogResult.OK; };
        m_App.Run(delegate()
        {
          if (saved != null)
            File.WriteAllText(file, saved);
          else
            File.Delete(file);
          // Reset again, so later tests see only the repository's own dyes.
          DyeRepository.Instance.Reset();
        });
      }
    }

    [Fact]
    public void UserPageTellsOfAChosenUserFolderWithItsMessage()
    {
      Control module = Open("User-Embedded").Controls[0];
      // The path diversion file the user page writes; kept and written back, or deleted if it was
      // not there.
      string file = AppEnvironment.GetUserPathDiversionFileName();
      string saved = File.Exists(file) ? File.ReadAllText(file) : null;
      try
      {
        m_App.Messages.Clear();
        m_App.Run(delegate() { ((RadioButton)Field(module, "m_RadioDiversionWinNT")).Checked = true; });
        // Choosing the folder option must show one message, and that message must hold words.
        Assert.Single(m_App.Messages);
        Assert.Matches("[A-Za-z]", m_App.Messages[0]);
      }
      finally
      {
        m_App.Run(delegate()
        {
          ((RadioButton)Field(module, "m_RadioDiversionNone")).Checked = true;
          if (saved != null)
            File.WriteAllText(file, saved);
          else
            File.Delete(file);
        });
      }
    }

    [Fact]
    public void UserPageExportOptionIsKeptInTheUserDataFile()
    {
      Control module = Open("User-Embedded").Controls[0];
      CheckBox english = (CheckBox)Field(module, "m_CheckBoxExcelExportEncodeEN");
      bool before = m_App.Run(delegate() { return english.Checked; });
      try
      {
        m_App.Run(delegate()
        {
          // The click flips the English export option; Save writes it to the user data file.
          Click(english);
          // The program saves the user data when it ends and reads them when it starts.
          PersistentDataManager.Save();
          // The option is set back in memory to its old value before loading. Only a value read
          // from the file can then make the later check see the flipped one.
          Quantification.ParameterSafe_QuantificationExport.Instance.CVSExportInENEncoding = before;
          object manager = typeof(PersistentDataManager).GetField("m_Instance", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
          // The manager's private LoadData runs on its static instance, as at start.
          typeof(PersistentDataManager).GetMethod("LoadData", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(manager, null);
        });
        Assert.Contains("CVSExportInENEncoding", File.ReadAllText(AppEnvironment.GetUserDataPath() + @"\UserData.lcf"));
        // After the load the option must hold the flipped value, !before.
        Assert.Equal(!before, m_App.Run(delegate() { return Quantification.ParameterSafe_QuantificationExport.Instance.CVSExportInENEncoding; }));
      }
      finally
      {
        m_App.Run(delegate()
        {
          Quantification.ParameterSafe_QuantificationExport.Instance.CVSExportInENEncoding = before;
          PersistentDataManager.Save();
        });
      }
    }

    [Fact]
    public void DataContainerPageSetsTheTempFolderAndTheDataExporterStopsAtItsLicence()
    {
      Control module = Open("DataContainer-Embedded").Controls[0];
      Control path = (Control)Field(module, "m_TextBoxPath");
      string before = m_App.Run(delegate() { return DataManager.Instance.DataContainer.GetTempDirPath(); });
      // A folder under the system temp path, made before the test so the page accepts it.
      string folder = Path.Combine(Path.GetTempPath(), "LASLife.Tests.Temp");
      Directory.CreateDirectory(folder);
      try
      {
        // Submitting the path must set the data container's temp folder and leave the box showing
        // it.
        m_App.Run(delegate() { path.Text = folder; Submit(path); });
        Assert.Equal(folder, m_App.Run(delegate() { return DataManager.Instance.DataContainer.GetTempDirPath(); }));
        Assert.Equal(folder, m_App.Run(delegate() { return path.Text; }));

        Control exporter = (Control)Field(module, "m_ModuleAutoExporter");
        // Without its licence the exporter box is disabled and its text ends with the licence
        // note.
        Assert.False(m_App.Run(delegate() { return exporter.Enabled; }));
        Assert.EndsWith("(No Data Exporter License)", m_App.Run(delegate() { return exporter.Text; }));
      }
      finally
      {
        // The temp folder is set back; the made folder is left in place.
        m_App.Run(delegate() { DataManager.Instance.DataContainer.SetTempDirPath(before); });
      }
    }

    [Fact]
    public void ServiceAndDebugMenuItemsDoWhatTheirHandlersSay()
    {
      // Each item is chosen twice: the first choice flips its state, the second flips it back.
      // Both states are checked against the values taken here.
      bool oneMonitor = m_App.Run(delegate() { return GUISubjectNode.Instance.IsOneMonitorSolution.Get(); });
      bool updating = DebugSwitches.bUpdating;

      Choose("menuHWServerVisible");
      // The server window is shown with 1 and hidden with 0.
      Assert.Equal(1, ((ITCS)ServerInterface.Instance().TcsLib).Visible);
      Choose("menuHWServerVisible");
      Assert.Equal(0, ((ITCS)ServerInterface.Instance().TcsLib).Visible);

      Choose("menuMonitor");
      Assert.Equal(!oneMonitor, m_App.Run(delegate() { return GUISubjectNode.Instance.IsOneMonitorSolution.Get(); }));
      Choose("menuMonitor");
      Assert.Equal(oneMonitor, m_App.Run(delegate() { return GUISubjectNode.Instance.IsOneMonitorSolution.Get(); }));

      Choose("menuTraceUpdating");
      Assert.Equal(!updating, DebugSwitches.bUpdating);
      Choose("menuTraceUpdating");
      Assert.Equal(updating, DebugSwitches.bUpdating);

      Choose("menuLightPathOptions_ShowTIRF");
      Assert.True(m_App.Run(delegate() { return GUISubjectNode.Instance.DebugFlagShowTIRF.Get(); }));
      Choose("menuLightPathOptions_ShowTIRF");
      Assert.False(m_App.Run(delegate() { return GUISubjectNode.Instance.DebugFlagShowTIRF.Get(); }));

      // The crash test fails on purpose; the program's exception handler reports it.
      Assert.Throws<DivideByZeroException>(delegate() { Choose("menuCrashTest"); });
    }

    [Fact]
    public void EveryConfigurationIconOpensThePageTheGUIDefinitionNames()
    {
      // AvailableConfigIcons maps each ConfigID to its GUI definition.
      Hashtable icons = m_App.Run(delegate() { return (Hashtable)GUISubjectNode.Instance.AvailableConfigIcons.Get(); });
      foreach (DictionaryEntry icon in icons)
      {
        LASLife.GUI.GUIDefinitionStructure.GUI_HardwareConfiguration data = (LASLife.GUI.GUIDefinitionStructure.GUI_HardwareConfiguration)icon.Value;
        // Floating icons are skipped: they float a module instead of showing a page.
        if (data.IsFloating)
          continue;
        Control page = Open((string)icon.Key);
        // The page built for each icon must be of the type the definition's ModuleID names.
        Assert.Equal(data.ModuleID, page.GetType().Name);
      }
    }

    [Fact]
    public void SettingsPageRefusesAPanningThatIsNoNumberWithItsMessage()
    {
      Control panning = (Control)Field(Open("Settings-Embedded").Controls[0], "m_TextBoxPanning");
      m_App.Messages.Clear();
      // An empty panning is no number: the page must show its resource message and leave the
      // server's value at 30.
      m_App.Run(delegate() { panning.Text = ""; Submit(panning); });
      Assert.Contains(ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleSettings_MessageBox2"), m_App.Messages);
      Assert.Equal(30, Tree.GetValue("Confocal/ScanningParameter/PanePercentage"));
    }

    [Fact]
    public void STEDPageRefusesAPixelSizeOutOfItsRangeOrNoNumberWithItsMessages()
    {
      // The free version's page holds no module, so the page's module is made as its page makes it.
      Control module = m_App.Run(delegate() { return new ConfigModuleSTED(); });
      try
      {
        Control size = (Control)Field(module, "m_TBPixelSize");
        m_App.Messages.Clear();
        // 500 lies outside the range 10 to 100, and "no number" is not a number. Each must give
        // one message, in this order.
        m_App.Run(delegate() { size.Text = "500"; Submit(size); });
        m_App.Run(delegate() { size.Text = "no number"; Submit(size); });
        Assert.Equal(2, m_App.Messages.Count);
        // The range message names its bounds in words around them; the other says what is wrong.
        Assert.Matches("[A-Za-z].*10.*[A-Za-z].*100", m_App.Messages[0]);
        Assert.Matches("[A-Za-z]", m_App.Messages[1]);
      }
      finally
      {
        m_App.Run(delegate() { module.Dispose(); });
      }
    }

    [Fact]
    public void DataContainerPageRefusesAMissingFolderWithItsMessage()
    {
      Control path = (Control)Field(Open("DataContainer-Embedded").Controls[0], "m_TextBoxPath");
      string before = m_App.Run(delegate() { return DataManager.Instance.DataContainer.GetTempDirPath(); });
      m_App.Messages.Clear();
      // A folder that does not exist must give the resource message. Both the temp folder and the
      // box keep the old path.
      m_App.Run(delegate() { path.Text = "/no/such/folder"; Submit(path); });
      Assert.Contains(ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleDataContainer_MessageBox1"), m_App.Messages);
      Assert.Equal(before, m_App.Run(delegate() { return DataManager.Instance.DataContainer.GetTempDirPath(); }));
      Assert.Equal(before, m_App.Run(delegate() { return path.Text; }));
    }
  
    [Fact]
    public void InstrumentSettingSavedToAFileLoadsTheSameNodesBack()
    {
      // The zoom and pinhole nodes the setting file must save and bring back.
      const string Zoom = "Confocal/ScanningParameter/Zoom", Pinhole = "Confocal/HWParameter/Pinhole";
      string file = AppEnvironment.GetUserSettingsPath() + @"\A10 Test.ips";
      ModuleIPSFileHandling module = m_App.Run(delegate()
      {
        // The full start lists the settings files; Lite shows none.
        LicenseHelper.IsFreeVersion = false;
        return new ModuleIPSFileHandling();
      });
      try
      {
        Tree.SetValues(new string[] { Zoom, Pinhole }, new object[] { 3.5, 0.0002 });
        // Readied before the click, so the name dialog that Save opens gets "A10 Test" and OK.
        AnswerDialog<LASLife.Forms.FormSaveIPS>(delegate(LASLife.Forms.FormSaveIPS dialog) { dialog.FluoName = "A10 Test"; });
        m_App.Run(delegate() { Click((Control)Field(module, "m_ButtonSave")); });
        Assert.True(File.Exists(file));

        // Both values are changed, so only loading the file can bring 3.5 and 0.0002 back.
        Tree.SetValues(new string[] { Zoom, Pinhole }, new object[] { 1.0, 0.0001115 });
        m_App.Run(delegate()
        {
          LMSTreeComboBox settings = (LMSTreeComboBox)Field(module, "m_TreeComboBox");
          TreeNode user = (TreeNode)Field(module, "m_TreeNodeUserSettings");
          // The user folder is chosen without its event. Choosing the node tagged "A10 Test" then
          // loads that file, once.
          settings.SelectedNodeWithoutEvent = user;
          foreach (TreeNode node in user.Nodes)
            if ((string)node.Tag == "A10 Test")
              settings.SelectedNode = node;
        });
        Assert.True(ServerHas(Zoom, 3.5));
        Assert.Equal(0.0002, Tree.GetValue(Pinhole));
        Assert.True(m_App.Pump(delegate() { return ServerStateNode_Root.Instance.Confocal.ScanningParameter.Zoom.Value == 3.5; }));
        // The image size follows the zoom: 775e-6 m at zoom 3.5 gives 775e-6 / 3.5, about 221.4e-6
        // m.
        Assert.True(m_App.Pump(delegate() { return ServerStateNode_Root.Instance.Acquire.ImageSizeInfo.ImageSizeX.Value == 775e-6 / 3.5; }));
      }
      finally
      {
        m_App.Run(delegate()
        {
          LicenseHelper.IsFreeVersion = true;
          module.Dispose();
          File.Delete(file);
        });
        // The image size node is set back too, to 775e-6, since loading the zoom changed it.
        Tree.SetValues(new string[] { Zoom, Pinhole, "Acquire/AcquireImageSizeInfo/ImageSizeX" }, new object[] { 1.0, 0.0001115, 775e-6 });
      }
    }

    [Fact]
    public void PanelBoxAssignmentIsKeptInUserConfig()
    {
      // The first panel of the panel box list; each path below is under it.
      const string Panel = "Confocal/PanelBoxList/PanelboxPanel/";
      Control module = Open("PanelBox-Embedded").Controls[0];
      string file = AppEnvironment.GetUserDataPath() + @"\User.config";
      string saved = File.Exists(file) ? File.ReadAllText(file) : null;
      try
      {
        m_App.Run(delegate()
        {
          LMSListBox functions = (LMSListBox)Field(module, "m_ValueListBox");
          // Choosing Gain in the function list must set the panel's key PB_GAIN and type Gain in
          // the server.
          functions.SelectedIndex = functions.Items.IndexOf("Gain");
        });
        Assert.True(ServerHas(Panel + "KeyName", "PB_GAIN"));
        Assert.True(ServerHas(Panel + "TypeName", "Gain"));

        // The program writes User.config when it ends and reads it when it starts.
        CallMainFrame("SaveUserConfig");
        // The program's user config save must write the first panel as Panel0="PB_GAIN".
        Assert.Contains("Panel0=\"PB_GAIN\"", File.ReadAllText(file));
        Tree.SetValues(new string[] { Panel + "KeyName", Panel + "TypeName" }, new object[] { "PB_ZOOM", "Zoom" });
        // The program sets the panel's key only where its own copy differs from the file's.
        Assert.True(m_App.Pump(delegate() { return ((ServerStateNode_Panel)ServerStateNode_Root.Instance.Confocal.PanelBox[0]).KeyName.Value == "PB_ZOOM"; }));
        // Loading the user config must bring PB_GAIN and Gain back into the server.
        CallMainFrame("LoadUserConfig");
        Assert.True(ServerHas(Panel + "KeyName", "PB_GAIN"));
        Assert.True(ServerHas(Panel + "TypeName", "Gain"));
      }
      finally
      {
        // The panel is set back to Zoom and the user config restored or removed.
        Tree.SetValues(new string[] { Panel + "KeyName", Panel + "TypeName" }, new object[] { "PB_ZOOM", "Zoom" });
        if (saved != null)
          File.WriteAllText(file, saved);
        else
          File.Delete(file);
      }
    }

    [Fact]
    public void PanelBoxTemplateSavedAndChosenAgainSetsThePanels()
    {
      const string Panel = "Confocal/PanelBoxList/PanelboxPanel/";
      Control templates = (Control)Field(Open("PanelBox-Embedded").Controls[0], "m_ModulePanelboxTemplate");
      // The template file goes to the folder the server names as the user template path.
      string file = (string)Tree.GetValue("Confocal/PanelBoxList/ActualUserTemplatePath") + @"\A10 Template.ptt";
      try
      {
        Tree.SetValues(new string[] { Panel + "KeyName", Panel + "TypeName" }, new object[] { "PB_PINHOLE", "Pinhole" });
        // Readied before the click, so the save dialog gets the name "A10 Template".
        AnswerDialog<LASLife.Forms.FormSavePanelbox>(delegate(LASLife.Forms.FormSavePanelbox dialog) { dialog.PanelName = "A10 Template"; });
        m_App.Run(delegate() { Click((Control)Field(templates, "m_ButtonSave")); });
        Assert.True(File.Exists(file));

        // The panel is moved away to Zoom, so choosing the template must bring Pinhole back.
        Tree.SetValues(new string[] { Panel + "KeyName", Panel + "TypeName" }, new object[] { "PB_ZOOM", "Zoom" });
        m_App.Run(delegate()
        {
          LMSComboBox combo = (LMSComboBox)Field(templates, "m_ComboSettings");
          combo.SelectedIndex = combo.Items.IndexOf("A10 Template");
        });
        Assert.True(ServerHas(Panel + "KeyName", "PB_PINHOLE"));
        Assert.Equal("Pinhole", Tree.GetValue(Panel + "TypeName"));
        // Choosing the template also sets the server's current template name.
        Assert.Equal("A10 Template", Tree.GetValue("Confocal/PanelBoxList/PanelBoxTemplate"));
      }
      finally
      {
        Tree.SetValues(new string[] { Panel + "KeyName", Panel + "TypeName" }, new object[] { "PB_ZOOM", "Zoom" });
        File.Delete(file);
      }
    }

    [Fact]
    public void SettingsWithoutANameAreRefusedWithTheirMessages()
    {
      // Built with the licence flag as it stands, so this Save runs without changing that flag.
      ModuleIPSFileHandling module = m_App.Run(delegate() { return new ModuleIPSFileHandling(); });
      Control templates = (Control)Field(Open("PanelBox-Embedded").Controls[0], "m_ModulePanelboxTemplate");
      m_App.Messages.Clear();
      try
      {
        // An empty name in each save dialog must give its refusal message, and no file named only
        // by its extension may appear.
        AnswerDialog<LASLife.Forms.FormSaveIPS>(delegate(LASLife.Forms.FormSaveIPS dialog) { dialog.FluoName = ""; });
        m_App.Run(delegate() { Click((Control)Field(module, "m_ButtonSave")); });
        Assert.Contains("You cannot save an unnamed file", m_App.Messages);

        AnswerDialog<LASLife.Forms.FormSavePanelbox>(delegate(LASLife.Forms.FormSavePanelbox dialog) { dialog.PanelName = ""; });
        m_App.Run(delegate() { Click((Control)Field(templates, "m_ButtonSave")); });
        Assert.Contains(ResLibrary.ResObj.Instance.GetString("ID_ModuleLoadSaveDeleteSettings_SaveUnnamedFile"), m_App.Messages);
        Assert.False(File.Exists(AppEnvironment.GetUserSettingsPath() + @"\.ips"));
        Assert.False(File.Exists((string)Tree.GetValue("Confocal/PanelBoxList/ActualUserTemplatePath") + @"\.ptt"));
      }
      finally
      {
        m_App.Run(delegate() { module.Dispose(); });
      }
    }

    [Fact]
    public void InstrumentSettingChosenInTheDropDownListClosesTheList()
    {
      ModuleIPSFileHandling module = null;
      Form host = null;
      // Control's protected OnMouseDown, used to press the mouse on controls without real input.
      MethodInfo mouseDown = typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance);
      try
      {
        Form list = m_App.Run(delegate()
        {
          // The full start lists the settings, so the list has an entry to choose; finally sets
          // the flag back.
          LicenseHelper.IsFreeVersion = false;
          module = new ModuleIPSFileHandling();
          // The module is put on a shown form, so its drop-down list can open as a window.
          host = new Form();
          host.Controls.Add(module);
          host.Show();
          // A click on the settings box drops its list down.
          Control settings = (Control)Field(module, "m_TreeComboBox");
          // Left button, one click, at 5,5 in the box; m_ComboPopUp then holds the opened list
          // form.
          mouseDown.Invoke(settings, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
          return (Form)Field(settings, "m_ComboPopUp");
        });
        Assert.True(m_App.Run(delegate() { return list.Visible; }));

        // A click on the first entry chooses it, and the list closes once the button is up.
        m_App.Run(delegate()
        {
          TreeView entries = (TreeView)list.Controls[0];
          // The first node is chosen, then the mouse is pressed on the tree. The list must close
          // and be disposed.
          entries.SelectedNode = entries.Nodes[0];
          mouseDown.Invoke(entries, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
        });
        Assert.True(m_App.Pump(delegate() { return list.IsDisposed; }));
      }
      finally
      {
        m_App.Run(delegate()
        {
          LicenseHelper.IsFreeVersion = true;
          host.Dispose();
        });
      }
    }

    /// <summary>
    /// C1 (DIC), the camera's contrast method panel: with a bias range of 10 to 110 its DIC
    /// extension shows the bias 60 at the middle of its slider, and the slider at a quarter sets
    /// the bias 35 in the server.
    /// </summary>
    [Fact]
    public void DICExtensionPanelBiasSliderFollowsTheBiasRange()
    {
      // The DIC nodes the panel reads; their old values are taken and written back in finally.
      string[] nodes = { "Microscope/CanDoDICBias", "Microscope/DIC/BiasRangeMin", "Microscope/DIC/BiasRangeMax", "Microscope/DIC/BiasValue", "Microscope/DICShearingList" };
      object[] before = Array.ConvertAll(nodes, Tree.GetValue);
      ContrastMethodExtensionPanel_DIC dic = null;
      try
      {
        // Worked case: a range of 10 to 110 with the bias at 60, halfway, so the slider must stand
        // at 50.
        Tree.SetValues(nodes, new object[] { true, 10, 110, 60, new string[] { "C1", "D" } });
        // The panel is built only once the program's copy holds the new range and bias.
        Assert.True(m_App.Pump(delegate() { return ServerStateNode_Root.Instance.Microscope.DIC.BiasRangeMin.Value == 10 && ServerStateNode_Root.Instance.Microscope.DIC.BiasValue.Value == 60; }));
        RALVONOTrackBar slider = m_App.Run(delegate()
        {
          dic = new ContrastMethodExtensionPanel_DIC();
          // as the camera's contrast method panel, which shows it, passes its changes on
          dic.ObserverUpdateRequested += delegate(object sender, EventArgs e) { SubjectManager.Update(); };
          // Reads the program's current DIC values into the panel, as it is shown.
          dic.UpdateSettings(null);
          return (RALVONOTrackBar)Field(dic, "m_sliderDICBias");
        });
        Assert.Equal(50, m_App.Run(delegate() { return slider.Value; }));
        // Slider 25 is a quarter of the range: 10 + 0.25 × (110 − 10) = 35, which must reach the
        // server.
        m_App.Run(delegate() { slider.Value = 25; });
        Assert.True(ServerHas("Microscope/DIC/BiasValue", 35));
      }
      finally
      {
        m_App.Run(delegate()
        {
          if (dic != null)
            dic.Dispose();
        });
        Tree.SetValues(nodes, before);
      }
    }

    /// <summary>
    /// C1 (objectives, DIC): with a bias range of 10 to 110 the DIC panel shows the bias 60 at the
    /// middle of its slider, and the slider at a quarter sets the bias 35 in the server.
    /// </summary>
    [Fact]
    public void DICBiasSliderFollowsTheBiasRange()
    {
      // The same nodes as the panel test, with MethodID added; all are written back in finally.
      string[] nodes = { "Microscope/CanDoDICBias", "Microscope/DIC/BiasRangeMin", "Microscope/DIC/BiasRangeMax", "Microscope/DIC/BiasValue", "Microscope/DICShearingList", "Microscope/MethodID" };
      object[] before = Array.ConvertAll(nodes, Tree.GetValue);
      Form dic = null;
      try
      {
        Tree.SetValues(nodes, new object[] { true, 10, 110, 60, new string[] { "C1", "D" }, 103 });
        // The form is built only once the program's copy holds the method and the bias of 60.
        Assert.True(m_App.Pump(delegate() { return ServerStateNode_Root.Instance.Microscope.MethodID.Value == 103 && ServerStateNode_Root.Instance.Microscope.DIC.BiasValue.Value == 60; }));
        RALVONOTrackBar slider = m_App.Run(delegate()
        {
          dic = new LASAF.Forms.FormMicroscopeDIC();
          return (RALVONOTrackBar)Field(dic, "m_sliderDICBias");
        });
        Assert.Equal(50, m_App.Run(delegate() { return slider.Value; }));
        // As in the panel test, slider 25 must set the bias 10 + 25 = 35 for the range 10 to 110.
        m_App.Run(delegate() { slider.Value = 25; });
        Assert.True(ServerHas("Microscope/DIC/BiasValue", 35));
      }
      finally
      {
        m_App.Run(delegate()
        {
          if (dic != null)
            dic.Dispose();
        });
        // Runs after the form is disposed, so nothing on screen reacts to the old values.
        Tree.SetValues(nodes, before);
      }
    }
  }
}
