using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using CommonDataStructures;
using CommonDataStructures.SpectralDataBase;
using GUISubject;
using SoftwarePatterns;
using Xunit;

namespace LASLife.Tests
{
  /// <summary>
  /// What the start switches of MainEx call, and the Help menu's commands and the crash handler
  /// of the running program.
  /// </summary>
  [Collection("Application")]
  public class StartSwitchTests
  {
    private LASLifeApp m_App;

    public StartSwitchTests(LASLifeApp App)
    {
      m_App = App;
    }

    /// <summary>
    /// /sean42: the spectral database is rebuilt from the dyes, as MainEx calls it: a spectrum
    /// file in the vendor library for each dye with a graph (DAPI, FITC), none for the others.
    /// </summary>
    [Fact]
    public void Sean42WritesASpectrumForEachDyeWithAGraph()
    {
      string Folder = Path.Combine(Path.GetTempPath(), "StartSwitchTests.Spectra");
      if (Directory.Exists(Folder))
        Directory.Delete(Folder, true);
      Directory.CreateDirectory(Folder);
      // the full start's vendor library (the Lite start has none)
      SpectralDataBase.Instance.AddDataBase(Folder, "Alrinor");
      try
      {
        m_App.Run(delegate() { DyeToSpectrumConv.Do(); });

        string[] Files = Directory.GetFiles(Folder, "*.lsf");
        Array.Sort(Files);
        Assert.Equal(new[] { "4__6-diamidino-2-phenylindole_MCl.lsf", "fluorescein-5-isothiocyanate.lsf" }, Array.ConvertAll(Files, Path.GetFileName));
        Spectrum Fitc = SpectralDataBase.Instance.Open("Alrinor", "fluorescein-5-isothiocyanate");
        Assert.Equal("FITC", Fitc.Name);
        Assert.True(Fitc.EmissionGraph.Count > 0);
      }
      finally
      {
        object Manager = typeof(SpectralDataBase).GetField("m_DBM", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(SpectralDataBase.Instance);
        Manager.GetType().GetMethod("RemoveDataBase").Invoke(Manager, new object[] { "Alrinor" });
      }
    }

    /// <summary>
    /// Help → Create Error Report: the Subject-Manager analysis is written as XML next to the
    /// program, and without the report program the program says it cannot start it.
    /// </summary>
    [Fact]
    public void CreateErrorReportWritesTheSubjectManagerXml()
    {
      string Dump = AppEnvironment.GetDefaultSubjectAnalyseLogfileName();
      File.Delete(Dump);
      int Shown = m_App.Messages.Count;

      m_App.Run(delegate() { Click("menuCreateErrorReport_Click"); });

      XmlDocument Document = new XmlDocument();
      Document.Load(Dump);
      Assert.Equal("SubjectManager", Document.DocumentElement.Name);
      Assert.NotNull(Document.SelectSingleNode("/SubjectManager/Subject[@Name='GUI']/SubjectEntry[@Name='WorkflowBar']"));
      Assert.Equal(new[] { "Cannot start error report program" }, m_App.Messages.GetRange(Shown, m_App.Messages.Count - Shown));
    }

    /// <summary>
    /// Help lists the help files of the help folder by their paths, one for each language whose
    /// file is there.
    /// </summary>
    [Fact]
    public void HelpListsTheHelpFilesByPath()
    {
      string HelpFile = AppEnvironment.GetHelpDataPath() + @"\" + AppEnvironment.GetUserHelpFileName((int)eHelpLanguage.EnglishHelp);
      Directory.CreateDirectory(AppEnvironment.GetHelpDataPath());
      File.WriteAllText(HelpFile, "");
      try
      {
        string[] Listed = m_App.Run(delegate() { MainFrame.Instance.EnumHelpLanguages(); return GUISubjectNode.Instance.HelpLanguageList.Get(); });
        Assert.Equal(new[] { HelpFile }, Listed);
      }
      finally
      {
        File.Delete(HelpFile);
        m_App.Run(delegate() { MainFrame.Instance.EnumHelpLanguages(); });
      }
    }

    /// <summary>
    /// An exception of a menu handler, as Application hands it to the program's handler: logged,
    /// and shown in the critical error dialog; Ignore lets the program go on.
    /// </summary>
    [Fact]
    public void AnExceptionReachesTheCriticalErrorDialog()
    {
      object Handler = Activator.CreateInstance(LoadProgram().GetType("LASAFApplication.CustomExceptionHandler", true), true);
      int Shown = m_App.Messages.Count;
      DateTime Begun = DateTime.Now.AddSeconds(-1);
      m_App.Answer = delegate(string Text) { return Text.StartsWith("An error occurred") ? DialogResult.Ignore : DialogResult.OK; };
      try
      {
        m_App.Run(delegate()
        {
          try { Click("menuCrashTest_Click"); }
          catch (TargetInvocationException ex)
          {
            Handler.GetType().GetMethod("OnThreadException").Invoke(Handler, new object[] { null, new ThreadExceptionEventArgs(ex.InnerException) });
          }
        });
      }
      finally
      {
        m_App.Answer = delegate(string Text) { return DialogResult.OK; };
      }

      Assert.Equal(new[] { "An error occurred please contact your adminstrator.\n\nAttempted to divide by zero.\n\n" }, m_App.Messages.GetRange(Shown, m_App.Messages.Count - Shown));
      Assert.False(AppEnvironment.ApplicationAborted);
      DebugSystem.Flush();
      // A log grown past its size meanwhile was renamed to ...Old.log and begun again.
      string Logged = "";
      foreach (string Name in new[] { DebugSystem.FileName, Path.ChangeExtension(DebugSystem.FileName, null) + "Old.log" })
        if (File.Exists(Name) && File.GetLastWriteTime(Name) >= Begun)
          using (StreamReader Log = new StreamReader(new FileStream(Name, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            Logged += Log.ReadToEnd();
      Assert.Contains("System.DivideByZeroException", Logged);
    }

    /// <summary> Clicks a menu command of the main window: its handler, with a menu command as sender. </summary>
    private static void Click(string Handler)
    {
      typeof(MainFrame).GetMethod(Handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(MainFrame.Instance, new object[] { new VelmeTro.SubControls.MenuCommand(), EventArgs.Empty });
    }

    /// <summary> The program's start assembly (012), built beside this test project. </summary>
    private static Assembly LoadProgram()
    {
      string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
      return Assembly.LoadFrom(Path.Combine(Root, "012_LASAFApplication/bin/Debug/net48/LASAFApplication.exe"));
    }
  }
}
