using System.Windows.Forms;
using LASLife;
using LASLife.Forms;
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

    [Fact]
    public void LiteStartOpensTheMainWindow()
    {
      Assert.Equal(DialogResult.OK, m_App.StartUpResult);
      Assert.True(m_App.Run(delegate() { return MainFrame.Instance != null && MainFrame.Instance.Visible; }));
    }
  }
}
