/*
 * Builds the panel for the MP laser AOTF: a shutter state control, a link label that opens the MP
 * laser dialog, optional gain and offset sliders, one slider per visible laser line, and beam
 * splitter or attenuation sliders added on request. Each slider is placed at m_NextPos, which then
 * advances by 34 pixels, so the order of creation sets the layout. The registered observer entries
 * drive UpdateObserver, which keeps the shutter control, line sliders and link label in step with
 * them. Opening the dialog sets MPLaserDlg to true and closing it sets it false, which disables
 * and re-enables the label.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using SoftwarePatterns;
using VelmeTro.Drawing;
using VelmeTro.General;
using VelmeTro.GUI;

using HWServerConnection;
using LASLife.GUI;

namespace LASLife.Modules
{
	public class ModuleAOTF_MPLaser : ModuleAOTFObserver
	{
		/// <summary>
		/// Set by CheckLasers. CreateLabel reads it only once, when the label is first created.
		/// </summary>
		private bool m_bMPlaser = false;
		private bool m_bHasFilterWheel = false;
		private bool m_bHasBeamSplitter = false;
		/// <summary>
		/// Cached copy of SequentialState. It is refreshed after the acquisition block in
		/// UpdateObserver, so when both change in one update, that block still sees the previous
		/// value.
		/// </summary>
		private bool m_bSequentialState = false;

		public  event EventHandler LinkLabelClicked;

		/// <summary>
		/// Throws for any node whose AOTF qualifier, as it stands after the base constructor, is
		/// not eMP.
		/// </summary>
		public ModuleAOTF_MPLaser(ServerStateNode_AOTF NodeAotf) : base(NodeAotf)
		{
			if(m_eAOTFQualifier != BRABETIX.EAotfQualifier.eMP)
				throw new Exception();
            
			// RelocateControls uses m_LLabelLaser without a null check, so the label must already
			// exist here.
			Register();
			RelocateControls();
		}
		public ModuleAOTF_MPLaser() : base(BRABETIX.ELightSourceQualifier.MP_Laser)
		{
			Register();
			RelocateControls();
		}

		private void Register()
		{
			m_Observer.Register(GUISubject.Helper.ShutterHelper.GetShutterCanDo(LightSourceQualifier));
			m_Observer.Register(GUISubject.Helper.ShutterHelper.GetShutterActive(LightSourceQualifier));
			m_Observer.Register(GUISubject.Helper.ShutterHelper.GetShutterBlocked(LightSourceQualifier));

			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.CanDoChangeOnIdleOrPrepare);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.CanDoChangeOnLive);
			m_Observer.Register(GUISubject.GUISubjectNode.Instance.SequentialState);
			m_Observer.Register(GUISubject.GUISubjectNode.Instance.ConfocalShowBackgroundAOTFValues);
            m_Observer.Register(GUISubject.GUISubjectNode.Instance.MPLaserDlg);
		}

		protected override void CreateControls()
		{
			CreateActiveStateInfoControls();
			CreateLabel();
		}

		protected override void UpdateObserver(Object source, EventArgs e)
		{
			base.UpdateObserver (source, e);

			if(m_Observer.HasEntryChanged(GUISubject.Helper.ShutterHelper.GetShutterActive(LightSourceQualifier)) 
				|| m_Observer.HasEntryChanged(GUISubject.Helper.ShutterHelper.GetShutterBlocked(LightSourceQualifier)))
			{
				// The shutter shows as checked only while it is active and not blocked.
				m_StateInfo_Shutter.Checked = (bool)GUISubject.Helper.ShutterHelper.GetShutterActive(LightSourceQualifier).Get() && GUISubject.Helper.ShutterHelper.GetShutterBlocked(LightSourceQualifier).Value == false;			
			}
			if(m_Observer.HasEntryChanged(GUISubject.Helper.ShutterHelper.GetShutterCanDo(LightSourceQualifier)) 
				|| m_Observer.HasEntryChanged(GUISubject.Helper.ShutterHelper.GetShutterBlocked(LightSourceQualifier)))
			{
				m_StateInfo_Shutter.Enabled = (bool)GUISubject.Helper.ShutterHelper.GetShutterCanDo(LightSourceQualifier).Get() && GUISubject.Helper.ShutterHelper.GetShutterBlocked(LightSourceQualifier).Value == false;					
			}
			// This block only enables the shutter while it can operate and is not blocked, so it
			// keeps any CanDo or Blocked disable from the block above.
			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.CanDoChangeOnIdleOrPrepare) 
				|| m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.CanDoChangeOnLive))
			{
				bool bChangeable	  = (bool)ServerStateNode_Root.Instance.Acquire.CanDoChangeOnIdleOrPrepare.Get();
				bool bChangeableLive  = (bool)ServerStateNode_Root.Instance.Acquire.CanDoChangeOnLive.Get();
				bool bShutterUsable   = (bool)GUISubject.Helper.ShutterHelper.GetShutterCanDo(LightSourceQualifier).Get() && GUISubject.Helper.ShutterHelper.GetShutterBlocked(LightSourceQualifier).Value == false;
				
				bool bAccusitionSequential = (int)ServerStateNode_Root.Instance.Confocal.ScanningParameter.SequentialMode.Get() == 0;

				bool bShutterInSequentialFound = GUISubject.Helper.ShutterHelper.CanDoShutter(BRABETIX.ELightSourceQualifier.WhiteLight);

				// With the sequential state on, SequentialMode 0 and no white light shutter,
				// either CanDo flag being false disables the shutter even if it is usable. In
				// every other case, usability alone decides.
				if(m_bSequentialState && bAccusitionSequential && bShutterInSequentialFound == false)
				{
					if(bChangeableLive == false || bChangeable == false)
					{
						m_StateInfo_Shutter.Enabled = false;
					}
					else
					{
						m_StateInfo_Shutter.Enabled = bShutterUsable;
					}
				}
				else
				{
					m_StateInfo_Shutter.Enabled = bShutterUsable;
				}
			}
			if(m_Observer.HasEntryChanged(GUISubject.GUISubjectNode.Instance.SequentialState))
			{
				m_bSequentialState = (bool)(GUISubject.GUISubjectNode.Instance.SequentialState.Get());
			}
			if(m_Observer.HasEntryChanged(GUISubject.GUISubjectNode.Instance.ConfocalShowBackgroundAOTFValues))
			{
				foreach(ModuleAOTFSlider AOTFSlider in m_ModuleAOTFSliderList)
				{
					// Only the laser-line sliders are in m_ModuleAOTFSliderList. The gain and
					// offset sliders stay enabled while background values are shown.
					AOTFSlider.Enabled = !GUISubject.GUISubjectNode.Instance.ConfocalShowBackgroundAOTFValues.Value;
				}
			}
			if(m_Observer.HasEntryChanged(GUISubject.GUISubjectNode.Instance.MPLaserDlg) && m_LLabelLaser != null)
			{
				// The label stays disabled for as long as the MP laser dialog is marked open.
				m_LLabelLaser.Enabled = (bool)GUISubject.GUISubjectNode.Instance.MPLaserDlg.Get() == false;
			}
		}

		public override bool CheckLasers()
		{
			// Reset first, so the result is true only if at least one laser in the current list
			// has this light source qualifier.
			m_bMPlaser = false;
			foreach(ServerStateNode_Laser NodeLaser in ServerStateNode_Root.Instance.Confocal.LaserList)
			{
				if((BRABETIX.ELightSourceQualifier)NodeLaser.LightSourceQualifier.Get() == LightSourceQualifier)
				{
					m_bMPlaser = true;
				}
			}
			return m_bMPlaser;
		}

		protected override void UpdateLaserLineList()
		{
			base.UpdateLaserLineList ();
			int nBottom=0;

			if(m_NodeAOTF != null)			
			{
				// Without a shutter CanDo entry for this light source, no sliders are built and
				// the panel size is left unchanged.
				bool bShutterPortExist = GUISubject.Helper.ShutterHelper.GetShutterCanDo(LightSourceQualifier) != null;

				if(m_eAOTFQualifier == BRABETIX.EAotfQualifier.eMP)
				{
					if(bShutterPortExist)
					{
						// Gain and offset share the GainOffsetMin/Max range. For example, with
						// m_NextPos at 10, gain sits at x 10, offset at 44 and the first laser
						// line at 78.
						if((bool)m_NodeAOTF.CanDoGainOffset.Get())
						{
							ModuleAOTFSlider CoralRedGainSlider		= new ModuleAOTFSlider();
							CoralRedGainSlider.Size					= new Size(42,m_nHeightOfSliderModule);
							CoralRedGainSlider.WavelengthMP			= "Gain";
							CoralRedGainSlider.LaserColor			= LMSColor.CoralRed;
							CoralRedGainSlider.Qualifier			= m_eAOTFQualifier;
							CoralRedGainSlider.AOTFIndex			= m_AOTFIndex;
							CoralRedGainSlider.Location				= new Point(m_NextPos ,40);
							CoralRedGainSlider.Minimum				= Convert.ToInt32(m_NodeAOTF.GainOffsetMin.Get());
							CoralRedGainSlider.Maximum				= Convert.ToInt32(m_NodeAOTF.GainOffsetMax.Get());
							CoralRedGainSlider.RegisterGainValue	(m_NodeAOTF);
							
							m_OutLaserLineList.Add					(CoralRedGainSlider);
							Controls.Add							(CoralRedGainSlider);	

							m_NextPos += 34;

							ModuleAOTFSlider CoralRedOffsetSlider	= new ModuleAOTFSlider();
							CoralRedOffsetSlider.Size				= new Size(42,m_nHeightOfSliderModule);
							CoralRedOffsetSlider.WavelengthMP		= "Offset";
							CoralRedOffsetSlider.LaserColor			= LMSColor.CoralRed;
							CoralRedOffsetSlider.Qualifier			= m_eAOTFQualifier;
							CoralRedOffsetSlider.AOTFIndex			= m_AOTFIndex;
							CoralRedOffsetSlider.Location			= new Point(m_NextPos ,40);
							CoralRedOffsetSlider.Minimum			= Convert.ToInt32(m_NodeAOTF.GainOffsetMin.Get());
							CoralRedOffsetSlider.Maximum			= Convert.ToInt32(m_NodeAOTF.GainOffsetMax.Get());
							CoralRedOffsetSlider.RegisterOffsetValue(m_NodeAOTF);
							
							m_OutLaserLineList.Add					(CoralRedOffsetSlider);
							Controls.Add							(CoralRedOffsetSlider);	

							m_NextPos += 34;
						}
						
						foreach(ServerStateNode_AOTFLaserLine NodeLaserLine in m_NodeAOTF)
						{
							if((bool)NodeLaserLine.IsLineVisible.Get() == true)
							{
								ModuleAOTFSlider Slider				= new ModuleAOTFSlider();
								Slider.Size							= new Size(42, m_nHeightOfSliderModule);
								Slider.Wavelength					= (int)NodeLaserLine.WaveLength.Get();
								Slider.LaserColor					= Draw.GetColorFromWaveLength(Slider.Wavelength);
								Slider.Qualifier					= m_eAOTFQualifier;
								Slider.AOTFIndex					= m_AOTFIndex;
								Slider.Minimum						= Convert.ToInt32(m_NodeAOTF.IntensityMin.Get());
								Slider.Maximum						= Convert.ToInt32(m_NodeAOTF.IntensityMax.Get());
								
								Slider.Location						= new Point(m_NextPos ,40);

								// Only the first value node of each line is bound to the slider,
								// together with the line node itself.
								ServerStateNode_AOTFLaserLineValue NodeAOTFValue = (ServerStateNode_AOTFLaserLineValue)NodeLaserLine[0] ;
								Slider.RegisterObserver(NodeAOTFValue);
								Slider.RegisterObserver(NodeLaserLine);

								// These overwrite the label and colour derived from the wavelength
								// above, so every visible line shows as MP1 in coral red.
								Slider.WavelengthMP					= "MP1";
								Slider.LaserColor					= LMSColor.CoralRed;
								Slider.NoBackgroundIntensity		= true;
								// A line slider is enabled only when the line is not deactivated
								// and LaserLineEnabled accepts its wavelength.
								Slider.Enabled						= (bool)NodeLaserLine.IsLineDeactivated.Get() == false && LaserLineEnabled(NodeLaserLine.WaveLength.Value);
							
								m_OutLaserLineList.Add				(Slider);
								m_ModuleAOTFSliderList.Add			(Slider);
							
								Controls.Add						(Slider);	
								// Only laser-line sliders raise nBottom. If no line is visible, it
								// stays 0 and the panel height becomes m_SpaceBottom.
								nBottom = Math.Max					(nBottom,Slider.Bottom);

								m_NextPos += 34;
							}
						}
						if(m_ComboBoxMode != null)
						{
							// Reserves half the mode combo box width to the right of the last
							// slider.
							m_NextPos += m_ComboBoxMode.Width / 2;
						}
					
						Size							= new Size(m_NextPos + 10, nBottom + m_SpaceBottom);
					}					
				}
			}
		}

		protected override void RelocateControls()
		{
			// Keeps the label at the bottom-left, one pixel above the client area's lower edge.
			m_LLabelLaser.Location			= new Point( 8,ClientSize.Height-m_LLabelLaser.Height-1);
		}

		protected void CreateActiveStateInfoControls()
		{
            m_StateInfo_Shutter = new LMSStateInfoControl();
			// The initial check state ignores the blocked entry. UpdateObserver applies it once
			// the entries change.
			m_StateInfo_Shutter.Checked		= (bool)GUISubject.Helper.ShutterHelper.GetShutterActive(LightSourceQualifier).Get();
			m_StateInfo_Shutter.Enabled		= (bool)GUISubject.Helper.ShutterHelper.GetShutterCanDo(LightSourceQualifier).Get();
			m_StateInfo_Shutter.Anchor		= AnchorStyles.Top|AnchorStyles.Bottom|AnchorStyles.Left;
			m_StateInfo_Shutter.FixSize		= StateInfoSize.AUTOSIZE;
			m_StateInfo_Shutter.Location	= new Point(8,8);
			m_StateInfo_Shutter.Click       += new EventHandler(m_StateInfo_Shutter_Click);
			// The control is shown only if the shutter could operate when it was created, and
			// nothing here changes this later.
			m_StateInfo_Shutter.Visible		= (bool)GUISubject.Helper.ShutterHelper.GetShutterCanDo(LightSourceQualifier).Get();

			Controls.Add(m_StateInfo_Shutter);
		}

		protected override void SetShutterText()
		{
			Graphics gH = Graphics.FromHwnd(Handle);
			if(m_eAOTFQualifier == BRABETIX.EAotfQualifier.eMP)
			{
				// The control is widened to the measured width of the AOTF type name plus 40
				// pixels.
				m_StateInfo_Shutter.Text		= m_AOTFTypeName;
				SizeF sizeF						= gH.MeasureString(m_AOTFTypeName, m_StateInfo_Shutter.Font);
				m_StateInfo_Shutter.Size		= new Size(Convert.ToInt32(sizeF.Width) + 40, m_StateInfo_Shutter.Size.Height);
			}
			else
			{
				m_StateInfo_Shutter.Text		= "MP";
			}
			gH.Dispose();
		}

		protected void CreateLabel()
		{
			if(m_LLabelLaser == null)
			{
                m_LLabelLaser = new LMSLinkLabel();
				m_LLabelLaser.Name				= "m_LLabelLaser";
				m_LLabelLaser.Anchor			= AnchorStyles.Top | AnchorStyles.Left;
				m_LLabelLaser.TextAlign			= ContentAlignment.MiddleLeft;
				m_LLabelLaser.AutoSize			= true;
				m_LLabelLaser.Text				= "MP Laser";
				m_LLabelLaser.LinkClicked       += new LinkLabelLinkClickedEventHandler(m_LLabelLaser_LinkClicked);
				// Visibility follows whatever CheckLasers last set before creation. Later
				// CheckLasers calls do not touch the label.
				m_LLabelLaser.Visible			= m_bMPlaser;
	
				Controls.Add(m_LLabelLaser);
			}
		}

		public ModuleFilterWheelSlider CreateFilterWheelSlider()
		{
			ModuleFilterWheelSlider theSlider;
			// Like the other sliders, it takes the next 34 pixel slot. It is not put into the
			// laser-line lists, so the background-value toggle does not disable it.
			theSlider = new ModuleFilterWheelSlider(ServerStateNode_Root.Instance.Confocal.HWParameter.ExcitationBeamSplitterMP, "MPSliderObserver");

			theSlider.Location				= new Point(m_NextPos ,40);
			theSlider.Size					= new Size(42,m_nHeightOfSliderModule);
			Controls.Add(theSlider);
			m_NextPos += 34;

			m_bHasBeamSplitter = true;

			return theSlider;
		}

		public ModulePolarizationSlider CreateAttenuationSlider()
		{
			ModulePolarizationSlider theSlider = new ModulePolarizationSlider(ServerStateNode_Root.Instance.Confocal.HWParameter.AttenuationMP);
			theSlider.Location				= new Point(m_NextPos ,40);
			theSlider.Size					= new Size(42,m_nHeightOfSliderModule);
			Controls.Add(theSlider);
			m_NextPos += 34;
			return theSlider;
		}

		public override void SetAOTF(ServerStateNode_AOTF NodeAotf, int nAOTFIndex, ref System.Collections.ArrayList LaserLineList)
		{
			base.SetAOTF(NodeAotf, nAOTFIndex, ref LaserLineList);
			// The check runs after the base call, so the base has already taken the node and index
			// by the time the exception is thrown.
			if(m_eAOTFQualifier != BRABETIX.EAotfQualifier.eMP)
				throw new Exception();
		}
		
		public override Size CheckSize()
		{
			// Width only ever grows, to 8 pixels past the right edge of the widest state info
			// control. Height defaults to the parent's height when there is a parent.
			Int32 nWidth = 0;
			Int32 nHeight = Height;

			if(Parent != null)
				nHeight = Parent.Height;
			
			foreach(Control thisControl in Controls)
			{
				if(thisControl is LMSStateInfoControl)
				{
					if(nWidth < thisControl.Right)
						nWidth = thisControl.Right;
				}
				if(thisControl is ModuleAOTFSlider || thisControl is ModuleFilterWheelSlider)
				{
					if(thisControl.Height != m_nHeightOfSliderModule)
					{
						thisControl.Height	= m_nHeightOfSliderModule;
						// A slider whose height drifted is reset to m_nHeightOfSliderModule, and
						// the panel height follows its new bottom plus m_SpaceBottom. If several
						// are reset, the last one visited wins.
						nHeight				= thisControl.Bottom + m_SpaceBottom;
						OnSizeChanged();
					}
				}
			}
			if(nWidth + 8 > Width)
			{
				Size			= new Size(nWidth + 8, Height);
				OnSizeChanged	();
			}
			if(nHeight != Height)
			{
				Height = nHeight;
			}
			return Size;
		}

		public bool FilterWheel
		{
			get
			{
				return m_bHasFilterWheel;
			}
		}

		public bool HasBeamSplitter
		{
			get
			{
				return m_bHasBeamSplitter;
			}
		}
		#region event Handler
		private void m_StateInfo_Shutter_Click(object sender, EventArgs e)
		{
			// The check mark is put back to the current Active value. The command then asks for
			// the opposite state: 0 while Active is true and 1 while it is false, passing the
			// Active entry and 3000 to DoSync.
			m_StateInfo_Shutter.Checked = GUISubject.Helper.ShutterHelper.GetShutterActive(LightSourceQualifier).Value;
			MacroInterface.LMSCommand.DoSync(new HWServerConnection.CommandScanner_ActivateMPShutter(){Activate = (UInt32) (GUISubject.Helper.ShutterHelper.GetShutterActive(LightSourceQualifier).Value ? 0 : 1)},GUISubject.Helper.ShutterHelper.GetShutterActive(LightSourceQualifier),3000);
		}

		private void m_LLabelLaser_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// External listeners are notified before the dialog opens.
			if(LinkLabelClicked != null)
				LinkLabelClicked(sender,e);

			ModuleLaserMPdialog frmDlgLaserMP = new ModuleLaserMPdialog((int)BRABETIX.EAotfQualifier.eMP);
			
			frmDlgLaserMP.TopMost			= true;
			frmDlgLaserMP.Show				();
			m_LLabelLaser.Enabled			= false;
			frmDlgLaserMP.Closing			+=new System.ComponentModel.CancelEventHandler(DlglaserMP_Closing);
			// Setting MPLaserDlg and calling Update lets every observer, including this panel's
			// UpdateObserver, see that the dialog is open.
			GUISubject.GUISubjectNode.Instance.MPLaserDlg.Set(true);
			SubjectManager.Update			();
		}

		void DlglaserMP_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{	
			// Re-enables the label and clears MPLaserDlg, so a new dialog can be opened.
			m_LLabelLaser.Enabled = true;
			GUISubject.GUISubjectNode.Instance.MPLaserDlg.Set(false);
			SubjectManager.Update();
		}
		#endregion
	}
}
