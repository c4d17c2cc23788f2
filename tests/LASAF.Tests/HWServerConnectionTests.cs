/*
 * Drives the hardware-server connection end to end. A class fixture creates one message-loop
 * thread, then initialises the data container and the connection on it. It records the result of a
 * command sent before Init, of two Inits, and of a value set before InitServerTree. Each fact then
 * runs its body on that thread through Run, writes values on the server's node tree or the
 * GUI-side root, and waits with Pump or Flush for them to cross. Dispose stops any acquisition and
 * then ends the loop thread.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using BRABETIX;
using HWServerConnection;
using SoftwarePatterns;
using TaldeVel;
using Xunit;

namespace LASAF.Tests
{
  /// <summary>
  /// The connection is one per process, as in the program: the fixture starts it once on a thread
  /// of its own that runs a message loop, as the program's main thread does, and every test runs
  /// there. Before Init it records what a command sent then answers.
  /// </summary>
  public class HWServerConnectionFixture : IDisposable
  {
    /// <summary>
    /// Written by Dispose on the xUnit thread and read by the loop, so it is volatile to stop the
    /// loop from caching it.
    /// </summary>
    private Thread m_Thread;
    /// <summary>
    /// Created on the loop thread, so Invoke on it runs delegates there.
    /// </summary>
    private Control m_Invoker;
    private volatile bool m_Stop;

    /// <summary>
    /// These are recorded once by the constructor. All facts share one connection and cannot repeat
    /// Init.
    /// </summary>
    public bool SendBeforeInit;
    public EInitServerResult InitResult;
    public EInitServerResult SecondInitResult;
    public uint FormatXAfterInit;

    public HWServerConnectionFixture()
    {
      ManualResetEvent Ready = new ManualResetEvent(false);
      m_Thread = new Thread(delegate()
      {
        m_Invoker = new Control();
        m_Invoker.CreateControl();
        // Reading Handle creates the window handle on this thread. Invoke throws without a handle,
        // which is why Ready is set only afterwards.
        IntPtr Handle = m_Invoker.Handle;
        Ready.Set();
        // Pumps the queue every 5 ms, so posted messages are delivered on this thread until
        // Dispose sets m_Stop.
        while (!m_Stop)
        {
          Application.DoEvents();
          Thread.Sleep(5);
        }
      });
      // A background thread so that a hung loop cannot keep the process alive.
      m_Thread.IsBackground = true;
      m_Thread.Start();
      Ready.WaitOne();

      Run(delegate()
      {
        // Posted messages are delivered on this thread, as on the program's main thread.
        MessageDecoupler.Instance.RenewMessageDecoupler();
        Assert.True(DataContainerClient.CreateAndInitInstance());
        DataContainerClient.Instance().LogOn("tester", "LAS AF");

        // The pre-Init command, the first Init and the refused second Init are recorded in order.
        SendBeforeInit = ServerInterface.SendCommand("<ForceUIUpdate/>");
        InitResult = ServerInterface.Init();
        SecondInitResult = ServerInterface.Init();
        // A value the server holds before the tree is built reaches the entry through InitServerTree.
        Tree.SetValue("Confocal/ScanningParameter/FormatX", 256u);
        ServerInterface.Instance().InitServerTree();
        FormatXAfterInit = ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatX.Value;
      });
    }

    /// <summary> The node tree of the server the connection made. </summary>
    public HWServer.ServerNodeTree Tree
    {
      // Casts through ITCS to the server's node tree. The cast throws if the library object is of
      // another kind.
      get { return (HWServer.ServerNodeTree)((ITCS)ServerInterface.Instance().TcsLib).ServerNodes; }
    }

    /// <summary> Runs Action on the connection's thread; its exceptions are thrown here. </summary>
    public void Run(Action Action)
    {
      // Invoke waits for the delegate, so Failure is set before it returns. ExceptionDispatchInfo
      // rethrows with the original stack trace.
      Exception Failure = null;
      m_Invoker.Invoke(new MethodInvoker(delegate()
      {
        try { Action(); }
        catch (Exception ex) { Failure = ex; }
      }));
      if (Failure != null)
        ExceptionDispatchInfo.Capture(Failure).Throw();
    }

    /// <summary> Lets the posted messages through until Done holds, at most 10 s. </summary>
    public static bool Pump(Func<bool> Done)
    {
      // Called inside Run, so DoEvents pumps the loop thread's own queue. Done is checked once
      // more after the loop, and the result is false after 10000 ms.
      Stopwatch Watch = Stopwatch.StartNew();
      while (!Done() && Watch.ElapsedMilliseconds < 10000)
      {
        Application.DoEvents();
        Thread.Sleep(10);
      }
      return Done();
    }

    public void Dispose()
    {
      // Runs on the connection's thread while the loop is still alive to execute it.
      Run(delegate() { Command_StopAcquiring Stop = new Command_StopAcquiring(); Stop.Do(); });
      // Under Mono one X display serves every thread: a message loop left running here races the
      // windows of the tests that follow.
      m_Stop = true;
      m_Thread.Join();
    }
  }

  /// <summary>
  /// Shares the collection of other facts that use the data container, so none run in parallel with
  /// these.
  /// </summary>
  [Collection("DataContainer")]
  public class HWServerConnectionTests : IClassFixture<HWServerConnectionFixture>
  {
    private HWServerConnectionFixture m_Fixture;

    public HWServerConnectionTests(HWServerConnectionFixture Fixture)
    {
      m_Fixture = Fixture;
    }

    private static ServerStateNode_Root Root
    {
      get { return ServerStateNode_Root.Instance; }
    }

    [Fact]
    public void InitConnectsToTheStandInAndInitServerTreeFillsTheRoot()
    {
      // Init reports a started server. Non-zero node IDs show that the root and its sub-nodes were
      // filled.
      Assert.Equal(EInitServerResult.eISR_StartedServer, m_Fixture.InitResult);
      Assert.IsType<HWServer.LCSServer>(ServerInterface.Instance().TcsLib);
      Assert.Equal(1, Root.ServerNodeID);
      Assert.NotEqual(0, Root.Acquire.ScanUpdate.ServerNodeID);
      // Dynamic children are made for the server's children of the list nodes.
      Assert.True(Root.Confocal.DetectorList.Count > 0);
      Assert.Equal(256u, m_Fixture.FormatXAfterInit);
    }

    [Fact]
    public void ACommandWhileNotConnectedReturnsFalse()
    {
      Assert.False(m_Fixture.SendBeforeInit);
    }

    [Fact]
    public void ASecondInitIsRefusedAndKeepsTheConnection()
    {
      Assert.Equal(EInitServerResult.eISR_Error, m_Fixture.SecondInitResult);
      // A command still succeeds after the refused second Init, so the first connection remains.
      m_Fixture.Run(delegate() { Assert.True(ServerInterface.SendCommand("<ForceUIUpdate/>")); });
    }

    [Fact]
    public void AServerValueReachesItsEntryAndAGuiChangeReachesTheServer()
    {
      m_Fixture.Run(delegate()
      {
        m_Fixture.Tree.SetValue("Acquire/ZPosition", 12.5);
        // The server-to-GUI direction arrives by posted message, hence Pump. Going back needs
        // SubjectManager.Update to publish the change and Flush to wait for the server.
        Assert.True(HWServerConnectionFixture.Pump(() => Root.Acquire.ZPosition.Value == 12.5));

        Root.Confocal.ScanningParameter.Zoom.Value = 3.5;
        SubjectManager.Update();
        Assert.True(ServerInterface.Flush(5000));
        Assert.Equal(3.5, (double)m_Fixture.Tree.GetValue("Confocal/ScanningParameter/Zoom"));
      });
    }

    [Fact]
    public void AReadOnlyEntryChangedOnTheGuiSideIsNotSentToTheServer()
    {
      m_Fixture.Run(delegate()
      {
        ((ISubjectEntry)Root.Acquire.ZPositionMax).Set(99.0);
        SubjectManager.Update();
        Assert.True(ServerInterface.Flush(5000));
        // The server still holds 0.0 after the flush, so a read-only entry is not forwarded.
        Assert.Equal(0.0, (double)m_Fixture.Tree.GetValue("Acquire/ZPositionMax"));
      });
    }

    [Fact]
    public void TheCameraListComesFromTheServerAndTheDefaultCameraGoesBack()
    {
      m_Fixture.Run(delegate()
      {
        // The cameras are dynamic children of the camera list, made for the server's children.
        m_Fixture.Tree.SetValue("Camera/CameraList/CameraInfo/PortIndex", 2);
        Assert.True(HWServerConnectionFixture.Pump(() => Root.Camera.CameraList.Count == 1 && ((ServerStateNode_CameraInfo)Root.Camera.CameraList[0]).PortIndex.Value == 2));

        // The default camera index goes back to the server by the same route.
        Root.Camera.DefaultCameraIndex.Value = 2;
        SubjectManager.Update();
        Assert.True(ServerInterface.Flush(5000));
        Assert.Equal(2, (int)m_Fixture.Tree.GetValue("Camera/DefaultCameraIndex"));
      });
    }

    [Fact]
    public void TheSequenceListFindsItsSequenceAndSelectedBlockByTheirIDs()
    {
      m_Fixture.Run(delegate()
      {
        ServerStateNode_ATL_SequenceList Sequence = Root.Acquire.ATL.CurrentSequenceList;
        // All four paths are set in one call: block 5 and element 7 exist, and the current IDs
        // point at them.
        m_Fixture.Tree.SetValues(
          new string[] { "Acquire/ATL/BlockList/BlockInfo/BlockID", "Acquire/ATL/CurrentSequenceList/CurrentSequenceBlockID",
                         "Acquire/ATL/CurrentSequenceList/SequenceBlockInfo/ElementID", "Acquire/ATL/CurrentSequenceList/CurrentSelectedElementID" },
          new object[] { 5u, 5u, 7u, 7u });
        Assert.True(HWServerConnectionFixture.Pump(() => Sequence.CurrentSelectedElementID.Value == 7u && Sequence.CurrentSequenceBlockID.Value == 5u));
        // SelectedBlock and CurrentSequence resolve the IDs to the nodes that hold them.
        Assert.Equal(7u, Sequence.SelectedBlock.ElementID.Value);
        Assert.Equal(5u, Sequence.CurrentSequence.BlockID.Value);

        // An ID no node has finds nothing.
        m_Fixture.Tree.SetValues(
          new string[] { "Acquire/ATL/CurrentSequenceList/CurrentSequenceBlockID", "Acquire/ATL/CurrentSequenceList/CurrentSelectedElementID" },
          new object[] { 6u, 8u });
        Assert.True(HWServerConnectionFixture.Pump(() => Sequence.CurrentSelectedElementID.Value == 8u));
        Assert.Null(Sequence.SelectedBlock);
        Assert.Null(Sequence.CurrentSequence);
      });
    }

    [Fact]
    public unsafe void ACaptureMakesAnImageOfTheSetFormatInTheExperimentAndReturnsToIdle()
    {
      m_Fixture.Run(delegate()
      {
        Root.Confocal.ScanningParameter.FormatX.Set(64u);
        Root.Confocal.ScanningParameter.FormatY.Set(32u);
        Root.Confocal.ScanningParameter.Resolution.Value = 12;
        SubjectManager.Update();
        // Read before the start, because one finished capture adds one.
        uint Finished = Root.Acquire.AcquisitionFinishedCounter.Value;
        DMExperiment Experiment = DMExperiment.CreateNewExperiment("Capture");

        Command_CaptureSingleFrame Capture = new Command_CaptureSingleFrame();
        Capture.CurrentDCObjectID = Experiment.ElementID;
        Assert.True(Capture.Do());
        Assert.True(HWServerConnectionFixture.Pump(() => Root.Acquire.AcquisitionFinishedCounter.Value == Finished + 1));

        Assert.Equal(0, Root.Acquire.ScanState.Value);
        Assert.Equal(1u, Root.Acquire.ScanUpdate.CurrentFrameNr.Value);
        // CurrentDCImageID names the new image, which must sit under the experiment passed as
        // CurrentDCObjectID.
        DMImage Image = Assert.IsType<DMImage>(DataContainerClient.Instance().GetFactory().GetElement((int)Root.Acquire.ScanUpdate.CurrentDCImageID.Value));
        Assert.Equal(Experiment.ElementID, Image.GetParentElement().ElementID);
        DMImageDescription Desc = Image.GetImageDescription();
        Assert.Equal(64ul, Desc.GetDimDescription(EDimIdentifier.eDim_x).NumberOfElements);
        Assert.Equal(32ul, Desc.GetDimDescription(EDimIdentifier.eDim_y).NumberOfElements);
        Assert.Equal(12u, Desc.GetChannelDescription(0).Resolution);
        MemoryAccess Access = Image.GetMemory(false);
        ushort* Pixels = (ushort*)Access.GetMemoryPtr();
        // Pixels are 16-bit values stored row by row. Row 16 of 32 is the middle, column 32 of 64
        // the centre and column 4 near the edge. A 12-bit resolution caps each value at 4095.
        ushort Centre = Pixels[16 * 64 + 32], Edge = Pixels[16 * 64 + 4];
        Access.Dispose();
        Assert.NotEqual(Centre, Edge);
        Assert.True(Centre <= 4095 && Edge <= 4095);
        Experiment.Delete();
      });
    }

    [Fact]
    public void StopAcquiringEndsALiveScan()
    {
      m_Fixture.Run(delegate()
      {
        Root.Confocal.ScanningParameter.FormatY.Set(16u);
        SubjectManager.Update();
        DMExperiment Experiment = DMExperiment.CreateNewExperiment("Live");
        Command_StartLiveAcquiring Live = new Command_StartLiveAcquiring();
        Live.CurrentDCObjectID = Experiment.ElementID;
        Assert.True(Live.Do());
        // Waits for continuous scanning and more than two frames, so the stop meets a running
        // scan.
        Assert.True(HWServerConnectionFixture.Pump(() => Root.Acquire.ScanState.Value == (int)EScanState.eScanContinuous && Root.Acquire.ScanUpdate.CurrentFrameNr.Value > 2));

        Command_StopAcquiring Stop = new Command_StopAcquiring();
        Assert.True(Stop.Do());
        Assert.True(HWServerConnectionFixture.Pump(() => Root.Acquire.ScanState.Value == (int)EScanState.eScanIdle));
        Experiment.Delete();
      });
    }

    [Fact]
    public void AStartWaitingForIdleStopsTheRunningScanFirst()
    {
      m_Fixture.Run(delegate()
      {
        Root.Confocal.ScanningParameter.FormatY.Set(16u);
        SubjectManager.Update();
        DMExperiment Experiment = DMExperiment.CreateNewExperiment("Idle");
        Command_StartLiveAcquiring Live = new Command_StartLiveAcquiring();
        Live.CurrentDCObjectID = Experiment.ElementID;
        Assert.True(Live.Do());
        Assert.True(HWServerConnectionFixture.Pump(() => Root.Acquire.ScanState.Value == (int)EScanState.eScanContinuous));
        uint Finished = Root.Acquire.AcquisitionFinishedCounter.Value;

        Command_CaptureSingleFrame Capture = new Command_CaptureSingleFrame();
        Capture.CurrentDCObjectID = Experiment.ElementID;
        // Returns at once. The wait below shows that the live scan is stopped first and the
        // capture then runs.
        Capture.DoIfScanIdle();

        // The live scan ends, then the capture runs and ends as well.
        Assert.True(HWServerConnectionFixture.Pump(() => Root.Acquire.AcquisitionFinishedCounter.Value == Finished + 2));
        Assert.Equal((int)EScanState.eScanIdle, Root.Acquire.ScanState.Value);
        // Frame number 1 shows that the last image reported is the capture's single frame.
        Assert.Equal(1u, Root.Acquire.ScanUpdate.CurrentFrameNr.Value);
        Experiment.Delete();
      });
    }

    [Fact]
    public void TheConfigurationListLeavesOutThePlaceholderFiles()
    {
      // Called directly on the xUnit thread rather than through Run.
      ArrayList Names = ServerInterface.Instance().GetConfigFileNames();
      Assert.Contains("Machine.lhw", Names.ToArray());
      Assert.DoesNotContain("dummy.lhw", Names.ToArray());
      Assert.True(System.IO.Directory.Exists(ServerInterface.Instance().GetCalibrationDataPath()));
    }

    /// <summary>
    /// An early-bound call goes to the slot of the member's declaration: TotalSubNodes of the TIRF
    /// module sits in the slot it has in the spinning-disk module.
    /// </summary>
    [Fact]
    public void TheTIRFModuleKeepsTheSlotsOfTheOtherModules()
    {
      Assert.Equal(Marshal.GetComSlotForMethodInfo(typeof(IDrvBELVIZOSpinDiskModule).GetProperty("TotalSubNodes").GetGetMethod()),
                   Marshal.GetComSlotForMethodInfo(typeof(IDrvOOMICITIRFModule).GetProperty("TotalSubNodes").GetGetMethod()));
    }

    [Fact]
    public void AServerErrorIsTranslatedToTheServersOwnText()
    {
      ITCS Server = (ITCS)ServerInterface.Instance().TcsLib;
      // LoadHWConfig throws for an unknown name. The translation returns the server's LastError
      // text, which contains that name.
      COMException Error = Assert.Throws<COMException>(() => Server.LoadHWConfig("Machine.lhw", 0, "NoSuchStand"));
      Assert.Equal(Server.LastError, ServerInterface.Instance().EvaluateAndTraceCOMException(Error));
      Assert.Contains("NoSuchStand", Server.LastError);
    }
  }
}
