/*
 * Hosts one microscope configuration module on a tab page. The constructor builds the module once,
 * and each later resize stretches it to the page width, keeping an 8-pixel margin on both sides.
 */
using System;
using System.Windows.Forms;
using VelmeTro.GUI;
using SoftwarePatterns;
using GUISubject;


namespace LASLife.Configuration
{
	/// <summary>
	/// Summary description for ConfigTabPageMicroscope.
	/// </summary>
	public class ConfigTabPageMicroscope : RALVONOControlPanelContainer
	{
		//--- class variables ---------------------------------------------------
		private ConfigModuleMicroscope m_ModuleMicroscope;

		//--- construction/destruction ------------------------------------------
		/// <summary>
		/// standard constructor.
		/// </summary>
		public ConfigTabPageMicroscope() : base()
		{
			this.Name = "ConfigTabPageMicroscope";

			// The module is created here so that OnResize, which reads m_ModuleMicroscope, finds
			// it set.
			CreateModules();
		}

		/// <summary>
		/// standard dispose.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		//--- overloadables -----------------------------------------------------
		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus (e);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);

			// Width minus 16 mirrors the left offset of 8, so a page 400 wide gives a module 384
			// wide spanning x 8 to 392; the height stays as it was.
			m_ModuleMicroscope.Size = new System.Drawing.Size(this.Width-16,m_ModuleMicroscope.Height);
		}

		//--- methods -----------------------------------------------------------
		protected void CreateModules()
		{
			m_ModuleMicroscope = new ConfigModuleMicroscope ();
			m_ModuleMicroscope.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			m_ModuleMicroscope.Location = new System.Drawing.Point(8, 0);
			m_ModuleMicroscope.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Single;
			m_ModuleMicroscope.Visible = true;
			// Adding the module to Controls makes this page its parent, so it is shown and laid
			// out here.
			this.Controls.Add (m_ModuleMicroscope);
		}
	}
}
