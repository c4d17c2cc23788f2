using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LASLife.Forms;
using LASLife.Modules;
using LASLife.Process;
using Xunit;

namespace LASLife.Tests
{
  /// <summary>
  /// P6 manual dye separation: the matrix dialog that the automatic tool opens when Manual is
  /// chosen (behind the dye separation licence of the process tree).
  /// </summary>
  [Collection("Application")]
  public class ProcessDyeMatrixTests
  {
    private LASLifeApp m_App;

    public ProcessDyeMatrixTests(LASLifeApp App)
    {
      m_App = App;
      ProcessTools.Listen(App);
    }

    /// <summary> The private field Name of Owner. </summary>
    private static T Field<T>(object Owner, string Name)
    {
      return (T)Owner.GetType().GetField(Name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Owner);
    }

    /// <summary> Clicks a button of the open matrix dialog from the program's message loop (the click opens a file dialog). </summary>
    private void ClickLater(Button Button)
    {
      m_App.Run(() => Button.BeginInvoke(new MethodInvoker(Button.PerformClick)));
    }

    /// <summary> Chooses the file Name in the file dialog once it is open, as a user types it and confirms. </summary>
    private void Choose(string Name)
    {
      FileDialog Dialog = null;
      Assert.True(m_App.Pump(delegate()
      {
        foreach (Form Open in Application.OpenForms)
          if (Open.GetType().Name == "DialogForm" && Open.Visible)
            Dialog = (FileDialog)Open.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Open);
        return Dialog != null;
      }), "the file dialog did not open");
      m_App.Run(delegate()
      {
        BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Private).GetValue(Dialog)).Text = Name;
        ((Button)typeof(FileDialog).GetField("openSaveButton", Private).GetValue(Dialog)).PerformClick();
      });
    }

    /// <summary>
    /// The matrix dialog names its rows by dye and its columns by channel; a matrix saved to a
    /// file (one element per dye, holding one per channel) and loaded back after Reset Matrix is
    /// the one saved.
    /// </summary>
    [Fact]
    public void DyeMatrixIsSavedAndLoadedBackByDyeAndChannel()
    {
      string MatrixFile = Path.Combine(Path.GetTempPath(), "DyeMatrix" + Guid.NewGuid().ToString("N") + ".sdm");
      ModuleDyeSepAutoSettings Settings = m_App.Run(delegate()
      {
        ProcessTools.Select(ProcessTools.NewImage("P6Matrix", 4, 3, 0, 2, (x, y, z, c) => 20).ElementID);
        return (ModuleDyeSepAutoSettings)ProcessTools.Find(ProcessTools.Open<ProcessControl>("ID_Process_DyeSep_Automatic"), typeof(ModuleDyeSepAutoSettings));
      });
      m_App.Messages.Clear();
      m_App.Run(() => Settings.BeginInvoke(new MethodInvoker(() => Field<RadioButton>(Settings, "lmsRadioButtonManual").Checked = true)));
      DialogDyeSepMatrix Dialog = null;
      Assert.True(m_App.Pump(() => (Dialog = Application.OpenForms.OfType<DialogDyeSepMatrix>().FirstOrDefault(f => f.Visible)) != null), "Manual did not open the matrix dialog");
      ModuleDyeSepMatrix Panel = m_App.Run(() => Field<ModuleDyeSepMatrix>(Dialog, "m_Panel"));
      ModuleGridEdit Grid = m_App.Run(() => Field<ModuleGridEdit>(Panel, "lmsgrdedtMatrix"));
      double[,] Saved = { { 100, 50 }, { 20, 100 } };
      m_App.Run(delegate()
      {
        string Row = "", Column = "";
        Grid.GetHeaderText_Y(1, ref Row);
        Grid.GetHeaderText_X(1, ref Column);
        Assert.Equal(new[] { "Edit Matrix", "Dye2", "Channel2" }, new[] { Dialog.Text, Row, Column });
        for (int r = 0; r < 2; ++r)
          for (int c = 0; c < 2; ++c)
            Grid.SetTextAt(r, c, Saved[r, c].ToString());
      });
      ClickLater(Field<Button>(Panel, "lmscmdSave"));
      Choose(MatrixFile);
      Assert.True(m_App.Pump(() => File.Exists(MatrixFile) && File.ReadAllText(MatrixFile).Contains("</DyeSeparationMatrix>")), "the matrix was not saved");
      Assert.Contains("<Dye2><Channel1>20</Channel1><Channel2>100</Channel2></Dye2>", File.ReadAllText(MatrixFile));

      m_App.Run(() => Field<Button>(Panel, "lmscmdResetMatrix").PerformClick());
      Assert.NotEqual(Saved, m_App.Run(() => Panel.Values));
      ClickLater(Field<Button>(Panel, "lmscmdLoad"));
      Choose(MatrixFile);
      Assert.True(m_App.Pump(() => Panel.Values.Cast<double>().SequenceEqual(Saved.Cast<double>())), "the saved matrix was not loaded back");
      m_App.Run(() => Dialog.Close());
      Assert.True(m_App.Pump(() => !Application.OpenForms.OfType<DialogDyeSepMatrix>().Any()));
      File.Delete(MatrixFile);
      Assert.Empty(m_App.Messages);
      Assert.Equal("", ProcessTools.TakeErrors());
    }
  }
}
