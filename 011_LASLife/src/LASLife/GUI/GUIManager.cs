using System;
using System.Collections;
using System.Windows.Forms;

using SoftwarePatterns;
using BRABETIX;
using GUISubject;

namespace LASLife.GUI
{
	/// <summary>
	/// Singleton that knows the regions of the main window: controls register themselves under
	/// their Name, so that other parts of the application can find them, and the frames are
	/// disabled or enabled through the GUI subject node.
	/// </summary>
	public class GUIManager
	{
		#region fields

		/// <summary>
		/// Set from the command line (/onemonitor) before the main frame is built.
		/// </summary>
		public static bool StartUpOneMonitor;

		/// <summary>
		/// Set from the command line (/twomonitors) before the main frame is built.
		/// </summary>
		public static bool StartUpTwoMonitors;

		private static GUIManager m_Instance;

		/// <summary>
		/// Registered controls, keyed by the Name they had when they registered.
		/// </summary>
		private Hashtable m_RegisteredControls = new Hashtable();

		#endregion fields

		#region construction

		/// <summary>
		/// Applies the monitor switches of the command line to the GUI subject node; without a
		/// switch the node keeps its defaults.
		/// </summary>
		private GUIManager()
		{
			if (StartUpOneMonitor)
			{
				GUISubjectNode.Instance.IsOneMonitorSolution.Set(true);
				GUISubjectNode.Instance.SecondMonitorSystem.Set(false);
			}
			if (StartUpTwoMonitors)
			{
				GUISubjectNode.Instance.IsOneMonitorSolution.Set(false);
				GUISubjectNode.Instance.SecondMonitorSystem.Set(true);
			}
		}

		/// <summary>
		/// Creates the manager on the first call and returns the same instance afterwards.
		/// </summary>
		public static GUIManager Instance()
		{
			if (m_Instance == null)
			{
				m_Instance = new GUIManager();
			}
			return m_Instance;
		}

		#endregion construction

		#region registration

		/// <summary>
		/// Registers a control under its current Name; a later control of the same name takes the
		/// place of the earlier one.
		/// </summary>
		public void RegisterGUIElement(Control Element)
		{
			if (Element == null)
			{
				return;
			}
			m_RegisteredControls[Element.Name] = Element;
		}

		/// <summary>
		/// Removes the control from the registry; the entry of another control that registered
		/// under the same name is kept.
		/// </summary>
		public void UnRegisterGUIElement(Control Element)
		{
			if (Element == null)
			{
				return;
			}
			ArrayList keys = new ArrayList();
			foreach (DictionaryEntry entry in m_RegisteredControls)
			{
				if (entry.Value == Element)
				{
					keys.Add(entry.Key);
				}
			}
			foreach (object key in keys)
			{
				m_RegisteredControls.Remove(key);
			}
		}

		/// <summary>
		/// The control registered under the name, or null when none is.
		/// </summary>
		public Control GetRegisteredControl(string Name)
		{
			return m_RegisteredControls[Name] as Control;
		}

		/// <summary>
		/// True when a control is registered under the name, is not disposed and is visible.
		/// </summary>
		public bool IsVisible(string Name)
		{
			Control control = GetRegisteredControl(Name);
			return control != null && !control.IsDisposed && control.Visible;
		}

		#endregion registration

		#region frames

		/// <summary>
		/// Disables (or enables again) the frames the mode names: eAll the main window and the
		/// image window, eMainWindow the main window, eViewer the image window. The main frame
		/// and the viewer observe these entries.
		/// </summary>
		public void DisableFrames(GUIDisableMode Mode, bool Disable)
		{
			switch (Mode)
			{
				case GUIDisableMode.eAll:
					GUISubjectNode.Instance.DisableAllFrames.Set(Disable);
					break;
				case GUIDisableMode.eMainWindow:
					GUISubjectNode.Instance.DisableMainFrame.Set(Disable);
					break;
				case GUIDisableMode.eViewer:
					GUISubjectNode.Instance.DisableImageWindow.Set(Disable);
					break;
			}
			SubjectManager.Update();
		}

		/// <summary>
		/// Lets every module observer see the entries changed so far.
		/// </summary>
		public void TriggerModulesUpdate()
		{
			SubjectManager.Update();
		}

		/// <summary>
		/// Shows the wizard panel of the main frame over the whole frame when the server is in a
		/// wizard mode (the modes after eATLUIModeWizard) or the FCS wizard is on.
		/// </summary>
		public void ShowWizard()
		{
			MainFrame frame = MainFrame.Instance;
			if (frame == null)
			{
				return;
			}
			int atlMode = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Value;
			bool bWizard = atlMode > (int)EATLUIMode.eATLUIModeWizard
				|| (bool)GUISubjectNode.Instance.IsFCSwizard.Get();
			if (!bWizard)
			{
				return;
			}
			frame.WizardPanel.Location = new System.Drawing.Point(0, 0);
			frame.WizardPanel.Size = frame.Size;
			frame.WizardPanel.BringToFront();
			frame.WizardPanel.Visible = true;
		}

		#endregion frames
	}
}
