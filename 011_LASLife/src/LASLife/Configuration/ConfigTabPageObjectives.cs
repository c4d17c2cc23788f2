/*
 * A tab page that hosts one objectives module. The constructor creates the module at (8, 0) with a
 * group-caption panel style. Each resize recomputes the module's width from the page width and
 * keeps its height.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.GUI;

namespace LASLife.Configuration
{
	public class ConfigTabPageObjectives : RALVONOControlPanelContainer
	{
		#region members
		ConfigModuleObjectives						m_ModuleObjectives;		
		#endregion

		///
		/// Constructor
		/// 				
		public ConfigTabPageObjectives()
		{			
			this.Name = "ConfigTabPageObjectives";
			CreateModules();
		}		
		///
		/// Overrides object with same name
		///
		protected override void Dispose(bool disposing)
		{
			base.Dispose( disposing );		
		}
		///
		/// Overrides <see cref="Control.OnResize(EventArgs)"/>. 
		///
		/// <param name="e">a System.EventArgs specifying the event arguments.</param>
		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize(e);

			// Subtracting 16 leaves an 8-pixel margin on each side, matching the 8-pixel left
			// offset. For example, a 400-pixel page gives a 384-pixel module. This needs
			// CreateModules to have run, which the constructor does.
			m_ModuleObjectives.Size = new Size(this.Width-16, m_ModuleObjectives.Size.Height);
		}
		#region private Helper Functions
		///
		/// Creates Module and adds it on the page
		///
		protected void CreateModules()
		{
			m_ModuleObjectives = new ConfigModuleObjectives();			
			m_ModuleObjectives.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_ModuleObjectives.Location = new Point(8, 0);
			m_ModuleObjectives.PanelStyle = ControlPanelStyle.GroupCaption;
			m_ModuleObjectives.Visible = true;			
			this.Controls.Add(m_ModuleObjectives);
		}
		#endregion
	}
}
