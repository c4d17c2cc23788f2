/*
 * Shows the UV laser's AOTF intensity sliders, a shutter toggle and, when that hardware exists, a
 * UV excitation filter-wheel slider. Construction registers the shutter's can-do, active and
 * blocked entries with the observer, so UpdateObserver can react when any of them changes. Sliders
 * are laid out left to right at y = 40, and each addition advances m_NextPos and widens the
 * module. Toggling the shutter updates the shared filter-wheel laser-line list and the hardware
 * shutter-active entry. A constructor or SetAOTF call that receives an AOTF node with a non-UV
 * qualifier throws.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using SoftwarePatterns;
using GUISubject;
using GUISubject.Helper;
using GUILogic;
using VelmeTro.GUI;
using HWServerConnection;
using BRABETIX;
using VelmeTro.Drawing;

namespace LASLife.Modules
{
	/// <summary>
	/// AOTF module of the UV laser with shutter and UV excitation filter wheel slider.
	/// </summary>
	public class ModuleAOTF_UVLaser : ModuleAOTFObserver
	{
		private const BRABETIX.EAotfQualifier UVAotfQualifier = (BRABETIX.EAotfQualifier)20;
		private const BRABETIX.ELightSourceQualifier UVLightSourceQualifier = (BRABETIX.ELightSourceQualifier)20;

		private ModuleBeamPathFilter m_FilterWheel;
		private ModuleFilterWheelSlider _Slider;

		public event EventHandler LinkLabelClicked;

		public ModuleFilterWheelSlider Slider {
			get { return _Slider; }
			set { _Slider = value; }
		}
		
		#region Constructors

		public ModuleAOTF_UVLaser(ServerStateNode_AOTF NodeAotf) : base(NodeAotf)
		{
			// Rejects any node whose qualifier is not the UV AOTF, so the module never drives
			// another laser's AOTF.
			if(UVAotfQualifier != m_eAOTFQualifier)
				throw new Exception();
			Register();
			RelocateControls();
			// Reads m_StateInfo_Shutter, so it must run after the shutter control has been
			// created.
			UpdateFilterWheelLaserLines();
		}

		public ModuleAOTF_UVLaser() : base(UVLightSourceQualifier)
		{
			Register();
			RelocateControls();

			UpdateFilterWheelLaserLines();
		}
		#endregion

		#region Initialisation
		private void Register()
		{
			m_Observer.Register(ShutterHelper.GetShutterCanDo(LightSourceQualifier));
			m_Observer.Register(ShutterHelper.GetShutterActive(LightSourceQualifier));
			m_Observer.Register(ShutterHelper.GetShutterBlocked(LightSourceQualifier));
		}
		#endregion

		#region Create Controls
		protected override void CreateControls()
		{
			CreateActiveStateInfoControls();
			CreateLabel();
			CreateFilterWheelSlider();
		}
		#endregion

		#region Update Controls
		protected override void UpdateObserver(object source, EventArgs e)
		{
			base.UpdateObserver (source, e);

			// The checkbox is on only when the shutter is active and not blocked, so a blocked
			// shutter shows as off even if the active flag is set.
			if (m_Observer.HasEntryChanged(
				ShutterHelper.GetShutterActive(LightSourceQualifier)) ||
				m_Observer.HasEntryChanged(
				ShutterHelper.GetShutterBlocked(LightSourceQualifier)))
			{
				// Shutter - State of shutter, may be incorrect due to hardware settings
				m_StateInfo_Shutter.Checked = (bool)ShutterHelper.GetShutterActive(LightSourceQualifier).Get() && 
					!ShutterHelper.GetShutterBlocked(LightSourceQualifier).Value;
			}
			// Enabled uses the same rule with can-do in place of active: the shutter is settable
			// only when the hardware supports it and it is not blocked.
			if (m_Observer.HasEntryChanged(
				ShutterHelper.GetShutterCanDo(LightSourceQualifier)) ||
				m_Observer.HasEntryChanged(
				ShutterHelper.GetShutterBlocked(LightSourceQualifier)))
			{
				// Shutter - Settable yes or no, two hardware settings
				m_StateInfo_Shutter.Enabled = (bool)ShutterHelper.GetShutterCanDo(LightSourceQualifier).Get() && 
					!ShutterHelper.GetShutterBlocked(LightSourceQualifier).Value;
			}
		}
		#endregion

		protected override void UpdateLaserLineList()
		{
			base.UpdateLaserLineList ();

			int nMaxRight = 0;
			
			
			// get state of hw shutter
			bool bShutterCanDo = (bool)ShutterHelper.GetShutterCanDo(LightSourceQualifier).Get();

			// Sliders are added only for the UV AOTF with a usable shutter; in every other case
			// the line list gets no new sliders.
			if(UVAotfQualifier == m_eAOTFQualifier)
			{
				if(bShutterCanDo)
				{
					foreach(ServerStateNode_AOTFLaserLine Line in m_NodeAOTF)
					{
						// Show only those control which are unblocked and visible
						if(!(bool)Line.IsLineDeactivated.Get() && (bool)Line.IsLineVisible.Get())
						{				
							ModuleAOTFSlider pClipSlider = new ModuleAOTFSlider();
							pClipSlider.Size = new Size(42, m_nHeightOfSliderModule);
							pClipSlider.Wavelength = (int)Line.WaveLength.Get();
							pClipSlider.LaserColor = Draw.GetColorFromWaveLength(pClipSlider.Wavelength);
							pClipSlider.Qualifier = m_eAOTFQualifier;
							pClipSlider.AOTFIndex = m_AOTFIndex;
							// Each slider is placed at the current m_NextPos, which then advances
							// by 34 px. Starting from 8 with two shown lines, the sliders sit at x
							// = 8 and 42, m_NextPos ends at 76, and the module width becomes 86.
							pClipSlider.Location = new Point(m_NextPos, 40);
							pClipSlider.Minimum = Convert.ToInt32(m_NodeAOTF.IntensityMin.Get());
							pClipSlider.Maximum = Convert.ToInt32(m_NodeAOTF.IntensityMax.Get());

							// Only the first value entry of the line is observed alongside the
							// line node itself.
							ServerStateNode_AOTFLaserLineValue Item = (ServerStateNode_AOTFLaserLineValue) Line[0]; // The leading entry
							
							pClipSlider.RegisterObserver(Item);
							pClipSlider.RegisterObserver(Line);
							pClipSlider.Enabled = LaserLineEnabled(Line.WaveLength.Value);

							m_OutLaserLineList.Add(pClipSlider);
							m_ModuleAOTFSliderList.Add(pClipSlider);
							this.Controls.Add(pClipSlider);

							// Despite its name, nMaxRight tracks the lowest slider bottom, and
							// that value plus m_SpaceBottom sets the module height.
							nMaxRight = Math.Max(nMaxRight, pClipSlider.Bottom);
							m_NextPos = m_NextPos + 34;
						}
					}
					Size = new Size(m_NextPos + 10, nMaxRight + m_SpaceBottom);
				}
			}
		}

		protected override void RelocateControls()
		{
			// Pins the laser label to the bottom-left corner, 1 px above the client area's bottom
			// edge.
			m_LLabelLaser.Location = new Point(8, this.ClientSize.Height - m_LLabelLaser.Height - 1);
		}

		#region Set Qualifier
		public override void SetAOTF(ServerStateNode_AOTF NodeAotf, int nAOTFIndex, ref ArrayList LaserLineList)
		{
			base.SetAOTF(NodeAotf, nAOTFIndex, ref LaserLineList);


			if(UVAotfQualifier != m_eAOTFQualifier)
				throw new Exception();


			// NeedShutter runs after the base has stored the new qualifier, so shutter visibility
			// reflects the node just set.
			NeedShutter();
		}
		#endregion

		#region Interface Create GUI Controls

		protected void CreateActiveStateInfoControls()
		{

			// GUI StateInfo Controls of the hw components
			m_StateInfo_Shutter = new LMSStateInfoControl();			

			m_StateInfo_Shutter.Checked = (bool)ShutterHelper.GetShutterActive(LightSourceQualifier).Get();
			m_StateInfo_Shutter.Enabled = (bool)ShutterHelper.GetShutterCanDo(LightSourceQualifier).Get();
			m_StateInfo_Shutter.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			m_StateInfo_Shutter.FixSize = StateInfoSize.Small;
			m_StateInfo_Shutter.Location = new Point(8, 8);
			m_StateInfo_Shutter.CheckedChanged += new System.EventHandler(m_StateInfo_Shutter_CheckedChanged);
			
			this.Controls.Add(m_StateInfo_Shutter);
			SetShutterText();
		}
		#region UVExcilationFilterWheelSlider
		public ModuleFilterWheelSlider CreateFilterWheelSlider()
		{
			// The slider is created only when the hardware reports a UV excitation filter wheel;
			// otherwise the method returns null and _Slider stays unset.
			bool bHasUVExcitationFilterWheel = ((ServerStateNode_FilterWheel)ServerStateNode_Root.Instance.Confocal.HWParameter.ExcitationFilterUV).CanDo.Value;

			if(bHasUVExcitationFilterWheel)
			{
				_Slider = new ModuleFilterWheelSlider(ServerStateNode_Root.Instance.Confocal.HWParameter.ExcitationFilterUV, "UVSliderObserver");
				_Slider.Location = new Point(m_NextPos, 40);
				_Slider.Size = new Size(42, m_nHeightOfSliderModule);
				// Fixed at 405 nm; this wavelength is also the value that
				// UpdateFilterWheelLaserLines adds to and removes from the shared list.
				_Slider.LaserColor = Draw.GetColorFromWaveLength(405);
				_Slider.Wavelength = 405;
				this.Controls.Add(_Slider);

				// The next free x follows the slider's right edge; width adds 10 px of margin.
				m_NextPos = _Slider.Right;
				this.Size = new Size(m_NextPos + 10, this.Height);
				return _Slider;
			}
			return null;
		}
		#endregion
		protected void CreateLabel()
		{
			if (m_LLabelLaser == null)
			{
				// laser label
				m_LLabelLaser = new LMSLinkLabel();
				m_LLabelLaser.Name = "Label_UV";
				m_LLabelLaser.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
				m_LLabelLaser .TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				m_LLabelLaser.AutoSize = true;
				m_LLabelLaser.Text = "UV Laser";
				m_LLabelLaser.LinkClicked += new LinkLabelLinkClickedEventHandler(m_LLabelLaser_LinkClicked);
				m_LLabelLaser.Visible = false;
				this.Controls.Add(m_LLabelLaser);
			}
		}

		protected void CreateUVExcitationFilterWheel()
		{
			bool bHasUVExcitationFilterWheel = ((ServerStateNode_FilterWheel)ServerStateNode_Root.Instance.Confocal.HWParameter.ExcitationFilterUV).CanDo.Value;
			
			if(bHasUVExcitationFilterWheel)
			{
				// GUI StateInfo Controls of the hw components
				m_FilterWheel = new ModuleBeamPathFilter();
				m_FilterWheel.RegisterObserver(ServerStateNode_Root.Instance.Confocal.HWParameter.ExcitationFilterUV);
				this.Controls.Add(m_FilterWheel);

				// With no AOTF node, the wheel starts at x = 5; otherwise it follows the controls
				// already placed at m_NextPos.
				if(null == m_NodeAOTF)
				{
					m_FilterWheel.Location = new Point(5, 40);
					m_FilterWheel.Height = m_nHeightOfSliderModule;
					m_FilterWheel.Width = 70;
				}
				else		// There are AOTF controls, so move to the right
				{
					m_FilterWheel.Location = new Point(m_NextPos, 40);
					m_FilterWheel.Height = m_nHeightOfSliderModule;
					m_FilterWheel.Width = 70;
				}

				// Update the positions of to the right. The right most control of the MultiLine wheel determines the 
				// new x position
				m_NextPos = m_FilterWheel.Left+70;
				this.Size = new Size(m_NextPos+10, this.Height);

			}
		}
		private void NeedShutter()
		{
			bool bCanDoShutter = (bool)ShutterHelper.GetShutterCanDo(LightSourceQualifier).Get();
			bool bHasUVExcitationFilterWheel = ((ServerStateNode_FilterWheel)ServerStateNode_Root.Instance.Confocal.HWParameter.ExcitationFilterUV).CanDo.Value;
			// The shutter is shown only if it can be driven and there is either a UV filter wheel
			// or the UV AOTF qualifier.
			m_StateInfo_Shutter.Visible = bCanDoShutter && (bHasUVExcitationFilterWheel || UVAotfQualifier == m_eAOTFQualifier);
		}
		#endregion

		public override Size CheckSize()
		{
			int nMax = 0;
			// The target height is the parent's height when there is a parent, or the current
			// height otherwise.
			int nbottomMax = this.Height;
			if (Parent != null)
			{
				nbottomMax = Parent.Height;
			}

			foreach (Control item in Controls)
			{
				// Width follows the rightmost visible child plus 8 px, and the module only ever
				// grows here. For example, a rightmost edge of 120 in a width of 100 gives a width
				// of 128.
				if (nMax < item.Right && item.Visible)
				{
					nMax = item.Right;
				}
				if (item is ModuleAOTFSlider)
				{
					// Restores any AOTF slider whose height has drifted, and then lets that
					// slider's bottom plus m_SpaceBottom override the target height.
					if (item.Height != m_nHeightOfSliderModule)
					{
						item.Height = m_nHeightOfSliderModule;
						nbottomMax = item.Bottom + m_SpaceBottom;
						OnSizeChanged();
					}
				}
			}

			if (nMax + 8 > Width)
			{
				Size = new Size(nMax + 8, this.Height);
			        OnSizeChanged();
			}

			if(nbottomMax != Height)
			{
				Height = nbottomMax;
			}

			nMax = this.Right;

			return this.Size;
		}
		protected override void SetShutterText()
		{
			Graphics gr = Graphics.FromHwnd(this.Handle);
			m_StateInfo_Shutter.Text = "UV";
			SizeF textSize = gr.MeasureString("UV", m_StateInfo_Shutter.Font);
			// The shutter width is the measured width of "UV" plus 40 px, which leaves room for
			// the control's indicator.
			m_StateInfo_Shutter.Size = new Size(Convert.ToInt32(textSize.Width)+40, m_StateInfo_Shutter.Size.Height);
			gr.Dispose();
		}
		private void UpdateFilterWheelLaserLines()
		{
			bool bHasUVExcitationFilterWheel = ((ServerStateNode_FilterWheel)ServerStateNode_Root.Instance.Confocal.HWParameter.ExcitationFilterUV).CanDo.Value;

			if(bHasUVExcitationFilterWheel && _Slider != null)
			{

				// Removing the wavelength first and re-adding it only when the shutter is checked
				// keeps at most one copy of it from this module in the shared list. Assigning the
				// list back publishes the change.
				ArrayList WheelLines = (ArrayList)GUISubjectNode.Instance.FilterWheelLaserLines.Value;

				WheelLines.Remove(_Slider.Wavelength);

				if (m_StateInfo_Shutter.Checked)
				{
					WheelLines.Add(_Slider.Wavelength);
				}
				GUISubjectNode.Instance.FilterWheelLaserLines.Value = WheelLines;
			}
			// Runs even without a filter wheel, so the hardware shutter-active entry always
			// follows the checkbox.
			ShutterHelper.GetShutterActive(LightSourceQualifier).Set(m_StateInfo_Shutter.Checked);
			m_Observer.Update();
		}
		#region Event Handler

		private void m_StateInfo_Shutter_CheckedChanged(object sender, System.EventArgs e)
		{
			UpdateFilterWheelLaserLines();
		}


		private void m_LLabelLaser_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Forwards the link click with the label as sender; nothing is raised when no handler
			// is attached.
			if(LinkLabelClicked !=null)
				LinkLabelClicked(sender, e);
		}
		#endregion
	}
}
