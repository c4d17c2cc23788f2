using System;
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

    /// <summary>
    /// The matrix dialog heads its rows by dye and its columns by channel (Save and Load write and
    /// read the matrix file's elements under these names).
    /// </summary>
    [Fact]
    public void DyeMatrixHeadsItsRowsByDyeAndItsColumnsByChannel()
    {
      ModuleDyeSepAutoSettings Settings = m_App.Run(delegate()
      {
        ProcessTools.Select(ProcessTools.NewImage("P6Matrix", 4, 3, 0, 2, (x, y, z, c) => 20).ElementID);
        return (ModuleDyeSepAutoSettings)ProcessTools.Find(ProcessTools.Open<ProcessControl>("ID_Process_DyeSep_Automatic"), typeof(ModuleDyeSepAutoSettings));
      });
      m_App.Run(() => Settings.BeginInvoke(new MethodInvoker(() => Field<RadioButton>(Settings, "lmsRadioButtonManual").Checked = true)));
      DialogDyeSepMatrix Dialog = null;
      Assert.True(m_App.Pump(() => (Dialog = Application.OpenForms.OfType<DialogDyeSepMatrix>().FirstOrDefault(f => f.Visible)) != null), "Manual did not open the matrix dialog");
      string[] Texts = m_App.Run(delegate()
      {
        ModuleGridEdit Grid = Field<ModuleGridEdit>(Field<ModuleDyeSepMatrix>(Dialog, "m_Panel"), "lmsgrdedtMatrix");
        string Row = "", Column = "";
        Grid.GetHeaderText_Y(1, ref Row);
        Grid.GetHeaderText_X(1, ref Column);
        Dialog.Close();
        return new[] { Dialog.Text, Row, Column };
      });
      Assert.True(m_App.Pump(() => !Application.OpenForms.OfType<DialogDyeSepMatrix>().Any()));
      Assert.Equal(new[] { "Edit Matrix", "Dye2", "Channel2" }, Texts);
      Assert.Equal("", ProcessTools.TakeErrors());
    }

    /// <summary>
    /// A cell editor submitted after the selection was cleared (the user clicked away from the
    /// cell) leaves the cells as they are instead of failing.
    /// </summary>
    [Fact]
    public void MatrixCellEditorSubmittedWithoutSelectionChangesNoCell()
    {
      string Cell = m_App.Run(delegate()
      {
        ModuleGridEdit Grid = new ModuleGridEdit();
        Grid.CreateCells(1, 1, "5");
        Grid.SetRowSelectedState(0, true);
        Control Editor = Field<Control>(Grid, "lmstxtCellData");
        Grid.SetRowSelectedState(0, false);
        Editor.Text = "7";
        typeof(VelmeTro.GUI.RALVONOTextBox).GetMethod("SendTextSubmitted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Editor, null);
        string Text = "";
        Grid.GetTextAt(0, 0, ref Text);
        Grid.Dispose();
        return Text;
      });
      Assert.Equal("5", Cell);
    }
  }
}
