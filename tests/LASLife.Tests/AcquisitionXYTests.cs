using System;
using System.Windows.Forms;
using HWServerConnection;
using LASLife.Forms;
using LASLife.Modules;
using VelmeTro.GUI;
using Xunit;

namespace LASLife.Tests
{
  /// <summary>
  /// A4 and A9 beyond the XY panel's lists: the free formats and free speeds of the XY panel, the
  /// λ scan, and the beam-park calibration of the bleach points.
  /// </summary>
  public partial class AcquisitionTests
  {
    /// <summary>
    /// Chooses "More ..." of a combo box of the XY panel (its handler shows the dialog modally,
    /// so it runs after this call returns) and gives back the dialog of type T once it is shown.
    /// </summary>
    private T More<T>(ModuleXYScan XY, string Combo) where T : Form
    {
      m_App.Run(() => XY.BeginInvoke(new Action(() => Choose(Field<LMSComboBox>(XY, Combo), "More ... "))));
      T Dialog = null;
      Assert.True(m_App.Pump(delegate()
      {
        foreach (Form Open in Application.OpenForms)
          Dialog = (Open is T && Open.Visible) ? (T)Open : Dialog;
        return Dialog != null;
      }), typeof(T).Name + " did not open");
      return Dialog;
    }

    /// <summary>
    /// A4 free formats: More ... of the format list opens the free format dialog; the width and
    /// height typed there reach the server, and the format list shows the new format, chosen.
    /// </summary>
    [Fact]
    public void FreeFormatReachesTheServerAndTheFormatList()
    {
      ModuleXYScan XY = m_App.Run(() => Field<ModuleXYScan>(AcquisitionPage, "m_ModuleXYScan"));
      LMSComboBox Formats = m_App.Run(() => Field<LMSComboBox>(XY, "m_ComboBoxScanFormat"));
      try
      {
        FormFreeFormats Dialog = More<FormFreeFormats>(XY, "m_ComboBoxScanFormat");
        m_App.Run(delegate()
        {
          Submit(Field<Control>(Dialog, "TextBoxFormatX"), "300");
          Submit(Field<Control>(Dialog, "TextBoxFormatY"), "260");
          Field<Button>(Dialog, "lmsButton1").PerformClick();
        });
        Assert.True(m_App.Pump(() => !Dialog.Visible));
        Answered(() => (string)Formats.SelectedItem == "300 x 260");
        Assert.Equal(300u, m_Tree.GetValue("Confocal/ScanningParameter/FormatX"));
        Assert.Equal(260u, m_Tree.GetValue("Confocal/ScanningParameter/FormatY"));
      }
      finally
      {
        m_App.Run(() => Choose(Formats, "512 x 512"));
        Assert.True(ServerInterface.Flush(5000));
      }
    }

    /// <summary>
    /// A4 free speeds: More ... of the speed list opens the free speed dialog; the speed typed
    /// there reaches the server, and the speed list shows it, chosen.
    /// </summary>
    [Fact]
    public void FreeSpeedReachesTheServerAndTheSpeedList()
    {
      ModuleXYScan XY = m_App.Run(() => Field<ModuleXYScan>(AcquisitionPage, "m_ModuleXYScan"));
      LMSComboBox Speeds = m_App.Run(() => Field<LMSComboBox>(XY, "m_ComboBoxSpeed"));
      try
      {
        FormFreeSpeeds Dialog = More<FormFreeSpeeds>(XY, "m_ComboBoxSpeed");
        m_App.Run(delegate()
        {
          Submit(Field<Control>(Dialog, "m_TextBoxSpeed"), "555");
          Field<Button>(Dialog, "ralvonoButton1").PerformClick();
        });
        // the dialog's loop ends, and the panel sets the speed
        Assert.True(m_App.Pump(() => !Dialog.Visible));
        Answered(() => (string)Speeds.SelectedItem == "555 Hz");
        Assert.Equal(555, m_Tree.GetValue("Confocal/ScanningParameter/Speed"));
      }
      finally
      {
        m_App.Run(() => Choose(Speeds, "400 Hz"));
        Assert.True(ServerInterface.Flush(5000));
      }
    }

    /// <summary>
    /// The free format and free speed dialogs, as the XY panel makes them: a width or speed that
    /// is no number gives the dialog's message; one beyond the largest format or the fastest
    /// speed is held at it.
    /// </summary>
    [Fact]
    public void FreeFormatAndSpeedDialogsCheckWhatIsTyped()
    {
      m_App.Messages.Clear();
      m_App.Run(delegate()
      {
        using (FormFreeFormats Formats = new FormFreeFormats())
        {
          Submit(Field<Control>(Formats, "TextBoxFormatX"), "");
          Submit(Field<Control>(Formats, "TextBoxFormatX"), "5000");
          Assert.Equal(1024, Formats.FormatX);
        }
        using (FormFreeSpeeds Speeds = new FormFreeSpeeds())
        {
          Submit(Field<Control>(Speeds, "m_TextBoxSpeed"), "fast");
          Submit(Field<Control>(Speeds, "m_TextBoxSpeed"), "5000");
          Assert.Equal(1400, Speeds.Speed);
        }
      });
      Assert.Equal(new[] { "Sorry, this is not a valid number.", "Sorry, this is not a valid number." }, m_App.Messages);
    }
  }
}
