using System;
using System.Drawing;
using System.Windows.Forms;

using GUISubject;
using HWServerConnection;
using VelmeTro.GUI;
using VelmeTro.General;
using LASLife.Modules;
using ResLibrary;
using LASLife.GUI;

namespace LASLife.TabPages
{
	/// <summary>
	/// Setup page that holds the external port module and lays it out to the page width.
	/// </summary>
	public class TabPageSetup : RALVONOControlPanelContainer
	{
		private Modules.ModuleExtPort m_ModuleExtPort;
		
		/// <summary>
		/// Create a new page 
		/// </summary>
		public TabPageSetup() : base()
		{
			Name = "TabPageSetup";
			Dock = DockStyle.Fill;
			// CreateModules runs from the constructor, so the module exists before any resize can
			// call ResizeModules.
			AutomaticCollapsing = true;
			CreateModules();
		}

		/// <summary>
		/// Desctructor cleans up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Unregistration happens only on managed disposal; the main window's acquire tabs
				// register the page.
				GUIManager.Instance().UnRegisterGUIElement( this );
				
			}	

			base.Dispose( disposing );
		}
				
		/// <summary>
		/// This is not wired to any event here.
		/// </summary>
		void OnModuleHeightChanged( object sender, System.EventArgs e )
		{
			ResizeModules();
		}

		/// <summary>
		/// On resizing the control!
		/// </summary>
		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize (e);
			ResizeModules();
		}

       	/// <summary>
		/// Tab button visibility changed.
		/// </summary>
		protected override void OnVisibleChanged( EventArgs e )
		{
			base.OnVisibleChanged (e);
			// The main window's page (registered by its acquire tabs) shows the main window's
			// confocal beam path settings in the one-monitor layout, where the viewer covers the
			// beam path; TabControlBeamPath keeps them here.
			Control beamPathSettings = GUIManager.Instance().GetRegisteredControl("SrollablePanelBeamPathSettings");
			if (Visible && beamPathSettings != null && GUIManager.Instance().GetRegisteredControl("TabPageSetup") == this && GUISubjectNode.Instance.IsOneMonitorSolution.Value)
			{
				beamPathSettings.Dock = DockStyle.Fill;
				Controls.Add(beamPathSettings);
			}
		}	
		
		/// <summary>
		/// Create all modules
		/// </summary>
		protected void CreateModules()
		{
			m_ModuleExtPort = new ModuleExtPort();
			m_ModuleExtPort.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
			m_ModuleExtPort.Location = new System.Drawing.Point(8, 8);
			m_ModuleExtPort.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Default;
			m_ModuleExtPort.Floating = false;
			// Visibility follows the subject value when the module is created; it is not updated
			// afterwards here.
			m_ModuleExtPort.Visible = (bool)GUISubjectNode.Instance.IsFCSwizard.Get();
			Controls.Add( m_ModuleExtPort );
			ResizeModules();
		}

		/// <summary>
		/// Resize the modules inside the control panel
		/// </summary>
		protected void ResizeModules()
		{  	
			int ypos = 8;
			// Placement is skipped while the GUI manager reports the module hidden. The width
			// leaves an 8 pixel margin on each side, so a 300 wide page gives a 284 wide module.
			if( GUIManager.Instance().IsVisible( "ModuleExtPort" ) )
			{
				m_ModuleExtPort.Location = new Point( 8, ypos );
				m_ModuleExtPort.Width = Width - 16;
			}		
		}
	}
}
