using System;
using System.Reflection;
using System.Windows.Forms;
using BRABETIX;
using HWServerConnection;
using VelmeTro.ApplicationWizard;
using VelmeTro.SubControls;

namespace LASLife.Tests
{
  /// <summary>
  /// What the wizard and export tests do as a user or as the program's start would: the hardware
  /// server started in this process, the app drop-down's entries chosen, a wizard step clicked.
  /// </summary>
  internal static class WizardSteps
  {
    /// <summary>
    /// The Lite program starts no hardware server; the full start's FormStartUp does, with
    /// ServerInterface.Init (the stand-in, as no COM server can be made) and InitServerTree. The
    /// same is done here once, on the program's thread; the server's node tree is given back
    /// to set what the stand's hardware can do.
    /// </summary>
    public static HWServer.ServerNodeTree StartServer(LASLifeApp App)
    {
      return App.Run(delegate()
      {
        if (ServerInterface.Instance() == null)
        {
          ServerInterface.Init();
          ServerInterface.Instance().InitServerTree();
        }
        return (HWServer.ServerNodeTree)((ITCS)ServerInterface.Instance().TcsLib).ServerNodes;
      });
    }

    /// <summary> The main window's app drop-down entry of the name (m_AppDropDownCommand_...). </summary>
    public static AppDropDownCommand Entry(string Name)
    {
      return (AppDropDownCommand)typeof(MainFrame).GetField("m_AppDropDownCommand_" + Name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(MainFrame.Instance);
    }

    /// <summary>
    /// The entry chosen behind its gate: its Click handler OnAppDropDownClicked runs as a click on
    /// an enabled entry would run it.
    /// </summary>
    public static void Choose(string Name)
    {
      typeof(MainFrame).GetMethod("OnAppDropDownClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(MainFrame.Instance, new object[] { Entry(Name), EventArgs.Empty });
    }

    /// <summary> The control in the main window's wizard panel, null when there is none. </summary>
    public static Control Wizard
    {
      get { return MainFrame.Instance.WizardPanel.Controls.Count > 0 ? MainFrame.Instance.WizardPanel.Controls[0] : null; }
    }

    public static T Find<T>(Control Parent) where T : Control
    {
      foreach (Control Child in Parent.Controls)
      {
        T Found = (Child as T) ?? Find<T>(Child);
        if (Found != null)
          return Found;
      }
      return null;
    }

    /// <summary> A left click on the step tab of the text in the wizard's step bar. </summary>
    public static void ClickStep(Control Wizard, string Step)
    {
      RALVONOWizardFlowBar Bar = Find<RALVONOWizardFlowBar>(Wizard);
      foreach (IFlowItem Item in Bar.Items)
      {
        if (Item.Text == Step)
        {
          System.Drawing.Rectangle R = Item.LabelRectangle;
          typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Bar,
            new object[] { new MouseEventArgs(MouseButtons.Left, 1, R.X + R.Width / 2, R.Y + R.Height / 2, 0) });
          return;
        }
      }
      throw new ArgumentException("no step " + Step);
    }

    /// <summary> The text of the step the wizard's step bar shows. </summary>
    public static string ShownStep(Control Wizard)
    {
      RALVONOWizardFlowBar Bar = Find<RALVONOWizardFlowBar>(Wizard);
      return Bar.ActiveItem >= 0 ? Bar.Items[Bar.ActiveItem].Text : null;
    }
  }
}
