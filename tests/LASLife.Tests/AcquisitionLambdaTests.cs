using System.Windows.Forms;
using System.Linq;
using HWServerConnection;
using LASLife.Modules;
using VelmeTro.GUI;
using Xunit;

namespace LASLife.Tests
{
  /// <summary>
  /// A4 excitation λ scans over the Machine's white-light laser: the panels of the scan modes
  /// xyΛ and xyΛλ, whose ranges reach the server and come back as the server holds them.
  /// </summary>
  public partial class AcquisitionTests
  {
    /// <summary>
    /// The excitation λ scan (xyΛ): the mode reaches the server; end, begin and number of
    /// steps reach the server, which holds the end within the range its AOTF passes (470-670 nm) and works
    /// out the step size; the panel shows both; a begin not below the end gives the panel's
    /// message.
    /// </summary>
    [Fact]
    public void ExcitationLambdaScanSetsItsRangeWithinTheWhiteLightLaser()
    {
      ModuleScanMode Mode = m_App.Run(() => Field<ModuleScanMode>(AcquisitionPage, "m_ModuleScanMode"));
      ModuleLambdaScanLarge Lambda = m_App.Run(() => Field<ModuleLambdaScanLarge>(AcquisitionPage, "m_ModuleLambdaScanLarge"));
      try
      {
        m_App.Run(() => Choose(Field<LMSComboBox>(Mode, "m_ComboBoxScanModes"), "xyΛ"));
        Answered(() => (string)ServerStateNode_Root.Instance.Acquire.ActiveScanMode.Get() == "xyΛ");
        m_App.Messages.Clear();
        m_App.Run(delegate()
        {
          Submit(Field<Control>(Lambda, "m_TextBoxEnd"), "900");
          Submit(Field<Control>(Lambda, "m_TextBoxBegin"), "510");
          Submit(Field<Control>(Lambda, "m_TextBoxSteps"), "9");
        });
        Answered(() => Field<Control>(Lambda, "m_TextBoxLambdaStepSize").Text == "20");

        Assert.Equal(new object[] { 510, 670, 9, 20 }, new[] { "WavelengthBegin", "WavelengthEnd", "StepCount", "LambdaStepSize" }
          .Select(Name => m_Tree.GetValue("Confocal/LambdaExcitationDefinition/" + Name)));
        Assert.Equal("670", m_App.Run(() => Field<Control>(Lambda, "m_TextBoxEnd").Text));
        m_App.Run(() => Submit(Field<Control>(Lambda, "m_TextBoxBegin"), "700"));
        Assert.Equal(new[] { "Sorry, this is not a valid number." }, m_App.Messages);
        Assert.True(ServerInterface.Flush(5000));
        Assert.Equal(510, m_Tree.GetValue("Confocal/LambdaExcitationDefinition/WavelengthBegin"));
      }
      finally
      {
        m_App.Run(() => Choose(Field<LMSComboBox>(Mode, "m_ComboBoxScanModes"), "xyz"));
        Assert.True(ServerInterface.Flush(5000));
      }
    }

    /// <summary>
    /// The λλ scan (xyΛλ): the mode reaches the server; the excitation begin is held at the
    /// laser's shortest line, the panel refuses a detection end beyond the detectors' spectrum
    /// (400-800 nm), and
    /// the server works out the detection step size and the number of images; the panel shows
    /// what the server holds.
    /// </summary>
    [Fact]
    public void LambdaLambdaScanSetsExcitationAndDetectionRanges()
    {
      ModuleScanMode Mode = m_App.Run(() => Field<ModuleScanMode>(AcquisitionPage, "m_ModuleScanMode"));
      ModuleLambdaLambdaScan Lambda = m_App.Run(() => Field<ModuleLambdaLambdaScan>(AcquisitionPage, "m_ModuleLambdaLambdaScan"));
      try
      {
        m_App.Run(() => Choose(Field<LMSComboBox>(Mode, "m_ComboBoxScanModes"), "xyΛλ"));
        Answered(() => (string)ServerStateNode_Root.Instance.Acquire.ActiveScanMode.Get() == "xyΛλ");
        m_App.Messages.Clear();
        m_App.Run(delegate()
        {
          Submit(Field<Control>(Lambda, "m_TextBoxExcitationBegin"), "300");
          Submit(Field<Control>(Lambda, "m_TextBoxDetectionEnd"), "900");
          Submit(Field<Control>(Lambda, "m_TextBoxDetectionEnd"), "800");
          Submit(Field<Control>(Lambda, "m_TextBoxDetectionBegin"), "550");
          Submit(Field<Control>(Lambda, "m_TextBoxDetectionSteps"), "6");
        });
        Answered(() => Field<Control>(Lambda, "m_TextBoxDetectionLambdaStepSize").Text == "50");

        Assert.Equal(470, m_Tree.GetValue("Confocal/LambdaExcitationDefinition/WavelengthBegin"));
        Assert.Equal(new object[] { 550.0, 800.0, 6, 50.0 }, new[] { "Begin", "End", "NoOfSteps", "StepSize" }
          .Select(Name => m_Tree.GetValue("Confocal/LambdaExcitationDefinition/LambdaLambdaDetect" + Name)));
        Assert.Equal("470", m_App.Run(() => Field<Control>(Lambda, "m_TextBoxExcitationBegin").Text));
        Assert.Equal("800", m_App.Run(() => Field<Control>(Lambda, "m_TextBoxDetectionEnd").Text));
        Assert.Contains("Sorry, this is not a valid number.", m_App.Messages);
        string Images = ((int)m_Tree.GetValue("Confocal/LambdaExcitationDefinition/StepCount") * 6).ToString();
        Answered(() => Field<Control>(Lambda, "m_LabelImageCounter").Text == Images);
      }
      finally
      {
        m_App.Run(() => Choose(Field<LMSComboBox>(Mode, "m_ComboBoxScanModes"), "xyz"));
        Assert.True(ServerInterface.Flush(5000));
      }
    }
  }
}
