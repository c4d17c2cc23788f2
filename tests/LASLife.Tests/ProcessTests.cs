using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CommonDataStructures;
using CommonDataStructures.License;
using CommonDataStructures.ROIs;
using GUISubject;
using ImageConversion;
using ImageProcessing;
using LASLife.GUI;
using LASLife.Modules;
using LASLife.Process;
using Quantification;
using SoftwarePatterns;
using TaldeVel;
using Xunit;

namespace LASLife.Tests
{
  /// <summary>
  /// What the process and quantify tests share: images made in the data container beside an
  /// experiment of their own, the tree selection, the process panel's tools opened as the panel
  /// opens them for a tree node, their buttons clicked, and the exceptions that reach the
  /// program's message loop (they would show the program's error box).
  /// </summary>
  public static class ProcessTools
  {
    /// <summary> Exceptions that reached the message loop since the last Take. </summary>
    private static readonly List<Exception> s_Errors = new List<Exception>();
    private static bool s_bListening;

    /// <summary> Makes sure the exceptions of the message loop are kept. </summary>
    public static void Listen(LASLifeApp App)
    {
      if (s_bListening)
        return;
      s_bListening = true;
      App.Run(delegate() { Application.ThreadException += delegate(object o, ThreadExceptionEventArgs e) { s_Errors.Add(e.Exception); }; });
    }

    /// <summary> The exceptions kept so far, as text; they are forgotten. </summary>
    public static string TakeErrors()
    {
      string Text = string.Join("\n", s_Errors.ConvertAll(e => e.ToString()).ToArray());
      s_Errors.Clear();
      return Text;
    }

    private static DMDimensionDescription Dim(EDimIdentifier ID, int Count, ulong Stride, double Spacing)
    {
      DMDimensionDescription Dim = new DMDimensionDescription();
      Dim.DimID = ID;
      Dim.NumberOfElements = (ulong)Count;
      Dim.Length = Spacing * (Count - 1);
      Dim.Unit = "m";
      Dim.MemoryIncrement = new DMMemoryIncrement(Stride, 0);
      return Dim;
    }

    /// <summary>
    /// A new experiment with one 8 bit image: x, y, the channels as planes (three are red, green
    /// and blue), then the third dimension (z, or another one) when Depth > 0; Value(x, y, z, c).
    /// Voxels are Spacing (1 micrometre) apart.
    /// </summary>
    public static DMImage NewImage(string Name, int Width, int Height, int Depth, int Channels, Func<int, int, int, int, int> Value, EDimIdentifier Third = EDimIdentifier.eDim_z, double Spacing = 1e-6)
    {
      return NewImage(DMExperiment.CreateNewExperiment(Name).ElementID, Name, Width, Height, Depth, 0, Channels, Value, Third, EDimIdentifier.eDim_void, Spacing);
    }

    /// <summary>
    /// Like NewImage, in the element ParentID, with a fourth dimension when Depth4 > 0; z of Value
    /// then counts the planes of both (third first).
    /// </summary>
    public static unsafe DMImage NewImage(int ParentID, string Name, int Width, int Height, int Depth, int Depth4, int Channels, Func<int, int, int, int, int> Value, EDimIdentifier Third, EDimIdentifier Fourth, double Spacing = 1e-6)
    {
      DMImageDescription Desc = new DMImageDescription();
      ulong Plane = (ulong)(Width * Height);
      Desc.AddDimDescription(Dim(EDimIdentifier.eDim_x, Width, 1, Spacing), true);
      Desc.AddDimDescription(Dim(EDimIdentifier.eDim_y, Height, (ulong)Width, Spacing), true);
      if (Depth > 0)
        Desc.AddDimDescription(Dim(Third, Depth, Plane * (ulong)Channels, Spacing), true);
      if (Depth4 > 0)
        Desc.AddDimDescription(Dim(Fourth, Depth4, Plane * (ulong)(Channels * Depth), Spacing), true);
      for (int c = 0; c < Channels; ++c)
      {
        DMChannelDescription Chan = new DMChannelDescription();
        Chan.DataType = EDataType.eInteger;
        Chan.ChannelTag = (Channels == 3) ? new[] { EChannelTag.eChan_R, EChannelTag.eChan_G, EChannelTag.eChan_B }[c] : (c == 0) ? EChannelTag.eChan_G : EChannelTag.eChan_R;
        Chan.Resolution = 8;
        Chan.Max = 255;
        Chan.NameOfMeasuredQuantity = "Intensity";
        Chan.Unit = "";
        Chan.LUTName = (c == 0) ? "Green" : "Red";
        Chan.MemoryOffset = new DMMemoryIncrement(Plane * (ulong)c, 0);
        Desc.AddChannelDescription(Chan, false);
      }
      DMImage Image = DMImage.CreateNewImage(Name, "", Desc, Desc.RequiredMemorySize, ParentID);
      MemoryAccess Access = Image.GetMemory(true);
      byte* p = (byte*)Access.GetMemoryPtr();
      for (int z = 0; z < Math.Max(1, Depth) * Math.Max(1, Depth4); ++z)
        for (int c = 0; c < Channels; ++c)
          for (int y = 0; y < Height; ++y)
            for (int x = 0; x < Width; ++x)
              p[(ulong)(z * Channels + c) * Plane + (ulong)(y * Width + x)] = (byte)Value(x, y, z, c);
      Access.Dispose();
      return Image;
    }

    /// <summary> Sample x, y of channel c in plane z, read through the image's own description. </summary>
    public static unsafe int Pixel(IImage Image, int x, int y, int z = 0, int c = 0)
    {
      DMImageDescription Desc = Image.GetImageDescription();
      DMChannelDescription Chan = Desc.GetChannelDescription(c);
      ulong Offset = Chan.MemoryOffset.BytesInc
        + (ulong)x * Desc.GetDimDescription(0).MemoryIncrement.BytesInc
        + (ulong)y * Desc.GetDimDescription(1).MemoryIncrement.BytesInc;
      if (z > 0)
        Offset += (ulong)z * Desc.GetDimDescription(2).MemoryIncrement.BytesInc;
      MemoryAccess Access = Image.GetMemory(false);
      byte* p = (byte*)Access.GetMemoryPtr() + Offset;
      int Value = (Chan.DataType == EDataType.eFloat) ? (int)*(float*)p : (Chan.Resolution > 8) ? *(ushort*)p : *p;
      Access.Dispose();
      return Value;
    }

    /// <summary> Selects the element in the experiment tree, as a click on its node does. </summary>
    public static void Select(int ElementID)
    {
      ExpTreeSubjectNode.Instance.SelectedElementID.Set(ElementID);
      SubjectManager.Update();
    }

    /// <summary> Chooses a workflow on the workflow bar. </summary>
    public static void Workflow(EWorkflowBar Workflow)
    {
      GUISubjectNode.Instance.WorkflowBar.Set(Workflow);
      SubjectManager.Update();
    }

    /// <summary> The process panel of the main window. </summary>
    public static ProcessPanelMain Panel
    {
      get { return (ProcessPanelMain)GUIManager.Instance().GetRegisteredControl("ProcessPanelMain"); }
    }

    /// <summary> The tool the process panel shows. </summary>
    public static ProcessControl Current
    {
      get { return (ProcessControl)typeof(ProcessPanelMain).GetField("m_CurrentProcessControl", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Panel); }
    }

    /// <summary>
    /// Opens the tool of a process tree node in the process panel as the panel does for the node's
    /// ID (the licence of the tree is behind this).
    /// </summary>
    public static T Open<T>(string ToolID) where T : ProcessControl
    {
      Workflow(EWorkflowBar.eWFB_Process);
      typeof(ProcessPanelMain).GetMethod("SwitchToProcessControl", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Panel, new object[] { ToolID });
      SubjectManager.Update();
      return (T)Current;
    }

    /// <summary> The subject node of the shown tool, with its parameter entries. </summary>
    public static T Subject<T>() where T : ProcessControl.SubjectNode
    {
      return (T)ProcessControl.ProcessControlSubject;
    }

    /// <summary> A parameter entry of the shown tool's subject node, by field name. </summary>
    public static ITSubjectEntry<T> Entry<T>(string Field)
    {
      object Subject = ProcessControl.ProcessControlSubject;
      return (ITSubjectEntry<T>)Subject.GetType().GetField(Field).GetValue(Subject);
    }

    /// <summary> Clicks a button of the tool's change buttons (m_ButtonApply, m_ButtonPreview, ...) once it is enabled. </summary>
    public static void Click(ProcessControl Tool, string Button)
    {
      Control Buttons = Find(Tool, typeof(ModuleChangeButtons));
      Button b = (Button)typeof(ModuleChangeButtons).GetField(Button, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Buttons);
      // The buttons follow the tool's state through the observers' posted updates.
      for (int i = 0; i < 100 && !b.Enabled; i++)
      {
        Application.DoEvents();
        SubjectManager.Update();
        Thread.Sleep(20);
      }
      Assert.True(b.Enabled, Button + " is not enabled");
      b.PerformClick();
    }

    /// <summary> The first control of the type below Parent. </summary>
    public static Control Find(Control Parent, Type Type)
    {
      foreach (Control Child in Parent.Controls)
      {
        if (Type.IsInstanceOfType(Child))
          return Child;
        Control Found = Find(Child, Type);
        if (Found != null)
          return Found;
      }
      return null;
    }

    /// <summary>
    /// Selects Source, opens the tool, lets Setup set its parameters (as its settings module
    /// does), clicks Apply and gives back the image it added beside Source.
    /// </summary>
    public static DMImage Apply(string ToolID, DMImage Source, Action Setup = null)
    {
      Select(Source.ElementID);
      ProcessControl Tool = Open<ProcessControl>(ToolID);
      Assert.NotNull(Tool);
      if (Setup != null)
        Setup();
      SubjectManager.Update();
      int Before = Results(Source).Count;
      Click(Tool, "m_ButtonApply");
      List<DMImage> After = Results(Source);
      Assert.Equal(Before + 1, After.Count);
      return After[After.Count - 1];
    }

    /// <summary>
    /// The result the tool computes from its input with its parameters (what Preview and Apply
    /// store), for a tool whose own licence check keeps both buttons off.
    /// </summary>
    public static DMImage Compute(ProcessControl Tool)
    {
      return (DMImage)Tool.GetType().GetMethod("CreateTempResultImage", BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null).Invoke(Tool, null);
    }

    /// <summary> The recorded hardware settings of a scan with a 63x/1.40 oil objective. </summary>
    public class HardwareSetting : DMAttachment
    {
      public override string Name { get { return "HardwareSetting"; } }
      public override string Application { get { return "LAS AF"; } }
      public override System.Xml.XmlElement ToXML()
      {
        System.Xml.XmlDocument Document = new System.Xml.XmlDocument();
        Document.LoadXml("<Attachment Name='HardwareSetting' Application='LAS AF'><ScannerSetting/><FilterSetting>"
          + "<FilterSettingRecord ObjectName='HCX PL APO 63x/1.40 OIL' ClassName='CObjective' Attribute='NumericalAperture' Description='' Data='0' Variant='1.4' VariantType='5'/>"
          + "<FilterSettingRecord ObjectName='HCX PL APO 63x/1.40 OIL' ClassName='CObjective' Attribute='RefractionIndex' Description='' Data='0' Variant='1.518' VariantType='5'/>"
          + "</FilterSetting></Attachment>");
        return Document.DocumentElement;
      }
      public override bool InitializeFromXML(System.Xml.XmlElement Node) { return true; }
    }

    /// <summary>
    /// The real-world point (metres, centred on the image as the viewer's ROI decorator places
    /// them) of the pixel position x, y, counted in pixels from the image's top left edge.
    /// </summary>
    public static PointF World(IImage Image, double x, double y)
    {
      DMDimensionDescription X = Image.GetImageDescription().GetDimDescription(0), Y = Image.GetImageDescription().GetDimDescription(1);
      return new PointF((float)(-X.Origin - X.Length / 2 + x * X.Length / (X.NumberOfElements - 1)),
        (float)(Y.Origin - Y.Length / 2 + y * Y.Length / (Y.NumberOfElements - 1)));
    }

    /// <summary> Width, height (and further dimension sizes) of an image. </summary>
    public static string Size(IImage Image)
    {
      DMImageDescription Desc = Image.GetImageDescription();
      string Text = "";
      for (int d = 0; d < Desc.NumberOfDimensions; ++d)
        Text += (d > 0 ? "x" : "") + Desc.GetDimDescription(d).NumberOfElements;
      return Text + "/" + Desc.NumberOfChannels;
    }

    /// <summary> The images of the experiment of Source other than Source, in tree order. </summary>
    public static List<DMImage> Results(DMImage Source)
    {
      List<DMImage> Images = new List<DMImage>();
      DMObject Parent = Source.GetParentElement();
      foreach (DMObjectChildInfo Info in Parent.GetChildrenInfo())
      {
        DMImage Image = DataManager.RetrieveImage(Info.ElementID);
        if (Image != null && Image.ElementID != Source.ElementID)
          Images.Add(Image);
      }
      return Images;
    }
  }

  /// <summary>
  /// The process workflow: the process tree behind its licence, and each tool of the process
  /// panel created as the panel creates it for its tree node, applied to images made here.
  /// </summary>
  [Collection("Application")]
  public class ProcessTests
  {
    private LASLifeApp m_App;

    public ProcessTests(LASLifeApp App)
    {
      m_App = App;
      ProcessTools.Listen(App);
    }

    [Fact]
    public void LiteOffersAdjustColourWhichBrightensTheChosenChannel()
    {
      ArrayList Tags = new ArrayList();
      DMImage Source = null;
      m_App.Run(delegate()
      {
        Source = ProcessTools.NewImage("P2Colour", 8, 4, 0, 2, (x, y, z, c) => (c == 0) ? 40 + 2 * x : 100);
        ProcessTools.Select(Source.ElementID);
        // The workflow bar's Process: the Lite program shows Adjust Colour, by its name (and the
        // HSV Colours entry after it by its own), whatever is chosen.
        ProcessTools.Workflow(EWorkflowBar.eWFB_Acquire);
        ProcessTools.Workflow(EWorkflowBar.eWFB_Process);
        foreach (System.Windows.Forms.TreeNode Group in (ArrayList)ProcessSubjectNode.Instance.ProcessTreeNodes.Get())
          foreach (System.Windows.Forms.TreeNode Node in Group.Nodes)
            if (Node.Tag != null)
              Tags.Add(Node.Tag + " " + Node.Text + ", " + Node.NextNode.Text);
        ProcessControlAdjustColour Tool = (ProcessControlAdjustColour)ProcessTools.Current;
        ProcessControlAdjustColour.SubjectNode Subject = ProcessTools.Subject<ProcessControlAdjustColour.SubjectNode>();
        AdjustColorsFilter.ParameterSet Params = Subject.AdjustColorsFilterParameterSet.Get();
        Params.ChannelParamsArray[0].brightness = 40;
        Subject.AdjustColorsFilterParameterSet.Set(Params);
        SubjectManager.Update();
        ProcessTools.Click(Tool, "m_ButtonApply");
      });

      Assert.Equal(new object[] { "ID_Process_AdjustColour Adjust Colour, HSV Colors" }, Tags.ToArray());
      DMImage Result = m_App.Run(() => ProcessTools.Results(Source)[0]);
      // 40 % of 255 added to the green channel, the red one as it was.
      Assert.Equal(142, ProcessTools.Pixel(Result, 0, 0));
      Assert.Equal(156, ProcessTools.Pixel(Result, 7, 3));
      Assert.Equal(100, ProcessTools.Pixel(Result, 3, 1, 0, 1));
      Assert.Equal("", ProcessTools.TakeErrors());
    }

    [Fact]
    public void AdjustColourInvertsOnlyTheChosenChannel()
    {
      DMImage Source = null;
      m_App.Run(delegate()
      {
        Source = ProcessTools.NewImage("P2Invert", 4, 3, 0, 2, (x, y, z, c) => (c == 0) ? 40 : 100);
        ProcessTools.Select(Source.ElementID);
        ProcessControl Tool = ProcessTools.Open<ProcessControl>("ID_Process_AdjustColour");
        Control Module = ProcessTools.Find(Tool, typeof(ModuleAdjustColorsFilterSettings));
        // The second channel (after "All") is chosen, then Invert is ticked.
        ((VelmeTro.GUI.LMSComboBox)Module.Controls.Find("m_ComboChannel", true)[0]).SelectedIndex = 2;
        ((CheckBox)typeof(ModuleAdjustColorsFilterSettings).GetField("m_CheckBoxInvert", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Module)).Checked = true;
        SubjectManager.Update();
        ProcessTools.Click(Tool, "m_ButtonApply");
      });
      DMImage Result = m_App.Run(() => ProcessTools.Results(Source)[0]);
      // The second channel inverted (255 - 100), the first as it was.
      Assert.Equal(new[] { 40, 155 }, new[] { ProcessTools.Pixel(Result, 1, 1), ProcessTools.Pixel(Result, 1, 1, 0, 1) });
      Assert.Equal("", ProcessTools.TakeErrors());
    }

    [Fact]
    public void AdjustColourTakesAnExperimentOpenedWhileItIsShown()
    {
      string File = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "process-open-" + Guid.NewGuid().ToString("N") + ".lif");
      int Shown = m_App.Messages.Count;
      int Entries = m_App.Run(delegate()
      {
        DMExperiment Experiment = DMExperiment.GetParentExperiment(ProcessTools.NewImage("P2OpenedRGB", 8, 4, 0, 3, (x, y, z, c) => 60));
        Assert.True(DataContainerClient.Instance().SaveElement(Experiment.ElementID, File, null));
        Experiment.Delete();
        ProcessTools.Select(0);
        ProcessTools.Workflow(EWorkflowBar.eWFB_Acquire);
        ProcessTools.Workflow(EWorkflowBar.eWFB_Process);
        // File > Open (and the command line) of an experiment while Adjust Colour is shown.
        new GUISubject.Commands.Command_LoadDMExperiment() { preLoadFileName = File }.Do();
        return ((VelmeTro.GUI.LMSComboBox)ProcessTools.Find(ProcessTools.Current, typeof(ModuleAdjustColorsFilterSettings)).Controls.Find("m_ComboChannel", true)[0]).Items.Count;
      });
      System.IO.File.Delete(File);
      Assert.Equal("", ProcessTools.TakeErrors() + string.Join("\n", m_App.Messages.GetRange(Shown, m_App.Messages.Count - Shown)));
      // All channels, then red, green and blue of the colour image.
      Assert.Equal(4, Entries);
    }

    [Fact]
    public void AdjustToolsSharpenPhaseColourBackgroundAndDenoise()
    {
      m_App.Run(delegate()
      {
        Func<int, int, int, int, int> Step = (x, y, z, c) => (x < 4) ? 30 : 120;
        Func<int, int, int, int, int> Dot = (x, y, z, c) => (x == 3 && y == 2) ? 200 : 10;
        DMImage Sharpened = ProcessTools.Apply("ID_Process_Sharpness", ProcessTools.NewImage("P2Sharpen", 8, 5, 0, 1, Step));
        DMImage HighPassed = ProcessTools.Apply("ID_Process_HighPass", ProcessTools.NewImage("P2HighPass", 8, 5, 0, 1, Step));
        DMImage Phased = ProcessTools.Apply("ID_Process_Phase", ProcessTools.NewImage("P2Phase", 8, 5, 0, 1, (x, y, z, c) => 10 * x), delegate()
        {
          PhaseCorrectionFilter.ParameterSet Params = ProcessTools.Subject<ProcessControlPhase.SubjectNode>().PhaseCorrectionFilterParameterSet.Get();
          Params.Displacement = 2;
          ProcessTools.Subject<ProcessControlPhase.SubjectNode>().PhaseCorrectionFilterParameterSet.Set(Params);
        });
        DMImage Coloured = ProcessTools.Apply("ID_Process_HSVColors", ProcessTools.NewImage("P2HSV", 4, 3, 0, 3, (x, y, z, c) => (c == 0) ? 200 : 0), delegate()
        {
          HSVColorsFilter.ParameterSet Params = ProcessTools.Subject<ProcessControlHSVColor.SubjectNode>().HSVColorsFilterParameterSet.Get();
          Params.ChannelParamsArray[0].Hue = 120;
          ProcessTools.Subject<ProcessControlHSVColor.SubjectNode>().HSVColorsFilterParameterSet.Set(Params);
        });
        DMImage Background = ProcessTools.Apply("ID_Process_Background", ProcessTools.NewImage("P2Background", 8, 5, 0, 1, Step), delegate()
        {
          BackgroundSubFilter.ParameterSet Params = ProcessTools.Subject<ProcessControlBackgroundSub.SubjectNode>().BackgroundSubFilterParameterSet.Get();
          Params.ChannelParamsArray[0].threshold = 25;
          ProcessTools.Subject<ProcessControlBackgroundSub.SubjectNode>().BackgroundSubFilterParameterSet.Set(Params);
        });
        DMImage Baseline = ProcessTools.Apply("ID_Process_Baseline", ProcessTools.NewImage("P2Baseline", 8, 5, 0, 1, Step));
        DMImage Median = ProcessTools.Apply("ID_Process_Median", ProcessTools.NewImage("P2Median", 8, 5, 0, 1, Dot));
        DMImage Blurred = ProcessTools.Apply("ID_Process_Blur", ProcessTools.NewImage("P2Blur", 8, 5, 0, 1, Dot));
        Func<DMImage, int, int, int> P = (i, x, y) => ProcessTools.Pixel(i, x, y);
        // Sharpening (weight 2) overshoots both sides of the step 30 | 120, high pass keeps the edge.
        Assert.Equal(new[] { 0, 180, 30, 0 }, new[] { P(Sharpened, 3, 2), P(Sharpened, 4, 2), P(HighPassed, 4, 2), P(HighPassed, 6, 2) });
        // Every second line moved by the displacement.
        Assert.Equal(new[] { 30, 50 }, new[] { P(Phased, 3, 0), P(Phased, 3, 1) });
        // Red turned by 120 degrees is green.
        Assert.Equal(new[] { 0, 200, 0 }, new[] { ProcessTools.Pixel(Coloured, 0, 0, 0, 0), ProcessTools.Pixel(Coloured, 0, 0, 0, 1), ProcessTools.Pixel(Coloured, 0, 0, 0, 2) });
        // Background threshold 25 and the baseline (the minimum 30) taken off.
        Assert.Equal(new[] { 5, 95, 0, 90 }, new[] { P(Background, 0, 0), P(Background, 5, 0), P(Baseline, 0, 0), P(Baseline, 5, 0) });
        // The median drops the dot, the blur spreads it over its 3 x 3 neighbours: (200 + 8 * 10) / 9.
        Assert.Equal(new[] { 10, 31, 31, 10 }, new[] { P(Median, 3, 2), P(Blurred, 3, 2), P(Blurred, 2, 1), P(Blurred, 0, 0) });
      });
      Assert.Equal("", ProcessTools.TakeErrors());
    }

    [Fact]
    public void DeconvolutionAndPointSpreadFunctions()
    {
      m_App.Run(delegate()
      {
        // A point blurred over its neighbours, in a stack of three slices.
        Func<int, int, int, int, int> Spot = (x, y, z, c) => (z != 1) ? 20 : (x == 4 && y == 4) ? 200 : (Math.Abs(x - 4) <= 1 && Math.Abs(y - 4) <= 1) ? 100 : 20;
        DMImage Blurred = ProcessTools.NewImage("P3Deconv", 9, 9, 3, 1, Spot);
        DMImage Psf = ProcessTools.NewImage("P3Psf", 9, 9, 3, 1, Spot);
        DMImage Deconvolved = ProcessTools.Apply("ID_Process_Deconv", Blurred, delegate()
        {
          ProcessTools.Subject<ProcessControlDeconv.SubjectNode>().FirstImageID.Set(Blurred.ElementID);
          ProcessTools.Subject<ProcessControlDeconv.SubjectNode>().SecondImageID.Set(Psf.ElementID);
        });
        DMImage Sted = ProcessTools.Apply("ID_STED_PSF_Generate", Blurred);
        DMImage FourPi = ProcessTools.Apply("ID_Process_4PIDeconv", Blurred, delegate()
        {
          ProcessTools.Entry<double>("m_ISERatio1").Set(50);
          ProcessTools.Entry<int>("m_ISEDistance1").Set(1);
        });
        Blurred = ProcessTools.NewImage("P3Fine", 16, 16, 3, 1, Spot, EDimIdentifier.eDim_z, 0.05e-6);
        Blurred.SetAttachment(new ProcessTools.HardwareSetting(), true);
        DMImage Generated = ProcessTools.Apply("ID_Deblur_PSF_Generate", Blurred, delegate()
        {
          PSFGenerator.ParameterSet Params = ProcessTools.Subject<ProcessControlPSFGenerator.SubjectNode>().PSFGeneratorParameterSet.Get();
          Params.Width = 16;
          ProcessTools.Subject<ProcessControlPSFGenerator.SubjectNode>().PSFGeneratorParameterSet.Set(Params);
        });
        ProcessTools.Select(Blurred.ElementID);
        ProcessControl Deblur2D = ProcessTools.Open<ProcessControl>("ID_Deconvolution2D");
        bool bOperational2D = Deblur2D.Operational;
        DMImage Deblurred2D = ProcessTools.Compute(Deblur2D);
        ProcessControl Deblur3D = ProcessTools.Open<ProcessControl>("ID_Deblur");
        bool bOperational3D = Deblur3D.Operational;
        DMImage Deblurred3D = ProcessTools.Compute(Deblur3D);
        Func<IImage, int[]> Spots = i => new[] { ProcessTools.Pixel(i, 4, 4, 1), ProcessTools.Pixel(i, 3, 4, 1), ProcessTools.Pixel(i, 0, 0, 1) };
        // With the spot as its own PSF the point comes up (200 to full scale) and the background
        // goes down.
        Assert.Equal(new[] { 255, 165, 16 }, Spots(Deconvolved));
        // A STED PSF narrower than a pixel, and the 4Pi side lobes taken off the stack.
        Assert.Equal(new[] { 255, 0, 0 }, new[] { ProcessTools.Pixel(Sted, 4, 4), ProcessTools.Pixel(Sted, 3, 4), ProcessTools.Pixel(Sted, 0, 0) });
        Assert.Equal(new[] { 100, 50, 10 }, Spots(FourPi));
        // The generated PSF is brightest in its centre and fainter out of focus and to the side.
        Assert.Equal("16x16x3/1", ProcessTools.Size(Generated));
        Assert.Equal(new[] { 255, 206, 165 }, new[] { ProcessTools.Pixel(Generated, 8, 8, 1), ProcessTools.Pixel(Generated, 8, 8, 0), ProcessTools.Pixel(Generated, 10, 8, 1) });
        // Both deblur tools stop at their licence; behind it they sharpen the spot.
        Assert.False(bOperational2D);
        Assert.False(bOperational3D);
        Assert.Equal(new[] { 255, 134, 20 }, Spots(Deblurred2D));
        Assert.Equal(new[] { 255, 136, 20 }, Spots(Deblurred3D));
      });
      Assert.Equal("", ProcessTools.TakeErrors());
    }

    /// <summary>
    /// The deblur tool's PSF dialog, made and filled as its Set PSF button does it, opens with the
    /// experiment selected instead of an image, and keeps the PSF chosen before.
    /// </summary>
    [Fact]
    public void PSFDialogOpensForASelectionThatIsNoImage()
    {
      m_App.Run(delegate()
      {
        DMImage Psf = ProcessTools.NewImage("P3NoImage", 8, 8, 2, 1, (x, y, z, c) => 20);
        ProcessTools.Select(Psf.GetParentElement().ElementID);
        using (LASLife.Forms.DialogSelectPSFs Dialog = new LASLife.Forms.DialogSelectPSFs(null))
        {
          Dialog.PsfImageElements = new int[] { Psf.ElementID };
          Assert.Equal(Psf.ElementID, Dialog.PSFImageElement(0));
        }
      });
      Assert.Equal("", ProcessTools.TakeErrors());
    }

    [Fact]
    public void SegmentationToolsThresholdMorphologySeedingAndDistance()
    {
      m_App.Run(delegate()
      {
        // A 3 x 3 square of 150 on 20.
        Func<int, int, int, int, int> Square = (x, y, z, c) => (x >= 2 && x <= 4 && y >= 2 && y <= 4) ? 150 : 0;
        DMImage Thresholded = ProcessTools.Apply("ID_Process_Thresholding", ProcessTools.NewImage("P4Threshold", 7, 7, 0, 1, Square), delegate()
        {
          ThresholdFilter.ParameterSet Params = ProcessTools.Subject<ProcessControlThreshold.SubjectNode>().ThresholdFilterParameterSet.Get();
          Params.ThresholdArray[0].Lower = 100;
          Params.ThresholdArray[0].Binary = true;
          ProcessTools.Subject<ProcessControlThreshold.SubjectNode>().ThresholdFilterParameterSet.Set(Params);
        });
        DMImage Dilated = ProcessTools.Apply("ID_Process_Morphological_Filters", ProcessTools.NewImage("P4Morph", 7, 7, 0, 1, Square), delegate()
        {
          ProcessTools.Subject<ProcessControlMorphFilters.SubjectNode>().RequiredFilter.Set((int)EMorphTransformationType.Dilate);
        });
        DMImage Distance = ProcessTools.Apply("ID_Process_DistanceTransform", ProcessTools.NewImage("P4Distance", 7, 7, 0, 1, Square));
        DMImage Stack = ProcessTools.NewImage("P4Seeding", 7, 7, 2, 1, (x, y, z, c) => (x == 6) ? 150 : Square(x, y, z, c));
        ProcessTools.Select(Stack.ElementID);
        ProcessControl Seeding = ProcessTools.Open<ProcessControl>("ID_Process_Seeding");
        bool bOperational = Seeding.Operational;
        SeedingFilter.ParameterSet Seed = ProcessTools.Entry<SeedingFilter.ParameterSet>("SeedingFilterParameterSet").Get();
        Seed.SeedingPoint.X = 3; Seed.SeedingPoint.Y = 3; Seed.LowerThreshold = 100; Seed.UpperThreshold = 255;
        ProcessTools.Entry<SeedingFilter.ParameterSet>("SeedingFilterParameterSet").Set(Seed);
        SubjectManager.Update();
        DMImage Seeded = ProcessTools.Compute(Seeding);
        Func<IImage, int[]> Row = i => new[] { 0, 1, 2, 3, 4, 5, 6 }.Select(x => ProcessTools.Pixel(i, x, 3)).ToArray();
        // In range made full scale (still so after the tools that came later); the square one
        // pixel wider; each square pixel's distance to the background.
        Assert.Equal(new[] { 0, 0, 255, 255, 255, 0, 0 }, Row(Thresholded));
        Assert.Equal(new[] { 0, 150, 150, 150, 150, 150, 0 }, Row(Dilated));
        Assert.Equal(new[] { 0, 0, 1, 2, 1, 0, 0 }, Row(Distance));
        // Seeding stops at its licence; behind it only the region connected to the seed stays.
        Assert.False(bOperational);
        Assert.Equal(new[] { 0, 0, 150, 150, 150, 0, 0 }, Row(Seeded));
      });
      Assert.Equal("", ProcessTools.TakeErrors());
    }

    [Fact]
    public void ThresholdAllKeepsTheThresholdOfEachChannel()
    {
      int[] Lower = m_App.Run(delegate()
      {
        DMImage Source = ProcessTools.NewImage("P4ThresholdAll", 4, 3, 0, 2, (x, y, z, c) => 100);
        ProcessTools.Select(Source.ElementID);
        Control Module = ProcessTools.Find(ProcessTools.Open<ProcessControl>("ID_Process_Thresholding"), typeof(ModuleThresholdFilterSettings));
        VelmeTro.GUI.LMSComboBox Channels = (VelmeTro.GUI.LMSComboBox)Module.Controls.Find("m_ComboChannel", true)[0];
        // The second channel (after "All") gets a lower threshold of its own, then All is chosen.
        Channels.SelectedIndex = 2;
        ((NumericUpDown)Module.Controls.Find("m_NumUpDownLower", true)[0]).Value = 50;
        Channels.SelectedIndex = 0;
        SubjectManager.Update();
        return ProcessTools.Subject<ProcessControlThreshold.SubjectNode>().ThresholdFilterParameterSet.Get().ThresholdArray.Select(t => t.Lower).ToArray();
      });
      // Showing All changes no channel.
      Assert.Equal(new[] { 0, 50 }, Lower);
      Assert.Equal("", ProcessTools.TakeErrors());
    }

    [Fact]
    public void VisualizationToolsProjectionTopographyAndContourPlot()
    {
      m_App.Run(delegate()
      {
        // Three slices; the brightest slice of each pixel is x % 3.
        Func<int, int, int, int, int> Stack = (x, y, z, c) => (z == x % 3) ? 100 + 10 * x : 20;
        DMImage Source = ProcessTools.NewImage("P5Stack", 6, 4, 3, 1, Stack);
        ProcessTools.Select(Source.ElementID);
        ProcessControl Projection = ProcessTools.Open<ProcessControl>("ID_Process_3DProjection");
        bool bProjection = Projection.Operational;
        ProjectionFilter.ParameterSet Projecting = (ProjectionFilter.ParameterSet)ProcessTools.Entry<ProjectionFilter.ParameterSet>("ProjectionFilterParameterSet").Get().Clone();
        Projecting.SliceThickness = 1.0;
        ProcessTools.Entry<ProjectionFilter.ParameterSet>("ProjectionFilterParameterSet").Set(Projecting);
        DMImage Projected = ProcessTools.Compute(Projection);
        DMImage Topography = ProcessTools.Apply("ID_Process_TopoFilter", Source, delegate()
        {
          TopoFilter.ParameterSet Params = ProcessTools.Entry<TopoFilter.ParameterSet>("TopoParameters").Get();
          Params.Threshold = 50;
          ProcessTools.Entry<TopoFilter.ParameterSet>("TopoParameters").Set(Params);
        });
        DMImage Plane = ProcessTools.NewImage("P5Surface", 6, 4, 0, 1, (x, y, z, c) => 40 * x);
        ProcessTools.Select(Plane.ElementID);
        ProcessControlTopo3D Surface = ProcessTools.Open<ProcessControlTopo3D>("ID_Process_Topo3D");
        bool bSurface = Surface.Operational;
        DMImage Snapshot = ProcessTools.Compute(Surface);
        // An excitation-emission scan: two images of 2 x 2 emission and excitation bands.
        DMExperiment Experiment = DMExperiment.CreateNewExperiment("P5Contour");
        DMCollection Scan = DMCollection.CreateNewCollection("P5Scan", DMObject.EDMObjectChildTypeTest.eDMCTTAcceptAll);
        Experiment.AddChild(Scan);
        ProcessTools.NewImage(Scan.ElementID, "Ex1", 4, 4, 2, 2, 1, (x, y, z, c) => 10 + 10 * z, EDimIdentifier.eDim_lambda, EDimIdentifier.eDim_lambda_excitation, 100e-9);
        ProcessTools.NewImage(Scan.ElementID, "Ex2", 4, 4, 2, 2, 1, (x, y, z, c) => 100, EDimIdentifier.eDim_lambda, EDimIdentifier.eDim_lambda_excitation, 200e-9);
        ProcessTools.Select(Scan.ElementID);
        ProcessControl Contour = ProcessTools.Open<ProcessControl>("ID_Process_ContourPlot");
        ProcessTools.Click(Contour, "m_ButtonApply");
        List<DMImage> Plots = new List<DMImage>();
        // The scan is no image, so the plot goes into a new experiment, the last one.
        ArrayList Experiments = DataManager.GetElement(1).GetChildren();
        foreach (DMObjectChildInfo Info in ((DMObject)Experiments[Experiments.Count - 1]).GetChildrenInfo())
          if (DataManager.RetrieveImage(Info.ElementID) != null)
            Plots.Add(DataManager.RetrieveImage(Info.ElementID));
        DMImage Plot = Plots[0];
        Func<IImage, int[]> Row = i => new[] { 0, 1, 2, 5 }.Select(x => ProcessTools.Pixel(i, x, 0)).ToArray();
        // Projection and the 3D surface stop at their licence; behind it the brightest slice of
        // each pixel, and a picture of the surface viewer.
        Assert.False(bProjection);
        Assert.Equal(new[] { 100, 110, 120, 150 }, Row(Projected));
        Assert.False(bSurface);
        Assert.Equal(3, Snapshot.GetImageDescription().NumberOfChannels);
        // The height is the slice (0, 1, 2) of the first sample above the threshold, as grey.
        Assert.Equal(new[] { 0, 128, 255, 255 }, Row(Topography));
        // Excitation (rows, longest first) against emission: the 2 x 2 bands of 100 nm of the
        // first image, the second image's (200 nm apart) where they meet.
        Assert.Equal("201x201/1", ProcessTools.Size(Plot));
        Assert.Equal(new[] { 100, 30, 40 }, new[] { ProcessTools.Pixel(Plot, 0, 0), ProcessTools.Pixel(Plot, 0, 100), ProcessTools.Pixel(Plot, 100, 100) });
      });
      Assert.Equal("", ProcessTools.TakeErrors());
    }

    /// <summary>
    /// The topography's settings panel keeps the centre of mass method once it is chosen there,
    /// and the tool's parameters hold it.
    /// </summary>
    [Fact]
    public void TopographyKeepsTheCentreOfMassMethodChosenInItsPanel()
    {
      m_App.Run(delegate()
      {
        DMImage Source = ProcessTools.NewImage("P5TopoMethod", 4, 4, 2, 1, (x, y, z, c) => 100);
        ProcessTools.Select(Source.ElementID);
        ProcessControl Topo = ProcessTools.Open<ProcessControl>("ID_Process_TopoFilter");
        VelmeTro.GUI.LMSComboBox Method = (VelmeTro.GUI.LMSComboBox)typeof(ModuleTopoControl).GetField("lmsComboBox_method", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ProcessTools.Find(Topo, typeof(ModuleTopoControl)));
        try
        {
          Method.SelectedIndex = 1;
          SubjectManager.Update();
          Application.DoEvents();
          Assert.Equal(1, Method.SelectedIndex);
          Assert.Equal(TopoFilter.Operations.CMS, ProcessTools.Entry<TopoFilter.ParameterSet>("TopoParameters").Get().Operation);
        }
        finally
        {
          Method.SelectedIndex = 0;
          SubjectManager.Update();
        }
      });
      Assert.Equal("", ProcessTools.TakeErrors());
    }

    /// <summary>
    /// The 3D projection's settings panel opened for a z stack with the movie on, and the 3D
    /// surface's opened for a plane, show the movie layout: the options frame at 344, beside the
    /// end rotation frame, and the panel 344 + 370 + 16 wide.
    /// </summary>
    [Fact]
    public void ProjectionAndSurfacePanelsOpenedWithTheMovieOnShowTheMovieLayout()
    {
      int[] Layout = m_App.Run(delegate()
      {
        ProjectionFilter.ParameterSet Movie = new ProjectionFilter.ParameterSet();
        Movie.CreateMovie = true;
        ProcessControl3DProj.SubjectNode Node = new ProcessControl3DProj.SubjectNode();
        Node.ProjectionFilterParameterSet.Set(Movie);
        Node.CurrentInputImageDesc.Set(ProcessTools.NewImage("P5Movie", 4, 4, 3, 1, (x, y, z, c) => 100).GetImageDescription());
        Module3DProjection Projection = new Module3DProjection(Node.ProjectionFilterParameterSet, new Viewer.ViewerControlSingleOpenGL.SubjectNode().Rotation, Node.CurrentInputImageDesc);
        ProcessControlTopo3D.SubjectNode TopoNode = new ProcessControlTopo3D.SubjectNode();
        TopoNode.ProjectionFilterParameterSet.Set(Movie);
        TopoNode.CurrentInputImageDesc.Set(ProcessTools.NewImage("P5SurfaceMovie", 4, 4, 0, 1, (x, y, z, c) => 100).GetImageDescription());
        Module3DTopo Surface = new Module3DTopo(TopoNode.ProjectionFilterParameterSet, new Viewer.ViewerControlTopo3D.SubjectNode().Rotation, TopoNode.CurrentInputImageDesc, true);
        return new[] { ((Control)typeof(Module3DProjection).GetField("lmsFrameLabel3", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Projection)).Left, Projection.Width,
          ((Control)typeof(Module3DTopo).GetField("lmsFrameLabel3", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Surface)).Left, Surface.Width };
      });
      Assert.Equal(new[] { 344, 730, 344, 730 }, Layout);
    }

    [Fact]
    public void ContourPlotMeasuresTheWholeFrameOnceItsRegionIsDeleted()
    {
      int[] Means = m_App.Run(delegate()
      {
        // An excitation-emission scan whose frames are dark on the left half, bright on the right.
        DMExperiment Experiment = DMExperiment.CreateNewExperiment("P5Region");
        DMCollection Scan = DMCollection.CreateNewCollection("P5RegionScan", DMObject.EDMObjectChildTypeTest.eDMCTTAcceptAll);
        Experiment.AddChild(Scan);
        DMImage Frames = ProcessTools.NewImage(Scan.ElementID, "Ex1", 8, 4, 2, 2, 1, (x, y, z, c) => (x < 4) ? 0 : 200, EDimIdentifier.eDim_lambda, EDimIdentifier.eDim_lambda_excitation, 100e-9);
        ProcessTools.Select(Scan.ElementID);
        ProcessControl Contour = ProcessTools.Open<ProcessControl>("ID_Process_ContourPlot");
        // A region drawn over the bright half, previewed, then deleted and previewed again.
        ROISet Regions = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_ContourPlot);
        SingleROI Bright = new SingleROI(EROIType.eROIRectangle, EROIAction.Create, Regions.ROITransformType);
        Bright.Vertices = new[] { ProcessTools.World(Frames, 4.5, -1), ProcessTools.World(Frames, 8, -1), ProcessTools.World(Frames, 8, 4), ProcessTools.World(Frames, 4.5, 4) };
        Bright.IsClosed = true;
        Regions.Add(Bright);
        SubjectManager.Update();
        int Inside = ProcessTools.Pixel(ProcessTools.Compute(Contour), 0, 0);
        Regions.Clear();
        SubjectManager.Update();
        return new[] { Inside, ProcessTools.Pixel(ProcessTools.Compute(Contour), 0, 0) };
      });
      Assert.Equal(new[] { 200, 100 }, Means);
      Assert.Equal("", ProcessTools.TakeErrors());
    }

    [Fact]
    public void DyeSeparationAutomaticManualAndSpectral()
    {
      // Dye A (left half) is seen 100 in channel 0 and 50 in channel 1, dye B (right half)
      // 20 and 100.
      Func<int, int, int, int, int> Mixed = (x, y, z, c) => (x < 4) ? ((c == 0) ? 100 : 50) : ((c == 0) ? 20 : 100);
      // Their emission (percent) at 500, 550, 600 and 650 nm, and a lambda scan of them.
      double[][] Emission = { new double[] { 100, 80, 20, 10 }, new double[] { 10, 20, 80, 100 } };
      DMImage Source = null, Separated = null, Unmixed = null, Referenced = null, Spectrum = null;
      ProcessControl Auto = null, Manual = null, Spectral = null;
      m_App.Run(delegate()
      {
        Source = ProcessTools.NewImage("P6Dyes", 8, 4, 0, 2, Mixed);
        ProcessTools.Select(Source.ElementID);
        Auto = ProcessTools.Open<ProcessControl>("ID_Process_DyeSep_Automatic");
        Separated = ProcessTools.Compute(Auto);
        ProcessTools.Entry<bool>("ManualMode").Set(true);
        ManualDyeSeparationFilter.ParameterSet Matrix = ProcessTools.Entry<ManualDyeSeparationFilter.ParameterSet>("ManualDyeSepParameterSet").Get();
        Matrix.IntensityMatrix = new double[,] { { 100, 50 }, { 20, 100 } };
        ProcessTools.Entry<ManualDyeSeparationFilter.ParameterSet>("ManualDyeSepParameterSet").Set(Matrix);
        SubjectManager.Update();
        Unmixed = ProcessTools.Compute(Auto);
        Source = ProcessTools.NewImage("P6References", 8, 4, 0, 2, Mixed);
        ProcessTools.Select(Source.ElementID);
        Manual = ProcessTools.Open<ProcessControl>("ID_Process_DyeSep_Manual");
      });
      // Manual: a reference of each dye measured in the crosshair's area and added, as the Add
      // button does.
      QuantifyLambdaChannelProfile Profile = m_App.Run(() => (QuantifyLambdaChannelProfile)typeof(ProcessControlDyeSepWithViewer).GetField("m_StkProfile", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Manual));
      foreach (int x in new[] { 1, 5 })
      {
        m_App.Run(delegate()
        {
          ROISet Crosshair = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_Crosshair);
          Crosshair.Clear();
          SingleROI Area = new SingleROI(EROIType.eROIRectangle, EROIAction.Create, Crosshair.ROITransformType);
          Area.Vertices = new[] { ProcessTools.World(Source, x, 1), ProcessTools.World(Source, x + 1, 1), ProcessTools.World(Source, x + 1, 2), ProcessTools.World(Source, x, 2) };
          Area.IsClosed = true;
          Crosshair.Add(Area);
          SubjectManager.Update();
        });
        Assert.True(m_App.Pump(() => Profile.ROIChannelResults.Select(new Hashtable(), "Stack Profile").Cast<ResultObject>().Any(r => r.Object is IGraph && ((IGraph)r.Object).Count == 2)));
        m_App.Run(delegate()
        {
          Control Module = ProcessTools.Find(Manual, typeof(ModuleDyeSepChannel));
          typeof(ModuleDyeSepChannel).GetMethod("lmsButtonAdd_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Module, new object[] { Module, EventArgs.Empty });
        });
      }
      m_App.Run(delegate()
      {
        Referenced = ProcessTools.Compute(Manual);
        // Spectral: the two dyes in the spectral database, chosen for the lambda scan.
        for (int d = 0; d < 2; ++d)
        {
          CommonDataStructures.SpectralDataBase.Spectrum Dye = CommonDataStructures.SpectralDataBase.SpectralDataBase.Instance.Create("User", "P6Dye" + d);
          Dye.Type = CommonDataStructures.SpectralDataBase.SpecrumType.Dye;
          Axis Wavelengths = new Axis();
          Graph Graph = new Graph(Wavelengths);
          for (int i = 0; i < 4; ++i)
            Graph.Add(new GraphValue { AxisIndex = Wavelengths.Add(500 + 50 * i), Value = Emission[d][i] });
          Dye.EmissionGraph = Graph;
          Dye.Save();
          Dye.Dispose();
        }
        DMImage Scan = ProcessTools.NewImage("P6Lambda", 8, 4, 4, 1, (x, y, z, c) => (int)(2.55 * Emission[(x < 4) ? 0 : 1][z]), EDimIdentifier.eDim_lambda, 50e-9);
        DMImageDescription Desc = Scan.GetImageDescription();
        DMDimensionDescription Lambda = Desc.GetDimDescription(EDimIdentifier.eDim_lambda);
        Lambda.Origin = 500e-9;
        Desc.AddDimDescription(Lambda, true);
        Scan.SetImageDescription(Desc);
        ProcessTools.Select(Scan.ElementID);
        Spectral = ProcessTools.Open<ProcessControl>("ID_Process_DyeSep_Spectral");
        ProcessTools.Entry<string[]>("Dyes").Set(new[] { "User/P6Dye0", "User/P6Dye1" });
        SubjectManager.Update();
        Spectrum = ProcessTools.Compute(Spectral);
        for (int d = 0; d < 2; ++d)
          CommonDataStructures.SpectralDataBase.SpectralDataBase.Instance.GetDye("User/P6Dye" + d).Destroy();
      });
      // All three stop at their licence. Behind it the automatic separation finds the two dyes,
      // its matrix mode, the references and the dyes' spectra unmix them: one channel each.
      Assert.Equal(new[] { false, false, false }, new[] { Auto.Operational, Manual.Operational, Spectral.Operational });
      Func<IImage, int[]> Dyes = i => new[] { ProcessTools.Pixel(i, 0, 0), ProcessTools.Pixel(i, 0, 0, 0, 1), ProcessTools.Pixel(i, 6, 0), ProcessTools.Pixel(i, 6, 0, 0, 1) };
      m_App.Run(delegate()
      {
        foreach (DMImage Result in new[] { Separated, Unmixed, Referenced, Spectrum })
          Assert.Equal(new[] { 255, 0, 0, 255 }, Dyes(Result));
        // The lambda scan's wavelengths became the dyes.
        Assert.Equal("8x4/2", ProcessTools.Size(Spectrum));
      });
      Assert.Equal("", ProcessTools.TakeErrors());
    }

    /// <summary>
    /// P6 (spectral): a lambda scan that also records its excitation line (488 nm) as a dimension
    /// of one element is unmixed by its emission spectra, as the scan without it.
    /// </summary>
    [Fact]
    public void SpectralDyeSeparationOfALambdaScanWithAnExcitationDimension()
    {
      double[][] Emission = { new double[] { 100, 80, 20, 10 }, new double[] { 10, 20, 80, 100 } };
      DMImage Spectrum = m_App.Run(delegate()
      {
        for (int d = 0; d < 2; ++d)
        {
          CommonDataStructures.SpectralDataBase.Spectrum Dye = CommonDataStructures.SpectralDataBase.SpectralDataBase.Instance.Create("User", "P6ExDye" + d);
          Dye.Type = CommonDataStructures.SpectralDataBase.SpecrumType.Dye;
          Axis Emitted = new Axis(), Excited = new Axis();
          Graph Graph = new Graph(Emitted), Excitation = new Graph(Excited);
          for (int i = 0; i < 4; ++i)
          {
            Graph.Add(new GraphValue { AxisIndex = Emitted.Add(500 + 50 * i), Value = Emission[d][i] });
            Excitation.Add(new GraphValue { AxisIndex = Excited.Add(450 + 50 * i), Value = Emission[1 - d][i] });
          }
          Dye.EmissionGraph = Graph;
          Dye.ExcitationGraph = Excitation;
          Dye.Save();
          Dye.Dispose();
        }
        DMImage Scan = ProcessTools.NewImage(DMExperiment.CreateNewExperiment("P6LambdaEx").ElementID, "P6LambdaEx", 8, 4, 4, 1, 1,
          (x, y, z, c) => (int)(2.55 * Emission[(x < 4) ? 0 : 1][z]), EDimIdentifier.eDim_lambda, EDimIdentifier.eDim_lambda_excitation, 50e-9);
        DMImageDescription Desc = Scan.GetImageDescription();
        DMDimensionDescription Lambda = Desc.GetDimDescription(EDimIdentifier.eDim_lambda);
        Lambda.Origin = 500e-9;
        Desc.AddDimDescription(Lambda, true);
        DMDimensionDescription Line = Desc.GetDimDescription(EDimIdentifier.eDim_lambda_excitation);
        Line.Origin = 488e-9;
        Desc.AddDimDescription(Line, true);
        Scan.SetImageDescription(Desc);
        ProcessTools.Select(Scan.ElementID);
        ProcessControl Spectral = ProcessTools.Open<ProcessControl>("ID_Process_DyeSep_Spectral");
        ProcessTools.Entry<string[]>("Dyes").Set(new[] { "User/P6ExDye0", "User/P6ExDye1" });
        SubjectManager.Update();
        try
        {
          return ProcessTools.Compute(Spectral);
        }
        finally
        {
          for (int d = 0; d < 2; ++d)
            CommonDataStructures.SpectralDataBase.SpectralDataBase.Instance.GetDye("User/P6ExDye" + d).Destroy();
        }
      });
      m_App.Run(delegate()
      {
        Assert.Equal(new[] { 255, 0, 0, 255 }, new[] { ProcessTools.Pixel(Spectrum, 0, 0), ProcessTools.Pixel(Spectrum, 0, 0, 0, 1), ProcessTools.Pixel(Spectrum, 6, 0), ProcessTools.Pixel(Spectrum, 6, 0, 0, 1) });
      });
      Assert.Equal("", ProcessTools.TakeErrors());
    }

    [Fact]
    public void CorrelationAndMotionSpy()
    {
      m_App.Run(delegate()
      {
        DMImage Correlated = ProcessTools.Apply("ID_Process_Correlation", ProcessTools.NewImage("P7Correlation", 8, 4, 0, 1, (x, y, z, c) => (x % 2 == 0) ? 200 : 50), delegate()
        {
          CorrelationFilter.ParameterSet Params = ProcessTools.Entry<CorrelationFilter.ParameterSet>("CorrelationFilterParameterSet").Get();
          Params.ChannelParamsArray[0].shift0 = 1;
          ProcessTools.Entry<CorrelationFilter.ParameterSet>("CorrelationFilterParameterSet").Set(Params);
        });
        // A bright square moving 2 pixels to the right from frame to frame.
        DMImage Moving = ProcessTools.NewImage("P7Motion", 16, 12, 3, 1, (x, y, z, c) => (x >= 3 + 2 * z && x < 7 + 2 * z && y >= 4 && y < 8) ? 200 : 20, EDimIdentifier.eDim_t);
        DMImage Overlay = ProcessTools.Apply("ID_Process_MotionSpy", Moving);
        // Each pixel times its right neighbour, normalised: 200 * 50 / 255.
        Assert.Equal(new[] { 39, 39 }, new[] { ProcessTools.Pixel(Correlated, 2, 0), ProcessTools.Pixel(Correlated, 3, 0) });
        // The motion drawn at full intensity, the arrows pointing right along the square's line,
        // in each frame but the last (which has no next frame).
        Func<int, int> Drawn = z => Enumerable.Range(0, 16 * 12).Count(i => ProcessTools.Pixel(Overlay, i % 16, i / 16, z) == 255);
        Assert.Equal(new[] { 14, 10, 0 }, new[] { Drawn(0), Drawn(1), Drawn(2) });
        Assert.Equal(new[] { 20, 255, 255 }, new[] { ProcessTools.Pixel(Overlay, 1, 6, 0), ProcessTools.Pixel(Overlay, 2, 6, 0), ProcessTools.Pixel(Overlay, 3, 6, 0) });
      });
      Assert.Equal("", ProcessTools.TakeErrors());
    }

    [Fact]
    public void BatchRunsTheQueuedDeconvolutionsNowAndAtASetTime()
    {
      Func<int, int, int, int, int> Spot = (x, y, z, c) => (z != 1) ? 20 : (x == 4 && y == 4) ? 200 : (Math.Abs(x - 4) <= 1 && Math.Abs(y - 4) <= 1) ? 100 : 20;
      DMImage First = null, Second = null;
      Button Start = null, StartAt = null;
      bool bCanStart = true, bToolHeardTheWorker = false;
      TabPage Previous = null;
      m_App.Run(delegate()
      {
        Thread App = Thread.CurrentThread;
        // The batch is started from its page, so its window, which the worker's reports go
        // through, is made.
        TabControl Pages = (TabControl)ModuleBatch.Instance.Parent.Parent;
        Previous = Pages.SelectedTab;
        Pages.SelectedTab = (TabPage)ModuleBatch.Instance.Parent;
        First = ProcessTools.NewImage("P8First", 9, 9, 3, 1, Spot);
        Second = ProcessTools.NewImage("P8Second", 9, 9, 3, 1, Spot);
        // Each 2D deconvolution (behind its licence) is queued with its image, as its Add to
        // batch button does.
        foreach (DMImage Image in new[] { First, Second })
        {
          ProcessTools.Select(Image.ElementID);
          ProcessControl Tool = ProcessTools.Open<ProcessControl>("ID_Deconvolution2D");
          // The tool's own progress drives its panel, so the batch's worker must not report to it.
          ((Filter)typeof(ProcessControlDeblur2D).GetField("m_Decon2DFilter", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Tool)).ProgressInterface.Progress += (p, m) => bToolHeardTheWorker |= Thread.CurrentThread != App;
          typeof(ProcessControl).GetMethod("AddToBatch", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Tool, null);
        }
        Start = (Button)typeof(ModuleBatch).GetField("m_startBatchButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ModuleBatch.Instance);
        StartAt = (Button)typeof(ModuleBatch).GetField("m_startBatchAtTimeButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ModuleBatch.Instance);
        bCanStart = Start.CanSelect;
        // The Lite program has the batch page off; behind it the start button's click.
        typeof(ModuleBatch).GetMethod("m_startBatchButton_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ModuleBatch.Instance, new object[] { Start, EventArgs.Empty });
      });
      // The worker clears the run flag before its last calls to the window; a start is refused
      // while it lives.
      Thread Worker = m_App.Run(() => (Thread)typeof(ModuleBatch).GetField("m_Thread", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ModuleBatch.Instance));
      Assert.True(m_App.Pump(() => !ModuleBatch.m_running && !Worker.IsAlive, 30000));
      string[] Names = m_App.Run(() => ProcessTools.Results(First).Concat(ProcessTools.Results(Second)).Select(i => i.Name).ToArray());
      int Centre = m_App.Run(() => ProcessTools.Pixel(ProcessTools.Results(First)[0], 4, 4, 1));
      Assert.False(bCanStart);
      Assert.False(bToolHeardTheWorker);
      Assert.Equal(new[] { "P8FirstBatch_Deconvolution2D", "P8SecondBatch_Deconvolution2D" }, Names);
      Assert.Equal(255, Centre);

      // Queued again and started at the present minute.
      m_App.Run(delegate()
      {
        ProcessTools.Select(First.ElementID);
        typeof(ProcessControl).GetMethod("AddToBatch", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ProcessTools.Open<ProcessControl>("ID_Deconvolution2D"), null);
        foreach (string Field in new[] { "m_NumUpDownHours", "m_NumUpDownMinutes" })
          ((NumericUpDown)typeof(ModuleBatch).GetField(Field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ModuleBatch.Instance)).Value = (Field == "m_NumUpDownHours") ? DateTime.Now.Hour : DateTime.Now.Minute;
        typeof(ModuleBatch).GetMethod("m_startBatchAtTimeButton_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ModuleBatch.Instance, new object[] { StartAt, EventArgs.Empty });
      });
      Assert.True(m_App.Pump(() => ProcessTools.Results(First).Count == 2, 30000));
      m_App.Run(() => ((TabControl)ModuleBatch.Instance.Parent.Parent).SelectedTab = Previous);
      Assert.Equal("", ProcessTools.TakeErrors());
    }

    /// <summary>
    /// P8: a batch panel closed while its batch waits for the time set ends the waiting worker,
    /// which would otherwise keep the program's process alive.
    /// </summary>
    [Fact]
    public void BatchClosedWhileItWaitsForItsTimeEndsItsWorker()
    {
      ModuleBatch Shown = m_App.Run(() => ModuleBatch.Instance);
      try
      {
        Thread Worker = m_App.Run(delegate()
        {
          ModuleBatch Batch = new ModuleBatch();
          ModuleBatch.Instance = Shown;
          ((NumericUpDown)typeof(ModuleBatch).GetField("m_NumUpDownHours", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Batch)).Value = (DateTime.Now.Hour + 12) % 24;
          typeof(ModuleBatch).GetMethod("m_startBatchAtTimeButton_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Batch, new object[] { typeof(ModuleBatch).GetField("m_startBatchAtTimeButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Batch), EventArgs.Empty });
          Thread Waiting = (Thread)typeof(ModuleBatch).GetField("m_Thread", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Batch);
          Batch.Dispose();
          return Waiting;
        });
        Assert.True(Worker.Join(5000));
      }
      finally
      {
        ModuleBatch.m_running = false;
      }
    }

    [Fact]
    public void EditToolsCombineMergeShadeAndMosaic()
    {
      m_App.Run(delegate()
      {
        DMImage First = ProcessTools.NewImage("P1Combine", 4, 3, 0, 1, (x, y, z, c) => 50 + x);
        DMImage Second = ProcessTools.NewImage("P1Second", 4, 3, 0, 1, (x, y, z, c) => 20);
        DMImage Combined = ProcessTools.Apply("ID_Process_Combine", First, delegate()
        {
          ProcessTools.Subject<ProcessControlCombine.SubjectNode>().FirstImageID.Set(First.ElementID);
          ProcessTools.Subject<ProcessControlCombine.SubjectNode>().SecondImageID.Set(Second.ElementID);
        });
        DMImage Merged = ProcessTools.Apply("ID_Process_Merge", First, delegate()
        {
          MergeFilter.ParameterSet Params = new MergeFilter.ParameterSet();
          Params.ChannelMerge = true;
          ProcessTools.Subject<ProcessControlMerge.SubjectNode>().MergeParameters.Set(Params);
          ProcessTools.Subject<ProcessControlMerge.SubjectNode>().FirstImageID.Set(First.ElementID);
          ProcessTools.Subject<ProcessControlMerge.SubjectNode>().SecondImageID.Set(Second.ElementID);
        });
        DMImage Reference = ProcessTools.NewImage("P1Reference", 4, 3, 0, 1, (x, y, z, c) => (x < 2) ? 100 : 200);
        DMImage Shaded = ProcessTools.Apply("ID_Process_Shading", First, delegate()
        {
          ProcessTools.Subject<ProcessControlShading.SubjectNode>().FirstImageID.Set(First.ElementID);
          ProcessTools.Subject<ProcessControlShading.SubjectNode>().SecondImageID.Set(Reference.ElementID);
        });
        DMImage Tiles = ProcessTools.NewImage("P1Tiles", 4, 3, 4, 1, (x, y, z, c) => 10 * z + x, EDimIdentifier.eDim_tile);
        DMImage Mosaic = ProcessTools.Apply("ID_Process_MosaicMerge", Tiles);

        // First minus second.
        Assert.Equal("4x3/1", ProcessTools.Size(Combined));
        Assert.Equal(31, ProcessTools.Pixel(Combined, 1, 0));
        // The second image's channel after the first's.
        Assert.Equal("4x3/2", ProcessTools.Size(Merged));
        Assert.Equal(new[] { 51, 20 }, new[] { ProcessTools.Pixel(Merged, 1, 0), ProcessTools.Pixel(Merged, 1, 0, 0, 1) });
        // Divided by the reference, scaled by its mean (150): 50 * 150 / 100, 53 * 150 / 200.
        Assert.Equal(new[] { 75, 40 }, new[] { ProcessTools.Pixel(Shaded, 0, 0), ProcessTools.Pixel(Shaded, 3, 0) });
        // Four tiles in a 2 x 2 grid; the last tile at the bottom right.
        Assert.Equal("8x6/1", ProcessTools.Size(Mosaic));
        Assert.Equal(31, ProcessTools.Pixel(Mosaic, 5, 4));
      });
      Assert.Equal("", ProcessTools.TakeErrors());
    }

    [Fact]
    public void CombineMergeAndDeconvolutionOutliveTheDeletionOfTheirFirstImage()
    {
      m_App.Run(delegate()
      {
        foreach (string ToolID in new[] { "ID_Process_Combine", "ID_Process_Merge", "ID_Process_Deconv" })
        {
          DMImage First = ProcessTools.NewImage("P1Deleted", 4, 3, 0, 1, (x, y, z, c) => 50);
          DMImage Other = ProcessTools.NewImage("P1Kept", 4, 3, 0, 1, (x, y, z, c) => 20);
          ProcessTools.Select(First.ElementID);
          ProcessTools.Open<ProcessControl>(ToolID);
          ProcessTools.Entry<int>("FirstImageID").Set(First.ElementID);
          SubjectManager.Update();
          // The image chosen as the first one is deleted, then another image is chosen as the
          // second one and selected.
          DMExperiment.GetParentExperiment(First).Delete();
          ProcessTools.Entry<int>("SecondImageID").Set(Other.ElementID);
          ProcessTools.Select(Other.ElementID);
        }
      });
      Assert.Equal("", ProcessTools.TakeErrors());
    }

    [Fact]
    public void CombineTakesAConstantAbove32767()
    {
      DMImage Combined = null;
      m_App.Run(delegate()
      {
        DMImage First = ProcessTools.NewImage("P1Constant", 4, 3, 0, 1, (x, y, z, c) => 50 + x);
        Combined = ProcessTools.Apply("ID_Process_Combine", First, delegate()
        {
          ProcessTools.Subject<ProcessControlCombine.SubjectNode>().FirstImageID.Set(First.ElementID);
          // The constant as the second operand, typed into its field (up to 65535).
          Control Module = ProcessTools.Find(ProcessTools.Current, typeof(ModuleCombineControl));
          ((CheckBox)Module.Controls.Find("ConstCheckBox", true)[0]).Checked = true;
          ((NumericUpDown)Module.Controls.Find("ConstantUDC", true)[0]).Value = 40000;
        });
      });
      // First minus 40000 is below the 8 bit range everywhere.
      Assert.Equal(new[] { 0, 0 }, m_App.Run(() => new[] { ProcessTools.Pixel(Combined, 0, 0), ProcessTools.Pixel(Combined, 3, 2) }));
      Assert.Equal("", ProcessTools.TakeErrors());
    }

    [Fact]
    public void EditToolsCropResizeAndAlign()
    {
      m_App.Run(delegate()
      {
        DMImage Source = ProcessTools.NewImage("P1Edit", 8, 6, 0, 2, (x, y, z, c) => (c == 0) ? 10 * x + y : 200);
        DMImage Cropped = ProcessTools.Apply("ID_Process_CropTool", Source, delegate()
        {
          CropTool.ParameterSet Params = (CropTool.ParameterSet)ProcessTools.Subject<ProcessControlCrop.SubjectNode>().CropParameterSet.Get().Clone();
          Params.StartDim[0] = 3; Params.StopDim[0] = 6;
          Params.StartDim[1] = 2; Params.StopDim[1] = 4;
          ProcessTools.Subject<ProcessControlCrop.SubjectNode>().CropParameterSet.Set(Params);
        });
        DMImage Resized = ProcessTools.Apply("ID_Process_ResizeTool", Source, delegate()
        {
          ResizeTool.ParameterSet Params = (ResizeTool.ParameterSet)ProcessTools.Subject<ProcessControlResize.SubjectNode>().ResizeParameterSet.Get().Clone();
          Params.NewWidth = 4; Params.NewHeight = 3;
          ProcessTools.Subject<ProcessControlResize.SubjectNode>().ResizeParameterSet.Set(Params);
        });
        DMImage Aligned = ProcessTools.Apply("ID_Process_ImageAlignment", Source, delegate()
        {
          ImageAlignmentFilter.ParameterSet Params = ProcessTools.Subject<ProcessControlImageAlignment.SubjectNode>().ImageAlignmentFilterParameterSet.Get();
          Params.ChannelParamsArray[1].PixelShiftX = 2;
          ProcessTools.Subject<ProcessControlImageAlignment.SubjectNode>().ImageAlignmentFilterParameterSet.Set(Params);
        });

        Assert.Equal("4x3/2", ProcessTools.Size(Cropped));
        Assert.Equal(21, ProcessTools.Pixel(Cropped, 0, 0));
        Assert.Equal("4x3/2", ProcessTools.Size(Resized));
        // Channel 1 moved 2 pixels to the right; the alignment crops the borders the shift left.
        Assert.Equal("6x5/2", ProcessTools.Size(Aligned));
        Assert.Equal(new[] { 10, 0, 200 }, new[] { ProcessTools.Pixel(Aligned, 0, 0), ProcessTools.Pixel(Aligned, 0, 0, 0, 1), ProcessTools.Pixel(Aligned, 1, 0, 0, 1) });
      });
      Assert.Equal("", ProcessTools.TakeErrors());
    }

    [Fact]
    public void AlignmentAnsweredNoAfterAnApplyToAllShiftsTheCurrentFrameOnly()
    {
      DMImage Source = null;
      try
      {
        m_App.Run(delegate()
        {
          // Two frames; channel 1 is moved 2 pixels to the right, in every frame (Yes), then
          // in the current frame only (No).
          Source = ProcessTools.NewImage("P1Frames", 8, 6, 2, 2, (x, y, z, c) => (c == 0) ? 10 * x + y : 200);
          ProcessTools.Select(Source.ElementID);
          ProcessControl Tool = ProcessTools.Open<ProcessControl>("ID_Process_ImageAlignment");
          ImageAlignmentFilter.ParameterSet Params = ProcessTools.Subject<ProcessControlImageAlignment.SubjectNode>().ImageAlignmentFilterParameterSet.Get();
          Params.ChannelParamsArray[1].PixelShiftX = 2;
          ProcessTools.Subject<ProcessControlImageAlignment.SubjectNode>().ImageAlignmentFilterParameterSet.Set(Params);
          SubjectManager.Update();
          m_App.Answer = Text => DialogResult.Yes;
          ProcessTools.Click(Tool, "m_ButtonApply");
          m_App.Answer = Text => DialogResult.No;
          ProcessTools.Click(Tool, "m_ButtonApply");
        });
      }
      finally
      {
        m_App.Answer = Text => DialogResult.OK;
      }
      List<DMImage> Aligned = m_App.Run(() => ProcessTools.Results(Source));
      // The left edge of channel 1 in the second frame: uncovered by the shift, or as it was.
      Assert.Equal(new[] { 0, 200 }, Aligned.Select(i => ProcessTools.Pixel(i, 0, 0, 1, 1)).ToArray());
      Assert.Equal("", ProcessTools.TakeErrors());
    }

    [Fact]
    public void ShadingRefusesAReferenceOfAnotherSizeWithItsMessage()
    {
      DMImage Source = null;
      int Before = m_App.Messages.Count;
      m_App.Run(delegate()
      {
        Source = ProcessTools.NewImage("P1Unshaded", 4, 3, 0, 1, (x, y, z, c) => 50);
        DMImage Reference = ProcessTools.NewImage(Source.GetParentElement().ElementID, "P1Wide", 5, 3, 0, 0, 1, (x, y, z, c) => 100, EDimIdentifier.eDim_z, EDimIdentifier.eDim_void);
        ProcessTools.Select(Source.ElementID);
        ProcessControl Tool = ProcessTools.Open<ProcessControl>("ID_Process_Shading");
        ProcessTools.Subject<ProcessControlShading.SubjectNode>().FirstImageID.Set(Source.ElementID);
        ProcessTools.Subject<ProcessControlShading.SubjectNode>().SecondImageID.Set(Reference.ElementID);
        SubjectManager.Update();
        ProcessTools.Click(Tool, "m_ButtonApply");
      });
      Assert.Equal(new[] { "Following Images not processed:\n P1Unshaded\n" }, m_App.Messages.Skip(Before).ToArray());
      Assert.Equal(new[] { "P1Wide" }, m_App.Run(() => ProcessTools.Results(Source).Select(i => i.Name).ToArray()));
    }

    [Fact]
    public void ToolsAreOffForImagesTheyCannotTake()
    {
      bool[] Operational = m_App.Run(delegate()
      {
        // Hue needs a colour image; Motion Spy needs a series of frames.
        ProcessTools.Select(ProcessTools.NewImage("P2TwoChannels", 4, 3, 0, 2, (x, y, z, c) => 50).ElementID);
        bool bHSV = ProcessTools.Open<ProcessControl>("ID_Process_HSVColors").Operational;
        ProcessTools.Select(ProcessTools.NewImage("P7OneFrame", 4, 3, 0, 1, (x, y, z, c) => 50).ElementID);
        return new[] { bHSV, ProcessTools.Open<ProcessControl>("ID_Process_MotionSpy").Operational };
      });
      Assert.Equal(new[] { false, false }, Operational);
    }

    [Fact]
    public void FiltersGiveNoImageForParametersTheyReject()
    {
      m_App.Run(delegate()
      {
        // The PSF generator's width must be a power of two.
        DMImage Stack = ProcessTools.NewImage("P3Width", 12, 12, 3, 1, (x, y, z, c) => 20);
        Stack.SetAttachment(new ProcessTools.HardwareSetting(), true);
        ProcessTools.Select(Stack.ElementID);
        ProcessControl Generator = ProcessTools.Open<ProcessControl>("ID_Deblur_PSF_Generate");
        PSFGenerator.ParameterSet Psf = ProcessTools.Subject<ProcessControlPSFGenerator.SubjectNode>().PSFGeneratorParameterSet.Get();
        Psf.Width = 12;
        ProcessTools.Subject<ProcessControlPSFGenerator.SubjectNode>().PSFGeneratorParameterSet.Set(Psf);
        SubjectManager.Update();
        Assert.Null(ProcessTools.Compute(Generator));
        // A projection needs a z stack.
        ProcessTools.Select(ProcessTools.NewImage("P5Flat", 4, 3, 0, 1, (x, y, z, c) => 20).ElementID);
        Assert.Null(ProcessTools.Compute(ProcessTools.Open<ProcessControl>("ID_Process_3DProjection")));
        // The dye matrix needs a column per channel.
        ProcessTools.Select(ProcessTools.NewImage("P6Matrix", 4, 3, 0, 2, (x, y, z, c) => 20).ElementID);
        ProcessControl Dyes = ProcessTools.Open<ProcessControl>("ID_Process_DyeSep_Automatic");
        ProcessTools.Entry<bool>("ManualMode").Set(true);
        ManualDyeSeparationFilter.ParameterSet Matrix = ProcessTools.Entry<ManualDyeSeparationFilter.ParameterSet>("ManualDyeSepParameterSet").Get();
        Matrix.IntensityMatrix = new double[,] { { 100, 50, 10 }, { 20, 100, 10 } };
        ProcessTools.Entry<ManualDyeSeparationFilter.ParameterSet>("ManualDyeSepParameterSet").Set(Matrix);
        SubjectManager.Update();
        Assert.Null(ProcessTools.Compute(Dyes));
      });
      Assert.Equal("", ProcessTools.TakeErrors());
    }
  }
}
