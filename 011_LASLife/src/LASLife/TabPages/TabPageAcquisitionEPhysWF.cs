/*
 * Hosts one wide-field image module inside a collapsing control-panel container and keeps its
 * 8-pixel margins in step with the page width. The constructor registers the page with the GUI
 * manager, builds the module, and only then creates the observer on acquisition-mode, product and
 * autofocus entries; Dispose releases the observer and unregisters. UpdateModules orders, hides
 * and stacks child panels from the active acquisition-mode list, and height changes of the module
 * re-run the layout with auto collapsing briefly off.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.GUI;

using SoftwarePatterns;
using GUISubject;

using LASLife.Process;
using LASLife.Modules;
using LASLife.GUI;

namespace LASLife.TabPages
{
	/// <summary>
	/// Summary description for TabPageAcquisitionEPhysWF.
	/// </summary>
	public class TabPageAcquisitionEPhysWF : RALVONOControlPanelContainer
	{
		#region Members

		private	IObserver				m_Observer;
		
		private	ModuleImageWF			m_ModuleImageWF;

		#endregion Members

		#region Constructor/Destructor/Initialization

		public TabPageAcquisitionEPhysWF()
		{
			// Register in GUIManager
			Name = "TabPageAcquisitionEPhysWF";
			this.Dock = DockStyle.Fill;
			// Paired with UnRegisterGUIElement in Dispose, which runs only when disposing is true.
			GUIManager.Instance().RegisterGUIElement(this);
			this.AutomaticCollapsing        = true;

			// The module is sized from this.Width before the page has a parent; its Left|Right
			// anchor keeps the 8-pixel margins afterwards.
			CreateModules();

			// Create observer, which listens on changes
			m_Observer = SubjectManager.CreateObserver("TabPageAcquisition");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

			m_Observer.Register(GUISubjectNode.Instance.AquisitionModeWF);
			m_Observer.Register(GUISubjectNode.Instance.IsProductCodeELF);
			m_Observer.Register(GUISubjectNode.Instance.IsAF6000EWithoutLicense);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.CanDoSeriesScanAutofocus);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.IsSeriesScanAutofocusActive);
		}

		protected override void Dispose(bool disposing)
		{
			if (m_Observer != null)
			{
				m_Observer.Dispose();
			}
			if(disposing)
			{
				// Unregister from GUIManager
				GUIManager.Instance().UnRegisterGUIElement(this);
			}
			base.Dispose(disposing);
		}
		#endregion

		#region OnUpdate
		private void OnUpdateObserver(object sender, System.EventArgs e)
		{
			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.CanDoSeriesScanAutofocus) || 
				m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.IsSeriesScanAutofocusActive))
			{
			}

			if (m_Observer.HasEntryChanged(GUISubjectNode.Instance.AquisitionModeWF))
			{
			}
	
			if (m_Observer.HasEntryChanged(GUISubjectNode.Instance.IsProductCodeELF) || 
				m_Observer.HasEntryChanged(GUISubjectNode.Instance.IsAF6000EWithoutLicense))
			{
			}
		}

		private void OnModuleHeightChanged(object sender, System.EventArgs e)
		{
			// Collapsing is switched back on before Expand and UpdateAutoCollapsing, so both run
			// with it enabled.
			this.AutomaticCollapsing	= false;
			// Reason: Module turns invisible but still gets size...
			ResizeModules();
			this.AutomaticCollapsing	= true;

			if (sender is LMSControlPanel)
			{
				LMSControlPanel panel			= (LMSControlPanel)sender;
				panel.Expand();
				UpdateAutoCollapsing(panel);
			}
		}
		#endregion OnUpdate

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);

			// Layout is recomputed here only when the page is not on a form or the form is
			// minimized; otherwise the module's anchors track the width. Example: a width of 336
			// gives the module x = 8 and width 320.
			Form ancestorForm = FindForm();

			if (ancestorForm == null)
			{
				ResizeModules();
			}

			if((ancestorForm != null) && (ancestorForm.WindowState == FormWindowState.Minimized))
			{
				ResizeModules();
			}

		}
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			CheckLocations();
		}

		protected void CreateModules()
		{
			m_ModuleImageWF									= new ModuleImageWF();
			m_ModuleImageWF.Anchor							= AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_ModuleImageWF.Location						= new Point(8, 8);
			m_ModuleImageWF.Width							= this.Width - 16;
			m_ModuleImageWF.Steps							= 10;
			m_ModuleImageWF.PanelStyle						= ControlPanelStyle.Super;
			m_ModuleImageWF.Floating						= false;
			m_ModuleImageWF.Visible							= true;
			m_ModuleImageWF.HeightChanged					+= new EventHandler(OnModuleHeightChanged);
			
			// Add Modules to Itself
			Controls.Add(m_ModuleImageWF);
		}
		
		protected void ResizeModules()
		{
			m_ModuleImageWF.Location						= new Point(8, 8);
			m_ModuleImageWF.Width							= this.Width - 16;
		}

		protected void UpdateModules()
		{
			ArrayList activeModes		= (ArrayList)GUISubjectNode.Instance.AquisitionModeWF.Get();
			ArrayList activeControls	= new ArrayList();
			ArrayList childAlreadyIninvisibleMode = new ArrayList();
			bool	controlMatch		= false;

			// Hashtable.Add throws if two child controls share a Name.
			Hashtable nameControlAsso	= new Hashtable();
			foreach (Control control in this.Controls)
			{
				nameControlAsso.Add(control.Name, control);
			}
			// Child indices start at 1 and follow the mode order, e.g. modes A, B put A at index 1
			// and B at 2.
			int yPos = 1;
			foreach (ScanModeParameter mode in activeModes)
			{
				Control control = (Control)nameControlAsso[mode.ModuleID];
				this.Controls.SetChildIndex(control, yPos);
				yPos++;
			}

			// A control stays a candidate only if a mode with its name has CheckState set; all
			// other controls are hidden. Controls that were already hidden before this pass are
			// recorded whatever their CheckState.
			foreach (Control control in this.Controls)
			{
				controlMatch = false;
				foreach (ScanModeParameter mode in activeModes)
				{
					if (control.Name == mode.ModuleID)
					{
						if (mode.CheckState)
						{
							activeControls.Add(control);
							controlMatch = true;
						}
						if (!control.Visible)
						{
							childAlreadyIninvisibleMode.Add(control);
						}

					}
				}
				if (!controlMatch)
				{
					control.Visible	= false;
				}
			}
            

			// Drops modules listed as not available from the stacking list and hides them; the
			// result is ignored.
			IsScanModeAvailable(ref activeControls);
			
			// Controls are stacked 8 pixels apart: the first at y = 8, and with a height of 100
			// its bottom is 108, so the next starts at 116.
			int		ypos					= 0;
			LMSControlPanel	lastExpandedPanel		= null;
			bool	controlNotVisibleBefore	= false;
			ArrayList delayedModules = new ArrayList();
			for (int i = 0; i < activeControls.Count; i++)
			{
				controlNotVisibleBefore = false;

				Control control = (Control)activeControls[i];
				
				if (control is LMSControlPanel)
				{
					LMSControlPanel	panel	= (LMSControlPanel)control;

					if (panel.PanelStyle == ControlPanelStyle.Super)
					{
						panel.PanelState	= ControlPanelState.LightMinimized;

						// If any control was hidden before, only super panels from that set are
						// deferred and the last of them becomes the panel to expand; otherwise a
						// super panel gets that role only when it is the last active control.
						if (childAlreadyIninvisibleMode.Count > 0)
						{
							foreach (Control child in childAlreadyIninvisibleMode)
							{
								if (child == control)
								{
									lastExpandedPanel	= panel;
									controlNotVisibleBefore		= true;
									delayedModules.Add(lastExpandedPanel);
								}
							}
						}
						else
						{
							if (i == activeControls.Count - 1)
							{
								lastExpandedPanel	= panel;
							}
						}
					}
				}
				if (!controlNotVisibleBefore)
				{
					control.Location				= new Point(8, ypos + 8);
					ypos							= control.Bottom;
				}
				
				control.Visible					= true;
			}
			// Deferred panels go below all other controls in the order they were found.
			foreach(LMSControlPanel panel in delayedModules)
			{
				panel.Location					= new Point(8, ypos + 8);
				ypos							= panel.Bottom;
			}

			if (lastExpandedPanel != null)
			{
				UpdateAutoCollapsing(lastExpandedPanel);
			}
		}

		protected bool IsScanModeAvailable(ref ArrayList listOfVisibleControls)
		{
			bool ret = true;
			// For each unavailable name the last matching control in the list is removed and
			// hidden; the caller's list is changed in place.
			ArrayList unavailableModuleNames = (ArrayList) GUISubjectNode.Instance.NotAvailableModules.Get();
			foreach (string name in unavailableModuleNames)
			{
				Control tempUnavailableControl = null;
				foreach (Control visibleControl in listOfVisibleControls)
				{
					if (visibleControl.Name == name)
					{
						tempUnavailableControl = visibleControl;
					}
				}
				if (tempUnavailableControl != null)
				{
					listOfVisibleControls.Remove(tempUnavailableControl);
					tempUnavailableControl.Visible = false;
				}
			}
			return ret;
		}

		private void CheckModuleAutoFocusVisibility()
		{
		}
	}
}
