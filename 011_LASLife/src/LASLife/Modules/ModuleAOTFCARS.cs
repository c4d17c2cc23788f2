using System;
using System.Drawing;
using System.Linq;
using System.Collections;
using System.Windows.Forms;

using BRABETIX;

using SoftwarePatterns;
using GUISubject;
using GUISubject.Helper;
using HWServerConnection;

using VelmeTro.GUI;
using VelmeTro.Drawing;

//==============================================================================
//==============================================================================
namespace LASLife.Modules
{
	//==========================================================================
	//==========================================================================
	//##ModelId=402FF81F00D0
	/// <summary>
	/// Control module for one AOTF (e. g. AOTF_IMAGING).
	/// </summary>
	public class ModuleAOTFCARS : ModuleAOTFObserver
	{
		#region Member Variables

		private ServerStateNode_Laser _PumpLaser;
		#endregion // Member Variables

		#region Constructor and destructors

		//##ModelId=4533D2FA00CA
		//##ModelId=451C29E100C5
		/// <summary>
		/// Another constructor for the class ModuleAOTFCARS.
		/// </summary>
		/// <param name="NodeAotf">ServerStateNode_AOTF for one AOTF.</param>
		public ModuleAOTFCARS(ServerStateNode_AOTF NodeAotf) : base(NodeAotf)
		{
			// Both constructors funnel into Create so the shutter subjects, the shutter control
			// and the laser link are set up the same way.
			Create();
		}
		//##ModelId=451C29E10159
		public ModuleAOTFCARS(ELightSourceQualifier LSType) : base(LSType)
		{
			// Assigned before Create because every shutter lookup there is keyed by
			// LightSourceQualifier.
			LightSourceQualifier = LSType;
			Create();
		}

		private void Create()
		{
			// These three subjects must be registered before UpdateObserver can see changes to
			// them through HasEntryChanged.
			m_Observer.Register(ShutterHelper.GetShutterCanDo(LightSourceQualifier));
			m_Observer.Register(ShutterHelper.GetShutterActive(LightSourceQualifier));
			m_Observer.Register(ShutterHelper.GetShutterBlocked(LightSourceQualifier));

			CreateActiveStateInfoControls();
			// The first laser whose light source matches becomes the pump laser; with no match no
			// link label is created and _PumpLaser stays null.
			foreach (ServerStateNode_Laser laser in ServerStateNode_Root.Instance.Confocal.LaserList)
			{
				if ((ELightSourceQualifier)(laser.LightSourceQualifier.Get()) == LightSourceQualifier)
				{
					_PumpLaser = laser;
					CreateLabel();
					break;
				}
			}
		}
		#endregion // Constructor and destructors
		#region Observer and update procedures

		//##ModelId=4533D2FA00C2
		/// <summary>
		/// Called when an observed subject changed is.
		/// </summary>
		/// <param name="source">Object that triggers the event.</param>
		/// <param name="e">Event arguments.</param>
		protected override void UpdateObserver(object source, EventArgs e)
		{
			base.UpdateObserver(source, e);

			// The shutter shows as checked only while it is active and not blocked; a blocked
			// shutter always appears unchecked.
			if ((m_Observer.HasEntryChanged(ShutterHelper.GetShutterActive(LightSourceQualifier)) ||
				 m_Observer.HasEntryChanged(ShutterHelper.GetShutterBlocked(LightSourceQualifier))))
			{
				m_StateInfo_Shutter.CheckedChanged -= new EventHandler(m_StateInfo_Shutter_CheckedChanged);
				m_StateInfo_Shutter.Checked = (bool)(ShutterHelper.GetShutterActive(LightSourceQualifier).Get())
											  && !ShutterHelper.GetShutterBlocked(LightSourceQualifier).Value;
				m_StateInfo_Shutter.CheckedChanged += new EventHandler(m_StateInfo_Shutter_CheckedChanged);
			}

			// Enabled follows the same rule with CanDo, so blocking disables the toggle even when
			// the hardware could switch it.
			if ((m_Observer.HasEntryChanged(ShutterHelper.GetShutterCanDo(LightSourceQualifier)) ||
				 m_Observer.HasEntryChanged(ShutterHelper.GetShutterBlocked(LightSourceQualifier))))
			{
				m_StateInfo_Shutter.Enabled = (bool)(ShutterHelper.GetShutterCanDo(LightSourceQualifier).Get())
											  && !ShutterHelper.GetShutterBlocked(LightSourceQualifier).Value;
			
			}
		}

		public override bool CheckLasers()
		{
			return base.CheckLasers();
		}
		#endregion
		#region Module specific methods

		//##ModelId=45B2044701C7
		/// <summary>
		/// Updates the lasers connected to an acousto optical tunable filter.
		/// </summary>
		protected override void UpdateLaserLineList()
		{
			base.UpdateLaserLineList();

			int nMaxY = 0;
			bool bIsAOTFimaging = false;
			bool bIsAOTFphoto = false;
			bool bIsAOTFFluoConf = false;

			//If the AOTF is type IMAGING then set the variable
			if (m_eAOTFQualifier == EAotfQualifier.eAOTF_IMAGING)
			{
				bIsAOTFimaging = true;
			}
			//If the AOTF is type PHOTO then set the variable
			if (m_eAOTFQualifier == EAotfQualifier.eAOTF_PHOTO)
			{
				bIsAOTFphoto = true;
			}
			//If the AOTF is type FLUOCONFOCAL then set the variable
			if (m_eAOTFQualifier == EAotfQualifier.eAOTF_FLUOCONFOCAL)
			{
				bIsAOTFFluoConf = true;
			}

			// Sliders are only built for IMAGING, PHOTO and FLUOCONFOCAL; for any other qualifier
			// the panel size is left as the base class set it.
			if (bIsAOTFimaging || bIsAOTFphoto || bIsAOTFFluoConf)
			{
				//Loop through the laser installed on laser engine and create Slider for each line.
				foreach (ServerStateNode_AOTFLaserLine aotfLaserLine in m_NodeAOTF)
				{
					// Hidden lines get no slider and do not advance m_NextPos, so the visible
					// sliders stay packed together.
					if ((bool)aotfLaserLine.IsLineVisible.Get())
					{
						ModuleAOTFFLoatingPointSlider LaserLineSlider = new ModuleAOTFFLoatingPointSlider();
						// Set Control-Data
						LaserLineSlider.Size = new Size(42, m_nHeightOfSliderModule);
						LaserLineSlider.Wavelength = (int)aotfLaserLine.WaveLength.Get();
						LaserLineSlider.LaserColor = Draw.GetColorFromWaveLength(LaserLineSlider.Wavelength);
						LaserLineSlider.Qualifier = m_eAOTFQualifier;
						LaserLineSlider.AOTFIndex = m_AOTFIndex;
						LaserLineSlider.Location = new System.Drawing.Point(m_NextPos, 40);
						LaserLineSlider.Minimum = Convert.ToInt32(m_NodeAOTF.IntensityMin.Get());
						LaserLineSlider.Maximum = Convert.ToInt32(m_NodeAOTF.IntensityMax.Get());
						// The intensity value is taken from the first child of the laser-line
						// node; the cast fails if that child has another type.
						ServerStateNode_AOTFLaserLineValue laserLineValue = (ServerStateNode_AOTFLaserLineValue)aotfLaserLine[0];
						LaserLineSlider.RegisterObserver(laserLineValue);
						LaserLineSlider.RegisterObserver(aotfLaserLine);

						// Add control to control-list
						LaserLineSlider.Enabled = !(bool)aotfLaserLine.IsLineDeactivated.Get() && LaserLineEnabled(aotfLaserLine.WaveLength.Value);
						m_OutLaserLineList.Add(LaserLineSlider);
						m_ModuleAOTFSliderList.Add(LaserLineSlider);
						Controls.Add(LaserLineSlider);
						nMaxY = Math.Max(nMaxY, LaserLineSlider.Bottom);
						// Sliders are 42 pixels wide but placed 34 apart, so neighbours overlap by
						// 8 pixels; for example three lines starting at 10 sit at 10, 44 and 78.
						m_NextPos += 34;
					}
				}
				// Set Form-Data
				Size = new Size(m_NextPos + 10, nMaxY + m_SpaceBottom);
			}
		}

		/// <summary>
		/// Relocate the laser link label if the size of the control has changed.
		/// </summary>
		protected override void RelocateControls()
		{
			if (m_LLabelLaser != null)
			{
				// Keeps the link one pixel above the bottom edge of the client area.
				m_LLabelLaser.Location = new System.Drawing.Point(8, ClientSize.Height - m_LLabelLaser.Height - 1);
			}

		}

		//##ModelId=4554E59E0016
		/// <summary>
		/// Creates the control to support active state
		/// </summary>
		protected void CreateActiveStateInfoControls()
		{
			m_StateInfo_Shutter = new LMSStateInfoControl();
			m_StateInfo_Shutter.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left);
			m_StateInfo_Shutter.FixSize = StateInfoSize.Normal;
			m_StateInfo_Shutter.Location = new Point(8, 8);
			m_StateInfo_Shutter.Text = m_AOTFTypeName;
			m_StateInfo_Shutter.CheckedChanged += new EventHandler(m_StateInfo_Shutter_CheckedChanged);
			// The initial state ignores the blocked flag; that is only taken into account once
			// UpdateObserver sees a change.
			m_StateInfo_Shutter.Checked = (bool)(ShutterHelper.GetShutterActive(LightSourceQualifier).Get());
			m_StateInfo_Shutter.Enabled = (bool)(ShutterHelper.GetShutterCanDo(LightSourceQualifier).Get());
			// Without shutter capability the toggle is hidden as well as disabled, and later
			// updates only change Enabled, not Visible.
			m_StateInfo_Shutter.Visible = (bool)(ShutterHelper.GetShutterCanDo(LightSourceQualifier).Get());
			Controls.Add(m_StateInfo_Shutter);
		}

		//##ModelId=45341AEB004E
		/// <summary>
		/// Sets the name of the laser shutter.
		/// </summary>
		protected override void SetShutterText()
		{
			// Touching Handle forces the window handle to be created if it does not exist yet.
			Graphics g = Graphics.FromHwnd(this.Handle);
			if ((m_eAOTFQualifier == EAotfQualifier.eAOTF_IMAGING) ||
				(m_eAOTFQualifier == EAotfQualifier.eAOTF_PHOTO) ||
				(m_eAOTFQualifier == EAotfQualifier.eAOTF_FLUOCONFOCAL))
			{
				m_StateInfo_Shutter.Text = m_AOTFTypeName;
				SizeF stringSize = g.MeasureString(m_AOTFTypeName, m_StateInfo_Shutter.Font);
				// 40 pixels are added to the measured text width to leave room for the state
				// indicator next to the text.
				m_StateInfo_Shutter.Size = new Size(Convert.ToInt32(stringSize.Width) + 40, m_StateInfo_Shutter.Size.Height);
			}
			g.Dispose();
		}

		protected void CreateLabel()
		{
			m_LLabelLaser = new LMSLinkLabel();
			m_LLabelLaser.TextAlign = ContentAlignment.MiddleLeft;
			m_LLabelLaser.AutoSize = true;
			m_LLabelLaser.Text = "Laser";
			m_LLabelLaser.LinkClicked += new LinkLabelLinkClickedEventHandler(m_LLabelLaser_LinkClicked);
			Controls.Add(m_LLabelLaser);
		}
		#endregion // Module specific methods

		#region Set/Get methods

		//##ModelId=45B20447014A
		/// <summary>
		/// Called when the properties of an AOTF are changed.
		/// </summary>
		/// <param name="NodeAotf">ServerStateNode_AOTF for an AOTF.</param>
		/// <param name="nAOTFIndex">Index of the AOTF.</param>
		/// <param name="LaserLineList">List of the laser line controls.</param>
		public override void SetAOTF(ServerStateNode_AOTF NodeAotf, int nAOTFIndex, ref ArrayList LaserLineList)
		{
			base.SetAOTF(NodeAotf, nAOTFIndex, ref LaserLineList);

			// The qualifier has to be AOTF_IMAGING, AOTF_PHOTO or AOTF_FLUOCONFOCAL !
			if (m_eAOTFQualifier == EAotfQualifier.eAOTF_IMAGING ||
				m_eAOTFQualifier == EAotfQualifier.eAOTF_PHOTO ||
				m_eAOTFQualifier == EAotfQualifier.eAOTF_FLUOCONFOCAL)
			{
			}
			else
			{
				// Any other AOTF type is rejected after the base class has already applied it, so
				// the caller sees the exception with the new AOTF in place.
				throw new Exception();
			}
		}
		#endregion // Set/Get methods

		#region LMSControlPanel overrides

		//##ModelId=45A5B89E00C0
		/// <summary>
		/// CheckSize of main module.
		/// <br>This function is called in Base_Observe.ApplySettings().</br>
		/// </summary>
		public override Size CheckSize()
		{
			int nMaxX = 0;
			int nMaxY = Height;
			// The panel is stretched to the parent's height when it has one.
			if (Parent != null)
			{
				nMaxY = Parent.Height;
			}
			foreach (Control con in Controls)
			{
				// Get max right for all stateinfo control.
				if (con is LMSStateInfoControl && (nMaxX < con.Right))
				{
					nMaxX = con.Right;
				}

				// Adjust size of sliders.
				if (con is ModuleAOTFSlider)
				{
					if (con.Height != m_nHeightOfSliderModule)
					{
						con.Height = m_nHeightOfSliderModule;
						// When a slider is resized the height comes from that slider's bottom
						// instead of the parent; the last resized slider wins.
						nMaxY = (con.Bottom + m_SpaceBottom);
						OnSizeChanged();
					}
				}
			}
			// Widens the panel to fit the widest shutter control plus an 8 pixel margin, but never
			// narrows it.
			if (nMaxX + 8 > Width)
			{
				Size = new Size(nMaxX + 8, Height);
				OnSizeChanged();
			}
			if (nMaxY != Height)
			{
				Height = nMaxY;
			}
			return Size;
		}

		#endregion

		#region Event Handlers

		//##ModelId=4554E59E0090
		/// <summary>
		/// Called when the shutter checkbox is checked/unchecked.
		/// Updates the shutter ServerNode and Information in slider.
		/// </summary>
		/// <param name="sender">Object that triggers the event.</param>
		/// <param name="e">Event arguments.</param>
		private void m_StateInfo_Shutter_CheckedChanged(object sender, EventArgs e)
		{
			ShutterHelper.GetShutterActive(LightSourceQualifier).Set(m_StateInfo_Shutter.Checked);
			m_Observer.Update();
		}

		private void m_LLabelLaser_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Opens a modal dialog for the pump laser; the link only exists when a pump laser was
			// found in Create.
			ModuleCARSLaser mcl = new ModuleCARSLaser(_PumpLaser);
			mcl.ShowDialog();
		}
		#endregion
	}
}
