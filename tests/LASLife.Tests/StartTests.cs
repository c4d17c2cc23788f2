using System.Reflection;
using System.Windows.Forms;
using GUISubject;
using LASLife;
using LASLife.Forms;
using VelmeTro.GUI;
using VelmeTro.SubControls;
using Xunit;

namespace LASLife.Tests
{
  [Collection("Application")]
  public class LASLifeStartTests
  {
    private LASLifeApp m_App;

    public LASLifeStartTests(LASLifeApp App)
    {
      m_App = App;
    }

    /// <summary>
    /// The Lite start ends in the main window with its workflow bar, in the one-monitor layout
    /// (the viewer in the main window, from the tool panel to the window's right edge), with
    /// every application mode of the drop-down disabled.
    /// </summary>
    [Fact]
    public void LiteStartOpensTheMainWindowInTheOneMonitorLayout()
    {
      Assert.Equal(DialogResult.OK, m_App.StartUpResult);
      m_App.Run(delegate()
      {
        MainFrame Frame = MainFrame.Instance;
        Assert.True(Frame.Visible && Frame.ModuleWorkflowBar.Visible && Frame.ViewerWnd.Visible);
        Assert.True(GUISubjectNode.Instance.IsOneMonitorSolution.Get());
        Assert.Same(Frame, Frame.ViewerWnd.Parent);
        Assert.Equal(Frame.ToolPanel.Right + 5, Frame.ViewerWnd.Left);
        Assert.Equal(Frame.ClientSize.Width, Frame.ViewerWnd.Right);

        LMSMainMenu Menu = (LMSMainMenu)typeof(MainFrame).GetField("lmsMainMenu1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Frame);
        Assert.NotEmpty(Menu.Commands);
        foreach (MenuCommand Mode in Menu.Commands)
          Assert.False(Mode.Enabled, Mode.Text);
      });
    }

    /// <summary>
    /// OK in the start-up dialog of the full start while it lists no hardware configuration (none
    /// found by the server): the dialog says so and stays, with OK and Cancel, and does not close
    /// with OK.
    /// </summary>
    [Fact]
    public void StartUpWithoutConfigurationStaysInTheDialog()
    {
      FormStartUp StartUp = m_App.Run(delegate() { FormStartUp Created = FormStartUp.CreateInstance(); Created.Show(); return Created; });
      Button OK = (Button)typeof(FormStartUp).GetField("m_ButtonOK", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(StartUp);
      try
      {
        // the dialog's first timer step (licence check) has run once its buttons are offered
        Assert.True(m_App.Pump(delegate() { return OK.Visible; }));
        int Shown = m_App.Messages.Count;
        bool Loaded = m_App.Run(delegate()
        {
          return (bool)typeof(FormStartUp).GetMethod("LoadHWConfigAndConnect", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(StartUp, new object[] { true });
        });

        Assert.False(Loaded);
        Assert.Equal(new[] { "No Configuration selected" }, m_App.Messages.GetRange(Shown, m_App.Messages.Count - Shown));
        Assert.True(m_App.Run(delegate() { return OK.Visible && StartUp.DialogResult != DialogResult.OK; }));
      }
      finally
      {
        m_App.Run(delegate() { FormStartUp.DeleteInstance(); });
      }
    }
  }
}
