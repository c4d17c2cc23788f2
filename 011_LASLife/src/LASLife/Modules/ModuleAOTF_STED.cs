/*
 * Shows the shutter toggle and intensity sliders for one STED or pulsed light source, and keeps
 * them in step with hardware server state. Construction registers the shutter's can-do, active and
 * blocked entries with the inherited observer, and each observer update recomputes the toggle's
 * checked and enabled states from those entries. SetAOTF rejects any qualifier outside the five
 * handled here, then builds the toggle. UpdateLaserLineList adds one slider per visible laser line
 * and grows the module to fit. Clicking the toggle either sends a synchronous scanner command
 * (eMP) or writes the active flag directly, then forces an observer update.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using SoftwarePatterns;
using GUISubject;
using GUISubject.Helper;
using HWServerConnection;
using VelmeTro;
using VelmeTro.GUI;
using BRABETIX;

using MacroInterface;

namespace LASLife.Modules
{
	public class ModuleAOTF_STED : ModuleAOTFObserver
	{
		/// <summary>
		/// Set by CheckLasers when a laser in the confocal list has this module's light source
		/// qualifier; the derived STEDMP label reads it to decide visibility.
		/// </summary>
		protected bool m_bMPlaser;
		protected bool m_bSTED1Laser;
		protected bool m_bSTED2Laser;
		protected bool m_bSTED3Laser;
		protected bool m_bSTED4Laser;
		/// <summary>
		/// Backs the FilterWheel property.
		/// </summary>
		private bool m_bHasFilterWheel;
		private bool m_bHasBeamSplitter;

		//fields----------------------------
		protected bool m_bCanDoChangeWavelength;
		/// <summary>
		/// CheckLasers only ever sets this to true, so once any laser reports linear power control
		/// it stays true.
		/// </summary>
		protected bool m_bCanDoChangePower;

		//constructors--------------------

		public ModuleAOTF_STED(ServerStateNode_AOTF NodeAotf): base(NodeAotf)
		{
			// Registers the three shutter entries so that UpdateObserver can test them with
			// HasEntryChanged.
			Register();
			RelocateControls();
		}

		//constructors--------------------

		public ModuleAOTF_STED(ELightSourceQualifier LSType): base(LSType)
		{
			Register();
			RelocateControls();
		}

		//methods-------------------------

		protected void Register()
		{
			m_Observer.Register(ShutterHelper.GetShutterCanDo(LightSourceQualifier));
			m_Observer.Register(ShutterHelper.GetShutterActive(LightSourceQualifier));
			m_Observer.Register(ShutterHelper.GetShutterBlocked(LightSourceQualifier));
		}

		/// <summary>
		/// Builds only the shutter toggle in place of the base controls; the STEDMP subclass adds a
		/// label as well.
		/// </summary>
		protected override void CreateControls()
		{
			CreateActiveStateInfoControls();
		}

		// Observer-------------------------------------------

		protected override void UpdateObserver(object source, EventArgs e)
		{
			// Base handling runs first, then the shutter entries registered here are checked.
			base.UpdateObserver(source, e);

			//update shutter checkboxes-----

			if(m_Observer.HasEntryChanged(ShutterHelper.GetShutterActive(LightSourceQualifier))
				|| m_Observer.HasEntryChanged(ShutterHelper.GetShutterBlocked(LightSourceQualifier))
				)
			{
				// Checked only when active and not blocked, e.g. active true with blocked true
				// shows unchecked; for eMP, a toggle that ends up checked then runs IsMPLaserCW to
				// warn about cw mode.
				m_StateInfo_Shutter.Checked = (bool)ShutterHelper.GetShutterActive(LightSourceQualifier).Get() && !ShutterHelper.GetShutterBlocked(LightSourceQualifier).Value;

				//Check laser type when shutter button is pressed (Cw)
				if ((m_eAOTFQualifier == EAotfQualifier.eMP) &&  m_StateInfo_Shutter.Checked)
					IsMPLaserCW();

			}

			//update visibility-----

			if(m_Observer.HasEntryChanged(ShutterHelper.GetShutterCanDo(LightSourceQualifier))
				|| m_Observer.HasEntryChanged(ShutterHelper.GetShutterBlocked(LightSourceQualifier))
				)
			{
				// Enabled only when the shutter can be switched and is not blocked.
				m_StateInfo_Shutter.Enabled = (bool)ShutterHelper.GetShutterCanDo(LightSourceQualifier).Get() && !ShutterHelper.GetShutterBlocked(LightSourceQualifier).Value;

			}
		}

		//methods-------------------------
		public override bool CheckLasers()
		{
			//check state of lasers
			m_bMPlaser = false;
			

			// Walks every laser: any with linear power control sets the power flag, and one whose
			// qualifier equals this module's sets m_bMPlaser, which is returned; an empty list
			// returns false.
			foreach (ServerStateNode_Laser lasernode in ServerStateNode_Root.Instance.Confocal.LaserList)
			{
				if (((bool)lasernode.CanDoLinearOutputPower.Get()))
					m_bCanDoChangePower = true;

				if ((ELightSourceQualifier)lasernode.LightSourceQualifier.Get() == LightSourceQualifier)
					m_bMPlaser = true;
			
			}

			return m_bMPlaser;

		}

		/// <summary>
		/// Shows a warning when the type-50 laser can pulse but is in cw mode, the toggle is
		/// checked, STED is active and the active sequence index is above 0.
		/// </summary>
		protected void IsMPLaserCW()
		{
			bool bIsPulsed = false;
			bool bCanDoPulsing = false;

			foreach (ServerStateNode_Laser lasernode in ServerStateNode_Root.Instance.Confocal.LaserList)
			{
				int nType = (int)lasernode.LaserType.Get();
				// If several lasers have type 50, the last one in the list decides both flags.
				if (nType == 50)
				{
					bCanDoPulsing = (bool)lasernode.CanDoPulsing.Get();
					if (bCanDoPulsing)
						bIsPulsed = (bool)lasernode.IsPulsing.Get();
				}
			}		

			// A laser that cannot pulse, or no type-50 laser at all, never triggers the warning.
			if ((!bIsPulsed) && (bCanDoPulsing))
			{
				int nActiveSequenceIndex = (int)GUISubjectNode.Instance.ActiveSequenceIndex.Get();
				bool bIsSTEDActive = (bool)ServerStateNode_Root.Instance.Confocal.STEDDefinition.IsSTEDActive.Get();

				if (m_StateInfo_Shutter.Checked)
				{
					if (bIsSTEDActive && (nActiveSequenceIndex > 0))
					{
						MessageBox.Show("Note:Current Laser mode is 'cw'.\r\n\n" + "STED imaging requires pulsing mode!", m_StateInfo_Shutter.Text + " Laser status",MessageBoxButtons.OK, MessageBoxIcon.Warning);
					} 				
				}
			}
		}

		protected override void UpdateLaserLineList()
		{
			// The base list is built first; sliders are added only if the shutter can be switched.
			base.UpdateLaserLineList();
			int nMaxBottom = 0;

			if (((bool)ShutterHelper.GetShutterCanDo(LightSourceQualifier).Get()))
			{	
				foreach(ServerStateNode_AOTFLaserLine nodeLine in m_NodeAOTF)
				{
					if ((bool)nodeLine.IsLineVisible.Get())
					{//create slider module if laser line is visible
						ModuleAOTFSlider SliderModule = new ModuleAOTFSlider();
						// Sliders are 42 wide but placed 34 apart through m_NextPos, all at y 40.
						SliderModule.Size = new Size(42, m_nHeightOfSliderModule);
						SliderModule.Wavelength = (int)nodeLine.WaveLength.Get();
						SliderModule.LaserColor = VelmeTro.Drawing.Draw.GetColorFromWaveLength(SliderModule.Wavelength);
						SliderModule.Qualifier = this.m_eAOTFQualifier;
						SliderModule.AOTFIndex = m_AOTFIndex;
						SliderModule.Location = new Point(m_NextPos, 40);
						// The AOTF node's double limits are rounded to int by Convert.ToInt32.
						SliderModule.Minimum = Convert.ToInt32(((double)m_NodeAOTF.IntensityMin.Get()));
						SliderModule.Maximum = Convert.ToInt32(((double)m_NodeAOTF.IntensityMax.Get()));

						// The line's first child is cast to its value node; the slider observes
						// both the value and the line.
						ServerStateNode_AOTFLaserLineValue nodeValue = (ServerStateNode_AOTFLaserLineValue)nodeLine[0];
						SliderModule.RegisterObserver(nodeValue);
						SliderModule.RegisterObserver(nodeLine);

						// Disabled when the line is deactivated or when LaserLineEnabled rejects
						// its wavelength.
						SliderModule.Enabled = !((bool)nodeLine.IsLineDeactivated.Get()) && LaserLineEnabled(nodeLine.WaveLength.Value); 

						// Each slider goes into the caller's output list, the module's own slider
						// list and Controls.
						m_OutLaserLineList.Add(SliderModule);

						m_ModuleAOTFSliderList.Add(SliderModule);

						Controls.Add(SliderModule);
						nMaxBottom = Math.Max(nMaxBottom, SliderModule.Bottom);
						
						this.m_NextPos = m_NextPos + 34;
					}
				}

				// Width is the next free x plus 10. For example, if m_NextPos starts at 8, three
				// sliders leave it at 110, giving a width of 120; height is the lowest slider
				// bottom plus m_SpaceBottom.
				Size = new System.Drawing.Size(m_NextPos+10, nMaxBottom + m_SpaceBottom);
			}
		}

		protected void CreateActiveStateInfoControls()
		{
			// The toggle is built only when missing or disposed, so the repeated calls from
			// CreateControls and SetAOTF reuse it without adding the click handler again.
			if (m_StateInfo_Shutter==null || m_StateInfo_Shutter.IsDisposed)
			{	
				this.m_StateInfo_Shutter = new VelmeTro.GUI.LMSStateInfoControl();
				this.m_StateInfo_Shutter.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left));
				this.m_StateInfo_Shutter.FixSize = VelmeTro.GUI.StateInfoSize.Standard;
				this.m_StateInfo_Shutter.Location = new Point(8, 8);
				this.m_StateInfo_Shutter.Click += new EventHandler(m_StateInfo_Shutter_Click);
			}

			// Unlike UpdateObserver, this initial state ignores the blocked flag; visibility
			// follows the can-do entry.
			m_StateInfo_Shutter.Checked = (bool)ShutterHelper.GetShutterActive(LightSourceQualifier).Get();
			m_StateInfo_Shutter.Enabled = (bool)ShutterHelper.GetShutterCanDo(LightSourceQualifier).Get();
			m_StateInfo_Shutter.Visible = (bool)ShutterHelper.GetShutterCanDo(LightSourceQualifier).Get();
			Controls.Add(m_StateInfo_Shutter);
			// Sizing comes last because it measures the text assigned there.
			this.SetShutterText();
		}

		protected override void SetShutterText()
		{
			//set control size 
			Graphics gc = Graphics.FromHwnd(Handle);

			// The label follows the qualifier; any other qualifier gets empty text.
			if (m_eAOTFQualifier == EAotfQualifier.eMP)
				m_StateInfo_Shutter.Text = "STED";
			else
				if (m_eAOTFQualifier == EAotfQualifier.EAQ_STED0)
					m_StateInfo_Shutter.Text = "STED 1";
				else
					if (m_eAOTFQualifier == EAotfQualifier.EAQ_STED1)
						m_StateInfo_Shutter.Text = "STED 2";
					else
						if (m_eAOTFQualifier == EAotfQualifier.EAQ_STED2)
							m_StateInfo_Shutter.Text = "ext. Pulsed 1";
						else
							if (m_eAOTFQualifier == EAotfQualifier.EAQ_STED3)
								m_StateInfo_Shutter.Text = "ext. Pulsed 2";
							else
								m_StateInfo_Shutter.Text = "";

			// Width is the measured text width plus 40, and height is unchanged; e.g. text 60.4
			// wide gives 100.
			SizeF sizeText = gc.MeasureString(m_StateInfo_Shutter.Text, m_StateInfo_Shutter.Font);
			m_StateInfo_Shutter.Size = new System.Drawing.Size( System.Convert.ToInt32(sizeText.Width) + 40, m_StateInfo_Shutter.Size.Height);
			gc.Dispose();
		}

		protected override void RelocateControls()
		{
			if (m_LLabelLaser !=null)
			{
				// Pins the label at x 8, one pixel above the bottom edge; does nothing while no
				// label exists, as when the constructors run before CreateLabel.
				m_LLabelLaser.Location = new System.Drawing.Point(8, ClientSize.Height - m_LLabelLaser.Height - 1);
			}

		}

		public override void SetAOTF(ServerStateNode_AOTF NodeAotf, int nAOTFIndex, ref ArrayList LaserLineList)
		{
			base.SetAOTF(NodeAotf, nAOTFIndex, ref LaserLineList);
			// Any qualifier other than these five throws a plain Exception, after the base setup
			// has already run.
			if (m_eAOTFQualifier != EAotfQualifier.eMP
				&& m_eAOTFQualifier != EAotfQualifier.EAQ_STED0
				&& m_eAOTFQualifier != EAotfQualifier.EAQ_STED1
				&& m_eAOTFQualifier != EAotfQualifier.EAQ_STED2
				&& m_eAOTFQualifier != EAotfQualifier.EAQ_STED3)
				throw new Exception();

			CreateActiveStateInfoControls();
		}

		public override Size CheckSize()
		{
			// Widens the module to fit the rightmost state-info control, resets sliders to
			// m_nHeightOfSliderModule, and settles the height.
			int nMaxRight=0;
			int nNewBottom=Height;

			// The height defaults to the module's own, or to the parent's when the module is
			// attached.
			if (Parent != null)
				nNewBottom=Parent.Height;

			foreach (Control ChildControl in Controls)
			{
				if ((ChildControl is LMSStateInfoControl) && (nMaxRight<ChildControl.Right))
					nMaxRight=ChildControl.Right; // find width of biggest control (initialization for wavelength box size)
				if ((ChildControl is ModuleAOTFSlider) && (ChildControl.Height != m_nHeightOfSliderModule))  // height has been changed
				{
					// update height
					ChildControl.Height = m_nHeightOfSliderModule;

					// Determine height of submodule.
					nNewBottom = ChildControl.Bottom + m_SpaceBottom;

					// This resizes the window of Instrument setup
					OnSizeChanged();
				}
			}
			// Adds an 8-pixel margin; e.g. a toggle ending at 92 asks for 100, applied only if
			// wider than now.
			nMaxRight = nMaxRight+8;

			if (nMaxRight>Width)
			{
				// This resizes the window of Instrument setup
				Size = new System.Drawing.Size(nMaxRight,Height);
				OnSizeChanged();
			}

			// update height
			if (nNewBottom != this.Height)
				this.Height = nNewBottom;

			// Returns the size after any width and height changes above.
			return this.Size;
		}

		public bool FilterWheel
		{
			get{return m_bHasFilterWheel;}
		}

		public bool HasBeamSplitter
		{
			get{return m_bHasBeamSplitter;}
		}

		/// <summary>
		/// For eMP, the toggle is reset to the server's active value and a command requesting the
		/// opposite (0 when active, 1 otherwise) is sent synchronously with a 3000 timeout; the
		/// STED0–STED3 qualifiers write the toggle's already-flipped Checked state straight to the
		/// active entry.
		/// </summary>
		private void m_StateInfo_Shutter_Click(object sender, EventArgs e)
		{
			LMSStateInfoControl Control = sender as LMSStateInfoControl;

			switch (m_eAOTFQualifier)
			{
				case EAotfQualifier.eMP :
					m_StateInfo_Shutter.Checked = ShutterHelper.GetShutterActive(LightSourceQualifier).Value;

					CommandScanner_ActivateMPShutter ScannerCommand = new CommandScanner_ActivateMPShutter();
					ScannerCommand.Activate = (ShutterHelper.GetShutterActive(LightSourceQualifier).Value ? 0U : 1U);
					LMSCommand.DoSync(ScannerCommand, ShutterHelper.GetShutterActive(LightSourceQualifier), 3000);
					break;

				case EAotfQualifier.EAQ_STED0 :
				case EAotfQualifier.EAQ_STED1 :
				case EAotfQualifier.EAQ_STED2 :
				case EAotfQualifier.EAQ_STED3 :
					ShutterHelper.GetShutterActive(LightSourceQualifier).Set(Control.Checked);
					break;
			}
			
			// Re-reads the observed entries so the toggle reflects the outcome.
			m_Observer.Update();
		}
	}
}
