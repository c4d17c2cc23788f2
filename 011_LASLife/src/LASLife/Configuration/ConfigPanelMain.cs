using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using LASLife.GUI;

using VelmeTro.GUI;
using SoftwarePatterns;
using GUISubject;

namespace LASLife.Configuration
{
	/// <summary>
	/// The main area of the configuration workflow: shows the configuration page of the current
	/// configuration ID. The GUI definition names the page (its ModuleID) of each ID; a page is
	/// created when first needed and kept.
	/// </summary>
	public class ConfigPanelMain : RALVONOPanel
	{
		#region members

		private IObserver m_Observer;

		/// <summary>
		/// ModuleID to the created page or module.
		/// </summary>
		private Hashtable m_Pages = new Hashtable();

		private Control m_CurrentPage;

		#endregion members

		#region construction / destruction

		public ConfigPanelMain()
		{
			this.Name = "ConfigPanelMain";
			this.Size = new Size(624, 512);

			m_Observer = SubjectManager.CreateObserver("ConfigPanelMain");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(GUISubjectNode.Instance.ConfigID);

			GUIManager.Instance().RegisterGUIElement(this);
		}

		protected override void Dispose(bool disposing)
		{
			if (m_Observer != null)
			{
				m_Observer.Dispose();
				m_Observer = null;
			}
			if (disposing)
			{
				GUIManager.Instance().UnRegisterGUIElement(this);
			}
			base.Dispose(disposing);
		}

		#endregion construction / destruction

		#region methods

		private void OnUpdateObserver(object sender, EventArgs e)
		{
			if (m_Observer.HasEntryChanged(GUISubjectNode.Instance.ConfigID))
			{
				ShowConfiguration((string)GUISubjectNode.Instance.ConfigID.Get());
			}
		}

		/// <summary>
		/// Shows the page of the configuration ID and makes its entry the only one of
		/// ConfigModuleDataList, which lets a floating module float. A floating ID ("Camera-Floating")
		/// needs the page of its embedded ID ("Camera-Embedded"), which holds the module. An ID the
		/// definition does not know changes nothing.
		/// </summary>
		private void ShowConfiguration(string ConfigID)
		{
			Hashtable configuration = (Hashtable)GUISubjectNode.Instance.AvailableConfigIcons.Get();
			GUIDefinitionStructure.GUI_HardwareConfiguration data = null;
			if (configuration != null && ConfigID != null)
			{
				data = configuration[ConfigID] as GUIDefinitionStructure.GUI_HardwareConfiguration;
			}
			if (data == null)
			{
				return;
			}

			if (data.IsFloating)
			{
				GUIDefinitionStructure.GUI_HardwareConfiguration embedded = null;
				int pos = ConfigID.IndexOf("-");
				if (pos > 0)
				{
					embedded = configuration[ConfigID.Substring(0, pos) + "-Embedded"] as GUIDefinitionStructure.GUI_HardwareConfiguration;
				}
				Control host = GetPage(embedded != null ? embedded.ModuleID : data.ModuleID);
				if (host != null && host.Parent == null)
				{
					host.Visible = false;
					Controls.Add(host);
				}
			}
			else
			{
				Control page = GetPage(data.ModuleID);
				if (page == null)
				{
					return;
				}
				if (m_CurrentPage != null && m_CurrentPage != page && Controls.Contains(m_CurrentPage))
				{
					m_CurrentPage.Visible = false;
				}
				if (page.Parent != this)
				{
					Controls.Add(page);
				}
				page.Location = new Point(8, 12);
				page.Size = new Size(Width - 16, Height - 20);
				page.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
				page.Visible = true;
				page.BringToFront();
				m_CurrentPage = page;
			}

			Hashtable moduleData = new Hashtable();
			moduleData[ConfigID] = data;
			GUISubjectNode.Instance.ConfigModuleDataList.Set(moduleData);
		}

		/// <summary>
		/// The created page of the module, or a new instance of the configuration class whose name
		/// is the ModuleID (letter case aside), in this namespace or in ZalteTro.Configuration;
		/// null when there is no such class or it fails.
		/// </summary>
		private Control GetPage(string ModuleID)
		{
			Control page = m_Pages[ModuleID] as Control;
			if (page != null && !page.IsDisposed)
			{
				return page;
			}
			try
			{
				Type type = typeof(ConfigPanelMain).Assembly.GetType(typeof(ConfigPanelMain).Namespace + "." + ModuleID, false, true)
					?? typeof(ConfigPanelMain).Assembly.GetType("ZalteTro.Configuration." + ModuleID, false, true);
				if (type == null || !typeof(Control).IsAssignableFrom(type))
				{
					return null;
				}
				page = (Control)Activator.CreateInstance(type);
				m_Pages[ModuleID] = page;
				return page;
			}
			catch (Exception ex)
			{
				DebugTracer tracer = new DebugTracer();
				tracer.Write(ex);
				tracer.Trace();
				return null;
			}
		}

		#endregion methods
	}
}
