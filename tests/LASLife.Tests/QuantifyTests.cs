using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using CommonDataStructures;
using CommonDataStructures.ROIs;
using Quantification;
using SoftwarePatterns;
using TaldeVel;
using Xunit;

namespace LASLife.Tests
{
  /// <summary>
  /// The quantify workflow: the quantification logic of the main window computing over the
  /// image shown in the viewer and the ROIs drawn into the quantification ROI set, its tools
  /// chosen as the tool selection chooses them, the licensed ones behind their licence.
  /// </summary>
  [Collection("Application")]
  public class QuantifyTests
  {
    private LASLifeApp m_App;

    public QuantifyTests(LASLifeApp App)
    {
      m_App = App;
      ProcessTools.Listen(App);
    }

    /// <summary>
    /// Shows a new image in the quantify workflow with the ROIs made of the given pixel
    /// positions (closed areas of their types, or lines), as the viewer's ROI creators add them.
    /// </summary>
    private static DMImage Show(DMImage Image, params SingleROI[] Rois)
    {
      ProcessTools.Workflow(EWorkflowBar.eWFB_Quantify);
      ProcessTools.Select(Image.ElementID);
      ROISet Set = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_Quantification);
      Set.Clear();
      foreach (SingleROI Roi in Rois)
        Set.Add(Roi);
      SubjectManager.Update();
      return Image;
    }

    /// <summary> A ROI of the type through the pixel positions (x, y pairs) of the image. </summary>
    private static SingleROI Roi(DMImage Image, EROIType Type, params double[] Positions)
    {
      SingleROI Roi = new SingleROI(Type, EROIAction.Create, ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_Quantification).ROITransformType);
      PointF[] Vertices = new PointF[Positions.Length / 2];
      for (int i = 0; i < Vertices.Length; ++i)
        Vertices[i] = ProcessTools.World(Image, Positions[2 * i], Positions[2 * i + 1]);
      Roi.Vertices = Vertices;
      Roi.IsClosed = (Type & EROIType.eROIAllAreaTypes) != 0;
      return Roi;
    }

    /// <summary> Chooses an intensity tool, as its button on the tool selection does. </summary>
    private void Tool(EQuantifyIntensityToolType Tool)
    {
      m_App.Run(delegate()
      {
        QuanificationLogic.Instance.QuantifyEntries.CurrentIntensityTool.Set(Tool);
        SubjectManager.Update();
      });
    }

    /// <summary> The results of the collection of the given calculator kind and channel, once there. </summary>
    private List<ResultObject> Results(QuantificationResultsCollection Collection, string Kind, string Channel)
    {
      List<ResultObject> Found = new List<ResultObject>();
      m_App.Pump(delegate()
      {
        Found.Clear();
        foreach (QuantificationResults Results in Collection.GetExistingQuantificationResults())
          foreach (ResultObject Result in Results.Select(new Hashtable(), Kind))
            if ((string)Result.SelectorMap["Channels"] == Channel && Result.Object != null)
              Found.Add(Result);
        return Found.Count > 0;
      }, 10000);
      return Found;
    }

    /// <summary> Chooses the stack profile's dimension, as the tool selection's dimension box does. </summary>
    private void Dimension(EStackProfileDimIdentifier Dimension)
    {
      m_App.Run(delegate()
      {
        QuanificationLogic.Instance.QuantifyEntries.WorkingStackDimension.Set(Dimension);
        SubjectManager.Update();
      });
    }

    /// <summary>
    /// The stack profile graph of channel 1 once it holds Count points. It is computed while
    /// another tool is shown: with the stack profile tool chosen, in the workflow's calculating
    /// context, the program pauses it (QuanificationLogic.CheckStackProfile).
    /// </summary>
    private ResultObject Profile(int Count)
    {
      ResultObject Found = null;
      Assert.True(m_App.Pump(delegate()
      {
        Found = Results(QuanificationLogic.Instance.StackProfileResults, "Stack Profile", "Channel 1").FirstOrDefault(r => r.Object is IGraph && ((IGraph)r.Object).Count == Count);
        return Found != null;
      }));
      return Found;
    }

    private static double[] Values(ResultObject Result)
    {
      IGraph Graph = (IGraph)Result.Object;
      return Enumerable.Range(0, (int)Graph.Count).Select(i => Math.Round(Graph[(uint)i].Value, 2)).ToArray();
    }

    private static double Entry(ResultObject Table, string Name)
    {
      ITable Rows = (ITable)Table.Object;
      for (int i = 0; i < Rows.Count; ++i)
        if (Rows[i].Name == Name)
          return Math.Round(Convert.ToDouble(Rows[i].RealValue), 2);
      throw new KeyNotFoundException(Name);
    }

    [Fact]
    public void IntensityToolsChartTheRoiValues()
    {
      // Channel 1 rises with x (and by 1 a slice), channel 2 holds a bead at 5, 4 in slice 1.
      Func<int, int, int, int, int> Value = (x, y, z, c) => (c == 0) ? 10 * x + z
        : (int)(20 + 200 * Math.Exp(-((x - 5) * (x - 5) + (y - 4) * (y - 4) + 4 * (z - 1) * (z - 1)) / 2.0));
      Tool(EQuantifyIntensityToolType.eLineProfile);
      m_App.Run(delegate()
      {
        DMImage Image = ProcessTools.NewImage("Q1Intensity", 10, 8, 3, 2, Value);
        Show(Image, Roi(Image, EROIType.eROIPolygon, 2, 2, 6, 2, 6, 5, 2, 5), Roi(Image, EROIType.eROILine, 0.5, 1.5, 8.5, 1.5),
          Roi(Image, EROIType.eROIRectangle, 0, 0, 10, 0, 10, 8, 0, 8));
      });
      Dimension(EStackProfileDimIdentifier.eDim_z);
      // The mean of the area (x 2 to 5) in every slice.
      Assert.Equal(new double[] { 35, 36, 37 }, Values(Profile(3)));
      Tool(EQuantifyIntensityToolType.eLineProfile);
      // Nine samples along the line's 8 micrometres over the slope of channel 1; channel 2 flat.
      double[] Line = Values(Results(QuanificationLogic.Instance.LineProfileResults, "Line Profile Graph", "Channel 1")[0]);
      Assert.Equal(9, Line.Length);
      Assert.Equal(85, Line[8]);
      Assert.True(Line.Zip(Line.Skip(1), (a, b) => b - a).All(d => Math.Abs(d - 10.56) < 0.02));
      Tool(EQuantifyIntensityToolType.eHistogram);
      // The area's values 20, 30, 40, 50, four pixels each.
      double[] Counts = Values(Results(QuanificationLogic.Instance.HistogramResults, "Histogram Graph", "Channel 1")[0]);
      Assert.Equal(new double[] { 4, 4, 4, 4 }, new[] { Counts[20], Counts[30], Counts[40], Counts[50] });
      Assert.Equal(16, Counts.Sum());
      Tool(EQuantifyIntensityToolType.ePSF);
      // Across the rectangle, the bead's profile peaks at x 5.
      double[] Psf = Values(Results(QuanificationLogic.Instance.PSFResults, "PSF Graph", "Channel 2")[0]);
      Assert.Equal(5, Array.IndexOf(Psf, Psf.Max()));
      Assert.Equal(Psf[4], Psf[6]);
      Assert.Equal("", ProcessTools.TakeErrors());
    }

    /// <summary>
    /// Q1: a click on a channel's check box in the ROI and channel selection panel selects or
    /// deselects that channel as the box then shows.
    /// </summary>
    [Fact]
    public void ChannelSelectionTakesTheClickedCheckState()
    {
      m_App.Run(delegate()
      {
        DMImage Image = ProcessTools.NewImage("Q1Selection", 10, 8, 0, 2, (x, y, z, c) => 10 * x);
        Show(Image, Roi(Image, EROIType.eROIPolygon, 2, 2, 6, 2, 6, 5, 2, 5));
        System.Windows.Forms.Control Panel = ProcessTools.Find(LASLife.GUI.GUIManager.Instance().GetRegisteredControl("TabPageQuantifyTools"), typeof(LASLife.Modules.ModuleQuantifyChannelROISelection_Global));
        VelmeTro.GUI.LMSCheckedListBox Channels = (VelmeTro.GUI.LMSCheckedListBox)typeof(LASLife.Modules.ModuleQuantifyChannelROISelection).GetField("m_ChannelFrameList", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Panel);
        bool Was = Channels.GetItemChecked(1);
        string Name = ((ROIChannelInfo)((Quantification.Helpers.ROIChannelObject)Channels.Items[1]).Tag).name;
        // A click on the second row: it is selected, then its check is toggled.
        Channels.SelectedIndex = 1;
        Channels.SetItemChecked(1, !Was);
        SubjectManager.Update();
        ITSubjectEntry<ArrayList> Entry = (ITSubjectEntry<ArrayList>)typeof(LASLife.Modules.ModuleQuantifyChannelROISelection).GetField("m_ChannelListEntry", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Panel);
        Assert.Equal(!Was, ((ArrayList)Entry.Get()).Cast<ROIChannelInfo>().Single(i => i.name == Name).Selected);
      });
      Assert.Equal("", ProcessTools.TakeErrors());
    }

    [Fact]
    public void RoiStatisticsTabulateTheArea()
    {
      m_App.Run(delegate()
      {
        DMImage Image = ProcessTools.NewImage("Q2Statistics", 10, 8, 0, 1, (x, y, z, c) => 10 * x);
        // A 4 x 3 pixel area, and one outside the image (nothing to measure).
        Show(Image, Roi(Image, EROIType.eROIPolygon, 2, 2, 6, 2, 6, 5, 2, 5), Roi(Image, EROIType.eROIRectangle, 20, 20, 24, 20, 24, 24, 20, 24));
      });
      Tool(EQuantifyIntensityToolType.eHistogram);
      List<ResultObject> Tables = Results(QuanificationLogic.Instance.HistogramResults, "Histogram Table", "Channel 1");
      ResultObject Area = Tables[0];
      Assert.Equal(new double[] { 16, 35, 20, 50, 560, 11.55 }, new[] { "Pixel Count", "Mean Value", "Minimum", "Maximum", "Pixel Sum", "Standard Deviation" }.Select(n => Entry(Area, n)).ToArray());
      // The ROI outside the image is listed with nothing in it.
      Assert.Equal(2, Tables.Count);
      Assert.Equal(0, Entry(Tables[1], "Pixel Count"));
      Assert.Equal("", ProcessTools.TakeErrors());
    }

    /// <summary>
    /// Q1 curve fit: the stack profile tool shows the fit module of the tools page; the fit of a
    /// ROI's time course (20 + 200 e^(-t / 3 s)) gives its amplitude, time constant and start.
    /// </summary>
    [Fact]
    public void CurveFitFindsTheDecayOfTheStackProfile()
    {
      Tool(EQuantifyIntensityToolType.eHistogram);
      m_App.Run(delegate()
      {
        DMImage Image = ProcessTools.NewImage("Q1Fit", 10, 8, 12, 1, (x, y, z, c) => (int)Math.Round(20 + 200 * Math.Exp(-z / 3.0)), EDimIdentifier.eDim_t);
        // Its frames a second apart, as the scanner stamps them.
        Image.SetTimeStampList(new ArrayList(Enumerable.Range(0, 12).Select(t => new DateTime(2026, 1, 1).AddSeconds(t)).ToArray()));
        Show(Image, Roi(Image, EROIType.eROIPolygon, 2, 2, 6, 2, 6, 5, 2, 5));
      });
      Dimension(EStackProfileDimIdentifier.eDim_LogicalT);
      ResultObject Decay = Profile(12);
      Tool(EQuantifyIntensityToolType.eStackProfile);
      m_App.Run(delegate()
      {
        LASLife.Modules.ModuleQuantifyChartDataFit Fit = (LASLife.Modules.ModuleQuantifyChartDataFit)ProcessTools.Find(LASLife.GUI.GUIManager.Instance().GetRegisteredControl("TabPageQuantifyTools"), typeof(LASLife.Modules.ModuleQuantifyChartDataFit));
        Assert.True(Fit.Visible);
        LASLife.Modules.PanelChartFit Panel = (LASLife.Modules.PanelChartFit)ProcessTools.Find(Fit, typeof(LASLife.Modules.PanelChartFit));
        Panel.lmsComboBoxFunctionType.SelectedIndex = 0;
        Panel.lmsComboBoxResultSelection.SelectedIndex = Panel.lmsComboBoxResultSelection.Items.IndexOf(Decay.Name);
        SubjectManager.Update();
      });
      ResultObject Table = null;
      Assert.True(m_App.Pump(delegate() { Table = Results(QuanificationLogic.Instance.StackProfileResults, "Fit Table", "Channel 1").FirstOrDefault(r => r.Object is ITable); return Table != null; }));
      // The fit starts at the first frame: 200 above the final 20.
      Assert.Equal(new double[] { 200, 3, 20 }, new[] { "Amplitude1", "Tau1", "Final Value" }.Select(n => Math.Round(Entry(Table, n))).ToArray());
      Assert.Equal("", ProcessTools.TakeErrors());
    }

    /// <summary>
    /// Q3: without the VispMorphoPlus licence the tool selection offers colocalisation with
    /// NO LICENSE and refuses it. Behind the gate, the colocalisation type (shown in the main tab
    /// control's statistics) puts the scatterplot filter on the two channels and tabulates them.
    /// </summary>
    [Fact]
    public void ColocalisationTabulatesTheTwoChannels()
    {
      m_App.Run(delegate()
      {
        DMImage Image = ProcessTools.NewImage("Q3Coloc", 10, 8, 0, 2, (x, y, z, c) => (c == 0) ? 20 * x + 10 : 10 * x + 5);
        Show(Image);
        VelmeTro.GUI.LMSComboBox Types = ToolTypes();
        Assert.Equal(new[] { "Intensity", "Colocalization  NO LICENSE" }, Types.Items.Cast<string>());
        Types.SelectedIndex = 1;
      });
      Assert.True(m_App.Pump(delegate() { return m_App.Messages.Contains("No License for Colocalization!"); }));
      try
      {
        m_App.Run(delegate()
        {
          Assert.Equal(EQuantification.eIntensity, QuanificationLogic.Instance.QuantifyEntries.QuantificationType.Value);
          QuanificationLogic.Instance.QuantifyEntries.QuantificationType.Set(EQuantification.eColocalization);
          SubjectManager.Update();
          Assert.True(SwitchedOn(Shown(typeof(LASLife.TabPages.ModuleRepositoryQuantifyColocStatistics))));
        });
        // The channels rise together over the image: fully correlated.
        ResultObject Overall = Coloc("Colocalization");
        Assert.Equal(1, Entry(Overall, "Pearson's Correlation"));
        Assert.Equal(new double[] { 100, 50 }, new[] { "Channel 1", "Channel 2" }.Select(n => Entry(Coloc(n), "Mean Intensity Image")).ToArray());
      }
      finally
      {
        m_App.Run(delegate() { QuanificationLogic.Instance.QuantifyEntries.QuantificationType.Set(EQuantification.eIntensity); SubjectManager.Update(); });
      }
      Assert.Equal("", ProcessTools.TakeErrors());
    }

    /// <summary> The intensity tools' chart fit panel stays off the colocalisation tools when the FRAP step changes. </summary>
    [Fact]
    public void ColocalisationToolsKeepTheChartFitOutOnAFRAPStep()
    {
      HWServer.ServerNodeTree Tree = m_App.StartServer();
      object Before = Tree.GetValue("Acquire/FRAP/CurrentFRAPStep");
      try
      {
        m_App.Run(delegate() { QuanificationLogic.Instance.QuantifyEntries.QuantificationType.Set(EQuantification.eColocalization); SubjectManager.Update(); });
        Tree.SetValue("Acquire/FRAP/CurrentFRAPStep", (int)BRABETIX.EFRAPStep.eFRAPStepBleach);
        Assert.True(m_App.Pump(delegate() { return HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.CurrentFRAPStep.Value == (int)BRABETIX.EFRAPStep.eFRAPStepBleach; }));
        Assert.Null(m_App.Run(delegate() { return ProcessTools.Find(LASLife.GUI.GUIManager.Instance().GetRegisteredControl("TabPageQuantifyTools"), typeof(LASLife.Modules.ModuleQuantifyChartDataFit)); }));
      }
      finally
      {
        Tree.SetValue("Acquire/FRAP/CurrentFRAPStep", Before);
        m_App.Run(delegate() { QuanificationLogic.Instance.QuantifyEntries.QuantificationType.Set(EQuantification.eIntensity); SubjectManager.Update(); });
      }
    }

    /// <summary> The colocalisation table of the name, once there. </summary>
    private ResultObject Coloc(string Name)
    {
      ResultObject Found = null;
      Assert.True(m_App.Pump(delegate()
      {
        foreach (QuantificationResults Results in QuanificationLogic.Instance.ColocalizationResults.GetExistingQuantificationResults())
          foreach (ResultObject Result in Results.Select(new Hashtable(), ""))
            if (Result.Name == Name && Result.Object is ITable)
              Found = Result;
        return Found != null;
      }));
      return Found;
    }

    /// <summary>
    /// Q5: the calculation selection offers the ratio imaging calculator with NO LICENSE
    /// (HasRatioImgLicense). The ROI channel calculator it offers opens on the main tab control's
    /// Calculators page and divides one ROI's channel profile by another's; a ROI with no pixels
    /// in the denominator gives 0, not a division by zero.
    /// </summary>
    [Fact]
    public void RoiChannelCalculatorDividesTheProfiles()
    {
      Tool(EQuantifyIntensityToolType.eLineProfile);
      m_App.Run(delegate()
      {
        DMImage Image = ProcessTools.NewImage("Q5Calculator", 10, 8, 3, 2, (x, y, z, c) => (c == 0) ? 40 * (z + 1) : 10 * (z + 1) + 10);
        Show(Image, Roi(Image, EROIType.eROIPolygon, 2, 2, 6, 2, 6, 5, 2, 5), Roi(Image, EROIType.eROIRectangle, 20, 20, 24, 20, 24, 24, 20, 24));
      });
      Dimension(EStackProfileDimIdentifier.eDim_z);
      Profile(3);
      Tool(EQuantifyIntensityToolType.eStackProfile);
      try
      {
        double[] Ratio = Calculate("Channel 1/ROI1", "Channel 2/ROI1");
        // 40, 80, 120 over 20, 30, 40.
        Assert.Equal(new double[] { 2, 2.67, 3 }, Ratio);
        Assert.Equal(new double[] { 0, 0, 0 }, Calculate("Channel 1/ROI1", "Channel 2/ROI2"));
      }
      finally
      {
        m_App.Run(delegate() { QuanificationLogic.Instance.QuantifyEntries.CurrentCalculator.Set(EROIChannelCalculatorType.eNone); SubjectManager.Update(); });
      }
      Assert.Equal("", ProcessTools.TakeErrors());
    }

    /// <summary>
    /// Chooses the ROI channel calculator in the calculation selection and has it compute
    /// Numerator / Denominator (the selections' names), as its boxes and Calculate button do.
    /// </summary>
    private double[] Calculate(string Numerator, string Denominator)
    {
      m_App.Run(delegate()
      {
        LASLife.Modules.ModuleQuantifyCalculationSelection Selection = (LASLife.Modules.ModuleQuantifyCalculationSelection)ProcessTools.Find(LASLife.GUI.GUIManager.Instance().GetRegisteredControl("TabPageQuantifyTools"), typeof(LASLife.Modules.ModuleQuantifyCalculationSelection));
        VelmeTro.GUI.LMSComboBox Calculators = (VelmeTro.GUI.LMSComboBox)typeof(LASLife.Modules.ModuleQuantifyCalculationSelection).GetField("m_ComboBoxCalculatorSelection", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Selection);
        Assert.EndsWith("  NO LICENSE", (string)Calculators.Items[2]);
        Calculators.SelectedIndex = 1;
        SubjectManager.Update();
        LASLife.Modules.ModuleROIChannelCalculatorDialogControl Dialog = (LASLife.Modules.ModuleROIChannelCalculatorDialogControl)Shown(typeof(LASLife.Modules.ModuleROIChannelCalculatorDialogControl));
        Dialog.CB_ZA.SelectedIndex = Dialog.CB_ZA.Items.IndexOf(Numerator);
        Dialog.CB_ZB.SelectedIndex = 0;
        Dialog.CB_NA.SelectedIndex = Dialog.CB_NA.Items.IndexOf(Denominator);
        Dialog.CB_NB.SelectedIndex = 0;
        // Its Click, whether or not the window shows the page now (other tests' layouts).
        typeof(System.Windows.Forms.Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(Dialog.ButtonCalculate, new object[] { EventArgs.Empty });
      });
      return CalculatorResult();
    }

    /// <summary> The profile of the ROI channel calculator's result, once there is one. </summary>
    private double[] CalculatorResult()
    {
      ResultObject Result = null;
      Assert.True(m_App.Pump(delegate()
      {
        foreach (QuantificationResults Results in QuanificationLogic.Instance.StackProfileResults.GetExistingQuantificationResults())
          foreach (ResultObject Found in Results.Select(new Hashtable(), "ROI_Channel_Calculator"))
            if (Found.Object is IGraph && ((IGraph)Found.Object).Count > 0)
              Result = Found;
        return Result != null;
      }));
      return Values(Result);
    }

    /// <summary>
    /// Q5: a saved ROI channel calculator profile that divides by the constant one gives, when
    /// loaded, the numerator's profile.
    /// </summary>
    [Fact]
    public void RoiChannelCalculatorProfileKeepsTheConstantOne()
    {
      Tool(EQuantifyIntensityToolType.eHistogram);
      m_App.Run(delegate()
      {
        DMImage Image = ProcessTools.NewImage("Q5Profile", 10, 8, 3, 2, (x, y, z, c) => 40 * (z + 1));
        Show(Image, Roi(Image, EROIType.eROIPolygon, 2, 2, 6, 2, 6, 5, 2, 5));
      });
      Dimension(EStackProfileDimIdentifier.eDim_z);
      Profile(3);
      Tool(EQuantifyIntensityToolType.eStackProfile);
      string File = Path.Combine(AppEnvironment.GetROIChannelCalculatorPath(), "Q5ByOne");
      try
      {
        m_App.Run(delegate()
        {
          LASLife.Modules.ModuleQuantifyCalculationSelection Selection = (LASLife.Modules.ModuleQuantifyCalculationSelection)ProcessTools.Find(LASLife.GUI.GUIManager.Instance().GetRegisteredControl("TabPageQuantifyTools"), typeof(LASLife.Modules.ModuleQuantifyCalculationSelection));
          ((VelmeTro.GUI.LMSComboBox)typeof(LASLife.Modules.ModuleQuantifyCalculationSelection).GetField("m_ComboBoxCalculatorSelection", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Selection)).SelectedIndex = 1;
          SubjectManager.Update();
          LASLife.Modules.ModuleROIChannelCalculator Calculator = (LASLife.Modules.ModuleROIChannelCalculator)Shown(typeof(LASLife.Modules.ModuleROIChannelCalculator));
          LASLife.Modules.ModuleROIChannelCalculatorDialogControl Dialog = (LASLife.Modules.ModuleROIChannelCalculatorDialogControl)ProcessTools.Find(Calculator, typeof(LASLife.Modules.ModuleROIChannelCalculatorDialogControl));
          // Channel 1 of ROI 1 over the constant one, saved as a profile as the Save button does.
          Dialog.CB_ZA.SelectedIndex = Dialog.CB_ZA.Items.IndexOf("Channel 1/ROI1");
          Dialog.CB_ZB.SelectedIndex = 0;
          Dialog.CB_NA.SelectedIndex = 1;
          Dialog.CB_NB.SelectedIndex = 0;
          new GUISubject.XmlParsing.XmlRoiChannelResults().WriteToXML(File, Calculator.ParameterSet).Save(File);
          // The profile list read again, as a change of the user path does; then the profile chosen.
          typeof(LASLife.Modules.ModuleROIChannelCalculator).GetMethod("GetExistingCalculations", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(Calculator, null);
          Dialog.ComboBoxCalculationProfiles.SelectedIndex = Dialog.ComboBoxCalculationProfiles.Items.IndexOf("Q5ByOne");
        });
        Assert.Equal(new double[] { 40, 80, 120 }, CalculatorResult());
      }
      finally
      {
        System.IO.File.Delete(File);
        m_App.Run(delegate() { QuanificationLogic.Instance.QuantifyEntries.CurrentCalculator.Set(EROIChannelCalculatorType.eNone); SubjectManager.Update(); });
      }
      Assert.Equal("", ProcessTools.TakeErrors());
    }

    /// <summary>
    /// Q5 ratio imaging: without HasRatioImgLicense its Calculate button is off. Behind the gate,
    /// channel 1 over channel 2 gives the ratio image the viewer shows (0 to 1 over the pixel
    /// range) and the ROI's ratio through the stack.
    /// </summary>
    [Fact]
    public void RatioImagingDividesTheChannels()
    {
      Tool(EQuantifyIntensityToolType.eLineProfile);
      m_App.Run(delegate()
      {
        DMImage Image = ProcessTools.NewImage("Q5Ratio", 10, 8, 3, 2, (x, y, z, c) => (c == 0) ? 20 * x + 10 * z : 100);
        Show(Image, Roi(Image, EROIType.eROIPolygon, 2, 2, 6, 2, 6, 5, 2, 5));
      });
      Dimension(EStackProfileDimIdentifier.eDim_z);
      Profile(3);
      try
      {
        m_App.Run(delegate()
        {
          LASLife.Modules.ModuleQuantifyCalculationSelection Selection = (LASLife.Modules.ModuleQuantifyCalculationSelection)ProcessTools.Find(LASLife.GUI.GUIManager.Instance().GetRegisteredControl("TabPageQuantifyTools"), typeof(LASLife.Modules.ModuleQuantifyCalculationSelection));
          ((VelmeTro.GUI.LMSComboBox)typeof(LASLife.Modules.ModuleQuantifyCalculationSelection).GetField("m_ComboBoxCalculatorSelection", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Selection)).SelectedIndex = 2;
          SubjectManager.Update();
          System.Windows.Forms.Control Module = Shown(typeof(LASLife.Modules.ModuleImageRatioCalculator));
          LASLife.Modules.PanelImageRatioCalculator Panel = (LASLife.Modules.PanelImageRatioCalculator)ProcessTools.Find(Module, typeof(LASLife.Modules.PanelImageRatioCalculator));
          Assert.False(Panel.lmsButtonCalculate.Enabled);
          Panel.lmsComboBoxRatioNumerator.SelectedIndex = Panel.lmsComboBoxRatioNumerator.Items.IndexOf("Channel 1/ROI1");
          Panel.lmsComboBoxRatioNominator.SelectedIndex = Panel.lmsComboBoxRatioNominator.Items.IndexOf("Channel 2/ROI1");
          // Behind the gate: the Calculate button's handler.
          Module.GetType().GetMethod("OnCalculate", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(Module, new object[] { null, EventArgs.Empty });
        });
        IImage Ratio = null;
        Assert.True(m_App.Pump(delegate() { Ratio = Filtered(LASLife.MainFrame.Instance); return Ratio != null; }));
        // 20 x over 100 in the first plane: 0.2 steps of 255, above 1 full.
        Assert.Equal(new[] { 0, 51, 102, 153, 204, 255, 255 }, m_App.Run(() => new[] { 0, 1, 2, 3, 4, 5, 9 }.Select(x => ProcessTools.Pixel(Ratio, x, 3)).ToArray()));
        ResultObject Profile = null;
        Assert.True(m_App.Pump(delegate()
        {
          Profile = QuanificationLogic.Instance.StackProfileResults.GetExistingQuantificationResults().Cast<QuantificationResults>().SelectMany(r => r.Select(new Hashtable(), "Image_Ratio_Calculator").Cast<ResultObject>()).FirstOrDefault(r => r.Object is IGraph);
          return Profile != null;
        }));
        // The area's mean (70, 80, 90 through z) over 100.
        Assert.Equal(new double[] { 0.7, 0.8, 0.9 }, Values(Profile));
      }
      finally
      {
        m_App.Run(delegate()
        {
          LASLife.Viewer.ViewerControlMultiple.SubjectNode.Instance.RatioActive.Set(false);
          QuanificationLogic.Instance.QuantifyEntries.CurrentCalculator.Set(EROIChannelCalculatorType.eNone);
          SubjectManager.Update();
        });
      }
      Assert.Equal("", ProcessTools.TakeErrors());
    }

    /// <summary>
    /// The calcium ratio screen (Q5, behind HasRatioImgLicense): a profile with a number that
    /// cannot be read is not loaded; the calculator keeps the values of the profile chosen before.
    /// </summary>
    [Fact]
    public void RatioProfileWithAnUnreadableNumberIsNotLoaded()
    {
      string Folder = m_App.Run(() => CommonDataStructures.AppEnvironment.GetGrynkiewizCalculationsPath());
      string Good = System.IO.Path.Combine(Folder, "Q5Good"), Broken = System.IO.Path.Combine(Folder, "Q5Broken");
      LASLife.Modules.ModuleImageRatioCalculator Module = null;
      try
      {
        VelmeTro.GUI.RALVONOTextBox Fo = m_App.Run(delegate()
        {
          ProcessTools.Workflow(CommonDataStructures.EWorkflowBar.eWFB_Quantify);
          ProcessTools.Select(ProcessTools.NewImage("Q5Ratio", 4, 4, 1, 2, (x, y, z, c) => 100).ElementID);
          LASLife.Modules.ModuleQuantifyCalculationSelection Selection = (LASLife.Modules.ModuleQuantifyCalculationSelection)ProcessTools.Find(LASLife.GUI.GUIManager.Instance().GetRegisteredControl("TabPageQuantifyTools"), typeof(LASLife.Modules.ModuleQuantifyCalculationSelection));
          ((VelmeTro.GUI.LMSComboBox)typeof(LASLife.Modules.ModuleQuantifyCalculationSelection).GetField("m_ComboBoxCalculatorSelection", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Selection)).SelectedIndex = 2;
          SubjectManager.Update();
          Module = (LASLife.Modules.ModuleImageRatioCalculator)ProcessTools.Find(LASLife.GUI.GUIManager.Instance().GetRegisteredControl("TabControlQuantifyMain"), typeof(LASLife.Modules.ModuleImageRatioCalculator));
          LASLife.Modules.PanelImageRatioCalculator Panel = (LASLife.Modules.PanelImageRatioCalculator)ProcessTools.Find(Module, typeof(LASLife.Modules.PanelImageRatioCalculator));
          // Two profiles as the Save button writes them; in the second one the numerator's default cannot be read.
          ParamsImageRatioCalculator Params = new ParamsImageRatioCalculator() { Fo = 5 };
          new GUISubject.XmlParsing.XmlRatioResults().WriteToXML(Good, Params).Save(Good);
          System.Xml.XmlDocument Document = new GUISubject.XmlParsing.XmlRatioResults().WriteToXML(Broken, Params);
          ((System.Xml.XmlElement)Document.SelectSingleNode("//NumeratorDefault")).SetAttribute("DoubleValue", "1.5.0");
          Document.Save(Broken);
          // The profile list read again, as a change of the user path does; then the profiles chosen.
          typeof(LASLife.Modules.ModuleImageRatioCalculator).GetMethod("GetExistingCalculations", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(Module, null);
          Panel.ComboBoxCalculationProfiles.SelectedIndex = Panel.ComboBoxCalculationProfiles.Items.IndexOf("Q5Good");
          Assert.Equal("5", Panel.lmsTextBoxFo.Text);
          Panel.ComboBoxCalculationProfiles.SelectedIndex = Panel.ComboBoxCalculationProfiles.Items.IndexOf("Q5Broken");
          return Panel.lmsTextBoxFo;
        });
        Assert.Equal("5", m_App.Run(() => Fo.Text));
      }
      finally
      {
        System.IO.File.Delete(Good);
        System.IO.File.Delete(Broken);
        m_App.Run(delegate()
        {
          if (Module != null)
            typeof(LASLife.Modules.ModuleImageRatioCalculator).GetMethod("GetExistingCalculations", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(Module, null);
          LASLife.Viewer.ViewerControlMultiple.SubjectNode.Instance.RatioActive.Set(false);
          QuanificationLogic.Instance.QuantifyEntries.CurrentCalculator.Set(EROIChannelCalculatorType.eNone);
          SubjectManager.Update();
        });
      }
    }

    /// <summary> The image of the first viewer display below Parent that shows it through a filter of its own. </summary>
    private static IImage Filtered(System.Windows.Forms.Control Parent)
    {
      foreach (System.Windows.Forms.Control Child in Parent.Controls)
      {
        LASLife.Viewer.ViewerDisplayImage Display = Child as LASLife.Viewer.ViewerDisplayImage;
        IImage Found = (Display != null && Display.ExternalFilter != null) ? Display.OutputImage : Filtered(Child);
        if (Found != null)
          return Found;
      }
      return null;
    }

    /// <summary>
    /// Q4: without the LASAFServerMotionTracking licence the tool selection offers no motion
    /// type. Behind the gate, the motion type's vector tool (its charts on the main tab control)
    /// measures how a spot moves between the first two frames: its speed and direction.
    /// </summary>
    [Fact]
    public void MotionVectorsMeasureTheMovingSpot()
    {
      m_App.Run(delegate()
      {
        // A bright spot 2 pixels (micrometres) to the right in each frame (a microsecond apart);
        // a 512 pixel image is matched in bins of 2 pixels, within a bin's reach.
        DMImage Image = ProcessTools.NewImage("Q4Motion", 512, 512, 3, 1, (x, y, z, c) => (int)(200 * Math.Exp(-((x - 100 - 2 * z) * (x - 100 - 2 * z) + (y - 100) * (y - 100)) / 50.0)), EDimIdentifier.eDim_t);
        Show(Image);
        Assert.DoesNotContain("Motion", ToolTypes().Items.Cast<string>());
      });
      try
      {
        m_App.Run(delegate()
        {
          QuanificationLogic.Instance.QuantifyEntries.QuantificationType.Set(EQuantification.eMotion);
          QuanificationLogic.Instance.QuantifyEntries.CurrentMotionTool.Set(EQuantifyMotionToolType.eVector);
          SubjectManager.Update();
        });
        ResultObject Motion = null;
        Assert.True(m_App.Pump(delegate()
        {
          Motion = QuanificationLogic.Instance.MotionVectorFieldResults.Select(new Hashtable(), "").Cast<ResultObject>().FirstOrDefault(r => r.Object is ITable);
          return Motion != null;
        }));
        m_App.Run(delegate()
        {
          ITable Table = (ITable)Motion.Object;
          Dictionary<string, string> Rows = Enumerable.Range(0, Table.Count).ToDictionary(i => Table[i].Name, i => Table[i].ValueAsString);
          // All moving pixels head right (0 degrees) at 2 m/s: the speed bucket from 1.5 m/s (of
          // 40 over 30 pixels a frame).
          Assert.Equal("0.00 °deg", Rows["Main Direction"]);
          Assert.Equal("1.50e+000 m/s", Rows["Mean Speed"]);
          Assert.NotEqual("0", Rows["Motion Events"]);
          Assert.True(SwitchedOn(Shown(typeof(LASLife.TabPages.ModuleRepositoryQuantifyMotionSpeedVector))));
        });
      }
      finally
      {
        m_App.Run(delegate() { QuanificationLogic.Instance.QuantifyEntries.QuantificationType.Set(EQuantification.eIntensity); SubjectManager.Update(); });
      }
      Assert.Equal("", ProcessTools.TakeErrors());
    }

    /// <summary> The module of the type on the main tab control, its page clicked. </summary>
    private static System.Windows.Forms.Control Shown(Type Module)
    {
      System.Windows.Forms.Control Found = ProcessTools.Find(LASLife.GUI.GUIManager.Instance().GetRegisteredControl("TabControlQuantifyMain"), Module);
      System.Windows.Forms.Control Page = Found;
      while (!(Page is System.Windows.Forms.TabPage))
        Page = Page.Parent;
      ((System.Windows.Forms.TabControl)Page.Parent).SelectedTab = (System.Windows.Forms.TabPage)Page;
      return Found;
    }

    /// <summary> Whether the control itself is shown, whatever its window shows (Mono's own flag). </summary>
    private static bool SwitchedOn(System.Windows.Forms.Control Control)
    {
      return (bool)typeof(System.Windows.Forms.Control).GetField("is_visible", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Control);
    }

    /// <summary> The quantification types the tool selection offers. </summary>
    private static VelmeTro.GUI.LMSComboBox ToolTypes()
    {
      LASLife.Modules.ModuleQuantifyToolSelection Selection = (LASLife.Modules.ModuleQuantifyToolSelection)ProcessTools.Find(LASLife.GUI.GUIManager.Instance().GetRegisteredControl("TabPageQuantifyTools"), typeof(LASLife.Modules.ModuleQuantifyToolSelection));
      return (VelmeTro.GUI.LMSComboBox)typeof(LASLife.Modules.ModuleQuantifyToolSelection).GetField("m_ComboBoxQuantifyToolSelection", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Selection);
    }

    /// <summary>
    /// Q6: the stack profile chart's Export menu writes the chart's values as CSV and the chart
    /// as TIFF and JPEG pictures, to the files chosen in the save dialog.
    /// </summary>
    [Fact]
    public void ChartExportWritesCsvTiffAndJpeg()
    {
      string Folder = Path.Combine(Path.GetTempPath(), "QuantExport" + Guid.NewGuid().ToString("N"));
      Directory.CreateDirectory(Folder);
      Tool(EQuantifyIntensityToolType.eLineProfile);
      m_App.Run(delegate()
      {
        DMImage Image = ProcessTools.NewImage("Q6Export", 10, 8, 3, 1, (x, y, z, c) => 10 * x + z);
        Show(Image, Roi(Image, EROIType.eROIPolygon, 2, 2, 6, 2, 6, 5, 2, 5));
      });
      Dimension(EStackProfileDimIdentifier.eDim_z);
      Profile(3);
      Tool(EQuantifyIntensityToolType.eStackProfile);
      // The last export went to the folder (the save dialog opens there).
      m_App.Run(delegate() { ParameterSafe_QuantificationExport.Instance.LastSaveFile = Folder; });
      foreach (string Kind in new[] { "Excel", "Tiff", "Jpeg" })
      {
        string File = Path.Combine(Folder, Kind + (Kind == "Excel" ? ".csv" : Kind == "Tiff" ? ".tif" : ".jpg"));
        m_App.Run(delegate()
        {
          System.Windows.Forms.Control Display = Shown(typeof(LASLife.Modules.ModuleQuantifyIntensityChartDisplay));
          System.Windows.Forms.Control Charts = (System.Windows.Forms.Control)typeof(LASLife.Modules.ModuleQuantifyIntensityChartDisplay).GetField("m_StackProfileCharts", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Display);
          QuantificationSingleChartObserver Chart = (QuantificationSingleChartObserver)ProcessTools.Find(Charts, typeof(QuantificationSingleChartObserver));
          VelmeTro.SubControls.MenuCommand Command = Find(Chart.RALVONOContextMenu.MenuCommands, Kind);
          // The menu's click returns at once; the save dialog it opens runs in its own loop.
          Chart.BeginInvoke(new Action(Command.PerformClick));
        });
        m_App.ChooseInFileDialog(File);
        Assert.True(m_App.Pump(delegate() { return System.IO.File.Exists(File) && new FileInfo(File).Length > 0; }), File);
      }
      string Csv = System.IO.File.ReadAllText(Path.Combine(Folder, "Excel.csv"));
      // The area's mean in each slice, by its z position.
      Assert.EndsWith("0,35\n1E-06,36\n2E-06,37", Csv.Replace("\r", "").TrimEnd());
      Assert.Equal(new[] { 600, 400 }, m_App.Run(delegate()
      {
        using (Bitmap Tiff = new Bitmap(Path.Combine(Folder, "Tiff.tif")), Jpeg = new Bitmap(Path.Combine(Folder, "Jpeg.jpg")))
          return new[] { Tiff.Width, Jpeg.Height };
      }));
      Directory.Delete(Folder, true);
      Assert.Equal("", ProcessTools.TakeErrors());
    }

    private static VelmeTro.SubControls.MenuCommand Find(VelmeTro.SubControls.MenuCommandCollection Commands, string Text)
    {
      foreach (VelmeTro.SubControls.MenuCommand Command in Commands)
      {
        if (Command.Text == Text)
          return Command;
        VelmeTro.SubControls.MenuCommand Found = Find(Command.MenuCommands, Text);
        if (Found != null)
          return Found;
      }
      return null;
    }

    /// <summary>
    /// Q1, Q2, Q6 in the one-monitor layout, where the viewer lies over the main panel: on the
    /// quantify workflow the charts and tables of the main panel are on screen beside the viewer.
    /// </summary>
    [Fact]
    public void ChartsAreBesideTheViewerInTheOneMonitorLayout()
    {
      m_App.Run(delegate()
      {
        // Quantify chosen from another workflow, as on the workflow bar.
        ProcessTools.Workflow(EWorkflowBar.eWFB_Acquire);
        ProcessTools.Workflow(EWorkflowBar.eWFB_Quantify);
        System.Windows.Forms.Control Charts = LASLife.GUI.GUIManager.Instance().GetRegisteredControl("TabControlQuantifyMain");
        System.Windows.Forms.Control Viewer = LASLife.GUI.GUIManager.Instance().GetRegisteredControl("ViewerWindow");
        Assert.True(GUISubject.GUISubjectNode.Instance.IsOneMonitorSolution.Value && Charts.Visible && Viewer.Visible);
        Rectangle Shown = Charts.RectangleToScreen(Charts.ClientRectangle);
        Assert.True(Shown.Width > 300 && Shown.Height > 300, Shown.ToString());
        Assert.False(Shown.IntersectsWith(Viewer.RectangleToScreen(Viewer.ClientRectangle)));
      });
    }

    /// <summary>
    /// Q6 report: the tool selection's Report button writes the report of the stack profile into
    /// a folder named after the file chosen in the save dialog: its XML and the image's picture.
    /// </summary>
    [Fact]
    public void ReportWritesTheStackProfileReport()
    {
      string Folder = Path.Combine(Path.GetTempPath(), "QuantReport" + Guid.NewGuid().ToString("N"));
      Directory.CreateDirectory(Folder);
      Tool(EQuantifyIntensityToolType.eLineProfile);
      m_App.Run(delegate()
      {
        DMImage Image = ProcessTools.NewImage("Q6Report", 10, 8, 3, 1, (x, y, z, c) => 10 * x + z);
        Show(Image, Roi(Image, EROIType.eROIPolygon, 2, 2, 6, 2, 6, 5, 2, 5));
      });
      Dimension(EStackProfileDimIdentifier.eDim_z);
      Profile(3);
      Tool(EQuantifyIntensityToolType.eStackProfile);
      m_App.Run(delegate()
      {
        // The last report went to the folder (the save dialog opens there).
        LASLife.Commands.ParameterSafe_QuantifyReport.Instance.LastSaveDirectory = Folder;
        LASLife.Modules.ModuleQuantifyToolSelection Selection = (LASLife.Modules.ModuleQuantifyToolSelection)ProcessTools.Find(LASLife.GUI.GUIManager.Instance().GetRegisteredControl("TabPageQuantifyTools"), typeof(LASLife.Modules.ModuleQuantifyToolSelection));
        ((System.Windows.Forms.Button)typeof(LASLife.Modules.ModuleQuantifyToolSelection).GetField("m_ButtonReport", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Selection)).PerformClick();
      });
      m_App.ChooseInFileDialog(Path.Combine(Folder, "Report.xml"));
      string Xml = Path.Combine(Folder, "Report", "Report.xml");
      Assert.True(m_App.Pump(delegate() { return File.Exists(Xml); }));
      // The report names the image's picture, written beside it.
      Assert.Contains("<Link Name=\"Image.jpg\" Brief=\"Q6Report\"", File.ReadAllText(Xml));
      Assert.True(m_App.Pump(delegate() { return File.Exists(Path.Combine(Folder, "Report", "Image.jpg")); }));
      Directory.Delete(Folder, true);
      Assert.Equal("", ProcessTools.TakeErrors());
    }
  }
}
