/*
 * Builds the control module for the UV 405 path of an AOTF: a shutter state control, a hidden link
 * label, an excitation filter wheel, and one intensity slider for each active 405 nm laser line.
 * The filter wheel is created only when the hardware reports the 405 excitation filter as usable.
 * Controls are laid out left to right through m_NextPos, which the wheel and each slider advance
 * and from which the module width is derived. Shutter entries are observed as in the other AOTF
 * modules: changes of active, blocked or can-do update the state control, and user clicks write
 * back the active entry. SetAOTF accepts only a UV AOTF and then decides whether the shutter is
 * shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.Drawing;
using VelmeTro.GUI;
using SoftwarePatterns;
using GUISubject.Helper;


using HWServerConnection;
using BRABETIX;

namespace LASLife.Modules
{
	public class ModuleAOTF_UV405Laser : ModuleAOTFObserver
    {
        /// <summary>
        /// Stays null when the 405 excitation filter cannot be used, because
        /// CreateUV405ExcitationFilterWheel creates it only in that case.
        /// </summary>
        private ModuleBeamPathFilter m_FilterWheel;

		public event System.EventHandler LinkLabelClicked;

        public ModuleAOTF_UV405Laser(ServerStateNode_AOTF NodeAotf)
			: base(NodeAotf)
		{
			Register();
			RelocateControls();
		}
        public ModuleAOTF_UV405Laser() : base(ELightSourceQualifier.eLightSourceQualifierBrigthField)
		{
			Register();
			// RelocateControls positions m_LLabelLaser, so the label must already exist when this
			// call runs.
			RelocateControls();
		}

        private void Register()
        {
            m_Observer.Register(ShutterHelper.GetShutterCanDo(LightSourceQualifier));
            m_Observer.Register(ShutterHelper.GetShutterActive(LightSourceQualifier));
            m_Observer.Register(ShutterHelper.GetShutterBlocked(LightSourceQualifier));
        }

        protected override void CreateControls()
        {
            CreateActiveStateInfoControls();
            CreateLabel();
            // The filter wheel reads and advances m_NextPos, so controls placed after it start to
            // its right.
            CreateUV405ExcitationFilterWheel();
        }

        protected override void UpdateObserver(System.Object source, System.EventArgs e)
		{
			base.UpdateObserver (source, e);
            bool bActive = false;

            // A blocked shutter always shows as unchecked; otherwise the checkbox follows the
            // active entry. The handler is detached around the assignment so the change is not
            // written back to the active entry.
            if (m_Observer.HasEntryChanged(ShutterHelper.GetShutterActive(LightSourceQualifier)) 
                || m_Observer.HasEntryChanged(ShutterHelper.GetShutterBlocked(LightSourceQualifier)))
            {
                bActive = ShutterHelper.GetShutterActive(LightSourceQualifier).Get();
                m_StateInfo_Shutter.CheckedChanged -= new System.EventHandler(this.m_StateInfo_Shutter_CheckedChanged);
                if (bActive && ShutterHelper.GetShutterBlocked(LightSourceQualifier).Value)
                    m_StateInfo_Shutter.Checked = false;
                else
                    m_StateInfo_Shutter.Checked = bActive;
                m_StateInfo_Shutter.CheckedChanged += new System.EventHandler(this.m_StateInfo_Shutter_CheckedChanged);
            }

            // The control is enabled only when can-do is true and the shutter is not blocked.
            if (m_Observer.HasEntryChanged(ShutterHelper.GetShutterCanDo(LightSourceQualifier))
                || m_Observer.HasEntryChanged(ShutterHelper.GetShutterBlocked(LightSourceQualifier)))
            {
                bActive = ShutterHelper.GetShutterCanDo(LightSourceQualifier).Get();
                if (bActive && ShutterHelper.GetShutterBlocked(LightSourceQualifier).Value)
                    m_StateInfo_Shutter.Enabled = false;
                else
                    m_StateInfo_Shutter.Enabled = bActive;
            }
        }

        protected override void UpdateLaserLineList()
        {
            base.UpdateLaserLineList ();

            int Right = 0;
            bool bShutterCanDo = ShutterHelper.GetShutterCanDo(LightSourceQualifier).Get();

            // Sliders are added only for a UV AOTF whose shutter can be operated; otherwise
            // nothing is added and the size is left unchanged.
            if (m_eAOTFQualifier == EAotfQualifier.eUV)
			{
                if (bShutterCanDo == true)
                {
                    foreach (ServerStateNode_AOTFLaserLine loopNodeAOTFLaserLine in m_NodeAOTF)
                    {
                        // The negation applies to the deactivated flag before the comparison with
                        // true. So this selects lines that are not deactivated and whose
                        // wavelength is exactly 405.
                        if ((!loopNodeAOTFLaserLine.IsLineDeactivated.Get() == true) && (loopNodeAOTFLaserLine.WaveLength.Get() == 405))
                        {
                            ModuleAOTFSlider pModuleAOTFSlider = new ModuleAOTFSlider();
                            pModuleAOTFSlider.Size = new Size(42, m_nHeightOfSliderModule);
                            pModuleAOTFSlider.Wavelength = (int)loopNodeAOTFLaserLine.WaveLength.Get();
                            pModuleAOTFSlider.LaserColor = Draw.GetColorFromWaveLength(pModuleAOTFSlider.Wavelength);
                            pModuleAOTFSlider.Qualifier = m_eAOTFQualifier;
                            pModuleAOTFSlider.AOTFIndex = m_AOTFIndex;
                            pModuleAOTFSlider.Location = new System.Drawing.Point(m_NextPos, 40);
                            pModuleAOTFSlider.Minimum = Convert.ToInt32(m_NodeAOTF.IntensityMin.Get());
                            pModuleAOTFSlider.Maximum = Convert.ToInt32(m_NodeAOTF.IntensityMax.Get());

                            // The line's first child node is cast to its value node, and the
                            // slider observes both that value node and the line node itself.
                            ServerStateNode_AOTFLaserLineValue pAotfLineValue = 
                                (ServerStateNode_AOTFLaserLineValue)((ServerStateNode)loopNodeAOTFLaserLine)[0];
                            pModuleAOTFSlider.RegisterObserver(pAotfLineValue);
                            pModuleAOTFSlider.RegisterObserver(loopNodeAOTFLaserLine);

                            pModuleAOTFSlider.Enabled = LaserLineEnabled(loopNodeAOTFLaserLine.WaveLength.Value);
                            m_OutLaserLineList.Add(pModuleAOTFSlider);
                            m_ModuleAOTFSliderList.Add(pModuleAOTFSlider);
                            this.Controls.Add(pModuleAOTFSlider);
                            // Right collects the largest slider bottom, which later sets the
                            // module height.
                            Right = Math.Max(Right, pModuleAOTFSlider.Bottom);
                            // For example, with m_NextPos at 80, one 405 line puts a 42-pixel
                            // slider at x 80 and m_NextPos becomes 114. The module is then sized
                            // 124 wide and as high as the slider's bottom plus m_SpaceBottom.
                            m_NextPos += 34;
                        }
                    }
                    this.Size = new Size(m_NextPos + 10, Right + m_SpaceBottom);
                }
			}
        }

        protected override void RelocateControls()
        {
            // Places the label 1 pixel above the bottom of the client area; unlike the 635 module,
            // the width is not changed here.
            m_LLabelLaser.Location = new System.Drawing.Point(8, this.ClientSize.Height - m_LLabelLaser.Height - 1);
        }

		public override void SetAOTF(
			ServerStateNode_AOTF NodeAotf,
            int nAOTFIndex,
            ref System.Collections.ArrayList LaserLineList
            )
		{
			base.SetAOTF(NodeAotf, nAOTFIndex, ref LaserLineList);

            // Any AOTF qualifier other than eUV makes this throw a plain Exception, after the base
            // class has already handled the AOTF.
            if (m_eAOTFQualifier != EAotfQualifier.eUV)
				throw new Exception();

            NeedShutter();
		}

        #region Private methods

        protected void CreateActiveStateInfoControls()
        {
            ITSubjectEntryReadOnly<bool> _FW405CanDo =
                ServerStateNode_Root.Instance.Confocal.HWParameter.ExcitationFilter405.CanDo;				// Question can do
            bool bExcitationFilter405=_FW405CanDo.Get();
 
            m_StateInfo_Shutter = new VelmeTro.GUI.LMSStateInfoControl();
            // Checked and enabled come directly from the active and can-do entries; the blocked
            // entry is only applied later in UpdateObserver. SetShutterText sets the text and
            // width.
            m_StateInfo_Shutter.Checked = ShutterHelper.GetShutterActive(LightSourceQualifier).Get();
            m_StateInfo_Shutter.Enabled = ShutterHelper.GetShutterCanDo(LightSourceQualifier).Get();
            m_StateInfo_Shutter.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            m_StateInfo_Shutter.FixSize = VelmeTro.GUI.StateInfoSize.eSizeLarge;
            m_StateInfo_Shutter.Location = new System.Drawing.Point(8, 8);
            m_StateInfo_Shutter.CheckedChanged += new System.EventHandler(this.m_StateInfo_Shutter_CheckedChanged);
            this.Controls.Add(m_StateInfo_Shutter);

            SetShutterText();
        }

        protected void CreateLabel()
        {
            if (m_LLabelLaser == null)
            {
                m_LLabelLaser = new LMSLinkLabel();
                m_LLabelLaser.Name = "Label_UV";

                m_LLabelLaser.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
                m_LLabelLaser.TextAlign = ContentAlignment.MiddleLeft;
                m_LLabelLaser.AutoSize = true;
                m_LLabelLaser.Text = "405 Laser";
                m_LLabelLaser.LinkClicked += new LinkLabelLinkClickedEventHandler(m_LLabelLaser_LinkClicked);
                m_LLabelLaser.Visible = false;
                this.Controls.Add(m_LLabelLaser);
            }
        }

        /// <summary>
        /// creates a beampath filter control to add it to the module
        /// </summary>
        protected void CreateUV405ExcitationFilterWheel()
        {
            ITSubjectEntryReadOnly<bool> _FW405CanDo =
                ServerStateNode_Root.Instance.Confocal.HWParameter.ExcitationFilter405.CanDo;				// Question can do
            bool bExcitationFilter405=_FW405CanDo.Get();

            if (bExcitationFilter405)
            {
                m_FilterWheel = new ModuleBeamPathFilter();
                m_FilterWheel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
                m_FilterWheel.RegisterObserver(ServerStateNode_Root.Instance.Confocal.HWParameter.ExcitationFilterUV);
                this.Controls.Add(m_FilterWheel);
                // Without an AOTF node the wheel starts at x 5; otherwise it starts at the current
                // m_NextPos. Either way it sits 50 pixels from the top, is 70 pixels wide and is
                // as high as a slider module.
                if (m_NodeAOTF == null)
                {
                    m_FilterWheel.Location = new System.Drawing.Point(5, 35 + 15);
                    m_FilterWheel.Height = m_nHeightOfSliderModule;
                    m_FilterWheel.Width = 70;
                }
                else
                {
                    m_FilterWheel.Location = new System.Drawing.Point(m_NextPos, 35 + 15);
                    m_FilterWheel.Height = m_nHeightOfSliderModule;
                    m_FilterWheel.Width = 70;
                }
                // For example, with no AOTF node the wheel's Left is 5, m_NextPos becomes 75 and
                // the module width becomes 85, while the current height is kept.
                m_NextPos = m_FilterWheel.Left + 70;
                this.Size = new Size(m_NextPos + 10, this.Height);
            }
        }

        private void NeedShutter()
        {
            ITSubjectEntryReadOnly<bool> _FW405CanDo=ServerStateNode_Root.Instance.Confocal.HWParameter.ExcitationFilter405.CanDo;
            bool bUV405 = _FW405CanDo.Get();
            var pShutter = ShutterHelper.GetShutterCanDo(LightSourceQualifier);
            bool bShutter = pShutter.Get();
            // The shutter is shown only when its can-do entry is true and either the 405
            // excitation filter can be used or the AOTF qualifier is eUV.
            m_StateInfo_Shutter.Visible = bShutter && 
                ((bUV405 == true) || (m_eAOTFQualifier == EAotfQualifier.eUV));
        }

		public override Size CheckSize()
		{
			// Right ends up as the largest right edge of any visible child; invisible children,
			// such as the hidden label, are ignored.
			int Right = 0;
			int Height = this.Height;
			if (this.Parent != null)
			{
				Height = this.Parent.Height;
			}
			foreach (Control ctrl in Controls)
			{
				if (Right < ctrl.Right)
					if(ctrl.Visible)
						Right = ctrl.Right;

				// A slider whose height differs from m_nHeightOfSliderModule is reset to that
				// height. The target height then becomes that slider's bottom plus m_SpaceBottom,
				// replacing the parent's height.
				if (ctrl is ModuleAOTFSlider)
					if (ctrl.Height != m_nHeightOfSliderModule)
					{
						ctrl.Height = m_nHeightOfSliderModule;
						Height = ctrl.Bottom + m_SpaceBottom;
						OnSizeChanged();
					}
			}
			// The width only grows here, to 8 pixels past the rightmost visible child; it is never
			// narrowed.
			if (Right + 8 > this.Width)
			{
				this.Size = new System.Drawing.Size(Right + 8, this.Height);
				OnSizeChanged();
			}
			if (Height != this.Height)
			{
				this.Height = Height;
			}
			Right = this.Right;
			return this.Size;
		}

        protected override void SetShutterText()
        {
            Graphics Graph = Graphics.FromHwnd(this.Handle);
            m_StateInfo_Shutter.Text = "UV 405";
            SizeF StateInfoControlTextWidth = Graph.MeasureString("UV 405", m_StateInfo_Shutter.Font);
            // The width is the measured width of the text rounded to whole pixels plus 40, and the
            // height is unchanged.
            m_StateInfo_Shutter.Size = new Size(Convert.ToInt32(StateInfoControlTextWidth.Width) + 40, m_StateInfo_Shutter.Size.Height);
            Graph.Dispose();
        }

        #endregion

        #region Event Handlers

        private void m_StateInfo_Shutter_CheckedChanged(object sender, System.EventArgs e)
        {
            ShutterHelper.GetShutterActive(LightSourceQualifier).Set(m_StateInfo_Shutter.Checked);
            m_Observer.Update();
        }

        private void m_LLabelLaser_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // Forwards the click with the link label as sender; nothing happens when there is no
            // subscriber to LinkLabelClicked.
            if (LinkLabelClicked != null)
                LinkLabelClicked(sender, e);
        }

        #endregion
	}
}
