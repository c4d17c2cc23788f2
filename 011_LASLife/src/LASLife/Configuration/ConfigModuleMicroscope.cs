/*
 * Builds the microscope page of the configuration dialog, mirrors microscope state nodes from
 * ServerStateNode_Root into its controls and writes user changes back. CreateControls builds the
 * stand label and the instructions, camera port and spinning disk panels, then fills them from the
 * current state. RelocateTabControls later hides panels for missing capabilities, centres the
 * group and sizes the tab. The constructor registers five state entries with m_Observer, and
 * OnUpdateObserver refreshes only the controls whose entry changed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


using SoftwarePatterns;

using VelmeTro;
using VelmeTro.General;
using VelmeTro.GUI;

using HWServerConnection;
using LASLife.Modules;
using LASLife.Viewer;

using ResLibrary;

namespace LASLife.Configuration
{
	public class ConfigModuleMicroscope : ConfigBaseModule
	{
		// *********************************************************************
		/// <summary>
		/// Microscope controls
		/// </summary>
		// *********************************************************************
		// Controls and Labels for microscope name
		protected LMSControlPanel		m_PanelLAS;
		protected LMSControlPanel		m_PanelCameraPort;
		protected LMSControlPanel		m_PanelSpinningDisk;
		protected LMSCheckBox			m_CheckBoxSpinningDisk;
        /// <summary>
        /// Thin vertical bar between the instructions panel and the camera port panel; the camera
        /// port panel is placed relative to its right edge.
        /// </summary>
        protected Panel                 m_PanelDivider;
		protected LMSLabel				m_LabelLAS;
		protected LMSLabel				m_LabelCameraPort;
		/// <summary>
		/// Shows the stored default port; it is only written when CameraPortExitToUse indexes an
		/// existing combo item, otherwise it keeps its last text.
		/// </summary>
		protected LMSLabel				m_LabelDefaultCameraPort;
		protected LMSComboBox			m_ComboCameraPort;
		protected LMSButton				m_ButtonDefaultCameraPort;
        protected LMSLabel              m_LabelMic;
		// *********************************************************************
		
		public ConfigModuleMicroscope() : base()
		{
			// register to the observer
			m_Observer.UpdateEvent += new ObserverUpdateHandler( OnUpdateObserver );

			// Each entry registered here is checked with HasEntryChanged in OnUpdateObserver.
			m_Observer.Register( ServerStateNode_Root.Instance.Microscope.MicStandNameList );
			m_Observer.Register( ServerStateNode_Root.Instance.Microscope.CurrentMicStandName );

			m_Observer.Register( ServerStateNode_Root.Instance.Microscope.CameraPortExitToUse );
            m_Observer.Register(ServerStateNode_Root.Instance.Microscope.CameraPortExitIndex);
			m_Observer.Register( ServerStateNode_Root.Instance.Microscope.SpinDiskMotorEnabled );
			
			LinkHelp( "DLG_configuration_microscope_configuration.html" );
		}

		protected override void Dispose(bool disposing) 
		{
			base.Dispose( disposing );
		}

		/// <summary>
		/// Handles UpdateEvent from m_Observer; each branch re-reads only the nodes it needs from
		/// ServerStateNode_Root.
		/// </summary>
		private void OnUpdateObserver( object sender, System.EventArgs e )
		{
			// Branches are independent, so one update can refresh several groups of controls.
			if( m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.SpinDiskMotorEnabled) )
			{
				InitSpinningDiskControls();
			}
            
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.MicStandNameList))
            {
                InitMicStandControl();
            }

            // A new stand name also re-applies the description resources before the stand label
            // text is read again.
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.CurrentMicStandName))
			{				
				InitDescriptionControls();
                InitMicStandControl();
            }

            // Follows the selected port from the server state;
            // m_ComboCameraPort_SelectedIndexChanged writes the same node, so combo and node are
            // kept in step in both directions.
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.CameraPortExitIndex))
            {
                // Change the view
                m_ComboCameraPort.SelectedIndex = ServerStateNode_Root.Instance.Microscope.CameraPortExitIndex.Value;
            }

			if( m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.CameraPortExitToUse) )
			{
				int CameraPort = ServerStateNode_Root.Instance.Microscope.CameraPortExitToUse.Value;
				// With three items, a value of 3 or -1 fails this check and leaves the label
				// unchanged.
				if( ( CameraPort >= 0 ) && ( CameraPort < m_ComboCameraPort.Items.Count ) )
				{
					m_LabelDefaultCameraPort.Text = "Default Camera Port: " + m_ComboCameraPort.Items[ CameraPort ];
				}
			}
		}

		private void m_ComboCameraPort_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Stores the zero-based index, e.g. choosing the entry 'Port Configuration # 2' stores
			// 1.
			LMSComboBox comboBox = (LMSComboBox)sender;
			ServerStateNode_Root.Instance.Microscope.CameraPortExitIndex.Set(comboBox.SelectedIndex);
            // Set on the node is followed by Update on the observer whose UpdateEvent drives
            // OnUpdateObserver; the other two handlers use the same pattern.
            m_Observer.Update();
		}

		private void m_ButtonDefaultCameraPort_Click(object sender, System.EventArgs e)
		{
            // The new default is the index last stored by the combo box handler, not a value read
            // from the combo box itself.
            int Index = ServerStateNode_Root.Instance.Microscope.CameraPortExitIndex.Value;
            // set the default for next start
			ServerStateNode_Root.Instance.Microscope.CameraPortExitToUse.Set( Index );
            // The label is updated here directly, with the same range check used in
            // OnUpdateObserver.
            if ((Index >= 0) && (Index < m_ComboCameraPort.Items.Count))
            {
                m_LabelDefaultCameraPort.Text = "Default Camera Port: " + m_ComboCameraPort.Items[Index];
            }
            m_Observer.Update();            
		}

		/// <summary>
		/// The check box is only visible when CanDoSpinDisk is true; see InitSpinningDiskControls.
		/// </summary>
		private void m_CheckBoxSpinningDisk_CheckedChanged(object sender, System.EventArgs e)
		{
			// new state
			ServerStateNode_Root.Instance.Microscope.SpinDiskMotorEnabled.Set( m_CheckBoxSpinningDisk.Checked );		
            m_Observer.Update();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
		}

		/// <summary>
		/// Runs after the base layout, hides panels for missing capabilities and centres the
		/// remaining group horizontally on the tab page.
		/// </summary>
		protected override void RelocateTabControls()
		{
			base.RelocateTabControls();

            bool CanDoSpinDisk = ( bool )ServerStateNode_Root.Instance.Microscope.CanDoSpinDisk.Value;
            // Camera port selection is offered only when the camera node does not report
            // two-camera capability.
            bool CanDoCameraPortSelect = !ServerStateNode_Root.Instance.Camera.CanDo2Cameras.Value;
            int desiredTabHeight = 100;


            m_PanelSpinningDisk.Visible = CanDoSpinDisk;
            m_PanelCameraPort.Visible = CanDoCameraPortSelect;

            // This is the group width from the instructions panel's left edge to the camera port
            // panel's right edge, and it is measured even when that panel is hidden. With the
            // initial layout it is 583 - 20 = 563.
            int AdditionalPanelsWidth = m_PanelCameraPort.Right - m_PanelLAS.Left;
            // Half of the free space left after the group width and a left margin on each side;
            // adding it to every panel centres the group. E.g. tab right 803, left 20: (803 - 40 -
            // 563) / 2 = 100, giving 120 px per side. Because it is computed from current
            // positions, a second call at the same width shifts by 0.
            int InvisibleSpaceBetweenPanels = (m_TabPageBlank.Right - m_PanelLAS.Left * 2 - AdditionalPanelsWidth) / 2;

            m_PanelLAS.Location = new Point(m_PanelLAS.Location.X + InvisibleSpaceBetweenPanels, m_PanelLAS.Location.Y);
            m_PanelDivider.Location = new Point(m_PanelDivider.Location.X + InvisibleSpaceBetweenPanels, m_PanelDivider.Location.Y);
            m_PanelCameraPort.Location = new Point(m_PanelCameraPort.Location.X + InvisibleSpaceBetweenPanels, m_PanelCameraPort.Location.Y);

            // The spinning disk panel goes below the camera port panel's row, e.g. y = 140 + 10 =
            // 150, instead of keeping its own y.
            m_PanelSpinningDisk.Location = new Point(m_PanelSpinningDisk.Location.X + InvisibleSpaceBetweenPanels, m_PanelCameraPort.Bottom + 10);

            // Tab height follows the lowest visible panel, with 50 px added below.
            if (CanDoSpinDisk)
            {
                desiredTabHeight = m_PanelSpinningDisk.Bottom;
            }
            else
            {
                desiredTabHeight = m_PanelCameraPort.Bottom;
            }

			if( m_TabControl.Height != desiredTabHeight + 50 )
			{
				m_TabControl.Size = new Size( m_TabControl.Size.Width, desiredTabHeight + 50 );
			}
		}


		protected override void InitModule()
		{
			Text = ResObj.Instance.GetString("ID_ConfigModuleMicroscope_Caption");
			Name = "ConfigModuleMicroscope";
		}

		/// <summary>
		/// Order matters: the camera port and spinning disk panels take position and size from
		/// m_PanelLAS, so CreateLASControls must run before them, and the Init methods use controls
		/// that the Create methods build.
		/// </summary>
		protected override void CreateControls()
		{
			InitDescriptionControls();
            CreateMicStandControl();
            CreateLASControls();
            CreateCameraPortControls();
        	CreateSpinningDiskControls();

            InitMicStandControl();
            InitCameraPortControls();
			InitSpinningDiskControls();

			// The initial tab height assumes the spinning disk panel is lowest;
			// RelocateTabControls recomputes it from the visible panels.
			m_TabControl.Size = new Size( m_TabControl.Size.Width, m_PanelSpinningDisk.Bottom + 50 );
            Height = m_TabControl.Bottom + 40;
		}

		/// <summary>
		/// Fills the base class header with microscope resources; the hardware description label is
		/// hidden because m_LabelMic takes its place.
		/// </summary>
		protected void InitDescriptionControls()
		{
			TopLine = true;
			BottomLine = false;

			m_PictureBox.Image = ResObj.Instance.GetBitmap("ID_Config_Microscope_enable");
			m_LabelHWIdentifier.Text = ResObj.Instance.GetString("ID_Config_Microscope_MicType");
			m_LabelHWDescription.Visible = false;

			m_LabelFWIdentifier.Text = ResObj.Instance.GetString("ID_Config_Microscope_Version");
			m_LabelFWDescription.Text = ResObj.Instance.GetString("ID_ConfigModuleMicroscope_FWDescription");
		}

        protected void CreateMicStandControl()
		{
            m_LabelMic = new LMSLabel();
			// Placed at the hidden hardware description label's position, 2 px lower.
			m_LabelMic.Location = new Point( m_LabelHWDescription.Left,m_LabelHWDescription.Top + 2 );
			m_LabelMic.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            m_LabelMic.TextAlign = ContentAlignment.TopRight;
			m_LabelMic.Font = FontHelper.GetUniversB67Font( 12, FontStyle.Bold );
			m_LabelMic.ForeColor = LMSColor.DustyGray;
			m_LabelMic.AutoSize = true;

			Controls.Add( m_LabelMic );

		}

        protected void CreateLASControls()
        {
            m_PanelLAS = new LMSControlPanel();
            m_PanelLAS.PanelStyle = ControlPanelStyle.Panel;
            m_PanelLAS.Floating = false;
            m_PanelLAS.Text = ResObj.Instance.GetString("ID_ConfigModuleMicroscope_StartLASLabel");
            m_PanelLAS.CaptionLine = true;

            m_LabelLAS = new LMSLabel();
			m_LabelLAS.Name = "m_LabelLAS";
			m_LabelLAS.Anchor = AnchorStyles.Left | AnchorStyles.Top;
			m_LabelLAS.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelLAS.AutoSize = true;
			m_LabelLAS.Text = "1. Close <LAS AF>" +
                "\n\n" +
                "2. Start <Alrinor AF Hardware Configurator> from:" +
                "\n" +
                "   • Windows Start" +
                "\n" +
                "      • All Programms" +
                "\n" +
                "         • Alrinor LAS AF" +
                "\n";
            m_LabelLAS.Location = new Point(10, 28);
            m_LabelLAS.Size = new Size(220, 100);

            // Fixed 240 x 120 panel at (20, 20); its Right (260) and Bottom (140) anchor the rest
            // of the layout.
            m_PanelLAS.Location = new Point(20, 20);
		    m_PanelLAS.Width = 240;
            m_PanelLAS.Height = 120;
            m_PanelLAS.Controls.Add(m_LabelLAS);

            m_TabPageBlank.Controls.Add(m_PanelLAS);
        }

		protected void CreateCameraPortControls()
		{
            m_PanelCameraPort = new LMSControlPanel();
            m_PanelCameraPort.PanelStyle = ControlPanelStyle.Panel;
            m_PanelCameraPort.Floating = false;
            m_PanelCameraPort.Text = ResObj.Instance.GetString("ID_ConfigModuleMicroscope_CameraPort");
            m_PanelCameraPort.CaptionLine = true;
            m_PanelCameraPort.Visible = false;

            m_PanelDivider = new Panel();
            m_PanelDivider.BackColor = LMSColor.GrayWhite;
            m_PanelDivider.AutoScroll = false;
            m_PanelDivider.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left ;

			m_ComboCameraPort = new LMSComboBox();
			m_ComboCameraPort.Name = "m_ComboCameraPort";
			m_ComboCameraPort.ReadOnly = true;
			m_ComboCameraPort.SelectedIndexChanged += new EventHandler( m_ComboCameraPort_SelectedIndexChanged );
            new ScanDependentEnabler(m_ComboCameraPort);

            m_LabelDefaultCameraPort = new LMSLabel();
            m_LabelDefaultCameraPort.Name = "m_LabelDefaultCameraPort";
            m_LabelDefaultCameraPort.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            m_LabelDefaultCameraPort.TextAlign = ContentAlignment.MiddleLeft;
            m_LabelDefaultCameraPort.AutoSize = true;
            m_LabelDefaultCameraPort.Text = "";

            m_ButtonDefaultCameraPort = new LMSButton();
			m_ButtonDefaultCameraPort.Name = "m_ButtonDefaultCameraPort";
			m_ButtonDefaultCameraPort.Anchor = AnchorStyles.Left | AnchorStyles.Top;
			m_ButtonDefaultCameraPort.FixButtonSize = ButtonSize.Medium125;
			m_ButtonDefaultCameraPort.Text = ResObj.Instance.GetString( "ID_ConfigModuleMicroscope_DefaultCameraPort" );
			m_ButtonDefaultCameraPort.Click += new EventHandler( m_ButtonDefaultCameraPort_Click );
            new ScanDependentEnabler(m_ButtonDefaultCameraPort);

            // With m_PanelLAS.Right = 260, the divider sits at x = 300 and is 3 px wide, so the
            // camera port panel starts at 303 + 40 = 343.
            m_PanelDivider.Location = new Point(m_PanelLAS.Right + 40, 5);
            m_PanelDivider.Size = new Size(3, m_TabPageBlank.Height - 10);
           
            m_PanelCameraPort.Location = new Point(m_PanelDivider.Right + 40, 20);
            m_PanelCameraPort.Size = m_PanelLAS.Size;
            

			m_ComboCameraPort.Width = 140;
			// Centres the combo box horizontally, (240 - 140) / 2 = 50, and centres it vertically
			// together with the button below it.
			m_ComboCameraPort.Location = new Point((m_PanelCameraPort.Width - m_ComboCameraPort.Width)/2, (m_PanelCameraPort.Height - m_ComboCameraPort.Height - m_ButtonDefaultCameraPort.Height)/2);

            m_ButtonDefaultCameraPort.Width = m_ComboCameraPort.Width;
            m_ButtonDefaultCameraPort.Location = new Point((m_PanelCameraPort.Width - m_ButtonDefaultCameraPort.Width) / 2, m_ComboCameraPort.Bottom+10);

            // The label sits under the button, left aligned at 15 px, and auto-sizes to the port
            // text.
            m_LabelDefaultCameraPort.Location = new Point( 15, m_ButtonDefaultCameraPort.Bottom+6 );

            m_PanelCameraPort.Controls.Add( m_ComboCameraPort );
            m_PanelCameraPort.Controls.Add( m_LabelDefaultCameraPort );
            m_PanelCameraPort.Controls.Add( m_ButtonDefaultCameraPort );

            m_TabPageBlank.Controls.Add(m_PanelDivider);
			m_TabPageBlank.Controls.Add(m_PanelCameraPort);
		}

		protected void CreateSpinningDiskControls()
		{
			m_PanelSpinningDisk = new LMSControlPanel();
			m_PanelSpinningDisk.Name = "m_PanelSpinningDisk";
			m_PanelSpinningDisk.PanelStyle = ControlPanelStyle.Panel;
			m_PanelSpinningDisk.Floating = false;
			m_PanelSpinningDisk.Text = ResObj.Instance.GetString("ID_ConfigModuleMicroscope_SpinningDiskCaption");
			m_PanelSpinningDisk.CaptionLine = true;
			m_PanelSpinningDisk.Visible = false;

			// Starting position is under the instructions panel at y = 140 + 10 = 150;
			// RelocateTabControls later moves it under the camera port panel.
			m_PanelSpinningDisk.Location = new Point(20, m_PanelLAS.Bottom + 10 );
			m_PanelSpinningDisk.Size = m_PanelLAS.Size;

			m_CheckBoxSpinningDisk = new LMSCheckBox();
			m_CheckBoxSpinningDisk.Name = "m_CheckBoxSpinningDisk";
			m_CheckBoxSpinningDisk.Location = new Point( 5, (m_PanelSpinningDisk.Height - m_CheckBoxSpinningDisk.Height) / 2 );
			m_CheckBoxSpinningDisk.Text = "Deactivation for camera alignment only";
			m_CheckBoxSpinningDisk.Width = 210;
			m_CheckBoxSpinningDisk.CheckedChanged += new EventHandler( m_CheckBoxSpinningDisk_CheckedChanged );

			m_PanelSpinningDisk.Controls.Add( m_CheckBoxSpinningDisk );

			m_TabPageBlank.Controls.Add( m_PanelSpinningDisk );
		}

		protected void InitSpinningDiskControls()
		{
			// SpinDiskMotorEnabled is only read when the microscope supports a spinning disk;
			// otherwise the panel is hidden and the check box keeps its last state.
			bool CanDoSpinDisk = ( bool )ServerStateNode_Root.Instance.Microscope.CanDoSpinDisk.Value;
			m_PanelSpinningDisk.Visible = CanDoSpinDisk;
			if( CanDoSpinDisk )
			{
				m_CheckBoxSpinningDisk.Checked = ( bool ) ServerStateNode_Root.Instance.Microscope.SpinDiskMotorEnabled.Value;
			}
		}

		protected void InitMicStandControl()
		{
            try
            {
                // If reading the stand name throws, the exception is traced and the label keeps
                // its previous text.
                m_LabelMic.Text = ServerStateNode_Root.Instance.Microscope.CurrentMicStandName.Value;
            }
            catch (Exception e)
            {
                DebugTracer D = new DebugTracer();
                D.Write(e);
                D.Trace();
            }
		}
		
		protected void InitCameraPortControls()
		{
			// Items are appended without clearing, so each call adds another full set; in this
			// class only CreateControls calls this method.
			int CameraPortCount = ( int ) ServerStateNode_Root.Instance.Microscope.CameraPortExitCount.Value;
			
            try
			{
				for( int i = 0; i < CameraPortCount; i++ )
				{
					// Entry labels are one-based: a count of 3 yields 'Port Configuration # 1' to
					// '# 3' at indices 0 to 2.
					int Index = i + 1;
					string Text = "Port Configuration # " + Index.ToString();
					m_ComboCameraPort.Items.Add( Text );
				}

				// use the default camera port value
				int index = ServerStateNode_Root.Instance.Microscope.CameraPortExitIndex.Value;
                // The selection comes from CameraPortExitIndex while the label shows
                // CameraPortExitToUse; the two can differ until the default button is pressed.
                m_ComboCameraPort.SelectedIndex = index; 
                // show the camera port default
                int defaultCameraPort = ServerStateNode_Root.Instance.Microscope.CameraPortExitToUse.Value;
                if ((defaultCameraPort >= 0) && (defaultCameraPort < m_ComboCameraPort.Items.Count))
                {
                    m_LabelDefaultCameraPort.Text = "Default Camera Port: " + m_ComboCameraPort.Items[defaultCameraPort];
                }
            }
			catch (System.Exception ex)
			{
				// Any failure while filling or selecting is traced, written to the console and
				// reported in a message box; items added before the failure remain.
				DebugSystem.Trace(ex.ToString());
				System.Console.WriteLine("Exception :" + ex.Message ) ;
				RALVONOMessageBox.Show(ResObj.Instance.GetString("ID_ConfigModuleMicroscope_MessageBox2"));
			}
		}
	}
}
