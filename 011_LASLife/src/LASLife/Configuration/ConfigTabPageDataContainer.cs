using System;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.GUI;

namespace LASLife.Configuration
{
	/// <summary>
	/// Summary description for ConfigTabPageDataContainer.
	/// </summary>
	public class ConfigTabPageDataContainer : RALVONOControlPanelContainer
	{
		/// <summary>
		/// Created in the constructor and never replaced, so OnResize can use it without a null
		/// check.
		/// </summary>
		ConfigModuleDataContainer m_ModuleDataContainer;

		/// <summary>
		/// Creates a new ConfigTabPageDataContainer object.
		/// </summary>
		public ConfigTabPageDataContainer()
		{			
			this.Name = "ConfigTabPageDataContainer";
			this.CreateModules();
		}

		#region implemented abstract members of base class LMSControlPanel
		/// <summary>
		/// Disposes the container and any managed resource.
		/// </summary>
		/// <param name="disposing">true if disposing.</param>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}
		#endregion

		#region public override event handling members of base class Control
		/// <summary>
		/// Overridden; reflects resize events.
		/// </summary>
		/// <param name="e">EventArgs.</param>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			
			// Keeps an 8 px margin on both sides to match the x position of 8 set in
			// CreateModules; only the width follows the page, the height is left as is.
			m_ModuleDataContainer.Size = new Size(Width-(16), m_ModuleDataContainer.Size.Height);
		}

		#endregion

		#region helper methods

		/// <summary>
		/// Called from the constructor, so it runs before any resize and the field is set by the
		/// time OnResize fires.
		/// </summary>
		protected void CreateModules()
		{
			m_ModuleDataContainer = new ConfigModuleDataContainer();

            m_ModuleDataContainer.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right; 

			m_ModuleDataContainer.Location = new Point(8, 0);
			m_ModuleDataContainer.PanelStyle = ControlPanelStyle.Flat;
			m_ModuleDataContainer.Visible = true;			 

			this.Controls.Add(m_ModuleDataContainer);
		}
		#endregion

	}
}
