/*
 * Builds and runs a settings page for scanning and acquisition. It covers panning percentage, line
 * averaging, the PMT noise reduction mode with constant integration time, bit-depth resolution,
 * online maximum projection, z-movement limitation, bidirectional z-stacks, flipping X, manual
 * microscope control during series, automatic beam splitter selection and an EOM gain-slider
 * option for the multiphoton AOTFs. CreateControls builds each captioned panel on m_TabPageBlank
 * and fills it from the ServerStateNode_Root tree, and RelocateTabControls lays the panels out in
 * a left and a right column beside a thin divider. User edits are written straight into the state
 * tree, followed by m_Observer.Update(). OnUpdateObserver, raised for the registered nodes, pushes
 * changed values back into the controls. When GUISubjectNode reports IsQuasar, several panels are
 * hidden and left out of the layout, and the beam splitter panel is shown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.Runtime;
using System.Timers;
using HWServerConnection;
using SoftwarePatterns;
using GUILogic;
using ImageConversion;
using ImageProcessing;
using GUISubject;
using LASLife.Viewer;
using BRABETIX;
using VelmeTro.GUI;
using VelmeTro.General;
using ResLibrary;

using LASLife.Modules;

namespace LASLife.Configuration
{
	/// <summary>
	/// Description of ConfigModuleSettings.
	/// </summary>
	public class ConfigModuleSettings : ConfigBaseModule
	{
		#region Member vars Controls

		/// <summary>
		/// One captioned panel per settings group; each is created by its Create...Controls method
		/// and repositioned later by RelocateTabControls.
		/// </summary>
		protected LMSControlPanel m_PanelLineAverage = null;
		protected LMSControlPanel m_PanelNoiseReduction = null;
		protected LMSControlPanel m_PanelPanning = null;
		protected LMSControlPanel m_PanelResolution = null;
		protected LMSControlPanel m_PanelOnlineMaxProjection = null;
		protected LMSControlPanel m_PanelConstantIntegration = null;
		/// <summary>
		/// Three-pixel-wide vertical strip; its X position is the reference for every right-column
		/// panel, which sits 40 pixels to its right.
		/// </summary>
		protected Panel m_PanelDivider = null;

		protected LMSLabel m_LabelLineAverage = null;
		protected LMSLabel m_LabelNoiseReduction = null;
		protected LMSLabel m_LabelPanningPercent = null;
		protected LMSLabel m_LabelResolution = null;
		protected LMSCheckBox m_CheckBoxLineAverage = null;
		protected LMSRadioButton m_RadioNoise_BestSNR = null;
		protected LMSRadioButton m_RadioNoise_GainDependent = null;
		protected LMSRadioButton m_Radio_Quantify = null;
		protected LMSLabel m_LabelPanning = null;

		/// <summary>
		/// Accepts integer digits only (IsIntDigit) and commits its value through TextSubmitted,
		/// handled by OnPanningSubmitted.
		/// </summary>
		protected RALVONOTextBox m_TextBoxPanning = null;
		protected LMSComboBox m_ComboBoxResolution = null;
		protected LMSLabel m_LabelOnlineMaxProjection = null;
		protected LMSCheckBox m_CheckBoxOnlineMaxProjection = null;
		/// <summary>
		/// Its Checked state is always the inverse of the server's IsConstantIntegrationTimeActive
		/// flag, both when read and when written.
		/// </summary>
		protected LMSCheckBox m_CheckBoxMaximumIntegrationTime = null;
		/// <summary>
		/// Shows a note beneath the checkbox when constant integration is switched off, and stays
		/// empty otherwise.
		/// </summary>
		protected LMSLabel m_LabelMaximumIntegrationTime = null;
		/// <summary>
		/// Bit depths (unboxed as uint) read from ResolutionList; element i matches combo box item
		/// i, so index-to-value lookups depend on both keeping the same order.
		/// </summary>
		private System.Array m_ResolutionList = null;
        /// <summary>
        /// Right-column panels and their checkboxes, placed relative to m_PanelDivider.
        /// </summary>
        private LMSControlPanel m_PaneZMovement = null;
        private LMSCheckBox m_CheckBoxZMovementLimitation;
        private LMSCheckBox m_CheckBoxBidirectional;
        private LMSControlPanel m_PanelImageOrientation = null;
        private LMSCheckBox m_CheckBoxFlipX;
		private LMSControlPanel m_PanelSPEBeamSplitter = null;
		private LMSCheckBox m_CheckBoxSPEBeamSplitter;
		private LMSControlPanel m_PanelMicManual = null;
		private LMSCheckBox m_CheckBoxMicManual;
        private LMSControlPanel m_PanelEOMBehavior = null;
        private LMSCheckBox m_CheckBoxEOMOffsetOptimum;
        /// <summary>
        /// Set by InitMPAOTFs and left null when no AOTF of the matching type exists; every use
        /// checks for null first.
        /// </summary>
        private ServerStateNode_AOTF MP1AOTF;
        private ServerStateNode_AOTF MP2AOTF;

		/// <summary>
		/// Type codes compared with AOTFeType.Value to pick the two multiphoton AOTFs out of the
		/// AOTF list.
		/// </summary>
		private const int AOTFTypeMultiPhoton1 = 50;
		private const int AOTFTypeMultiPhoton2 = 51;
		#endregion

		#region Construction/Destruction
		/// <summary>
		/// Constructor
		/// </summary>
		public ConfigModuleSettings() : base()
		{
			// Associates the page with its help topic.
			LinkHelp("DLG_configuration_hardware_settings.html");

			// The handler is attached before the nodes are registered; a change in any registered
			// node raises OnUpdateObserver, which then asks HasEntryChanged per node.
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.ScanningParameter.PanePercentage);
            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.ScanningParameter.LiveLineAveraging);
            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.ScanningParameter.Resolution);
            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.ScanningParameter.ResolutionList);
            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.ScanningParameter.IsXZFreeWorkingDistanceLimitation);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.ATLMode);
            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.PMTNoiseReductionMode);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.IsOnlineMaxProjectionActive);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.CanDoOnlineMaxProjection);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.EnableMicManual);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.CanDoApply);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ScanState);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ZStackInfo.IsBidirectional);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.ScanningParameter.IsConstantIntegrationTimeActive);

			// These registrations only happen if the AOTF fields are already set when the
			// constructor runs; InitMPAOTFs, which fills them, is called from InitModule.
			if (MP1_AOTF != null)
			{
				m_Observer.Register(MP1_AOTF.EOMOptimizedMode);
			}
			if (MP2_AOTF != null)
			{
				m_Observer.Register(MP2_AOTF.EOMOptimizedMode);
			}
		}
		
		/// <summary>
		/// Disposes used resources.
		/// </summary>
		protected override void Dispose(bool disposing) 
		{
			//Dispose(disposing) is called from base.Dispose()
			base.Dispose(disposing);
		}
		#endregion

		/// <summary>
		/// Walks the whole AOTF list and keeps the AOTF whose type matches each code; if several
		/// share a type, the last one in the list wins, and AOTFs of other types are ignored.
		/// </summary>
		private void InitMPAOTFs()
		{
			foreach(ServerStateNode_AOTF aotf in ServerStateNode_Root.Instance.Confocal.AOTFList)
			{
				if(aotf.AOTFeType.Value == AOTFTypeMultiPhoton1)
				{
					this.MP1AOTF = aotf;
				}
				if(aotf.AOTFeType.Value == AOTFTypeMultiPhoton2)
				{
					this.MP2AOTF = aotf;
				}
			}
		}

		/// <summary>
		/// Read-only access to the first multiphoton AOTF, or null when none was found.
		/// </summary>
		public ServerStateNode_AOTF MP1_AOTF
		{
			get
			{
				return (ServerStateNode_AOTF)MP1AOTF;
			}
		}

		/// <summary>
		/// Read-only access to the second multiphoton AOTF, or null when none was found.
		/// </summary>
		public ServerStateNode_AOTF MP2_AOTF
		{
			get
			{
				return (ServerStateNode_AOTF)MP2AOTF;
			}
		}

		#region Operations
		// Simulating "Parent - Child" relation
		protected void EnableControlsScanAndApplyDependent()
		{
			// Scan state is read as an int node value and cast to the enum for comparison.
			EScanState state = (EScanState)ServerStateNode_Root.Instance.Acquire.ScanState.Value;
			
			// True only when the scan is idle and ATL cannot apply; for example, a running scan,
			// or an idle scan with CanDoApply true, both give false.
			bool enabled = !ServerStateNode_Root.Instance.Acquire.ATL.CanDoApply.Value && state == EScanState.eScanIdle; // Only enable in configuration mode
			
            // Covers the three noise radio buttons and the resolution combo box; the
            // integration-time checkbox is not part of this group.
            m_Radio_Quantify.Enabled = m_RadioNoise_GainDependent.Enabled = m_RadioNoise_BestSNR.Enabled = m_ComboBoxResolution.Enabled = enabled;
		}

		/// <summary>
		/// Each block tests only its own node, so a single notification can refresh several groups
		/// at once; blocks for unchanged nodes are skipped.
		/// </summary>
		private void OnUpdateObserver(object sender, EventArgs e)
		{
			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ATL.ATLMode))
			{
				// Flip X is allowed only while the ATL UI mode is off and the server reports
				// CanDoFlipX; the same rule is used when the checkbox is created.
				EATLUIMode ATLMode = (EATLUIMode)(int)ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get();
				bool XMode = (ATLMode == EATLUIMode.eATLUIModeOff );

				m_CheckBoxFlipX.Enabled = XMode && ServerStateNode_Root.Instance.Acquire.CanDoFlipX.Value;
			}
			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ATL.CanDoApply) ||
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ScanState))
			{
				// Either of the two nodes can change the enable state, so both trigger the same
				// recomputation.
				EnableControlsScanAndApplyDependent();
			}
			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.ScanningParameter.PanePercentage))
			{
				InitPanningPercentage();
			}
			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.ScanningParameter.LiveLineAveraging))
			{
				InitLineAverage();
			}
			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.PMTNoiseReductionMode))
			{
				InitNoiseReduction();
			}
			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.ScanningParameter.Resolution))
			{
				// A new resolution value only reselects an entry in the existing list, while a new
				// ResolutionList rebuilds the combo box below.
				UpdateResolutionControls();
			}
			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.ScanningParameter.ResolutionList))
			{
				InitResolutionControls();
			}
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.ScanningParameter.IsXZFreeWorkingDistanceLimitation))
			{
                // This checkbox writes back from CheckedChanged, so a change arriving from the
                // server also runs that handler; unchecking shows the z-movement warning and
                // stores the value again.
                m_CheckBoxZMovementLimitation.Checked = ServerStateNode_Root.Instance.Confocal.ScanningParameter.IsXZFreeWorkingDistanceLimitation.Value;
			}
			if( m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.IsOnlineMaxProjectionActive) || 
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.CanDoOnlineMaxProjection)    )
			{
				InitOnlineMaxProjection();
			}
			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.EnableMicManual))
			{
				// Also handled through CheckedChanged, so a state change made here is written back
				// to EnableMicManual and followed by another Update.
				m_CheckBoxMicManual.Checked = ServerStateNode_Root.Instance.Acquire.EnableMicManual.Value;
			}
			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ZStackInfo.IsBidirectional))
			{
				// Bidirectional writes back only on Click, so setting Checked from the server
				// value here does not send it back.
				m_CheckBoxBidirectional.Checked = ServerStateNode_Root.Instance.Acquire.ZStackInfo.IsBidirectional.Value;
			}
			// Runs on every notification, not only on EOM mode changes; it detaches its own
			// handler, so no value is pushed back to the AOTFs.
			UpdateEOMBehaviorControls();
			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.ScanningParameter.PanePercentage))
			{
				InitPanningPercentage();
			}
			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.ScanningParameter.IsConstantIntegrationTimeActive))
			{
				// Inverted: constant integration active means the maximum-integration box is
				// unchecked.
				m_CheckBoxMaximumIntegrationTime.Checked = !ServerStateNode_Root.Instance.Confocal.ScanningParameter.IsConstantIntegrationTimeActive.Value;
			}
		}

		/// <summary>
		/// The divider is anchored left, so its X does not move when the page resizes; the
		/// right-column panels are pinned 40 pixels past it, and their Y positions are kept.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);

            m_PanelImageOrientation.Location = new Point(m_PanelDivider.Location.X+40, m_PanelImageOrientation.Location.Y);
			m_PanelMicManual.Location = new Point(m_PanelDivider.Location.X+40, m_PanelMicManual.Location.Y);
            m_PaneZMovement.Location = new Point(m_PanelDivider.Location.X+40, m_PaneZMovement.Location.Y);
			m_PanelSPEBeamSplitter.Location = new Point(m_PanelDivider.Location.X+40, m_PanelSPEBeamSplitter.Location.Y);
            m_PanelEOMBehavior.Location = new Point(m_PanelDivider.Location.X + 40, m_PanelEOMBehavior.Location.Y);
		}
		#endregion

		#region Init

		/// <summary>
		/// Sets the caption and name, then finds the multiphoton AOTFs. Until this has run,
		/// MP1_AOTF and MP2_AOTF are null, so EOM enabling and the EOM handlers see no AOTF.
		/// </summary>
		protected override void InitModule()
		{
			this.Text = ResObj.Instance.GetString("ID_ConfigModuleSettings_Caption");
			this.Name = "ConfigModuleSettings";	
			InitMPAOTFs();
		}

		/// <summary>
		/// Lays the panels out in two columns. Y tracks the bottom of the left column, starting
		/// under panning, and RightColY tracks the right column, starting under z-movement, with
		/// 20-pixel gaps. The tab control is then sized to the taller column.
		/// </summary>
		protected override void RelocateTabControls()
		{
            base.RelocateTabControls();

            // Both flags are read as boxed node values and cast to bool.
            bool isQuasar = (bool)GUISubjectNode.Instance.IsQuasar.Get();
			bool canConfocal = (bool)ServerStateNode_Root.Instance.Confocal.CanDoConfocal.Get();
			
			// Panning is always visible
			
            m_PanelPanning.Location = new Point( 20, 20);

			// Width is a third of the tab page minus the panning label's X (10). For a 900-pixel
			// page that is 300 - 10 = 290. Height ends 10 pixels below the text box.
			m_PanelPanning.Size     = new Size(m_TabPageBlank.Width/3 - m_LabelPanning.Location.X, m_TextBoxPanning.Bottom+10);

            // The right-column panels copy the panning width, so both columns match.
            m_PaneZMovement.Width = m_PanelPanning.Width;
			m_PanelImageOrientation.Width = m_PanelPanning.Width;
			m_PanelMicManual.Width = m_PanelPanning.Width;
			m_PanelSPEBeamSplitter.Width = m_PanelPanning.Width;
            m_PanelEOMBehavior.Width = m_PanelPanning.Width;
            
            // Each checkbox is 20 pixels narrower than its panel, which leaves 10-pixel margins
            // given its X of 10. The z-movement checkboxes keep the width they were given at
            // creation.
            m_CheckBoxMicManual.Size = new Size(m_PanelMicManual.Width - 20, 20);
			m_CheckBoxSPEBeamSplitter.Size = new Size(m_PanelSPEBeamSplitter.Width - 20, 20);
            m_CheckBoxEOMOffsetOptimum.Size = new Size(m_PanelEOMBehavior.Width - 20, 20);
			
			// Each column's next Y is the previous bottom plus a 20-pixel gap.
			int Y = m_PanelPanning.Bottom + 20;

			int RightColY = m_PaneZMovement.Bottom+20;
			
			// Outside Quasar mode, line averaging and noise reduction go on the left, and image
			// orientation and EOM behavior go on the right. In Quasar mode these panels are hidden
			// and not placed, so resolution follows panning directly and manual control follows
			// z-movement.
			if(!isQuasar)
			{
				m_PanelLineAverage.Location = new Point(20, Y);
                m_PanelLineAverage.Size = new Size(m_TabPageBlank.Width / 3 - m_LabelPanning.Location.X, m_CheckBoxLineAverage.Bottom + 10);
                Y = m_PanelLineAverage.Bottom+20;

				m_PanelNoiseReduction.Location = new Point(20, Y);
				// Height here ends 10 pixels below the integration-time note label, which is
				// tighter than the 40-pixel margin used at creation.
				m_PanelNoiseReduction.Size     = new Size(m_TabPageBlank.Width/3 - m_LabelPanning.Location.X, m_LabelMaximumIntegrationTime.Bottom+10);
                Y = m_PanelNoiseReduction.Bottom+20;  

				m_PanelImageOrientation.Location = new Point(m_PanelDivider.Location.X+40, RightColY);
				m_PanelImageOrientation.Size = new Size(m_TabPageBlank.Width/3 - m_LabelPanning.Location.X, m_CheckBoxFlipX.Bottom+10);
				RightColY = m_PanelImageOrientation.Bottom+20;

                m_PanelEOMBehavior.Location = new Point(m_PanelDivider.Location.X+40, RightColY);
                m_PanelEOMBehavior.Size = new Size(m_TabPageBlank.Width/3 - m_LabelPanning.Location.X, m_CheckBoxEOMOffsetOptimum.Bottom+10);
                RightColY = m_PanelEOMBehavior.Bottom+20;
            }

			m_PanelResolution.Location = new Point(20, Y);
            m_PanelResolution.Size = new Size(m_TabPageBlank.Width / 3 - m_LabelPanning.Location.X, m_ComboBoxResolution.Bottom + 10);
            Y = m_PanelResolution.Bottom + 20;

            m_PanelOnlineMaxProjection.Location = new Point(20, Y);
            m_PanelOnlineMaxProjection.Size = new Size(m_TabPageBlank.Width / 3 - m_LabelPanning.Location.X, m_CheckBoxOnlineMaxProjection.Bottom + 10);

			// No trailing gap is added after the last left panel.
			Y = m_PanelOnlineMaxProjection.Bottom;

	    	m_PanelMicManual.Location = new Point(m_PanelDivider.Location.X+40, RightColY);
			m_PanelMicManual.Size = new Size(m_TabPageBlank.Width/3 - m_LabelPanning.Location.X, m_CheckBoxMicManual.Bottom+10);
			RightColY = m_PanelMicManual.Bottom+20;
			
	    	m_PanelSPEBeamSplitter.Location = new Point(m_PanelDivider.Location.X+40, RightColY);
			m_PanelSPEBeamSplitter.Size = new Size(m_TabPageBlank.Width/3 - m_LabelPanning.Location.X, m_CheckBoxSPEBeamSplitter.Bottom+10);
			// The right column's final value leaves 120 pixels below the beam splitter panel, not
			// the usual 20.
			RightColY = m_PanelSPEBeamSplitter.Bottom+120;


            // The right-column panels above were positioned from the divider's X before this move;
            // OnResize places them 40 pixels right of its current X.
            m_PanelDivider.Location = new Point(m_PanelResolution.Right + 40, 5);

            // Takes the taller column. For example, Y = 400 and RightColY = 520 give 520, so the
            // tab control becomes 570 pixels high.
            int MaxY = Y;
            if (MaxY < RightColY)
            {
                MaxY = RightColY;
            }

			// The height is only assigned when it differs, so an unchanged layout does not resize
			// the tab control.
			if ( m_TabControl.Height != MaxY + 50 )
			{
				m_TabControl.Size = new Size( m_TabControl.Size.Width, MaxY + 50 );
			}
		}
        
		/// <summary>
		/// Order matters. Panning comes first because it creates the divider and the panning panel
		/// that later sizes and positions use. Each right-column panel is placed below the previous
		/// one's Bottom. The Init calls then load server values into the finished controls.
		/// </summary>
		protected override void CreateControls()
		{
			InitDescriptionControls();

            CreatePanningControls();
			CreateLineAverageControls();
			CreateResolutionControls();
			CreateNoiseReductionControls();
			CreateOnlineMaxProjectionControls();

            CreateZMovementControls();
			CreateImageOrientationControls();
			CreateMicroscopeManualControls();
			CreateSPEBeamSplitterControls();
            CreateEOMBehaviorControls();

			InitPanningPercentage();
			InitLineAverage();
			InitResolutionControls();
			InitNoiseReduction();
			InitOnlineMaxProjection();
			InitSPEBeamSplitterControls();
            UpdateEOMBehaviorControls();

            // The z-movement box is filled here; if this assignment changes its state, its
            // CheckedChanged handler writes the value back and calls Update.
            m_CheckBoxZMovementLimitation.Checked = ServerStateNode_Root.Instance.Confocal.ScanningParameter.IsXZFreeWorkingDistanceLimitation.Value;

            // Provisional sizes; RelocateTabControls later recomputes the tab height from both
            // columns, and the form stays 40 pixels taller than the tab control's bottom.
            m_TabControl.Size = new Size(m_TabControl.Size.Width, m_PanelOnlineMaxProjection.Bottom + 50 );
			this.Height = m_TabControl.Bottom+40;
		}
		
		private void chkMicManual_CheckedChanged(object sender, EventArgs e)
		{	//enable or disable manual microscope control during scan
			ServerStateNode_Root.Instance.Acquire.EnableMicManual.Value = m_CheckBoxMicManual.Checked; 
			// Update after a local write follows the same pattern as the other handlers, so
			// observers see the change at once.
			m_Observer.Update();
		}

        /// <summary>
        /// Writes the same checked state to each multiphoton AOTF that exists and supports the
        /// optimized mode; with neither available, nothing changes.
        /// </summary>
        private void chkEOMOffsetOptimum_CheckedChanged(object sender, EventArgs e)
        {
			if(MP1_AOTF != null)
			{
				if(MP1_AOTF.CanDoEOMOptimizedMode.Value)
				{
					MP1_AOTF.EOMOptimizedMode.Value = this.m_CheckBoxEOMOffsetOptimum.Checked;
				}
			}
			if(MP2_AOTF != null)
			{
				if(MP2_AOTF.CanDoEOMOptimizedMode.Value)
				{
					MP2_AOTF.EOMOptimizedMode.Value = this.m_CheckBoxEOMOffsetOptimum.Checked;
				}
			}
		}

		/// <summary>
		/// Fills the shared header: top line only, the parameters icon and settings caption, with
		/// the hardware description hidden and the firmware labels emptied.
		/// </summary>
		protected void InitDescriptionControls()
		{
			this.TopLine=true;
			this.BottomLine=false;
			
			m_PictureBox.Image       = ResObj.Instance.GetBitmap("ID_Config_Parameters_enable");
			m_LabelHWIdentifier.Text = ResObj.Instance.GetString("ID_ConfigModuleHardwareSelection_Settings");
			m_LabelHWDescription.Visible = false;
			m_LabelFWIdentifier.Text = "";
			m_LabelFWDescription.Text = "";
		} 
		
        /// <summary>
        /// The panel starts 40 pixels right of the divider at Y 20. Its checkboxes take their width
        /// from the panel's width at creation, before RelocateTabControls sets the panel width.
        /// </summary>
        private void CreateZMovementControls()
		{
            m_PaneZMovement = new LMSControlPanel();
            m_PaneZMovement.Location = new Point(m_PanelDivider.Location.X + 40, 20);
            m_PaneZMovement.Height = 90;
            m_PaneZMovement.Text = "z-Movement";
            m_TabPageBlank.Controls.Add(m_PaneZMovement);

            m_CheckBoxZMovementLimitation = new LMSCheckBox();
            m_CheckBoxZMovementLimitation.Location = new Point(10, 30);
            m_CheckBoxZMovementLimitation.Size = new Size(m_PaneZMovement.Width - 20, 20);
            m_CheckBoxZMovementLimitation.Text = "Activate z-Movement Limitation";
            // Limitation writes back on CheckedChanged, while bidirectional below uses Click; this
            // decides whether programmatic Checked changes are echoed to the server.
            m_CheckBoxZMovementLimitation.CheckedChanged += new EventHandler(CheckBoxZMovementLimitation_CheckedChanged);

            m_CheckBoxBidirectional = new LMSCheckBox();
            m_CheckBoxBidirectional.Location = new Point(10, m_CheckBoxZMovementLimitation.Bottom+8);
            m_CheckBoxBidirectional.Size = new Size(m_PaneZMovement.Width - 20, 20);
            m_CheckBoxBidirectional.Text = "Bidirectional XYZT Acquisition";
            m_CheckBoxBidirectional.Click += new EventHandler(m_CheckBoxBidirectional_Click);
            // Loaded from the server after the Click handler is attached; assigning Checked does
            // not raise Click, so nothing is written back.
            m_CheckBoxBidirectional.Checked = ServerStateNode_Root.Instance.Acquire.ZStackInfo.IsBidirectional.Value;

            m_PaneZMovement.Controls.Add(m_CheckBoxZMovementLimitation);
            m_PaneZMovement.Controls.Add(m_CheckBoxBidirectional);
		}

        /// <summary>
        /// The image orientation panel is hidden in Quasar mode but still created, because OnResize
        /// and RelocateTabControls use it.
        /// </summary>
        private void CreateImageOrientationControls()
        {
            bool isQuasar = (bool)GUISubjectNode.Instance.IsQuasar.Get();

            m_PanelImageOrientation = new LMSControlPanel();
            m_PanelImageOrientation.Text = "Image Orientation";
            m_PanelImageOrientation.Location = new Point(m_PanelDivider.Location.X + 40, m_PaneZMovement.Bottom + 20);
            m_PanelImageOrientation.Height = 60;
            m_PanelImageOrientation.Visible = !isQuasar;
            m_TabPageBlank.Controls.Add(m_PanelImageOrientation);

            EATLUIMode ATLMode = (EATLUIMode)(int)ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get();
            bool XMode = (ATLMode == EATLUIMode.eATLUIModeOff );

            m_CheckBoxFlipX = new LMSCheckBox();
            m_CheckBoxFlipX.Text = "Flip X";
            m_CheckBoxFlipX.CheckedChanged += new EventHandler(CheckBoxFlipX_CheckedChanged);
            m_CheckBoxFlipX.Location = new Point(10, 30);
            m_CheckBoxFlipX.Size = new Size(100, 20);
            // Same enable rule as in OnUpdateObserver: the ATL mode must be off and CanDoFlipX
            // must be true.
            m_CheckBoxFlipX.Enabled = XMode && ServerStateNode_Root.Instance.Acquire.CanDoFlipX.Value;
            // The CheckedChanged handler is already attached, so if EnableFlipX is true this
            // assignment writes true back and calls Update.
            m_CheckBoxFlipX.Checked = ServerStateNode_Root.Instance.Acquire.EnableFlipX.Value;

            m_PanelImageOrientation.Controls.Add(m_CheckBoxFlipX);
        }

		private void CreateMicroscopeManualControls()
		{
            m_PanelMicManual = new LMSControlPanel();
            // The initial Y stacks under image orientation even when that panel is hidden;
            // RelocateTabControls recomputes it.
            m_PanelMicManual.Location = new Point(m_PanelDivider.Location.X+40, m_PanelImageOrientation.Bottom + 20);
            m_PanelMicManual.Height = 60;
			m_PanelMicManual.Width   = m_PanelPanning.Width;
            m_PanelMicManual.Text = "Manual Microscope Control";
            m_TabPageBlank.Controls.Add(m_PanelMicManual);

            m_CheckBoxMicManual = new LMSCheckBox();
            m_CheckBoxMicManual.Location = new Point(10, 30);
            m_CheckBoxMicManual.Size = new Size(m_PanelMicManual.Width - 20, 20);
            m_CheckBoxMicManual.Text = "Enable During Acquisition of Series";
            m_CheckBoxMicManual.CheckedChanged += new EventHandler(chkMicManual_CheckedChanged);

            m_PanelMicManual.Controls.Add(m_CheckBoxMicManual);
        }
        

		private void CreateSPEBeamSplitterControls()
		{
			bool isQuasar = (bool)GUISubjectNode.Instance.IsQuasar.Get();

            m_PanelSPEBeamSplitter = new LMSControlPanel();
            m_PanelSPEBeamSplitter.Location = new Point(m_PanelDivider.Location.X+40, m_PanelMicManual.Bottom + 20);
            m_PanelSPEBeamSplitter.Height = 60;
			m_PanelSPEBeamSplitter.Width   = m_PanelPanning.Width;
			m_PanelSPEBeamSplitter.Text = "Beam Splitter";
			// Unlike the other optional panels, this one is visible only in Quasar mode.
			m_PanelSPEBeamSplitter.Visible = isQuasar;
			
            m_TabPageBlank.Controls.Add(m_PanelSPEBeamSplitter);

            m_CheckBoxSPEBeamSplitter = new LMSCheckBox();
            m_CheckBoxSPEBeamSplitter.Location = new Point(10, 30);
            m_CheckBoxSPEBeamSplitter.Size = new Size(m_PanelSPEBeamSplitter.Width - 20, 20);
            m_CheckBoxSPEBeamSplitter.Text = "Automatic Beam Splitter Selection";
            m_CheckBoxSPEBeamSplitter.CheckedChanged += new EventHandler(CheckBoxSPEBeamSplitter_CheckedChanged);

            m_PanelSPEBeamSplitter.Controls.Add(m_CheckBoxSPEBeamSplitter);
        }

        private void CreateEOMBehaviorControls()
        {
			bool isQuasar = (bool)GUISubjectNode.Instance.IsQuasar.Get();

			m_PanelEOMBehavior = new LMSControlPanel();
            // Created below the beam splitter panel; outside Quasar mode, RelocateTabControls
            // moves it above manual control, directly under image orientation.
            m_PanelEOMBehavior.Location = new Point(m_PanelDivider.Location.X+40, m_PanelSPEBeamSplitter.Bottom + 20);
            m_PanelEOMBehavior.Height = 60;
			m_PanelEOMBehavior.Width   = m_PanelPanning.Width;
			m_PanelEOMBehavior.Text = "EOM Behavior";
            
			m_TabPageBlank.Controls.Add(m_PanelEOMBehavior);

			m_CheckBoxEOMOffsetOptimum = new LMSCheckBox();
			m_CheckBoxEOMOffsetOptimum.Location = new Point(10, 30);
			m_CheckBoxEOMOffsetOptimum.Size = new Size(m_PanelEOMBehavior.Width - 20, 20);
			m_CheckBoxEOMOffsetOptimum.Text = "Set Maximum of Gain-Slider to optimum";
			m_CheckBoxEOMOffsetOptimum.CheckedChanged += new EventHandler(chkEOMOffsetOptimum_CheckedChanged);
			// Enabled when at least one multiphoton AOTF exists and supports the optimized mode;
			// this depends on InitModule having found the AOTFs.
			m_CheckBoxEOMOffsetOptimum.Enabled = (MP1_AOTF != null && MP1_AOTF.CanDoEOMOptimizedMode.Value) ||
												(MP2_AOTF != null && MP2_AOTF.CanDoEOMOptimizedMode.Value);

            m_PanelEOMBehavior.Controls.Add(m_CheckBoxEOMOffsetOptimum);

			m_PanelEOMBehavior.Visible = !isQuasar;
        }

        /// <summary>
        /// Reached only through user clicks, so the stored ZStackInfo value follows the user's
        /// choice alone.
        /// </summary>
        private void m_CheckBoxBidirectional_Click(object sender, EventArgs e)
        {
            ServerStateNode_Root.Instance.Acquire.ZStackInfo.IsBidirectional.Value = m_CheckBoxBidirectional.Checked;
            m_Observer.Update();
        }

        /// <summary>
        /// The warning appears before the value is stored; the value is written whatever the user
        /// does with the message box.
        /// </summary>
        private void CheckBoxZMovementLimitation_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_CheckBoxZMovementLimitation.Checked)
            {
                RALVONOMessageBox.Show("You deactivated the z-movement limitation. Please make sure your specimen will not hit the lens surface of the objective when you move it in z-direction.");
            }

            ServerStateNode_Root.Instance.Confocal.ScanningParameter.IsXZFreeWorkingDistanceLimitation.Value = m_CheckBoxZMovementLimitation.Checked;
            m_Observer.Update();
        }

		/// <summary>
		/// Stores whether the beam splitter is selected automatically, then notifies observers.
		/// </summary>
		private void CheckBoxSPEBeamSplitter_CheckedChanged(object sender, EventArgs e)
		{
			ServerStateNode_Root.Instance.Confocal.HWParameter.IsBeamSplitterSelectionActive.Value = m_CheckBoxSPEBeamSplitter.Checked;
			m_Observer.Update();
		}

		/// <summary>
		/// Also creates the divider. Its first X is 40 pixels past the auto-sized panning label,
		/// and its height is the tab page height minus 10; RelocateTabControls later moves it right
		/// of the resolution panel.
		/// </summary>
		protected void CreatePanningControls()
		{
			m_PanelPanning = new LMSControlPanel();
			// Panning
			m_PanelPanning.PanelStyle = ControlPanelStyle.CaptionBar;
			m_PanelPanning.Floating = false;
			m_PanelPanning.Text     = ResObj.Instance.GetString("ID_ConfigModuleSettings_PanningCation");
			m_PanelPanning.CaptionLine = true;

			// Divider
			m_PanelDivider = new Panel();
			m_PanelDivider.BackColor = LMSColor.GrayWhite;
			m_PanelDivider.AutoScroll= false;
			m_PanelDivider.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
              
			// Panning
			m_LabelPanning = new LMSLabel();
			m_LabelPanning.Name     = "m_LabelPanning";
			m_LabelPanning.Anchor   = AnchorStyles.Top | AnchorStyles.Left;	
			m_LabelPanning.TextAlign= ContentAlignment.MiddleLeft;
			m_LabelPanning.AutoSize = true;
			m_LabelPanning.Text = ResObj.Instance.GetString("ID_ConfigModuleSettings_LabelPanningText");
			m_LabelPanning.Location = new Point(10, 30);

			// Textbox
			m_TextBoxPanning = new RALVONOTextBox();
			m_TextBoxPanning.Size = new Size(50, 20);
			// Placed 5 pixels after the label; because the label auto-sizes, its Right depends on
			// the localized text.
			m_TextBoxPanning.Location = new Point(m_LabelPanning.Right + 5, m_LabelPanning.Top);
			m_TextBoxPanning.TextSubmitted += new EventHandler(OnPanningSubmitted);
			m_TextBoxPanning.IsIntDigit = true;

			// Read only label
			m_LabelPanningPercent = new LMSLabel();
			m_LabelPanningPercent.Name     = "m_LabelPanningPercent";
			m_LabelPanningPercent.Anchor   = AnchorStyles.Top | AnchorStyles.Left;	
			m_LabelPanningPercent.TextAlign= ContentAlignment.MiddleLeft;
			m_LabelPanningPercent.AutoSize = true;
			m_LabelPanningPercent.Text = ResObj.Instance.GetString("ID_ConfigModuleSettings_LabelPanningPercent");
			m_LabelPanningPercent.Location = new Point(m_TextBoxPanning.Right + 5, m_TextBoxPanning.Top);

            m_PanelPanning.Location = new Point( 20, 20);
			m_PanelPanning.Size     = new Size(m_TabPageBlank.Width/3 - m_LabelPanning.Location.X, m_TextBoxPanning.Bottom+10);

			m_PanelDivider.Location = new Point(m_LabelPanning.Right+40, 5);
			m_PanelDivider.Size     = new Size(3,m_TabPageBlank.Height-10);

			// Add controls to panel
            m_PanelPanning.Controls.Add(m_LabelPanning);
			m_PanelPanning.Controls.Add(m_TextBoxPanning);
			m_PanelPanning.Controls.Add(m_LabelPanningPercent);

			m_TabPageBlank.Controls.Add(m_PanelDivider);
			m_TabPageBlank.Controls.Add(m_PanelPanning);
		}

		/// <summary>
		/// Builds the noise-reduction group: three mutually exclusive mode radios, then the
		/// integration checkbox with its note label. All of it is hidden in Quasar mode.
		/// </summary>
		protected void CreateNoiseReductionControls()
		{
			bool isQuasar = (bool)GUISubjectNode.Instance.IsQuasar.Get();

			m_PanelNoiseReduction = new LMSControlPanel();

			// NoiseReactionPanel
			m_PanelNoiseReduction.PanelStyle = ControlPanelStyle.CaptionBar;
			m_PanelNoiseReduction.Floating = false;
			m_PanelNoiseReduction.Text     = ResObj.Instance.GetString("ID_ConfigModuleSettings_NoiseReduction");
			m_PanelNoiseReduction.CaptionLine = true;
			m_PanelNoiseReduction.Visible     = !isQuasar;

			// Noise reduction RadioButtons
			m_RadioNoise_BestSNR = new LMSRadioButton();
			m_RadioNoise_BestSNR.Name     = "m_RadioNoise_BestSNR";
			m_RadioNoise_BestSNR.Anchor   = AnchorStyles.Top | AnchorStyles.Left;	
            m_RadioNoise_BestSNR.Location = new Point(10, 30);
            m_RadioNoise_BestSNR.Size     = new Size(150, 25);
			m_RadioNoise_BestSNR.Text	  = ResObj.Instance.GetString("ID_ConfigModuleSettings_RadioNoise_BestSNR");
			// InitNoiseReduction overwrites these initial Checked states with the mode read from
			// the server.
			m_RadioNoise_BestSNR.Checked  = true;
			m_RadioNoise_BestSNR.CheckedChanged += new EventHandler(OnRadioNoiseCheckedChanged);
			m_RadioNoise_BestSNR.Visible = !isQuasar;

            m_RadioNoise_GainDependent = new LMSRadioButton();
			m_RadioNoise_GainDependent.Name     = "m_RadioNoise_GainDependent";
			m_RadioNoise_GainDependent.Anchor   = AnchorStyles.Top | AnchorStyles.Left;	
			m_RadioNoise_GainDependent.Location = new Point(m_RadioNoise_BestSNR.Left, m_RadioNoise_BestSNR.Bottom+8);
            m_RadioNoise_GainDependent.Size     = new Size(150, 25);
			m_RadioNoise_GainDependent.Text	    = ResObj.Instance.GetString("ID_ConfigModuleSettings_RadioNoise_GainDependent");
			m_RadioNoise_GainDependent.Checked  = true;
			m_RadioNoise_GainDependent.CheckedChanged += new EventHandler(OnRadioNoiseCheckedChanged);
			m_RadioNoise_GainDependent.Visible = !isQuasar;

			m_Radio_Quantify = new LMSRadioButton();
			m_Radio_Quantify.Location = new Point(m_RadioNoise_GainDependent.Left, m_RadioNoise_GainDependent.Bottom+8);
			m_Radio_Quantify.Size     = new Size(150, 25);
			m_Radio_Quantify.Text	    = "Direct overflow";
			// All three radios share one handler, which reads the checked radio instead of the
			// sender.
			m_Radio_Quantify.CheckedChanged += new EventHandler(OnRadioNoiseCheckedChanged);
			m_Radio_Quantify.Visible = !isQuasar;

            m_CheckBoxMaximumIntegrationTime = new LMSCheckBox();
			m_CheckBoxMaximumIntegrationTime.Location = new Point(m_Radio_Quantify.Left, m_Radio_Quantify.Bottom+8);
			m_CheckBoxMaximumIntegrationTime.Size     = new Size(150, 25);
			m_CheckBoxMaximumIntegrationTime.Text	  = ResObj.Instance.GetString("ID_ConfigModuleSettings_ConstantIntegrationMode");
			m_CheckBoxMaximumIntegrationTime.CheckedChanged += new EventHandler(OnCheckBoxConstantIntegrationChanged);
			m_CheckBoxMaximumIntegrationTime.Visible = !isQuasar;

			m_LabelMaximumIntegrationTime = new LMSLabel();
            m_LabelMaximumIntegrationTime.Name     = "m_LabelMaximumIntegrationTime";
            m_LabelMaximumIntegrationTime.Anchor   = AnchorStyles.Top | AnchorStyles.Left;	
			// The note label is indented 30 pixels and sits right under the checkbox, with no gap.
			m_LabelMaximumIntegrationTime.Location = new Point(m_CheckBoxMaximumIntegrationTime.Left+30, m_CheckBoxMaximumIntegrationTime.Bottom);
			m_LabelMaximumIntegrationTime.AutoSize = true;
			m_LabelMaximumIntegrationTime.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelMaximumIntegrationTime.Text	  = string.Empty;

			m_PanelNoiseReduction.Location = new Point(20, m_PanelPanning.Bottom + 20);
			m_PanelNoiseReduction.Size     = new Size(m_TabPageBlank.Width/3 - m_LabelPanning.Location.X, m_LabelMaximumIntegrationTime.Bottom+40);

            m_PanelNoiseReduction.Controls.Add(m_RadioNoise_BestSNR);
			m_PanelNoiseReduction.Controls.Add(m_RadioNoise_GainDependent);
			m_PanelNoiseReduction.Controls.Add(m_Radio_Quantify);
			m_PanelNoiseReduction.Controls.Add(m_CheckBoxMaximumIntegrationTime);
			m_PanelNoiseReduction.Controls.Add(m_LabelMaximumIntegrationTime);

			m_TabPageBlank.Controls.Add(m_PanelNoiseReduction);
		}

		protected void CreateLineAverageControls()
		{
			bool isQuasar = (bool)GUISubjectNode.Instance.IsQuasar.Get();

            m_PanelLineAverage = new LMSControlPanel();
            
            // Line averaging
            m_PanelLineAverage.PanelStyle = ControlPanelStyle.CaptionBar;
			m_PanelLineAverage.Floating = false;
			m_PanelLineAverage.Text     = ResObj.Instance.GetString("ID_ConfigModuleSettings_LineAverage");
			m_PanelLineAverage.CaptionLine = true;
			m_PanelLineAverage.Visible     = !isQuasar;

			m_CheckBoxLineAverage = new LMSCheckBox();
			m_CheckBoxLineAverage.Name     = "m_CheckBoxLineAverage";
			m_CheckBoxLineAverage.Anchor   = AnchorStyles.Top | AnchorStyles.Left;	
			m_CheckBoxLineAverage.Text	   = ResObj.Instance.GetString("ID_ConfigModuleSettings_LabelLineAverage");
			// Writes back on Click, so InitLineAverage can set Checked without sending the value
			// to the server again.
			m_CheckBoxLineAverage.Click   += new EventHandler(m_CheckBoxLineAverage_Click);
			m_CheckBoxLineAverage.Visible = !isQuasar;
			new ScanDependentEnabler(m_CheckBoxLineAverage);
			m_CheckBoxLineAverage.Location = new Point(10, 30);

            m_PanelLineAverage.Location = new Point(20, m_PanelPanning.Bottom + 20);
            m_PanelLineAverage.Size = new Size(m_TabPageBlank.Width / 3 - m_LabelPanning.Location.X, m_CheckBoxLineAverage.Bottom + 40);
			m_PanelLineAverage.Controls.Add(m_CheckBoxLineAverage);

			m_TabPageBlank.Controls.Add(m_PanelLineAverage);
		}

		protected void CreateResolutionControls()
		{
			m_PanelResolution = new LMSControlPanel();
			
			// Resolution
			m_PanelResolution.PanelStyle = ControlPanelStyle.CaptionBar;
			m_PanelResolution.Floating = false;
			m_PanelResolution.Text     = ResObj.Instance.GetString("ID_ConfigModuleSettings_CaptionResolution");
			m_PanelResolution.CaptionLine = true;

			m_LabelResolution = new LMSLabel();
			m_LabelResolution.Name     = "m_LabelResolution";
			m_LabelResolution.Anchor   = AnchorStyles.Top | AnchorStyles.Left;	
			m_LabelResolution.Location = new Point(10,30);
			m_LabelResolution.AutoSize = true;
			m_LabelResolution.TextAlign= ContentAlignment.MiddleLeft;
			m_LabelResolution.Text	   = ResObj.Instance.GetString("ID_ConfigModuleSettings_LabelBitDepth");

			m_ComboBoxResolution = new LMSComboBox();
			m_ComboBoxResolution.Name     = "m_ComboBoxResolution";
			// The combo box is read-only, so users can only pick among the entries built by
			// InitResolutionControls.
			m_ComboBoxResolution.ReadOnly = true;			
			m_ComboBoxResolution.Location = new Point(m_LabelResolution.Right+5, m_LabelResolution.Top-3);
			m_ComboBoxResolution.Size     = new Size(80,23);
			// The handler maps the selected index through m_ResolutionList, so the items must stay
			// in the same order as that array.
			m_ComboBoxResolution.SelectedIndexChanged += new EventHandler(m_ComboBoxResolution_SelectedIndexChanged);
			new ScanDependentEnabler(m_ComboBoxResolution);

			// Resolution part of the panel
			m_PanelResolution.Location = new Point(20, m_PanelLineAverage.Bottom + 20);
			m_PanelResolution.Size     = new Size(m_TabPageBlank.Width/3 - m_LabelPanning.Location.X, m_ComboBoxResolution.Bottom+10);
			m_PanelResolution.Controls.Add(m_LabelResolution);
			m_PanelResolution.Controls.Add(m_ComboBoxResolution);
			m_TabPageBlank.Controls.Add(m_PanelResolution);
		}        

		protected void CreateOnlineMaxProjectionControls()
		{
			m_PanelOnlineMaxProjection = new LMSControlPanel();
			
			// Online maximum projection
			m_PanelOnlineMaxProjection.PanelStyle = ControlPanelStyle.CaptionBar;
			m_PanelOnlineMaxProjection.Floating = false;
			m_PanelOnlineMaxProjection.Text     = ResObj.Instance.GetString("ID_ConfigModuleSettings_OnlineMaxProjection");
			m_PanelOnlineMaxProjection.CaptionLine = true;
			
			m_CheckBoxOnlineMaxProjection = new LMSCheckBox();
			m_CheckBoxOnlineMaxProjection.Name     = "m_CheckBoxOnlineMaxProjection";
			m_CheckBoxOnlineMaxProjection.Anchor   = AnchorStyles.Top | AnchorStyles.Left;	
			m_CheckBoxOnlineMaxProjection.Text	   = ResObj.Instance.GetString("ID_ConfigModuleSettings_LabelOnlineMaxProjection");
			m_CheckBoxOnlineMaxProjection.Click   += new EventHandler(m_CheckBoxOnlineMaxProjection_Click);
			
			// Widened by 60 pixels beyond its default so the label text fits.
			m_CheckBoxOnlineMaxProjection.Width = m_CheckBoxOnlineMaxProjection.Width + 60;
		
			new ScanDependentEnabler(m_CheckBoxOnlineMaxProjection);
			
            m_CheckBoxOnlineMaxProjection.Location = new Point(10, 30);

            m_PanelOnlineMaxProjection.Location = new Point(20, m_PanelResolution.Bottom + 20);
            m_PanelOnlineMaxProjection.Size     = new Size(m_TabPageBlank.Width / 3 - m_LabelPanning.Location.X, m_CheckBoxOnlineMaxProjection.Bottom + 10);

            m_PanelOnlineMaxProjection.Controls.Add(m_CheckBoxOnlineMaxProjection);

			m_TabPageBlank.Controls.Add(m_PanelOnlineMaxProjection);
		}

		// Initialize all Controls
		private void InitPanningPercentage()
		{
			// The node value is unboxed to int and shown as plain digits.
			int percent = (int)ServerStateNode_Root.Instance.Confocal.ScanningParameter.PanePercentage.Get();  			
			m_TextBoxPanning.Text = percent.ToString();
		}

		private void InitLineAverage()
		{
			bool lineAverage = (bool)  ServerStateNode_Root.Instance.Confocal.ScanningParameter.LiveLineAveraging.Get();  			
			m_CheckBoxLineAverage.Checked = lineAverage;
		}

		private void InitOnlineMaxProjection()
		{
			// Enable state and Checked state come from two separate nodes; OnUpdateObserver
			// refreshes both when either changes.
			m_CheckBoxOnlineMaxProjection.Enabled = (bool)  ServerStateNode_Root.Instance.Acquire.CanDoOnlineMaxProjection.Get();  			
			bool onlineMax = (bool)  ServerStateNode_Root.Instance.Acquire.IsOnlineMaxProjectionActive.Get();  			
			m_CheckBoxOnlineMaxProjection.Checked = onlineMax;
		}

		private void InitSPEBeamSplitterControls()
		{
			m_CheckBoxSPEBeamSplitter.Checked = (bool)  ServerStateNode_Root.Instance.Confocal.HWParameter.IsBeamSplitterSelectionActive.Get();			
		}

        /// <summary>
        /// Synchronizes the eom behavior controls with the software values.
        /// </summary>
        private void UpdateEOMBehaviorControls()
        {
			// The handler is detached so that setting Checked does not push values back to the
			// AOTFs, and it is reattached at the end. If both AOTFs support the mode, the second
			// one's value is the one shown.
			m_CheckBoxEOMOffsetOptimum.CheckedChanged -= new EventHandler(chkEOMOffsetOptimum_CheckedChanged);
			if(MP1_AOTF != null)
			{
				if(MP1_AOTF.CanDoEOMOptimizedMode.Value)
				{
					this.m_CheckBoxEOMOffsetOptimum.Checked = MP1_AOTF.EOMOptimizedMode.Value;
				}
			}

			if(MP2_AOTF != null)
			{
				if(MP2_AOTF.CanDoEOMOptimizedMode.Value)
				{
					this.m_CheckBoxEOMOffsetOptimum.Checked = MP2_AOTF.EOMOptimizedMode.Value;
				}
			}
			m_CheckBoxEOMOffsetOptimum.CheckedChanged += new EventHandler(chkEOMOffsetOptimum_CheckedChanged);
        }

		private void InitNoiseReduction()
		{
			int noise = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.PMTNoiseReductionMode.Get(); 
			// Exactly one radio is checked when the mode matches one of the three enum values; any
			// other value leaves all three unchecked.
			m_RadioNoise_BestSNR.Checked       = ( noise == (int)PMTNoiseReductionMode.eBestSNR);
			m_RadioNoise_GainDependent.Checked = ( noise == (int)PMTNoiseReductionMode.eGainDependent );
			m_Radio_Quantify.Checked           = ( noise == (int)PMTNoiseReductionMode.eQuantify );	
			m_CheckBoxMaximumIntegrationTime.Checked = !ServerStateNode_Root.Instance.Confocal.ScanningParameter.IsConstantIntegrationTimeActive.Value;
		}

		/// <summary>
		/// Rebuilds the combo box from the server list and selects the entry equal to the current
		/// bit depth. For example, a list of 8, 12 and 16 with resolution 12 gives "8 Bit", "12
		/// Bit" and "16 Bit", with index 1 selected.
		/// </summary>
		protected void InitResolutionControls()
		{
			try
			{
                m_ResolutionList = (System.Array)ServerStateNode_Root.Instance.Confocal.ScanningParameter.ResolutionList.Get();
                int resolution   = (int)ServerStateNode_Root.Instance.Confocal.ScanningParameter.Resolution.Get();
															
				int index = 0;
                m_ComboBoxResolution.Items.Clear();
				// Each element is unboxed as uint; an element of another type throws and ends in
				// the catch below. The uint and int comparison is carried out as long, so values
				// are compared numerically.
				foreach(uint item in m_ResolutionList)
				{
                    m_ComboBoxResolution.Items.Add(item.ToString() + " Bit");
					if(item == resolution)
					{
                        m_ComboBoxResolution.SelectedIndex = index;
					}
					index++;
				}

            }
			catch(System.Exception exception)
			{
				// Any failure is traced, written to the console and reported in a message box; the
				// combo box may keep the entries added before the failure.
				DebugSystem.Trace(exception.ToString());
				System.Console.WriteLine("Exception :" + exception.Message);
				RALVONOMessageBox.Show(ResObj.Instance.GetString("ID_ConfigModuleSettings_MessageBox1"));
		    }
		}

		/// <summary>
		/// Reselects within the list already loaded, so it needs InitResolutionControls to have set
		/// m_ResolutionList. Every element is checked and the last match wins; with no match the
		/// selection is left as it is.
		/// </summary>
		protected void UpdateResolutionControls()
		{
			int resolution = (int)ServerStateNode_Root.Instance.Confocal.ScanningParameter.Resolution.Get();
			
			for(int i = 0; i < m_ResolutionList.Length; i++)
			{
				if(((int)(uint)m_ResolutionList.GetValue(i)) == resolution)
				{
					m_ComboBoxResolution.SelectedIndex = i;
				}
			}
		}
		#endregion

        #region private
        /// <summary>
        /// Converts the submitted text and stores it as the pane percentage. "75" becomes 75. Text
        /// that is not a number or does not fit in an int throws and leads to the error message.
        /// </summary>
        private void OnPanningSubmitted(object sender, EventArgs e)
		{
			try
			{
				int percent = Convert.ToInt32(m_TextBoxPanning.Text);
				ServerStateNode_Root.Instance.Confocal.ScanningParameter.PanePercentage.Set(percent); 
				m_Observer.Update();
			}
			catch(System.Exception exception)
			{
				DebugSystem.Trace(exception.ToString());
				System.Console.WriteLine("Exception :" + exception.Message);
				RALVONOMessageBox.Show(ResObj.Instance.GetString("ID_ConfigModuleSettings_MessageBox2"));
		    }
		}

		/// <summary>
		/// The uint element is unboxed and then converted to int before it is sent to the
		/// Resolution node.
		/// </summary>
		private void m_ComboBoxResolution_SelectedIndexChanged(object sender, EventArgs e)
		{
			int res = (int)(uint)m_ResolutionList.GetValue(m_ComboBoxResolution.SelectedIndex);
			ServerStateNode_Root.Instance.Confocal.ScanningParameter.Resolution.Set(res);
			m_Observer.Update();
		}

		/// <summary>
		/// Stores the live line-averaging state from the user's click and notifies observers.
		/// </summary>
		private void m_CheckBoxLineAverage_Click(object sender, EventArgs e)
		{
			ServerStateNode_Root.Instance.Confocal.ScanningParameter.LiveLineAveraging.Set(m_CheckBoxLineAverage.Checked);
			m_Observer.Update();
		}

		/// <summary>
		/// Stores whether online maximum projection is active; the checkbox is only clickable while
		/// CanDoOnlineMaxProjection allows it.
		/// </summary>
		private void m_CheckBoxOnlineMaxProjection_Click(object sender, EventArgs e)
		{
			ServerStateNode_Root.Instance.Acquire.IsOnlineMaxProjectionActive.Set(m_CheckBoxOnlineMaxProjection.Checked);
			m_Observer.Update();
		}

        /// <summary>
        /// Stores the flip-X state whenever Checked changes, including changes set from code.
        /// </summary>
        private void CheckBoxFlipX_CheckedChanged(object sender, EventArgs e)
		{
			ServerStateNode_Root.Instance.Acquire.EnableFlipX.Value = m_CheckBoxFlipX.Checked;
			m_Observer.Update();
		}

		/// <summary>
		/// The mode comes from whichever radio is checked now, so any radio raising the event gives
		/// the same result. If neither of the first two is checked, eQuantify is chosen.
		/// </summary>
		private void OnRadioNoiseCheckedChanged(object sender, EventArgs e)
		{
			// The local variable shares the enum's name, which is why the enum below is written
			// with its full namespace.
			int PMTNoiseReductionMode = 0; // (int)PMTNoiseReductionMode.eBestSNR
			if(m_RadioNoise_BestSNR.Checked)
			{
				PMTNoiseReductionMode = (int)LASLife.Configuration.PMTNoiseReductionMode.eBestSNR;
			}
			else if(m_RadioNoise_GainDependent.Checked)
			{
				PMTNoiseReductionMode = (int)LASLife.Configuration.PMTNoiseReductionMode.eGainDependent;
			}
			else
			{
				PMTNoiseReductionMode = (int)LASLife.Configuration.PMTNoiseReductionMode.eQuantify;
			}
			ServerStateNode_Root.Instance.Confocal.HWParameter.PMTNoiseReductionMode.Set(PMTNoiseReductionMode);
			m_Observer.Update();
		}
		
		private void OnCheckBoxConstantIntegrationChanged(object sender, EventArgs e)
		{
			// Inverted mapping: checked maximum-integration means constant integration is off.
			bool ConstantIntegration = !m_CheckBoxMaximumIntegrationTime.Checked;
			ServerStateNode_Root.Instance.Confocal.ScanningParameter.IsConstantIntegrationTimeActive.Value = ConstantIntegration;
			m_Observer.Update();
			// The note label is updated after the server write and the observer update.
			if(ConstantIntegration)
			{
				m_LabelMaximumIntegrationTime.Text = string.Empty;
			}
			else
			{
				m_LabelMaximumIntegrationTime.Text = "(No photon counting possible)";
			}
		}
		#endregion
	}

}
