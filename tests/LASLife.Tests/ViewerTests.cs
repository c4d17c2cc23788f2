using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using CommonDataStructures.ROIs;
using GUISubject;
using LASLife.Commands;
using LASLife.Viewer;
using SoftwarePatterns;
using TaldeVel;
using Xunit;

namespace LASLife.Tests
{
  /// <summary>
  /// The viewer of the running Lite program (V1-V4): images made in the data container are
  /// selected as the experiment tree selects them, and what the viewer draws is read back from
  /// its displays' snapshots.
  /// </summary>
  [Collection("Application")]
  public class ViewerTests
  {
    private LASLifeApp m_App;
    private ViewerControlMultiple.SubjectNode m_Viewer = ViewerControlMultiple.SubjectNode.Instance;

    public ViewerTests(LASLifeApp App)
    {
      m_App = App;
    }

    #region Helpers
    /// <summary>
    /// An experiment holding one 8 bit image of Width x Height with one plane per channel and z;
    /// Value(channel, z, x, y) gives its pixels. Returns the image's element ID.
    /// </summary>
    private static unsafe int NewImage(int Width, int Height, string[] LUTs, int Planes, Func<int, int, int, int, int> Value)
    {
      DMExperiment Experiment = DMExperiment.CreateNewExperiment("ViewerTest");
      ulong Plane = (ulong)(Width * Height);
      DMImageDescription Desc = new DMImageDescription();
      EDimIdentifier[] IDs = { EDimIdentifier.eDim_x, EDimIdentifier.eDim_y, EDimIdentifier.eDim_z };
      ulong[] Counts = { (ulong)Width, (ulong)Height, (ulong)Planes }, Incs = { 1, (ulong)Width, Plane * (ulong)LUTs.Length };
      for (int d = 0; d < ((Planes > 1) ? 3 : 2); ++d)
      {
        DMDimensionDescription Dim = new DMDimensionDescription();
        Dim.DimID = IDs[d];
        Dim.NumberOfElements = Counts[d];
        Dim.Length = 1e-7 * Counts[d];
        Dim.Unit = "m";
        Dim.MemoryIncrement = new DMMemoryIncrement(Incs[d], 0);
        Desc.AddDimDescription(Dim, true);
      }
      for (int c = 0; c < LUTs.Length; ++c)
      {
        DMChannelDescription Channel = new DMChannelDescription();
        Channel.Resolution = 8;
        Channel.Max = 255;
        Channel.NameOfMeasuredQuantity = "";
        Channel.Unit = "";
        Channel.LUTName = LUTs[c];
        Channel.MemoryOffset = new DMMemoryIncrement(Plane * (ulong)c, 0);
        Desc.AddChannelDescription(Channel, true);
      }
      DMImage Image = DMImage.CreateNewImage("Image", "", Desc, Desc.RequiredMemorySize, Experiment.ElementID);
      MemoryAccess Access = Image.GetMemory(true);
      byte* p = (byte*)Access.GetMemoryPtr();
      for (int z = 0; z < Planes; ++z)
        for (int c = 0; c < LUTs.Length; ++c)
          for (int y = 0; y < Height; ++y)
            for (int x = 0; x < Width; ++x)
              p[((ulong)(z * LUTs.Length + c)) * Plane + (ulong)(y * Width + x)] = (byte)Value(c, z, x, y);
      Access.Dispose();
      return Image.ElementID;
    }

    /// <summary> An 8 bit grey image with the given dimensions in the experiment; returns its element ID. </summary>
    private static int NewImage(int ExperimentID, EDimIdentifier[] IDs, ulong[] Counts)
    {
      DMImageDescription Desc = new DMImageDescription();
      ulong Increment = 1;
      for (int d = 0; d < IDs.Length; ++d)
      {
        DMDimensionDescription Dim = new DMDimensionDescription();
        Dim.DimID = IDs[d];
        Dim.NumberOfElements = Counts[d];
        Dim.Length = 1e-7 * Counts[d];
        Dim.Unit = "m";
        Dim.MemoryIncrement = new DMMemoryIncrement(Increment, 0);
        Desc.AddDimDescription(Dim, true);
        Increment *= Counts[d];
      }
      DMChannelDescription Channel = new DMChannelDescription();
      Channel.Resolution = 8;
      Channel.Max = 255;
      Channel.NameOfMeasuredQuantity = "";
      Channel.Unit = "";
      Channel.LUTName = "Gray";
      Channel.MemoryOffset = new DMMemoryIncrement(0, 0);
      Desc.AddChannelDescription(Channel, true);
      return DMImage.CreateNewImage("Image", "", Desc, Desc.RequiredMemorySize, ExperimentID).ElementID;
    }

    /// <summary> Selects the element as the experiment tree does and lets the viewer draw it. </summary>
    private void Select(int ElementID)
    {
      m_App.Run(delegate()
      {
        ExpTreeSubjectNode.Instance.SelectedElementID.Set(ElementID);
        SubjectManager.Update();
      });
      Settle();
    }

    private void Settle()
    {
      m_App.Pump(delegate() { return false; }, 1500);
    }

    private static void Collect(Control Parent, Type Type, List<Control> Found)
    {
      foreach (Control Child in Parent.Controls)
      {
        if (Type.IsInstanceOfType(Child) && Child.Visible)
          Found.Add(Child);
        Collect(Child, Type, Found);
      }
    }

    /// <summary> The visible controls of the given type in the main window, in layout order. </summary>
    private List<Control> Visible(Type Type)
    {
      return m_App.Run(delegate()
      {
        List<Control> Found = new List<Control>();
        Collect(MainFrame.Instance, Type, Found);
        return Found;
      });
    }

    /// <summary> What the display shows now (its snapshot), as counts of reddish, greenish and bright pixels. </summary>
    private int[] Colours(ViewerDisplayImage Display)
    {
      return m_App.Run(delegate()
      {
        Display.Refresh();
        Bitmap Shot = Display.Snapshot();
        int[] Counts = new int[4];
        for (int y = 0; y < Shot.Height; y += 2)
          for (int x = 0; x < Shot.Width; x += 2)
          {
            Color c = Shot.GetPixel(x, y);
            if (c.R > 150 && c.G < 60) Counts[0]++;
            if (c.G > 150 && c.R < 60) Counts[1]++;
            if (c.G > 200) Counts[2]++;
            if (c.B > 150 && c.R < 60 && c.G < 60) Counts[3]++;
          }
        return Counts;
      });
    }

    private void Delete(int ImageID)
    {
      Select(0);
      // The quantification's stack profile lets go of an image's memory lock when the lock is
      // collected.
      GC.Collect();
      GC.WaitForPendingFinalizers();
      m_App.Run(delegate() { DMExperiment.GetParentExperiment(DataManager.Instance.Factory.GetElement(ImageID)).Delete(); });
      Settle();
    }

    /// <summary> Sends a mouse event to a control as the window system does. </summary>
    private static void Mouse(Control Target, string Event, MouseButtons Button, int X, int Y)
    {
      typeof(Control).GetMethod("On" + Event, BindingFlags.NonPublic | BindingFlags.Instance)
        .Invoke(Target, new object[] { new MouseEventArgs(Button, 1, X, Y, 0) });
    }

    /// <summary> Drags with the left button over the first display, as drawing a ROI does. </summary>
    private void Drag(int X1, int Y1, int X2, int Y2)
    {
      m_App.Run(delegate()
      {
        Control Display = Visible(typeof(ViewerDisplayImage))[0];
        Mouse(Display, "MouseDown", MouseButtons.Left, X1, Y1);
        Mouse(Display, "MouseMove", MouseButtons.Left, (X1 + X2) / 2, (Y1 + Y2) / 2);
        Mouse(Display, "MouseMove", MouseButtons.Left, X2, Y2);
        Mouse(Display, "MouseUp", MouseButtons.Left, X2, Y2);
      });
      Settle();
    }

    private void Tool(LASLife.Viewer.Decorator.EViewerROIMode Mode)
    {
      m_App.Run(delegate() { m_Viewer.RoiButtons.CurrentRoiAction.Set(Mode); SubjectManager.Update(); });
    }
    #endregion

    [Fact]
    public void V1_SelectedImageIsDrawnAndTheViewerControlsChangeWhatIsDrawn()
    {
      // Channel 1 (red) bright on its left half; channel 2 (green) a dim ramp up to 100 of 255.
      int ImageID = m_App.Run(delegate() { return NewImage(64, 64, new string[] { "Red", "Green" }, 1, (c, z, x, y) => c == 0 ? (x < 32 ? 220 : 0) : x * 100 / 63); });
      Select(ImageID);
      try
      {
        Assert.Equal(ImageID, m_App.Run(delegate() { return m_Viewer.CurrentImageID.Get(); }));
        List<Control> Displays = Visible(typeof(ViewerDisplayImage));
        Assert.Equal(2, Displays.Count);
        int[] Red = Colours((ViewerDisplayImage)Displays[0]), Green = Colours((ViewerDisplayImage)Displays[1]);
        Assert.True(Red[0] > 100, "channel 1 is drawn red");
        Assert.Equal(0, Green[2]);

        // Auto-contrast spreads the green ramp over the LUT: its bright end becomes bright.
        Assert.True(m_App.Run(delegate() { return new CommandAutoContrast().Do(); }));
        Settle();
        Assert.True(Colours((ViewerDisplayImage)Visible(typeof(ViewerDisplayImage))[1])[2] > 10, "auto-contrast brightens the green channel");

        // The quick LUT colours zeros green (under) in the red channel.
        m_App.Run(delegate() { m_Viewer.CurrentQLUT.Set(ViewerButtonsLUT.QuickLUTName); SubjectManager.Update(); });
        Settle();
        Assert.True(Colours((ViewerDisplayImage)Visible(typeof(ViewerDisplayImage))[0])[1] > 100, "quick LUT marks the zeros");
        m_App.Run(delegate() { m_Viewer.CurrentQLUT.Set(""); SubjectManager.Update(); });

        // Channel 1 alone: one display; with the overlay a second one holding both colours.
        m_App.Run(delegate() { m_Viewer.ActiveChannels.Set(1u); SubjectManager.Update(); });
        Settle();
        Assert.Single(Visible(typeof(ViewerDisplayImage)));
        m_App.Run(delegate() { m_Viewer.ActiveChannels.Set(3u); m_Viewer.Overlay.Set(true); SubjectManager.Update(); });
        Settle();
        Assert.Equal(3, Visible(typeof(ViewerDisplayImage)).Count);
        m_App.Run(delegate() { m_Viewer.Overlay.Set(false); SubjectManager.Update(); });
        Settle();

        // Zooming in twice as far draws the red half over more of the display.
        ViewerDisplayImage First = (ViewerDisplayImage)Visible(typeof(ViewerDisplayImage))[0];
        int Before = Colours(First)[0];
        m_App.Run(delegate() { m_Viewer.Zoom.RelativeFactor.Set(2.0); SubjectManager.Update(); });
        Settle();
        Assert.True(Colours((ViewerDisplayImage)Visible(typeof(ViewerDisplayImage))[0])[0] > Before, "zoom enlarges the image");
        m_App.Run(delegate() { m_Viewer.Zoom.RelativeFactor.Set(1.0); SubjectManager.Update(); });
      }
      finally
      {
        Delete(ImageID);
      }
    }
    [Fact]
    public void V1_ZoomingOutNearTheImageCornerKeepsTheImageShown()
    {
      int ImageID = m_App.Run(delegate() { return NewImage(64, 64, new string[] { "Red" }, 1, (c, z, x, y) => 220); });
      Select(ImageID);
      try
      {
        // Zoomed in four times on the top left corner, then out to twice.
        m_App.Run(delegate() { m_Viewer.Zoom.Coordinates.Set(new PointF(0.125f, 0.125f)); m_Viewer.Zoom.RelativeFactor.Set(4.0); SubjectManager.Update(); });
        Settle();
        m_App.Run(delegate() { m_Viewer.Zoom.RelativeFactor.Set(2.0); SubjectManager.Update(); });
        Settle();
        Assert.True(Colours((ViewerDisplayImage)Visible(typeof(ViewerDisplayImage))[0])[0] > 100, "the zoomed image is drawn");
      }
      finally
      {
        m_App.Run(delegate() { m_Viewer.Zoom.Coordinates.Set(new PointF(0.5f, 0.5f)); m_Viewer.Zoom.RelativeFactor.Set(1.0); SubjectManager.Update(); });
        Delete(ImageID);
      }
    }
    [Fact]
    public void V2_AnnotationsAreDrawnKeptInTheImageAndBackAfterSaveAndReload()
    {
      int ImageID = m_App.Run(delegate() { return NewImage(64, 64, new string[] { "Gray" }, 1, (c, z, x, y) => x + y); });
      string File = Path.Combine(Path.GetTempPath(), "viewer-annotations-" + Guid.NewGuid().ToString("N") + ".lif");
      Select(ImageID);
      try
      {
        // The annotation button is a check button: a click switches the annotation set on.
        m_App.Run(delegate()
        {
          Control Button = Visible(typeof(VelmeTro.SubControls.ToolBarBtn)).Find(b => b.Name == "BtnAnn");
          Mouse(Button, "MouseDown", MouseButtons.Left, 2, 2);
          Mouse(Button, "MouseUp", MouseButtons.Left, 2, 2);
          ((Button)Button).PerformClick();
        });
        ulong Annotations = ROIRepository.ROISetID_Annotation;
        Assert.Equal(Annotations, m_App.Run(delegate() { return m_Viewer.CurrentROISetID.Get(); }));

        // A rectangle, then an ellipse: the set keeps both, and the image's attachment holds them.
        Tool(LASLife.Viewer.Decorator.EViewerROIMode.eCreateRectangle);
        Drag(20, 20, 80, 60);
        Tool(LASLife.Viewer.Decorator.EViewerROIMode.eCreateEllipse);
        Drag(100, 100, 160, 150);
        Assert.Equal(new EROIType[] { EROIType.eROIRectangle, EROIType.eROIEllipse }, m_App.Run(delegate() { return Types(Annotations); }));
        Assert.True(Colours((ViewerDisplayImage)Visible(typeof(ViewerDisplayImage))[0])[0] > 0, "the annotations are drawn red");

        // Saved, closed and loaded again, the image brings its annotations back.
        m_App.Run(delegate()
        {
          DMExperiment Experiment = DMExperiment.GetParentExperiment(DataManager.Instance.Factory.GetElement(ImageID));
          Assert.True(DataContainerClient.Instance().SaveElement(Experiment.ElementID, File, null));
        });
        Delete(ImageID);
        int Reloaded = m_App.Run(delegate()
        {
          ROIRepository.Instance.GetROISet(Annotations).Clear();
          int Loaded = 0;
          Assert.True(DataContainerClient.Instance().LoadElement(1, File, null, ref Loaded));
          return DataManager.Instance.Factory.GetElement(Loaded).GetChild(0).ElementID;
        });
        ImageID = Reloaded;
        Select(Reloaded);
        Assert.Equal(new EROIType[] { EROIType.eROIRectangle, EROIType.eROIEllipse }, m_App.Run(delegate() { return Types(Annotations); }));
      }
      finally
      {
        Tool(LASLife.Viewer.Decorator.EViewerROIMode.eNone);
        m_App.Run(delegate() { m_Viewer.CurrentROISetID.Set(0UL); SubjectManager.Update(); });
        Delete(ImageID);
        System.IO.File.Delete(File);
      }
    }

    /// <summary>
    /// V2 (date annotation): a time of 14:05:09 and 7 ms, shown with milliseconds in the date
    /// annotation's dialog, ends in .007.
    /// </summary>
    [Fact]
    public void V2_DateAnnotationShowsMillisecondsWithThreeDigits()
    {
      string Text = m_App.Run(delegate()
      {
        using (LASLife.Forms.FormAnnDate Dialog = new LASLife.Forms.FormAnnDate())
        {
          Dialog.DateTime = new DateTime(2020, 3, 4, 14, 5, 9, 7);
          ((RadioButton)typeof(LASLife.Forms.FormAnnDate).GetField("lmsRadioButtonDT", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Dialog)).Checked = true;
          return Dialog.DateTimeString;
        }
      });
      Assert.EndsWith(".007", Text);
    }

    private static EROIType[] Types(ulong ROISetID)
    {
      ROISet Set = ROIRepository.Instance.GetROISet(ROISetID);
      EROIType[] Result = new EROIType[Set.Count];
      for (int i = 0; i < Set.Count; ++i)
        Result[i] = ((ROI)Set[i]).ROIType;
      return Result;
    }

    [Fact]
    public void V2_AddedROISetBecomesTheCurrentSetAndHoldsSeveralPolygons()
    {
      int ImageID = m_App.Run(delegate() { return NewImage(64, 64, new string[] { "Gray" }, 1, (c, z, x, y) => 100); });
      Select(ImageID);
      ulong Quantification = ROIRepository.ROISetID_Quantification;
      try
      {
        m_App.Run(delegate() { new Command_AddROISet() { ROISetID = Quantification }.Do(); SubjectManager.Update(); });
        Assert.Equal(Quantification, m_App.Run(delegate() { return m_Viewer.CurrentROISetID.Get(); }));
        for (int i = 0; i < 2; ++i)
        {
          Tool(LASLife.Viewer.Decorator.EViewerROIMode.eCreatePolygon);
          m_App.Run(delegate()
          {
            Control Display = Visible(typeof(ViewerDisplayImage))[0];
            foreach (Point Corner in new Point[] { new Point(20 + 60 * i, 20), new Point(60 + 60 * i, 20), new Point(40 + 60 * i, 70) })
            {
              Mouse(Display, "MouseDown", MouseButtons.Left, Corner.X, Corner.Y);
              Mouse(Display, "MouseUp", MouseButtons.Left, Corner.X, Corner.Y);
            }
            typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Display, new object[] { EventArgs.Empty });
          });
          Settle();
        }
        Assert.Equal(new EROIType[] { EROIType.eROIPolygon, EROIType.eROIPolygon }, m_App.Run(delegate() { return Types(Quantification); }));

        m_App.Run(delegate() { new Command_RemoveROISet() { ROISetID = Quantification }.Do(); SubjectManager.Update(); });
        Assert.NotEqual(Quantification, m_App.Run(delegate() { return m_Viewer.CurrentROISetID.Get(); }));
      }
      finally
      {
        Tool(LASLife.Viewer.Decorator.EViewerROIMode.eNone);
        m_App.Run(delegate() { ROIRepository.Instance.GetROISet(Quantification).Clear(); });
        Delete(ImageID);
      }
    }
    [Fact]
    public void V2_DoubleClickWithNoLineInProgressAddsNoROI()
    {
      int ImageID = m_App.Run(delegate() { return NewImage(64, 64, new string[] { "Gray" }, 1, (c, z, x, y) => 100); });
      Select(ImageID);
      ulong Quantification = ROIRepository.ROISetID_Quantification;
      try
      {
        m_App.Run(delegate() { new Command_AddROISet() { ROISetID = Quantification }.Do(); SubjectManager.Update(); });
        // A double-click (with the right button, which places no point) before any line or
        // polygon is begun.
        foreach (LASLife.Viewer.Decorator.EViewerROIMode Mode in new[] { LASLife.Viewer.Decorator.EViewerROIMode.eCreatePolyline, LASLife.Viewer.Decorator.EViewerROIMode.eCreatePolygon })
        {
          Tool(Mode);
          m_App.Run(delegate()
          {
            typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Visible(typeof(ViewerDisplayImage))[0], new object[] { EventArgs.Empty });
          });
        }
        Assert.Empty(m_App.Run(delegate() { return Types(Quantification); }));
      }
      finally
      {
        Tool(LASLife.Viewer.Decorator.EViewerROIMode.eNone);
        m_App.Run(delegate() { new Command_RemoveROISet() { ROISetID = Quantification }.Do(); ROIRepository.Instance.GetROISet(Quantification).Clear(); SubjectManager.Update(); });
        Delete(ImageID);
      }
    }
    [Fact]
    public void V2_LineToolDrawsOnAnOpenedGreyTiff()
    {
      // A 64 x 64 grey TIFF (8 bit, BlackIsZero, one strip at byte 122), as ImageMagick writes one.
      string File = Path.Combine(Path.GetTempPath(), "viewer-grey-" + Guid.NewGuid().ToString("N") + ".tif");
      using (BinaryWriter Writer = new BinaryWriter(System.IO.File.Create(File)))
      {
        Writer.Write(new byte[] { 0x49, 0x49, 42, 0, 8, 0, 0, 0, 9, 0 });
        foreach (int[] Tag in new int[][] { new[] { 256, 64 }, new[] { 257, 64 }, new[] { 258, 8 }, new[] { 259, 1 }, new[] { 262, 1 }, new[] { 273, 122 }, new[] { 277, 1 }, new[] { 278, 64 }, new[] { 279, 4096 } })
        {
          Writer.Write((ushort)Tag[0]); Writer.Write((ushort)3); Writer.Write(1); Writer.Write(Tag[1]);
        }
        Writer.Write(0);
        for (int i = 0; i < 4096; ++i)
          Writer.Write((byte)(i / 16));
      }
      m_App.Run(delegate() { Assert.True(new GUISubject.Commands.Command_LoadDMExperiment() { preLoadFileName = File }.Do()); });
      Settle();
      int ImageID = m_App.Run(delegate() { return (int)ExpTreeSubjectNode.Instance.SelectedElementID.Get(); });
      ulong Quantification = ROIRepository.ROISetID_Quantification;
      try
      {
        // The line tool is picked with its button, then dragged down the display.
        m_App.Run(delegate() { new Command_AddROISet() { ROISetID = Quantification }.Do(); SubjectManager.Update(); });
        m_App.Run(delegate()
        {
          Control Button = Visible(typeof(VelmeTro.SubControls.ToolBarBtn)).Find(b => b.Name == "BtnRoiLine");
          Mouse(Button, "MouseDown", MouseButtons.Left, 2, 2);
          Mouse(Button, "MouseUp", MouseButtons.Left, 2, 2);
          ((Button)Button).PerformClick();
        });
        Drag(20, 20, 140, 140);
        Assert.Equal(new EROIType[] { EROIType.eROILine }, m_App.Run(delegate() { return Types(Quantification); }));
        Assert.True(Colours((ViewerDisplayImage)Visible(typeof(ViewerDisplayImage))[0])[1] > 0, "the line is drawn green");
      }
      finally
      {
        Tool(LASLife.Viewer.Decorator.EViewerROIMode.eNone);
        m_App.Run(delegate() { new Command_RemoveROISet() { ROISetID = Quantification }.Do(); ROIRepository.Instance.GetROISet(Quantification).Clear(); SubjectManager.Update(); });
        Delete(ImageID);
        System.IO.File.Delete(File);
      }
    }
    /// <summary>
    /// A z stack of 4 planes: plane z is bright (250) only in its own column band x = 8z..8z+7
    /// and row band y = 8z..8z+7.
    /// </summary>
    private int NewStack()
    {
      return m_App.Run(delegate() { return NewImage(64, 64, new string[] { "Gray" }, 4, (c, z, x, y) => x / 8 == z || y / 8 == z ? 250 : 10); });
    }

    /// <summary> The pixel at x in row 40 (below every row band). </summary>
    private static unsafe byte Pixel(int ImageID, int X)
    {
      DMImage Image = DataManager.RetrieveImage(ImageID);
      MemoryAccess Access = Image.GetMemory(false);
      byte Value = ((byte*)Access.GetMemoryPtr())[40 * 64 + X];
      Access.Dispose();
      return Value;
    }

    [Fact]
    public void V3_MaxProjectionShowsTheProjectedImageAndUndoReturnsToTheStack()
    {
      int StackID = NewStack();
      Select(StackID);
      int Top = 0;
      try
      {
        int Bright = Colours((ViewerDisplayImage)Visible(typeof(ViewerDisplayImage))[0])[2];
        Assert.True(m_App.Run(delegate() { return new CommandViewerMaxProjection(m_Viewer).Do(); }));
        Settle();
        int Projection = m_App.Run(delegate() { return m_Viewer.CurrentImageID.Get(); });
        Assert.NotEqual(StackID, Projection);
        // Every band is bright in the projection, and the viewer draws four bands instead of one.
        Assert.Equal(new byte[] { 250, 250, 250, 250 }, m_App.Run(delegate() { return new byte[] { Pixel(Projection, 4), Pixel(Projection, 12), Pixel(Projection, 20), Pixel(Projection, 28) }; }));
        Assert.True(Colours((ViewerDisplayImage)Visible(typeof(ViewerDisplayImage))[0])[2] > 3 * Bright, "the projection is drawn");

        Assert.True(m_App.Run(delegate() { return new CommandViewerUndoMaxProjection(m_Viewer).Do(); }));
        Settle();
        Assert.Equal(StackID, m_App.Run(delegate() { return m_Viewer.CurrentImageID.Get(); }));
        Assert.Null(m_App.Run(delegate() { return DataManager.GetElementWithoutException(Projection); }));

        // The online projection is the image the acquisition names; its undo returns and deletes it.
        Top = m_App.Run(delegate()
        {
          DMImage Online = DMImage.CreateNewImage("Online", "", DataManager.RetrieveImage(StackID).GetImageDescription());
          ((ITSubjectEntry<uint>)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentOnlineProjectionDCImageID).Set((uint)Online.ElementID);
          return Online.ElementID;
        });
        Assert.True(m_App.Run(delegate() { return new CommandViewerOnlineMaxProjection(m_Viewer).Do(); }));
        Settle();
        Assert.Equal(Top, m_App.Run(delegate() { return m_Viewer.CurrentImageID.Get(); }));
        Assert.True(m_App.Run(delegate() { return new CommandViewerUndoOnlineMaxProjection(m_Viewer).Do(); }));
        Settle();
        Assert.Equal(StackID, m_App.Run(delegate() { return m_Viewer.CurrentImageID.Get(); }));
        Assert.Null(m_App.Run(delegate() { return DataManager.GetElementWithoutException(Top); }));
      }
      finally
      {
        m_App.Run(delegate() { ((ITSubjectEntry<uint>)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentOnlineProjectionDCImageID).Set(0u); });
        Delete(StackID);
      }
    }

    [Fact]
    public void V3_OrthogonalSectionsAndGalleryShowTheStack()
    {
      int StackID = NewStack();
      Select(StackID);
      try
      {
        // The sections: the XZ section holds every plane's band, so it shows bright pixels.
        m_App.Run(delegate() { m_Viewer.OrthoSectioning.Set(true); SubjectManager.Update(); });
        Settle();
        ViewerOrthoSlicer Slicer = (ViewerOrthoSlicer)Assert.Single(Visible(typeof(ViewerOrthoSlicer)));
        List<Control> Sections = m_App.Run(delegate() { List<Control> Found = new List<Control>(); Collect(Slicer, typeof(ViewerDisplayImage), Found); return Found; });
        Assert.Equal(3, Sections.Count);
        foreach (Control Section in Sections)
          Assert.True(Colours((ViewerDisplayImage)Section)[2] > 0, "each section is drawn");
        // The centred section crosshair moves the plane; the Z slider follows the shown plane.
        Assert.Equal(2, m_App.Run(delegate() { return m_Viewer.CurrentImageFrameIndex.Get(); }));
        Assert.Equal(2, m_App.Run(delegate() { return m_Viewer.HorizontalFrames.Index.Get(); }));
        // The XY section shows that plane: its column band (x 16-23 of 64) below the row bands.
        Assert.True(m_App.Run(delegate() { Sections[0].Refresh(); Bitmap XY = ((ViewerDisplayImage)Sections[0]).Snapshot(); return XY.GetPixel(XY.Width * 20 / 64, XY.Height * 5 / 8).G > 200; }), "the XY section shows the plane");
        m_App.Run(delegate() { m_Viewer.OrthoSectioning.Set(false); SubjectManager.Update(); });
        Settle();

        // The gallery button shows one thumbnail a plane, each with its own bright band.
        m_App.Run(delegate()
        {
          List<Control> Buttons = new List<Control>();
          Collect(Visible(typeof(ViewerButtonsChannel))[0], typeof(VelmeTro.SubControls.ToolBarBtn), Buttons);
          Control Gallery = Buttons[Buttons.Count - 1];
          Mouse(Gallery, "MouseDown", MouseButtons.Left, 2, 2);
          Mouse(Gallery, "MouseUp", MouseButtons.Left, 2, 2);
          ((Button)Gallery).PerformClick();
        });
        Settle();
        m_App.Run(delegate()
        {
          ViewerGallery Gallery = (ViewerGallery)Assert.Single(Visible(typeof(ViewerGallery)));
          System.Collections.ArrayList Thumbnails = (System.Collections.ArrayList)typeof(ViewerGallery).GetField("m_thumbnails", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Gallery);
          int Shown = 0;
          foreach (object Thumbnail in Thumbnails)
          {
            if ((int)Thumbnail.GetType().GetProperty("FrameNumber").GetValue(Thumbnail, null) < 0)
              continue;
            Shown++;
            Bitmap Picture = (Bitmap)Thumbnail.GetType().GetMethod("GetBitMap").Invoke(Thumbnail, null);
            int Bright = 0;
            for (int x = 0; x < Picture.Width; ++x)
              if (Picture.GetPixel(x, Picture.Height / 3).G > 200) Bright++;
            Assert.True(Bright > 0, "each thumbnail shows its plane");
          }
          Assert.Equal(4, Shown);
        });
      }
      finally
      {
        m_App.Run(delegate() { m_Viewer.GalleryEnabled.Set(false); m_Viewer.OrthoSectioning.Set(false); SubjectManager.Update(); });
        Delete(StackID);
      }
    }
    /// <summary>
    /// A click on each view of a two channel image with filter plugins makes that view the active
    /// one: with a switched off scatterplot before a view filter, and with the scatterplot after it.
    /// </summary>
    [Fact]
    public void V1_AClickOnEachFilterPluginViewMakesItTheActiveView()
    {
      int ImageID = m_App.Run(delegate() { return NewImage(64, 64, new string[] { "Red", "Green" }, 1, (c, z, x, y) => 100); });
      Select(ImageID);
      ImageProcessing.ScatterplotFilter Scatterplot = new ImageProcessing.ScatterplotFilter();
      ImageProcessing.ImageViewFilter View = new ImageProcessing.ImageViewFilter();
      try
      {
        m_App.Run(delegate()
        {
          new CommandActivateOrAddFilterPlugin(new ImageProcessing.FilterPlugin(Scatterplot, true, "SCAT")).Do();
          new CommandActivateOrAddFilterPlugin(new ImageProcessing.FilterPlugin(View, true, "View")).Do();
          new CommandActivateOrAddFilterPlugin(new ImageProcessing.FilterPlugin(Scatterplot, false, "SCAT")).Do();
        });
        Settle();
        ClickEachPartition(3);
        m_App.Run(delegate()
        {
          new CommandRemoveFilterPlugin(Scatterplot).Do();
          new CommandActivateOrAddFilterPlugin(new ImageProcessing.FilterPlugin(Scatterplot, true, "SCAT")).Do();
        });
        Settle();
        ClickEachPartition(4);
      }
      finally
      {
        m_App.Run(delegate()
        {
          new CommandRemoveFilterPlugin(Scatterplot).Do();
          new CommandRemoveFilterPlugin(View).Do();
          m_Viewer.ActivePartitionIndex.Set(0);
          SubjectManager.Update();
        });
        Delete(ImageID);
      }
    }

    /// <summary> Clicks the viewer's partitions in turn; each click makes the clicked one active. </summary>
    private void ClickEachPartition(int Count)
    {
      System.Collections.ArrayList Partitions = m_App.Run(delegate()
      {
        return (System.Collections.ArrayList)typeof(ViewerControlMultiple).GetField("m_PartitionList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Visible(typeof(ViewerControlMultiple))[0]);
      });
      Assert.Equal(Count, Partitions.Count);
      for (int i = 0; i < Count; ++i)
      {
        m_App.Run(delegate() { typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Partitions[i], new object[] { EventArgs.Empty }); });
        Settle();
        Assert.Equal(i, m_App.Run(delegate() { return m_Viewer.ActivePartitionIndex.Get(); }));
      }
    }

    /// <summary>
    /// A scan-enabled process viewer follows the scan: frame 7 of a stack of 3 planes and 4 time
    /// points is plane 1 of time point 2.
    /// </summary>
    [Fact]
    public void V3_ScanFrameNumberGivesThePositionsInTheProcessViewer()
    {
      int ImageID = m_App.Run(delegate()
      {
        return NewImage(DMExperiment.CreateNewExperiment("ViewerTest").ElementID,
          new EDimIdentifier[] { EDimIdentifier.eDim_x, EDimIdentifier.eDim_y, EDimIdentifier.eDim_z, EDimIdentifier.eDim_t }, new ulong[] { 16, 16, 3, 4 });
      });
      ViewerControlDouble Viewer = null;
      try
      {
        int[] Positions = m_App.Run(delegate()
        {
          Viewer = new ViewerControlDouble(EProcessViewerFlags.eScanEnabled);
          ((ITSubjectEntry<uint>)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentDCImageID).Set((uint)ImageID);
          ((ITSubjectEntry<uint>)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentFrameNr).Set(7u);
          SubjectManager.Update();
          return ViewerControlDouble.SubjectNode.Instance.CurrentDimPositions.Get();
        });
        Assert.Equal(new int[] { 1, 2 }, Positions);
      }
      finally
      {
        m_App.Run(delegate()
        {
          if (Viewer != null)
            Viewer.Dispose();
          ((ITSubjectEntry<uint>)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentDCImageID).Set(0u);
          ((ITSubjectEntry<uint>)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentFrameNr).Set(0u);
          SubjectManager.Update();
        });
        Delete(ImageID);
      }
    }

    /// <summary>
    /// An experiment holding a line (one dimension, which the viewer leaves out) before a stack of
    /// 4 planes: its gallery shows one thumbnail a plane of the stack.
    /// </summary>
    [Fact]
    public void V3_GalleryOfAnExperimentWithALineShowsTheStack()
    {
      int StackID = m_App.Run(delegate()
      {
        int ExperimentID = DMExperiment.CreateNewExperiment("ViewerTest").ElementID;
        NewImage(ExperimentID, new EDimIdentifier[] { EDimIdentifier.eDim_x }, new ulong[] { 64 });
        return NewImage(ExperimentID, new EDimIdentifier[] { EDimIdentifier.eDim_x, EDimIdentifier.eDim_y, EDimIdentifier.eDim_z }, new ulong[] { 64, 64, 4 });
      });
      Select(StackID);
      try
      {
        ViewerGallery Gallery = OpenGallery();
        // The experiment is picked in the tree while the gallery is open.
        Select(m_App.Run(delegate() { return DMExperiment.GetParentExperiment(DataManager.Instance.Factory.GetElement(StackID)).ElementID; }));
        Assert.Equal(4, Thumbnails(Gallery).Count);
      }
      finally
      {
        m_App.Run(delegate() { m_Viewer.GalleryEnabled.Set(false); SubjectManager.Update(); });
        Delete(StackID);
      }
    }

    /// <summary> Opens the gallery with the last button of the channel buttons, as a click does. </summary>
    private ViewerGallery OpenGallery()
    {
      m_App.Run(delegate()
      {
        List<Control> Buttons = new List<Control>();
        Collect(Visible(typeof(ViewerButtonsChannel))[0], typeof(VelmeTro.SubControls.ToolBarBtn), Buttons);
        Control Gallery = Buttons[Buttons.Count - 1];
        Mouse(Gallery, "MouseDown", MouseButtons.Left, 2, 2);
        Mouse(Gallery, "MouseUp", MouseButtons.Left, 2, 2);
        ((Button)Gallery).PerformClick();
      });
      Settle();
      return (ViewerGallery)Assert.Single(Visible(typeof(ViewerGallery)));
    }

    /// <summary> The frame numbers of the gallery's filled thumbnails, in layout order. </summary>
    private List<int> Thumbnails(ViewerGallery Gallery)
    {
      return m_App.Run(delegate()
      {
        List<int> Frames = new List<int>();
        foreach (object Thumbnail in (System.Collections.ArrayList)typeof(ViewerGallery).GetField("m_thumbnails", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Gallery))
          if ((int)Thumbnail.GetType().GetProperty("FrameNumber").GetValue(Thumbnail, null) >= 0)
            Frames.Add((int)Thumbnail.GetType().GetProperty("FrameNumber").GetValue(Thumbnail, null));
        return Frames;
      });
    }

    /// <summary>
    /// The gallery of a stack of 4 planes, collapsed over the viewer with its splitter's grip, lays
    /// out every plane in its grid, and so it does for another stack selected in the tree.
    /// </summary>
    [Fact]
    public void V3_CollapsedGalleryShowsTheStack()
    {
      int StackID = NewStack();
      int OtherID = NewStack();
      Select(StackID);
      ViewerGallery Gallery = null;
      try
      {
        Gallery = OpenGallery();
        m_App.Run(delegate() { Gallery.GallerySplitter.ToggleState(); });
        Settle();
        Assert.Equal(new List<int> { 0, 1, 2, 3 }, Thumbnails(Gallery));
        Select(OtherID);
        Assert.Equal(new List<int> { 0, 1, 2, 3 }, Thumbnails(Gallery));
      }
      finally
      {
        m_App.Run(delegate()
        {
          if (Gallery != null && Gallery.GallerySplitter.State == VelmeTro.GUI.SplitterState.Collapsed)
            Gallery.GallerySplitter.ToggleState();
          m_Viewer.GalleryEnabled.Set(false);
          SubjectManager.Update();
        });
        Delete(OtherID);
        Delete(StackID);
      }
    }

    /// <summary>
    /// With the current frame deep in a stack of 20 planes, switching a channel off keeps that
    /// frame in the gallery's strip.
    /// </summary>
    [Fact]
    public void V3_GalleryKeepsTheCurrentFrameInViewWhenTheChannelsChange()
    {
      int StackID = m_App.Run(delegate() { return NewImage(64, 64, new string[] { "Red", "Green" }, 20, (c, z, x, y) => 100); });
      Select(StackID);
      try
      {
        ViewerGallery Gallery = OpenGallery();
        m_App.Run(delegate() { m_Viewer.CurrentImageFrameIndex.Set(15); SubjectManager.Update(); });
        Settle();
        Assert.Contains(15, Thumbnails(Gallery));
        m_App.Run(delegate() { m_Viewer.ActiveChannels.Set(1u); SubjectManager.Update(); });
        Settle();
        Assert.Contains(15, Thumbnails(Gallery));
      }
      finally
      {
        m_App.Run(delegate() { m_Viewer.GalleryEnabled.Set(false); SubjectManager.Update(); });
        Delete(StackID);
      }
    }

    /// <summary>
    /// A decorator registered for the mouse and painting sets and unregistered again is no longer
    /// tied to the proxy: disposing it after the proxy is disposed reaches nothing.
    /// </summary>
    [Fact]
    public void V2_AnUnregisteredDecoratorIsDisposedAfterItsProxy()
    {
      m_App.Run(delegate()
      {
        using (Panel Display = new Panel())
        {
          ViewerEventProxy Proxy = new ViewerEventProxy(Display);
          LASLife.Viewer.Decorator.BDecorator Decorator = new LASLife.Viewer.Decorator.BDecorator(Display);
          Proxy.RegisterDecoratorWithEventSet(Decorator, EDecoratorEventSet.eMouse | EDecoratorEventSet.ePainting);
          Proxy.Unregister(Decorator);
          Proxy.Dispose();
          Decorator.Dispose();
        }
      });
    }

    [Fact]
    public void V4_ThreeDViewsStopAtTheirLicenceAndTheFallbackDisplayShowsTheProjection()
    {
      // A z stack for the 3D projection, a 2D image for the surface (Topo 3D). Both tools stand
      // behind a licence; the test starts behind that gate as the process panel switches to them.
      int StackID = NewStack();
      int SurfaceID = m_App.Run(delegate() { return NewImage(64, 64, new string[] { "Gray" }, 1, (c, z, x, y) => x < 32 ? 250 : 10); });
      try
      {
        foreach (string Tool in new string[] { "ID_Process_3DProjection", "ID_Process_Topo3D" })
        {
          Select(Tool == "ID_Process_Topo3D" ? SurfaceID : StackID);
          Control Process = m_App.Run(delegate()
          {
            GUISubjectNode.Instance.WorkflowBar.Set(CommonDataStructures.EWorkflowBar.eWFB_Process);
            SubjectManager.Update();
            Control Panel = Assert.Single(Visible(typeof(LASLife.Process.ProcessPanelMain)));
            typeof(LASLife.Process.ProcessPanelMain).GetMethod("SwitchToProcessControl", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Panel, new object[] { Tool });
            return (Control)Assert.Single(Visible(typeof(LASLife.Process.ProcessControl)));
          });
          Settle();
          // The refused licence keeps the 3D window hidden; the viewer shows its 2D display.
          Control View = Assert.Single(Visible(Tool == "ID_Process_Topo3D" ? typeof(ViewerControlTopo3D) : typeof(ViewerControlSingleOpenGL)));
          Assert.Empty(m_App.Run(delegate() { List<Control> Found = new List<Control>(); Collect(View, typeof(ViewerTopo3D), Found); Collect(View, typeof(ViewerOpenGL3DPreview), Found); return Found; }));
          if (Tool == "ID_Process_3DProjection")
          {
            // Behind the gate the preview projects the stack (slices one pixel thick); the
            // fallback display draws the projection.
            m_App.Run(delegate()
            {
              object Subject = Process.GetType().GetField("m_ProcessControl3DProjSubject", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Process);
              ITSubjectEntry<ImageProcessing.ProjectionFilter.ParameterSet> Parameters = (ITSubjectEntry<ImageProcessing.ProjectionFilter.ParameterSet>)Subject.GetType().GetField("ProjectionFilterParameterSet").GetValue(Subject);
              ImageProcessing.ProjectionFilter.ParameterSet Thick = (ImageProcessing.ProjectionFilter.ParameterSet)Parameters.Get().Clone();
              Thick.SliceThickness = 1.0;
              Parameters.Set(Thick);
              SubjectManager.Update();
              Process.GetType().GetMethod("Preview", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Process, null);
            });
            Settle();
            List<Control> Displays = m_App.Run(delegate() { List<Control> Found = new List<Control>(); Collect(View, typeof(ViewerDisplayImage), Found); return Found; });
            Assert.True(Colours((ViewerDisplayImage)Assert.Single(Displays))[2] > 0, "the fallback display shows the projection");
          }
        }
      }
      finally
      {
        m_App.Run(delegate()
        {
          GUISubjectNode.Instance.WorkflowBar.Set(CommonDataStructures.EWorkflowBar.eWFB_Acquire);
          SubjectManager.Update();
        });
        Delete(SurfaceID);
        Delete(StackID);
      }
    }
  }
}
