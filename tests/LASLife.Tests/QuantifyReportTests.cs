using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CommonDataStructures;
using CommonDataStructures.ROIs;
using Quantification;
using SoftwarePatterns;
using TaldeVel;
using Xunit;

namespace LASLife.Tests
{
  /// <summary>
  /// Q6: the quantify report, made by the tool selection's Report button over the charts of the
  /// stack profile.
  /// </summary>
  [Collection("Application")]
  public class QuantifyReportTests
  {
    private LASLifeApp m_App;

    public QuantifyReportTests(LASLifeApp App)
    {
      m_App = App;
      ProcessTools.Listen(App);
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

    /// <summary>
    /// The report made over the stack profile of a two-channel image lists a chart group for
    /// each channel's chart, with the chart's picture and values beside it.
    /// </summary>
    [Fact]
    public void ReportListsTheChartGroupsOfTheCharts()
    {
      string Folder = Path.Combine(Path.GetTempPath(), "QuantReport" + Guid.NewGuid().ToString("N"));
      Directory.CreateDirectory(Folder);
      m_App.Run(delegate()
      {
        ProcessTools.Workflow(EWorkflowBar.eWFB_Quantify);
        DMImage Image = ProcessTools.NewImage("Q6Groups", 10, 8, 3, 2, (x, y, z, c) => 10 * x + z + 100 * c);
        ProcessTools.Select(Image.ElementID);
        ROISet Set = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_Quantification);
        Set.Clear();
        SingleROI Roi = new SingleROI(EROIType.eROIRectangle, EROIAction.Create, Set.ROITransformType);
        Roi.Vertices = new[] { ProcessTools.World(Image, 2, 2), ProcessTools.World(Image, 6, 2), ProcessTools.World(Image, 6, 5), ProcessTools.World(Image, 2, 5) };
        Roi.IsClosed = true;
        Set.Add(Roi);
        QuanificationLogic.Instance.QuantifyEntries.WorkingStackDimension.Set(EStackProfileDimIdentifier.eDim_z);
        SubjectManager.Update();
      });
      // The profiles of both channels are computed while another tool is shown (the area ROI
      // brought the stack profile, which pauses in the calculating context).
      Tool(EQuantifyIntensityToolType.eLineProfile);
      Assert.True(m_App.Pump(delegate()
      {
        return QuanificationLogic.Instance.StackProfileResults.MainQuantResult.GetAllResultObjects().Cast<ResultObject>().Count(r => r.Object is IGraph && ((IGraph)r.Object).Count == 3) == 2;
      }));
      Tool(EQuantifyIntensityToolType.eStackProfile);
      m_App.Run(delegate()
      {
        // The last report went to the folder (the save dialog opens there).
        LASLife.Commands.ParameterSafe_QuantifyReport.Instance.LastSaveDirectory = Folder;
        LASLife.Modules.ModuleQuantifyToolSelection Selection = (LASLife.Modules.ModuleQuantifyToolSelection)ProcessTools.Find(LASLife.GUI.GUIManager.Instance().GetRegisteredControl("TabPageQuantifyTools"), typeof(LASLife.Modules.ModuleQuantifyToolSelection));
        ((Button)typeof(LASLife.Modules.ModuleQuantifyToolSelection).GetField("m_ButtonReport", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Selection)).PerformClick();
      });
      m_App.ChooseInFileDialog(Path.Combine(Folder, "Report.xml"));
      string Report = Path.Combine(Folder, "Report");
      Assert.True(m_App.Pump(delegate() { return File.Exists(Path.Combine(Report, "Report.xml")); }));
      string Xml = File.ReadAllText(Path.Combine(Report, "Report.xml"));
      Assert.Contains("<Link Name=\"Chart_0.jpg\" Brief=\"Channel 1\" Ref=\"Chart_0.csv\" />", Xml);
      Assert.Contains("<Link Name=\"Chart_1.jpg\" Brief=\"Channel 2\" Ref=\"Chart_1.csv\" />", Xml);
      Assert.True(File.Exists(Path.Combine(Report, "Chart_1.jpg")));
      Assert.True(File.Exists(Path.Combine(Report, "LASAF_Report_StyleSheet.XSL")));
      // The chart's values: the mean of the area of channel 2 in each slice.
      Assert.Contains("2E-06,137", File.ReadAllText(Path.Combine(Report, "Chart_1.csv")));
      Directory.Delete(Folder, true);
      Assert.Equal("", ProcessTools.TakeErrors());
    }
  }
}
