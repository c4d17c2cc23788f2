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
  /// What the wizard and export tests do as a user would: the app drop-down's entries chosen, a
  /// wizard step or its close tab clicked, a dialog found.
  /// </summary>
  internal static class WizardSteps
  {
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

    /// <summary> A left click on the close tab at the right end of the wizard's step bar. </summary>
    public static void ClickClose(Control Wizard)
    {
      RALVONOWizardFlowBar Bar = Find<RALVONOWizardFlowBar>(Wizard);
      typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Bar,
        new object[] { new MouseEventArgs(MouseButtons.Left, 1, Bar.ClientSize.Width - 10, Bar.ClientSize.Height / 2, 0) });
    }

    /// <summary> The open form of type T, null when there is none. </summary>
    public static T OpenForm<T>() where T : Form
    {
      foreach (Form Open in Application.OpenForms)
      {
        if (Open is T && Open.Visible)
          return (T)Open;
      }
      return null;
    }
  }
}
