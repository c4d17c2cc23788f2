/*
 * Provides a configuration module with a single checkbox that switches a laser's power through
 * hardware-server commands. CreateControls first fills the description controls and builds the
 * panel and checkbox. InitGSDLaserControl then reads the current power state into the checkbox,
 * and finally the tab control and this module are sized to fit the panel. When the checkbox
 * changes, its handler sends a set command carrying the checkbox's new state.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;

using LASLife.Configuration;
namespace LASLife.Configuration
{
	public class ConfigModuleGSDLaser : ConfigBaseModule
	{
	    protected VelmeTro.GUI.LMSControlPanel m_PanelGSDLaser;
        protected VelmeTro.GUI.LMSCheckBox m_CheckBoxGSDLaser;
		
		#region Constructor and Destructor + dispose

		public ConfigModuleGSDLaser() : base()
		{

		}

		protected override void Dispose( bool disposing )
		{
			// call base class
			base.Dispose(disposing);
		}
		#endregion

		#region Updates from subject nodes

		private void OnUpdateObserver(object sender, EventArgs e)
		{
            
		}

        //---------------------------------------------------------------------------
        private void m_CheckBoxGSDLaser_CheckedChanged(object sender, System.EventArgs e)
        {
            // The command is built from the checkbox's state at the moment of the change.
            HWServerConnection.CommandsMicroscope_SetGISTLaserPowerOnOff cmd = new HWServerConnection.CommandsMicroscope_SetGISTLaserPowerOnOff(m_CheckBoxGSDLaser.Checked);
            cmd.Do();
        }
		#endregion

		#region Resize and Relocate, Set Default Size
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
		}

        protected override void RelocateTabControls()
		{
            base.RelocateTabControls();
        }
        #endregion

		#region Initialize module and create controls
		protected override void InitModule()
		{
			this.Text = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleGSDLaser_Caption");
			this.Name = "ConfigModuleGSDLaser";
		}

		protected override void CreateControls()
		{
            InitDescriptionControls();
		    CreateGSDLaserControl();

            InitGSDLaserControl();

            // The panel sits at y 20 and is 120 high, so its bottom is 140. The tab control
            // therefore becomes 190 high, and the module becomes the tab control's bottom plus 40.
            m_TabControl.Size = new Size(m_TabControl.Size.Width, m_PanelGSDLaser.Bottom + 50);
			Height = m_TabControl.Bottom + 40;
            
		}
		//PictureBox, LabelHWIdentifier, LabelHWDescription, LabelFWDescImage 
        protected void InitDescriptionControls()
		{
			TopLine = true;
			BottomLine = false;

			m_PictureBox.Image = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_Laser_enable");
			m_LabelHWIdentifier.Text = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleGSDLaser_Caption");
			m_LabelHWDescription.Text = " ";
			m_LabelFWDescription.Text = "";
		}

		protected void CreateGSDLaserControl()
		{			
            m_PanelGSDLaser = new VelmeTro.GUI.LMSControlPanel();
            m_PanelGSDLaser.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Navigation;
            m_PanelGSDLaser.Floating = false;
            m_PanelGSDLaser.Text = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleGSDLaser_Caption");
            m_PanelGSDLaser.CaptionLine = true;
		    m_CheckBoxGSDLaser = new VelmeTro.GUI.LMSCheckBox();
            m_CheckBoxGSDLaser.Name = "m_CheckBoxGSDLaser";
            m_CheckBoxGSDLaser.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            // The vertical position uses the panel's height at this point; the height is set to
            // 120 only later in this method.
            m_CheckBoxGSDLaser.Location = new Point(10, m_PanelGSDLaser.Height / 2);
            m_CheckBoxGSDLaser.Size = new System.Drawing.Size(180, 25);
		    // The handler is attached before InitGSDLaserControl assigns Checked.
		    m_CheckBoxGSDLaser.CheckedChanged += new System.EventHandler( m_CheckBoxGSDLaser_CheckedChanged );

            m_PanelGSDLaser.Location = new System.Drawing.Point(20, 20);
            m_PanelGSDLaser.Width = 240;
            m_PanelGSDLaser.Height = 120;
            m_PanelGSDLaser.Controls.Add(m_CheckBoxGSDLaser);
            m_TabPageBlank.Controls.Add(m_PanelGSDLaser);
		}

		protected void InitGSDLaserControl()
		{
			// Any exception from the resource lookup or the hardware command is traced and then
			// swallowed, so the module still builds. The checkbox keeps whatever state it had
			// reached.
			try
			{
			    m_CheckBoxGSDLaser.Text = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleGSDLaser_EnableOnOff");
                HWServerConnection.CommandsMicroscope_GetGISTLaserPowerOnOff cmd = new HWServerConnection.CommandsMicroscope_GetGISTLaserPowerOnOff();
                bool resultGetGSDLaserOnOff = cmd.Do();
			    // The result is read only when the query succeeded; otherwise the checkbox keeps
			    // its default state.
			    if (resultGetGSDLaserOnOff)
			    {
			        m_CheckBoxGSDLaser.Checked = cmd.GetResult();
			    }
			}
			catch (System.Exception x)
			{
				SoftwarePatterns.DebugTracer write = new SoftwarePatterns.DebugTracer();
				write.Write(x);
				write.Trace();
			}
		}
		#endregion

	}
}
