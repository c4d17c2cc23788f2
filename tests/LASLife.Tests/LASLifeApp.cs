using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using BRABETIX;
using CommonDataStructures;
using CommonDataStructures.License;
using GUISubject;
using HWServerConnection;
using LASLife;
using LASLife.Forms;
using LASLife.GUI;
using SoftwarePatterns;
using VelmeTro.GUI;
using Xunit;

namespace LASLife.Tests
{
  /// <summary>
  /// The Lite program, started once per test run as MainEntryPoint starts it: user path, licence
  /// time check, data container, sync message handler, the start-up dialog answered with OK, the
  /// hardware server (StartServer, as the full start's dialog starts it), then the main window and
  /// its timed start steps. It runs on a thread of its own with a message
  /// loop, as the program's main thread; every test runs its steps there through Run. Message
  /// boxes the program shows are answered (Answer, OK by default) and their texts kept. The
  /// tests of the collection "Application" share it; its message loop ends with them (Mono's X11
  /// back end is not safe with two loops).
  /// </summary>
  public class LASLifeApp : IDisposable
  {
    private Thread m_Thread;
    private Control m_Invoker;
    private System.Windows.Forms.Timer m_Answerer;
    private volatile bool m_Stop;

    /// <summary> The texts of the message boxes shown so far, oldest first. </summary>
    public readonly List<string> Messages = new List<string>();

    /// <summary> The button that answers a message box of the given text. </summary>
    public Func<string, DialogResult> Answer = delegate(string Text) { return DialogResult.OK; };

    /// <summary> What the start-up dialog gave back. </summary>
    public DialogResult StartUpResult;

    public LASLifeApp()
    {
      ManualResetEvent Ready = new ManualResetEvent(false);
      m_Thread = new Thread(delegate()
      {
        m_Invoker = new Control();
        m_Invoker.CreateControl();
        IntPtr Handle = m_Invoker.Handle;
        m_Answerer = new System.Windows.Forms.Timer();
        m_Answerer.Interval = 100;
        m_Answerer.Tick += OnAnswererTick;
        m_Answerer.Start();
        Ready.Set();
        while (!m_Stop)
        {
          Application.DoEvents();
          Thread.Sleep(5);
        }
      });
      m_Thread.IsBackground = true;
      m_Thread.Start();
      Ready.WaitOne();

      Run(delegate()
      {
        AppEnvironment.CommandLineArgs = new string[0];
        DebugSystem.Init(Path.Combine(Path.GetTempPath(), "LASAF.Tests.log"));
        LicenseHelper.IsFreeVersion = true;
        GUIManager.StartUpOneMonitor = true;
        GUIManager.StartUpTwoMonitors = false;
        AppEnvironment.InitUserPath();
        LicenseLiveTimeChecker.Init();
        DataManager.Instance.Init();
        HWServerSyncMessageHandler.CreateInstance();
        FormStartUp StartUp = FormStartUp.CreateInstance();
        StartUp.ShowDialog();
        StartUpResult = StartUp.DialogResult;
        StartUp.Show();
      });
      // The hardware server's node tree is read before the main window is made, as in the full
      // start: the main window's panels are never built on a half-read tree.
      StartServer();
      Run(delegate() { MainFrame.CreateInstance().Show(); });
      // The main window's timer builds menus and panels, then removes the start-up dialog.
      Assert.True(Pump(delegate() { return FormStartUp.Instance == null; }, 60000), "the main window's start steps did not end");
    }

    /// <summary>
    /// Answers the program's message boxes, and in the start-up dialog clicks OK once it is
    /// offered, as a user would.
    /// </summary>
    private void OnAnswererTick(object sender, EventArgs e)
    {
      foreach (Form Open in ToList(Application.OpenForms))
      {
        if (Open is RALVONOMessageBox && Open.Visible && !Open.IsDisposed)
        {
          string Text = (string)typeof(RALVONOMessageBox).GetField("m_Message", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Open);
          Messages.Add(Text);
          Open.DialogResult = Answer(Text);
        }
        else if (Open is FormStartUp && Open.Modal)
        {
          Button OK = (Button)typeof(FormStartUp).GetField("m_ButtonOK", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Open);
          if (OK.Visible && OK.Enabled)
            OK.PerformClick();
        }
      }
    }

    private static List<Form> ToList(FormCollection Forms)
    {
      List<Form> List = new List<Form>();
      foreach (Form Open in Forms)
        List.Add(Open);
      return List;
    }

    /// <summary>
    /// The hardware server, started once as the full start's FormStartUp starts it (the stand-in,
    /// as no COM server can be made): Init, the sync message handler attached, the first
    /// configuration loaded with the stand DMI6000, the node tree built. Its node tree is given
    /// back.
    /// </summary>
    public HWServer.ServerNodeTree StartServer()
    {
      return Run(delegate()
      {
        if (ServerInterface.Instance() == null)
        {
          Assert.NotEqual(EInitServerResult.eISR_Error, ServerInterface.Init());
          HWServerSyncMessageHandler.Instance.Attach();
          ServerInterface Server = ServerInterface.Instance();
          ((ITCS)Server.TcsLib).LoadHWConfig((string)Server.GetConfigFileNames()[0], 0, "DMI6000");
          Assert.True(Server.InitServerTree());
          SubjectManager.Update();
        }
        return (HWServer.ServerNodeTree)((ITCS)ServerInterface.Instance().TcsLib).ServerNodes;
      });
    }

    /// <summary> Runs Action on the program's thread; its exceptions are thrown here. </summary>
    public void Run(Action Action)
    {
      Exception Failure = null;
      m_Invoker.Invoke(new MethodInvoker(delegate()
      {
        try { Action(); }
        catch (Exception ex) { Failure = ex; }
      }));
      if (Failure != null)
        ExceptionDispatchInfo.Capture(Failure).Throw();
    }

    /// <summary> Runs Function on the program's thread and gives back its result. </summary>
    public T Run<T>(Func<T> Function)
    {
      T Result = default(T);
      Run(delegate() { Result = Function(); });
      return Result;
    }

    /// <summary> Lets the program's messages through until Done holds (checked on its thread). </summary>
    public bool Pump(Func<bool> Done, int Milliseconds = 30000)
    {
      Stopwatch Watch = Stopwatch.StartNew();
      while (Watch.ElapsedMilliseconds < Milliseconds)
      {
        if (Run(Done))
          return true;
        Thread.Sleep(20);
      }
      return Run(Done);
    }

    /// <summary> Chooses File in the program's file dialog once it is open, as a user types it and confirms. </summary>
    public void ChooseInFileDialog(string File)
    {
      FileDialog Dialog = null;
      Assert.True(Pump(delegate()
      {
        foreach (Form Open in Application.OpenForms)
          if (Open.GetType().Name == "DialogForm" && Open.Visible)
            Dialog = (FileDialog)Open.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Open);
        return Dialog != null;
      }), "the file dialog did not open");
      Run(delegate()
      {
        BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Private).GetValue(Dialog)).Text = File;
        ((Button)typeof(FileDialog).GetField("openSaveButton", Private).GetValue(Dialog)).PerformClick();
      });
    }

    /// <summary>
    /// Ends the program as its main window's end does: the open windows are disposed on its
    /// thread (the main window stops the quantification timer and saves the persistent data), so
    /// that no finalizer does it when the test domain is unloaded; then the message loop ends.
    /// </summary>
    public void Dispose()
    {
      Run(delegate()
      {
        foreach (Form Open in ToList(Application.OpenForms))
          Open.Dispose();
      });
      m_Stop = true;
      m_Thread.Join();
    }
  }

  [CollectionDefinition("Application")]
  public class ApplicationCollection : ICollectionFixture<LASLifeApp>
  {
  }
}
