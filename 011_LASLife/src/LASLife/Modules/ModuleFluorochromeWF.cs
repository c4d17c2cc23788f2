using System;

using VelmeTro.General;
using VelmeTro.GUI;
using LASLife.GUI;
using ResLibrary;

namespace LASLife.Modules
{
	/// <summary>
	/// Summary description for ModuleFluorochromeWF.
	/// </summary>
	public class ModuleFluorochromeWF : RALVONOScrollPanel
    {
		private bool m_bRegisterAtGUIManager;

		private  ModuleFluorochrome m_ModuleLightPath = null;

		/// <summary>
		/// Registers with the GUI manager by default.
		/// </summary>
		public ModuleFluorochromeWF() : this( true )
		{}
		
		public ModuleFluorochromeWF( bool bRegister )
		{
			#region initialize LMS controls

            m_ModuleLightPath = new ModuleFluorochrome();
            m_ModuleLightPath.ContentChanged += new EventHandler(m_ModuleLightPath_ContentChanged);
			
			// m_ModuleLightPath 
			this.AutoScroll = true;
			this.AddControl( m_ModuleLightPath );
			this.ScrollBarWidth = 12;
			
			#endregion

			// The flag is kept so that Dispose unregisters only what the constructor registered.
			m_bRegisterAtGUIManager = bRegister;

			this.Text = ResObj.Instance.GetString("ID_ModuleFluorochromeWF_Caption"); 
			this.Name = "ModuleFluorochromeWF";

			if( bRegister )
			{
				GUIManager.Instance().RegisterGUIElement( this );
			}
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );

			if( m_bRegisterAtGUIManager )
			{
				GUIManager.Instance().UnRegisterGUIElement( this );
			}
		}

		#region layout/drawing

		/// <summary>
		/// The background is fixed. There is no setter, so assignments have no effect through this
		/// property.
		/// </summary>
		public override System.Drawing.Color BackColor
		{
			get { return LMSColor.AgateGray; }
		}
		
		protected override void OnHandleCreated(System.EventArgs e)
		{
			base.OnHandleCreated(e);

			// The child is pinned at the origin with no docking so that its explicit size drives
			// the scroll range.
			if( m_ModuleLightPath != null )
			{
				// don't want to use the dockstyle in such a combination with autosize and autoscroll
				m_ModuleLightPath.Location = new System.Drawing.Point( 0, 0 );
				m_ModuleLightPath.Dock = System.Windows.Forms.DockStyle.None;
			}
		}

		/// <summary>
		/// size changed in the light path control -> need some update here
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_ModuleLightPath_ContentChanged(object sender, System.EventArgs e)
		{
			UpdateSize();
		}

		/// <summary>
		/// Resizing here catches the first time the panel is shown, not only later content changes.
		/// </summary>
		protected override void OnVisibleChanged(System.EventArgs e)
		{
			base.OnVisibleChanged(e);

			// update new size because only now the AutoScrollMinSize is correct
			UpdateSize();
		}

		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize(e);
			m_ModuleLightPath.ResizeControls();
		}

		private void UpdateSize()
		{
			// don't want to use the dockstyle in such a combination with autosize and autoscroll
			m_ModuleLightPath.Location = new System.Drawing.Point( 0, 0 );
			// The child takes its own computed size instead of the panel's, so a larger module
			// produces scrollbars.
			m_ModuleLightPath.Size = m_ModuleLightPath.GetSizeOfModule();
		}

		#endregion 
	}
}
